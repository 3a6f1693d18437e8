// Stand-in for the Unity engine's Android bridge (not Unity's code): no Java here. The player's
// current activity keeps the intents it is asked to start and prints their type and text. See README.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public readonly string className;
		public readonly Dictionary<string, object> extras = new Dictionary<string, object>();
		public string type;

		/// <summary>The last intent an activity was asked to start.</summary>
		public static AndroidJavaObject LastStarted;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			switch (methodName)
			{
				case "putExtra": extras[(string)args[0]] = args[1]; break;
				case "setType": type = (string)args[0]; break;
				default: throw new NotSupportedException(className + "." + methodName);
			}
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName != "startActivity") throw new NotSupportedException(className + "." + methodName);
			LastStarted = (AndroidJavaObject)args[0];
			LastStarted.extras.TryGetValue("android.intent.extra.TEXT", out object text);
			Console.WriteLine("share intent: " + LastStarted.type + " " + text);
		}

		public void Dispose() { }

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			throw new NotSupportedException(className + "." + fieldName);
		}

	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
