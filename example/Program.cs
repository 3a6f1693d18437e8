// The example player: the host's part that Unity plays on a phone. It builds the scene (Scene.cs),
// reads commands from standard input, runs frames on the Unity stand-in and prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>Frames run after each command: a few seconds of game time.</summary>
	public const int Frames = 250;
	/// <summary>The most frames the Vertical axis is held for `up` / `down`; it is let go once the list turned one item.</summary>
	public const int AxisFrames = 100;

	/// <summary>A fresh scene whose save files go under dataPath.</summary>
	public static void NewScene(string dataPath, int seed = 0)
	{
		Engine.Reset();
		// A fixed seed makes every UnityEngine.Random draw repeat from run to run, such as the
		// game-over shake and the battle target picks.
		UnityEngine.Random.InitState(seed);
		Directory.CreateDirectory(dataPath);
		// Unity reports persistentDataPath with no trailing slash, so a dataPath given with one is
		// made to match.
		Application.persistentDataPath = dataPath.TrimEnd('/');
		Scene.Build();
		// Lets every Start run and the first frames settle before the first screen is printed.
		Run(Frames);
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	/// <summary>Plays one command (see README); false when it is not one.</summary>
	public static bool Do(string command)
	{
		// Blank or all-space lines give no words and count as a command that does nothing.
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "wait":
				if (words.Length < 2 || !int.TryParse(words[1], out int frames)) return false;
				Run(frames);
				return true;
			case "up":
			case "down":
				// The spinner shows ButtonLisCount (5) items, and ViewList[2] is taken as the
				// middle one.
				GameObject now = GameObject.Find("GameManager").GetComponent<GameManager>().NowSpinnerManager;
				List<GameObject> items = now != null ? now.GetComponent<SpinnerManager>().ViewList : new List<GameObject>();
				GameObject centre = items.Count > 2 ? items[2] : null;
				// Holds the axis until a different item sits in the middle, or for at most
				// AxisFrames. With no open spinner, centre is null and the full 100 frames are
				// run.
				for (int i = 0; i < AxisFrames && (centre == null || items.Count > 2 && items[2] == centre); i++)
				{
					Input.SetAxis("Vertical", words[0] == "up" ? 1f : -1f);
					Engine.Step();
				}
				break;
			case "tap":
				if (words.Length < 3 || !float.TryParse(words[1], out float x) || !float.TryParse(words[2], out float y)) return false;
				// Commands count y from the top, while touch positions count from the bottom. With
				// a screen 800 high, "tap 10 100" touches (10, 700).
				Vector2 point = new Vector2(x, UnityEngine.Screen.height - y);
				// Began and Ended go on separate frames, so scripts that act on Ended, such as the
				// game-over screen, see a whole tap.
				Input.SetTouch(point, TouchPhase.Began);
				Engine.Step();
				Input.SetTouch(point, TouchPhase.Ended);
				Engine.Step();
				break;
			default:
				// Key names are matched case-insensitively, and None is refused. The word is
				// passed on exactly as it was typed.
				if (!Enum.TryParse(words[0], true, out KeyCode key) || key == KeyCode.None) return false;
				Input.SetKeyUp(words[0]);
				Engine.Step();
				break;
		}
		Run(Frames);
		return true;
	}

	/// <summary>The last frame's draws from back to front, the music playing, the camera's mask and the Player's place.</summary>
	public static string Screen()
	{
		StringBuilder s = new StringBuilder();
		// A higher depth lies further back, so it is printed first. Draws with equal depth keep
		// their call order because of the index.
		foreach (GUI.Draw d in Engine.DrawList.Select((d, i) => (d, i)).OrderByDescending(p => p.d.depth).ThenBy(p => p.i).Select(p => p.d))
		{
			// A text draw has no texture. Its newlines become " / " so each draw stays on one
			// line.
			string what = d.texture ?? "\"" + d.text.Replace("\n", " / ") + "\"";
			s.Append("  ").Append(what).Append(' ').Append(d.rect);
			if (d.alpha < 1) s.Append(" alpha ").Append(d.alpha.ToString("0.00"));
			s.AppendLine();
		}
		s.Append("music: ").AppendLine(string.Join(", ", Scene.Music().Where(a => a.isPlaying).Select(a => a.name)));
		s.Append("camera mask: ").AppendLine(Camera.main.cullingMask.ToString());
		s.Append("player: ").AppendLine(GameObject.Find("Player").transform.position.ToString());
		return s.ToString();
	}
}

public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Host.NewScene(Path.Combine(AppContext.BaseDirectory, "savedata"));
		Console.Write(Host.Screen());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Console.WriteLine("> " + line);
			if (!Host.Do(line)) Console.WriteLine("not a command: " + line);
			else Console.Write(Host.Screen());
		}
	}
}
