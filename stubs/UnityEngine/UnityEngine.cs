// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the members that the
// game's scripts call, each doing its plain work in memory, and the engine's own part (Engine) that a
// host, the example or a test, drives: a scene of GameObjects, one frame step at a time, and input.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null and tests false, as in the engine.
		private static bool IsNull (Object obj)
		{
			return ReferenceEquals (obj, null) || obj.destroyed;
		}
		public static implicit operator bool (Object obj) { return !IsNull (obj); }
		public static bool operator == (Object a, Object b) { return ReferenceEquals (a, b) || (IsNull (a) && IsNull (b)); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return ReferenceEquals (this, other); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		public static void Destroy (Object obj)
		{
			((GameObject)obj).DestroyHierarchy ();
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			((GameObject)obj).root.kept = true;
		}

		/// <summary>Copies a GameObject with its children and its components' field values into the scene.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone (null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, kept, asset;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			Engine.scene.Add (this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (ReferenceEquals (transform.parentTransform, null) || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		// Part of the running scene: not destroyed, and not under a prefab (an asset outside the scene).
		internal bool live { get { return !destroyed && !root.asset; } }

		internal GameObject root
		{
			get
			{
				Transform top = transform;
				while (!ReferenceEquals (top.parentTransform, null)) top = top.parentTransform;
				return top.gameObject;
			}
		}

		public void SetActive (bool value)
		{
			active = value;
			if (value) Engine.Wake (this);
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components)
				if (component is T found) return found;
			return default (T);
		}

		/// <summary>Adds a component; its Awake runs at once when the object is active in the scene.</summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Engine.Wake (this);
			return component;
		}

		/// <summary>Calls the named method, public or not, on every script of this object.</summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (Component component in components.ToArray ())
			{
				MethodInfo method = component.GetType ().GetMethod (methodName, Engine.AnyInstance);
				if (method != null) Engine.Call (component, method, value);
			}
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject found in Engine.Active ())
				if (found.name == name) return found;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Active ().FindAll (found => found.tag == tag).ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found[0] : null;
		}

		internal void DestroyHierarchy ()
		{
			foreach (Transform child in transform.children.ToArray ()) child.gameObject.DestroyHierarchy ();
			transform.SetParent (null);
			foreach (Component component in components) component.destroyed = true;
			destroyed = true;
			Engine.scene.Remove (this);
		}

		internal GameObject Clone (Transform parent)
		{
			GameObject copy = new GameObject (name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.SetParent (parent);
			foreach (Component component in components)
			{
				Component copied = (Component)Activator.CreateInstance (component.GetType ());
				for (Type type = component.GetType (); type != typeof (MonoBehaviour) && type != typeof (Component); type = type.BaseType)
					foreach (FieldInfo info in type.GetFields (Engine.AnyInstance | BindingFlags.DeclaredOnly))
						info.SetValue (copied, info.GetValue (component));
				copied.gameObject = copy;
				copy.components.Add (copied);
			}
			foreach (Transform child in transform.children) child.gameObject.Clone (copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Calls the named method after the given seconds of game time.</summary>
		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (Tuple.Create (this, methodName, Time.time + time));
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; }
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);
		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public void SetParent (Transform parent)
		{
			parentTransform?.children.Remove (this);
			parentTransform = parent;
			parent?.children.Add (this);
		}
	}

	/// <summary>
	/// The engine's own part, driven by the host: creating prefabs, stepping frames, and clearing the scene.
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();
		internal static readonly List<Action> nextFrame = new List<Action> ();

		/// <summary>A prefab: an object kept outside the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab (string name)
		{
			GameObject prefab = new GameObject (name);
			prefab.asset = true;
			return prefab;
		}

		/// <summary>
		/// One frame: Start once, FixedUpdate with a fixed step times timeScale (none while it is 0),
		/// Update, then the Invokes that are due. A key release and the touches last one frame.
		/// </summary>
		public static void Step ()
		{
			foreach (Action action in nextFrame.ToArray ())
			{
				nextFrame.Remove (action);
				action ();
			}
			List<Component> running = new List<Component> ();
			foreach (GameObject gameObject in Active ()) running.AddRange (gameObject.components);
			foreach (Component component in running)
				if (!component.started && !component.destroyed)
				{
					component.started = true;
					Call (component, "Start");
				}
			Time.deltaTime = frameTime * Time.timeScale;
			if (Time.timeScale > 0)
				foreach (Component component in running) Call (component, "FixedUpdate");
			foreach (Component component in running) Call (component, "Update");
			Time.time += Time.deltaTime;
			Time.unscaledTime += frameTime;
			foreach (Tuple<MonoBehaviour, string, float> invoke in invokes.ToArray ())
				if (invoke.Item3 <= Time.time)
				{
					invokes.Remove (invoke);
					Call (invoke.Item1, invoke.Item2);
				}
			Input.releasedKeys.Clear ();
			Input.touches = new Touch[0];
		}

		/// <summary>Destroys every object, kept ones too, and forgets pending Invokes and input.</summary>
		public static void Clear ()
		{
			foreach (GameObject gameObject in scene.ToArray ()) gameObject.DestroyHierarchy ();
			invokes.Clear ();
			nextFrame.Clear ();
			Input.heldKeys.Clear ();
			Input.releasedKeys.Clear ();
			Time.timeScale = 1;
		}

		internal static List<GameObject> Active ()
		{
			return scene.FindAll (gameObject => gameObject.live && gameObject.activeInHierarchy);
		}

		internal static void Wake (GameObject gameObject)
		{
			if (!gameObject.live || !gameObject.activeInHierarchy) return;
			foreach (Component component in gameObject.components.ToArray ())
				if (!component.awoken)
				{
					component.awoken = true;
					Call (component, "Awake");
				}
			foreach (Transform child in gameObject.transform.children.ToArray ()) Wake (child.gameObject);
		}

		internal static void Call (Component component, string methodName)
		{
			if (component.destroyed || !component.gameObject.activeInHierarchy) return;
			MethodInfo method = component.GetType ().GetMethod (methodName, AnyInstance, null, Type.EmptyTypes, null);
			if (method != null) Call (component, method);
		}

		// An exception in a script is logged and the frame goes on, as in the engine.
		internal static void Call (Component component, MethodInfo method, params object[] arguments)
		{
			try
			{
				method.Invoke (component, arguments);
			}
			catch (TargetInvocationException ex)
			{
				Debug.Log (ex.InnerException);
			}
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color blue { get { return new Color (0, 0, 1, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The input state, set by the host before a frame step.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode> ();
		public static readonly HashSet<KeyCode> releasedKeys = new HashSet<KeyCode> ();
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static bool GetKey (KeyCode key) { return heldKeys.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return releasedKeys.Contains (key); }
	}

	public static class Mathf
	{
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random ();

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	/// <summary>Player preferences, kept in memory.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static void SetInt (string key, int value) { values[key] = value; }
		public static int GetInt (string key) { return values.TryGetValue (key, out object value) && value is int number ? number : 0; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static string GetString (string key) { return values.TryGetValue (key, out object value) && value is string text ? text : ""; }
		public static void Save () { }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Application
	{
		public static event Action quitting;
		public static string loadedLevelName { get; private set; } = "";

		/// <summary>Records the level and destroys every object that DontDestroyOnLoad does not keep.</summary>
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			foreach (GameObject gameObject in Engine.scene.ToArray ())
				if (ReferenceEquals (gameObject.transform.parent, null) && !gameObject.kept && gameObject.live)
					gameObject.DestroyHierarchy ();
		}

		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			quitting?.Invoke ();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public static class SystemInfo
	{
		/// <summary>Stable on this machine; a test may set it to play another device.</summary>
		public static string deviceUniqueIdentifier { get; set; } =
			Convert.ToHexString (SHA1.HashData (Encoding.UTF8.GetBytes (Environment.MachineName))).ToLowerInvariant ();
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Component
	{
		private float playingUntil;

		public AudioClip clip { get; set; }
		public bool isPlaying { get { return clip != null && Time.unscaledTime < playingUntil; } }

		/// <summary>Plays the clip for its length, in real time.</summary>
		public void Play ()
		{
			if (clip != null) playingUntil = Time.unscaledTime + clip.length;
		}
	}

	public class Sprite : Object
	{
	}

	public class Collider2D : Component
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
