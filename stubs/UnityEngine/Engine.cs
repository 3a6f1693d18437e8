// Stand-in for the Unity engine (not Unity's code): the frame loop, messages, triggers, input,
// time, the screen and the GUI draw list. Engine is the host's handle, used by the example. See README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly HashSet<(int, int)> overlaps = new HashSet<(int, int)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>What the last frame drew, in draw order.</summary>
		public static List<GUI.Draw> DrawList { get; private set; } = new List<GUI.Draw>();

		/// <summary>Empties the scene and sets time, input and random back, for a new scene.</summary>
		public static void Reset()
		{
			objects.Clear();
			destroyQueue.Clear();
			overlaps.Clear();
			DrawList = new List<GUI.Draw>();
			Time.time = 0;
			Input.Clear();
			Random.InitState(0);
		}

		/// <summary>One frame: Start, FixedUpdate, triggers, Update, OnGUI, destroys, time.</summary>
		public static void Step()
		{
			for (List<MonoBehaviour> fresh; (fresh = Scripts().Where(s => !s.started).ToList()).Count > 0;)
				foreach (MonoBehaviour s in fresh)
				{
					s.started = true;
					Send(s, "Start");
				}
			List<MonoBehaviour> scripts = Scripts().ToList();
			foreach (MonoBehaviour s in scripts) Send(s, "FixedUpdate");
			CheckTriggers();
			foreach (MonoBehaviour s in scripts) Send(s, "Update");
			GUI.draws = new List<GUI.Draw>();
			foreach (MonoBehaviour s in scripts)
			{
				GUI.depth = 0;
				GUI.color = Color.white;
				Send(s, "OnGUI");
			}
			DrawList = GUI.draws;
			foreach (Object o in destroyQueue.ToList())
			{
				o.destroyed = true;
				if (o is GameObject g)
				{
					objects.Remove(g);
					foreach (Component c in g.components) c.destroyed = true;
				}
				else if (o is Component c) c.gameObject.components.Remove(c);
			}
			destroyQueue.Clear();
			Input.Clear();
			Time.time += Time.deltaTime;
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			foreach (GameObject g in objects.ToList())
				if (!g.destroyed)
					foreach (Component c in g.components.ToList())
						if (c is MonoBehaviour m && !m.destroyed) yield return m;
		}

		static void CheckTriggers()
		{
			List<Collider> colliders = new List<Collider>();
			List<Vector3> places = new List<Vector3>();
			foreach (GameObject g in objects)
				foreach (Component c in g.components)
					if (c is Collider col && !g.destroyed)
					{
						colliders.Add(col);
						places.Add(g.transform.position);
					}
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					(int, int) pair = (a.GetInstanceID(), b.GetInstanceID());
					if ((places[i] - places[j]).magnitude > a.radius + b.radius)
					{
						if (overlaps.Count > 0) overlaps.Remove(pair);
						continue;
					}
					string message = overlaps.Add(pair) ? "OnTriggerEnter" : "OnTriggerStay";
					SendAll(a.gameObject, message, b);
					SendAll(b.gameObject, message, a);
				}
		}

		static void SendAll(GameObject g, string message, Collider other)
		{
			foreach (Component c in g.components.ToList())
				if (c is MonoBehaviour m && m.started && !g.destroyed) Send(m, message, other);
		}

		/// <summary>Calls a message the way Unity finds it: by name, on the most derived class first, any visibility.</summary>
		internal static void Send(MonoBehaviour target, string message, params object[] args)
		{
			if (target.destroyed) return;
			Type type = target.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
						null, args.Select(a => a.GetType()).ToArray(), null);
				messages[(type, message)] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, A, B, C, D, G, K, L, M, N, Q, S, Escape }

	public static class Input
	{
		static readonly HashSet<string> keysUp = new HashSet<string>();
		static readonly List<Touch> touches = new List<Touch>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		/// <summary>For the host: a key released in the coming frame ("q", "escape", ...).</summary>
		public static void SetKeyUp(string name) { keysUp.Add(name.ToLowerInvariant()); }
		/// <summary>For the host: a touch in the coming frame, at a screen point (y up).</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase) { touches.Add(new Touch { position = position, phase = phase }); }
		/// <summary>For the host: an axis value for the coming frame.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void Clear()
		{
			keysUp.Clear();
			touches.Clear();
			axes.Clear();
		}
	}
}
