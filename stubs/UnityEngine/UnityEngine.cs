// A plain stand-in for the Unity engine, which can't run here: just the objects, components,
// frame loop, input and prefs that the scripts in src/ call. No physics, rendering or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>
		/// Only a GameObject can be cloned here, and any other Object throws. Unity also clones a
		/// component together with its object.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (original as GameObject).copy() as T;

		public static void Destroy(Object o)
		{
			// Destruction happens at once here, while Unity delays it to the end of the frame.
			o.destroyed = true;
			if (o is GameObject g) {
				GameObject.all.Remove(g);
				foreach (var child in g.transform.children.ToList())
					Destroy(child.gameObject);
			}
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// In this stub SetActive only sets the flag, while Unity would also call OnEnable or
		/// OnDisable on the scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake is never called here, unlike Unity, which calls it as soon as a script is
			// added.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : Component =>
			!activeInHierarchy ? null : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		// Calls the method on every script of this object, as the engine delivers OnTriggerEnter.
		public void SendMessage(string methodName, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				Host.call(b, methodName, value);
		}

		internal GameObject copy()
		{
			var g = new GameObject(name + "(Clone)") { tag = tag, active = active };
			g.transform.localPosition = transform.localPosition;
			// Children are not cloned, and each component is a shallow copy. Unity clones the
			// whole hierarchy.
			foreach (var c in components.Skip(1))
				g.components.Add(c.copyTo(g));
			return g;
		}

		bool hasPath(string path)
		{
			var t = transform;
			foreach (var part in path.Split('/').Reverse()) {
				if (t == null || t.gameObject.name != part)
					return false;
				t = t.parent;
			}
			return true;
		}

		public static GameObject Find(string path) => all.FirstOrDefault(g => g.activeInHierarchy && g.hasPath(path));
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component copyTo(GameObject g)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;

		public Transform parent {
			get => _parent;
			set {
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public Transform root => _parent == null ? this : _parent.root;
		/// <summary>
		/// Sums local positions only, while Unity also applies each parent's rotation and scale.
		/// </summary>
		public Vector3 position => (_parent == null ? new Vector3() : _parent.position) + localPosition;
		public Transform Find(string childName) => children.Find(c => c.gameObject.name == childName);
		public Transform GetChild(int index) => children[index];
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class AudioSource : Behaviour
	{
		// No sound device: the clip is printed.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound: " + clip.name);
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains(Vector3 point)
		{
			var d = point - center;
			return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
		}
	}

	public struct Color
	{
		public float r, g, b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape = 27 }

	public static class Time
	{
		public static float timeScale = 1;
		public static float unscaledDeltaTime;
		public static float deltaTime => unscaledDeltaTime * timeScale;
	}

	public static class Input
	{
		// Set by the host: the device's tilt.
		public static Vector3 acceleration;
		internal static KeyCode? pressed, down;

		// For the host: the key reads as down in the next frame only.
		public static void Press(KeyCode key) => pressed = key;
		public static bool GetKeyDown(KeyCode key) => down == key;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs are kept in memory only, unlike Unity, which saves them to disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? (int)v : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) ? (string)v : defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	// For the host (the example and the tests): the engine's frame loop and a scene load.
	public static class Host
	{
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		// One frame: OnEnable and Start on each script met for the first time, then Update on all.
		public static void Step(float deltaTime = 0.02f)
		{
			Time.unscaledDeltaTime = deltaTime;
			Input.down = Input.pressed;
			Input.pressed = null;
			var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			var fresh = live.Where(started.Add).ToList();
			foreach (var b in fresh)
				call(b, "OnEnable");
			foreach (var b in fresh)
				call(b, "Start");
			foreach (var b in live)
				if (!b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.enabled)
					call(b, "Update");
		}

		internal static void call(MonoBehaviour b, string methodName, params object[] args)
		{
			var m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Clears the scene and time for the next scene; prefs stay, as across scene loads.
		public static void Reset()
		{
			GameObject.all.Clear();
			started.Clear();
			Time.timeScale = 1;
			Input.acceleration = new Vector3();
			Input.pressed = Input.down = null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
