// Stand-in for the Unity engine (not Unity's code): objects, components, Instantiate and Destroy,
// written from what the game's scripts call. See README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextID = 1;
		readonly int instanceID = nextID++;
		internal bool destroyed;
		public string name;

		public int GetInstanceID() { return instanceID; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return instanceID; }
		public override string ToString() { return name; }

		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.destroyQueue.Add(obj);
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return CloneObject(go);
			// Only a GameObject can be cloned in this stub; Unity also clones a component along
			// with its object.
			throw new ArgumentException("Instantiate takes a GameObject");
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = (GameObject)Instantiate(original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		static GameObject CloneObject(GameObject original)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			var map = new Dictionary<object, object> { { original, clone } };
			var pairs = new List<KeyValuePair<Component, Component>>();
			foreach (Component c in original.components)
			{
				Component copy = c is Transform ? clone.transform : clone.AddComponent(c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (var pair in pairs)
			{
				for (Type t = pair.Key.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				{
					// Copies every public instance field, even ones Unity would not serialize, and
					// skips private [SerializeField] fields that Unity copies.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
				}
			}
			clone.transform.position = original.transform.position;
			clone.transform.rotation = original.transform.rotation;
			return clone;
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			isPrefab = prefab;
			AddComponent(typeof(Transform));
			if (!prefab) Engine.objects.Add(this);
		}

		/// <summary>A GameObject kept out of the scene, as a prefab asset: not found, never updated.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			// No Awake is sent on adding here, unlike Unity, which calls it at once on an active
			// object.
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			if (destroyed) throw new MissingReferenceException(name);
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.name == name) return g;
			return null;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string name) : base("The object " + name + " has been destroyed but you are still trying to access it.") { }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class Animator : Behaviour { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Objects have no parents in this stub, so local rotation is always the world rotation.
		/// </summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
	}

	/// <summary>A trigger sphere of this radius around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets a flag, kept until Stop; in Unity it also clears when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		/// <summary>
		/// Returns the first camera on any live object, unlike Unity, which needs the MainCamera
		/// tag and an enabled camera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
				{
					Camera c = g.destroyed ? null : g.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
