// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members the scripts in src/
// call, plus Host, the engine's own part (build list, scene loads, frames, triggers, held keys).
// Nothing is rendered and there is no physics; Debug writes to standard error, as to a log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones a GameObject with its components into the loaded scene; its behaviours wake at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here: a component fails this cast, whereas Unity
			// clones the component's GameObject and returns the copy's component.
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in from.components)
				copy.Add((Component)c.MemberwiseClone());
			copy.SetActive(from.activeSelf);
			Host.Wake(copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		// Like Unity, a new object belongs to the loaded scene.
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.Objects.Add(this);
		}

		/// <summary>
		/// Only the flag changes. Unity also sends OnEnable or OnDisable to the object's
		/// behaviours, and this stub never calls either.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Searches only this object, whereas Unity also searches its children.
		/// </summary>
		public T GetComponentInChildren<T>() { return GetComponent<T>(); }

		public static GameObject Find(string name)
		{
			return Host.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	/// <summary>
	/// There is no enabled flag, so every behaviour on an active object is updated, whereas Unity
	/// skips disabled ones.
	/// </summary>
	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward
		{
			get
			{
				var q = rotation;
				return new Vector3(2 * (q.x * q.z + q.w * q.y), 2 * (q.y * q.z - q.w * q.x), 1 - 2 * (q.x * q.x + q.y * q.y));
			}
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Host.Objects.Where(o => o.activeSelf && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public void SetTextureOffset(string property, Vector2 offset)
		{
			if (property == "_MainTex") mainTextureOffset = offset;
		}
	}

	public class Renderer : Component
	{
		Material shared;
		public Material material { get { return shared ?? (shared = new Material()); } }
	}

	public class Collider : Component { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return $"({x:0.00}, {y:0.00})"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator -(Vector3 a) { return a * -1; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public override string ToString() { return $"({x:0.00}, {y:0.00}, {z:0.00})"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return MathF.Floor(f); }
		public static int FloorToInt(float f) { return (int)MathF.Floor(f); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();
		public static int GetInt(string key) { return saved.GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void DeleteAll() { saved.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Host.Scenes[loadedLevel].name; } }
		public static void LoadLevel(int index) { Host.pending = index; }
		/// <summary>
		/// An unknown name gives index -1, so nothing is loaded and nothing is reported; Unity logs
		/// an error instead.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(Array.FindIndex(Host.Scenes, s => s.name == name)); }
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public enum KeyCode { R }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.Held.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	// The engine's part: the build list, the loaded scene's objects, and the calls it makes to scripts.
	public static class Host
	{
		public static (string name, Action make)[] Scenes;
		public static List<GameObject> Objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
		internal static int pending = -1;

		public static void Load(int index)
		{
			pending = -1;
			foreach (var b in Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awake)) Call(b, "OnDestroy");
			Objects = new List<GameObject>();
			Application.loadedLevel = index;
			Console.WriteLine($"scene {Scenes[index].name} ({index})");
			Scenes[index].make();
			foreach (var o in Objects.ToList()) Wake(o);
			Begin();
		}

		internal static void Wake(GameObject o)
		{
			foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => o.activeSelf && !b.awake))
			{
				b.awake = true;
				Call(b, "Awake");
			}
		}

		// Start runs before a behaviour's first frame; a scene's first frame comes before any input.
		static void Begin()
		{
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
		}

		// One frame: Update for the behaviours of active objects, then a requested scene load.
		public static void Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			Begin();
			// Only Update is sent each frame. Unity also sends FixedUpdate and LateUpdate, which
			// no script receives here.
			foreach (var b in Behaviours().Where(b => b.gameObject.activeSelf)) Call(b, "Update");
			Flush();
		}

		public static void Flush()
		{
			if (pending >= 0) Load(pending);
		}

		public static void Enter(GameObject trigger, Collider other)
		{
			foreach (var b in trigger.components.OfType<MonoBehaviour>()) Call(b, "OnTriggerEnter", other);
		}

		public static List<MonoBehaviour> Behaviours()
		{
			return Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Call(MonoBehaviour b, string message, params object[] args)
		{
			var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == args.Length) m.Invoke(b, args);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
