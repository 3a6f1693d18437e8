// Stand-in for the Unity engine (not Unity's code): assets (blank textures and fonts, text assets,
// materials), Resources, Application, Debug and the immediate-mode GUI's draw list. See README.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>A blank picture known by its name.</summary>
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name) : base(name) { }
	}

	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string name, string text) { this.name = name; this.text = text; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(0, 0); }
	}

	public static class Resources
	{
		/// <summary>Where the game's Resources text files are, copied beside the build.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			string file = Path.Combine(folder, path + ".txt");
			return File.Exists(file) ? new TextAsset(Path.GetFileName(path), File.ReadAllText(file).Replace("\r\n", "\n")) : null;
		}
	}

	public static class Application
	{
		public static string persistentDataPath = AppContext.BaseDirectory;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public Vector2 contentOffset;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>One thing drawn: its depth, rect, and a texture name or a label's text.</summary>
		public struct Draw
		{
			public int depth;
			public Rect rect;
			public string texture;
			public string text;
			public float alpha;
		}

		internal static List<Draw> draws = new List<Draw>();
		public static int depth;
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image)
		{
			draws.Add(new Draw { depth = depth, rect = position, texture = image == null ? "(none)" : image.name, alpha = color.a });
		}

		/// <summary>Records the label where its style's content offset puts it.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Rect shown = new Rect(position.x + style.contentOffset.x, position.y + style.contentOffset.y, position.width, position.height);
			draws.Add(new Draw { depth = depth, rect = shown, text = text ?? "", alpha = color.a });
		}
	}
}
