// Stand-in for the Unity engine: only the members that src/ and example/ call, written from
// those callers. No renderer, no sound, no physics. Engine is the stand-in's own frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones the object, each component with its field values, and its children
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Clone(original, null);
			// Unlike Unity, whose Instantiate copies only serialized fields, remaps references
			// into the new hierarchy and runs Awake at once, this stub copies every field as is
			// and leaves Awake and Start to Engine.Frame.
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			return clone;
		}

		static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject clone = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			clone.tag = original.tag;
			clone.SetActive(original.activeSelf);
			clone.transform.position = original.transform.position;
			clone.transform.SetParent(parent);
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component copy = clone.AddComponent(component.GetType());
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(copy, field.GetValue(component));
			}
			for (int i = 0; i < original.transform.childCount; i++)
				Clone(original.transform.GetChild(i).gameObject, clone.transform);
			return clone;
		}
	}

	public class GameObject : Object
	{
		// The loaded scene's objects
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type type in components.Where(t => t != typeof(RectTransform)))
				AddComponent(type);
			scene.Add(this);
		}

		// The stand-in's own: an object that the scene holds for Instantiate, never found
		public static GameObject Prefab(string name, params Type[] components)
		{
			GameObject prefab = new GameObject(name, components);
			scene.Remove(prefab);
			return prefab;
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity would also call OnEnable or OnDisable at once,
			// which this stub never does.
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws; results come in the order objects were created.
			return scene.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		internal void Call(string method)
		{
			try
			{
				GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class Transform : Component
	{
		Vector3 localPosition;
		List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		// World space; a child moves with its parent
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			// The world position is the parent's position plus an offset, ignoring the parent
			// rotation and scale that Unity applies.
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		// Keeps the world position
		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public int childCount
		{
			get { return children.Count; }
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMax = new Vector2(1, 1);
		public Vector2 offsetMin;
		public Vector2 offsetMax;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		// Equal within Unity's tolerance
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		/// <summary>
		/// Every vector hashes to 0 here, unlike Unity, which hashes from the components.
		/// </summary>
		public override int GetHashCode() { return 0; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float distance = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return distance <= maxDistanceDelta || distance == 0 ? target : current + d * (maxDistanceDelta / distance);
		}
	}

	// Nothing here rotates
	public struct Quaternion
	{
		/// <summary>
		/// Both members return the all-zero default, so Euler ignores its angles and identity is
		/// not Unity's (0,0,0,1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion();
		}
	}

	public static class Mathf
	{
		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// The text file Resources/<path>.txt beside the program, or null
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class PlayerPrefs
	{
		// The stand-in's own: the plain text file that keeps the values between runs
		public static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "maze-game", "playerprefs.txt");
		static Dictionary<string, string> values;
		static string loadedFile;

		static Dictionary<string, string> Values()
		{
			if (loadedFile != file)
			{
				loadedFile = file;
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
						values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
			}
			return values;
		}

		static void Set(string key, string value)
		{
			Values()[key] = value;
			// Every set and delete rewrites the file at once, unlike Unity, which writes
			// PlayerPrefs to disk on Save or on quit.
			Save();
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, values.Select(v => v.Key + "\t" + v.Value));
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString());
		}

		public static string GetString(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static void DeleteKey(string key)
		{
			Values().Remove(key);
			Save();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		UpArrow,
		DownArrow,
		LeftArrow,
		RightArrow,
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.pressed.Contains(key);
		}
	}

	public static class Screen
	{
		// Settable here: a phone's 1920 px at 320 dpi
		public static int height = 1920;
		public static float dpi = 320;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s here, where Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime = 1f / 60;
		public static float time;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string name)
		{
			return bools.ContainsKey(name) && bools[name];
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}
	}

	public class AudioSource : Behaviour
	{
		// No sound: a clip plays for a second of frame time
		float playedAt = float.MinValue;

		public void Play()
		{
			playedAt = Time.time;
		}

		public bool isPlaying
		{
			get { return Time.time < playedAt + 1; }
		}
	}

	public class BoxCollider2D : Behaviour
	{
	}

	public class SpriteRenderer : Behaviour
	{
	}

	// The stand-in's own: what Unity does that the scripts never call
	public static class Engine
	{
		// The builder of each scene index, registered by the host
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static int? sceneToLoad;
		internal static List<Action> nextFrame = new List<Action>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		// Keys held down for the next frame
		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		// A scene load or an ad callback waits for a frame
		public static bool busy
		{
			get { return sceneToLoad != null || nextFrame.Count > 0; }
		}

		public static void Frame()
		{
			if (sceneToLoad != null)
			{
				int index = sceneToLoad.Value;
				sceneToLoad = null;
				GameObject.scene.Clear();
				scenes[index]();
			}
			List<Action> due = nextFrame;
			nextFrame = new List<Action>();
			due.ForEach(a => a());
			// Every Awake, of objects made in an Awake too, runs before any Start
			for (List<MonoBehaviour> ready = Behaviours(b => !b.awake); ready.Count > 0; ready = Behaviours(b => !b.awake))
				ready.ForEach(b => { b.awake = true; b.Call("Awake"); });
			Behaviours(b => !b.started && b.enabled).ForEach(b => { b.started = true; b.Call("Start"); });
			Behaviours(b => b.enabled).ForEach(b => { if (b.gameObject.activeInHierarchy) b.Call("Update"); });
			pressed.Clear();
			Time.time += Time.deltaTime;
		}

		static List<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> which)
		{
			return GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(which).ToList();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		// The stand-in's own: every event sent, for the example and tests to read
		public static List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine("analytics: " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
			events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the next frame
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.sceneToLoad = sceneBuildIndex;
		}
	}
}
