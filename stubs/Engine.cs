// Stand-in for the Unity engine, not Unity itself: the frame loop, lifecycle, coroutines, copies and scene loading,
// with the static engine classes that src/ calls. Engine is the host's handle: it builds scenes and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Step advances time by this fixed 1/30 s times Time.timeScale, unlike Unity, where
		/// frame length varies.
		/// </summary>
		public const float FrameLength = 1f / 30;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static double time;
		internal static int frame;
		internal static string pendingLevel;
		static bool building;

		public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

		public static void Reset()
		{
			roots.Clear();
			prefabs.Clear();
			coroutines.Clear();
			destroys.Clear();
			keys.Clear();
			Scenes.Clear();
			PlayerPrefs.DeleteAll();
			time = 0;
			frame = 0;
			Time.timeScale = 1;
			pendingLevel = null;
		}

		/// <summary>Builds objects with Awake and OnEnable held back until all of them stand.</summary>
		public static void Build(Action build)
		{
			building = true;
			build();
			building = false;
			foreach (GameObject root in roots.ToList()) Sync(root);
		}

		/// <summary>Takes a built object out of the scene as the prefab that Resources.Load finds under path.</summary>
		public static void AddPrefab(string path, GameObject prefab)
		{
			roots.Remove(prefab);
			prefabs[path] = prefab;
		}

		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
		}

		public static void Step()
		{
			frame++;
			float deltaTime = FrameLength * Time.timeScale;
			time += deltaTime;
			List<Behaviour> live = Active().SelectMany(go => go.components.OfType<Behaviour>()).Where(b => b.live).ToList();
			foreach (Behaviour b in live)
			{
				if (b.live && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (Behaviour b in live)
				if (b.live && b.started) b.Tick(deltaTime);
			foreach (Coroutine c in coroutines.ToList())
				if (!c.endOfFrame && c.frame < frame && time + 1e-6 >= c.at) Run(c);
			foreach (Coroutine c in coroutines.ToList())
				if (c.endOfFrame) Run(c);
			foreach (KeyValuePair<GameObject, double> d in destroys.ToList())
			{
				if (time + 1e-6 < d.Value) continue;
				destroys.Remove(d);
				Kill(d.Key);
			}
			keys.Clear();
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject root in roots.ToList())
				if (!root.kept) Kill(root);
			Build(Scenes[level]);
		}

		internal static IEnumerable<GameObject> Active()
		{
			Stack<GameObject> stack = new Stack<GameObject>(roots.AsEnumerable().Reverse());
			while (stack.Count > 0)
			{
				GameObject go = stack.Pop();
				if (!go.active) continue;
				yield return go;
				for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
			}
		}

		static bool InScene(GameObject go)
		{
			Transform t = go.transform;
			while ((object)t.parent != null) t = t.parent;
			return roots.Contains(t.gameObject);
		}

		/// <summary>Brings every behaviour of go and below in line with its object's state: Awake once, then
		/// OnEnable or OnDisable, and stops the coroutines of objects that are no longer active.</summary>
		internal static void Sync(GameObject go)
		{
			if (building || !InScene(go)) return;
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
			{
				if (!go.destroyed && go.activeInHierarchy && !b.awoken)
				{
					b.awoken = true;
					b.Call("Awake");
				}
				bool on = !go.destroyed && go.activeInHierarchy && b.enabled;
				if (on && !b.live)
				{
					b.live = true;
					b.Enabled();
				}
				else if (!on && b.live)
				{
					b.live = false;
					b.Disabled();
				}
			}
			if (go.destroyed || !go.activeInHierarchy)
			{
				foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner.go, go)).ToList())
				{
					c.stopped = true;
					coroutines.Remove(c);
				}
			}
			foreach (Transform child in go.transform.children.ToList()) Sync(child.gameObject);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			MarkDestroyed(go);
			Sync(go);
			if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static void Run(Coroutine c)
		{
			if (c.stopped) return;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Log(e);
				more = false;
			}
			if (!more || c.stopped)
			{
				coroutines.Remove(c);
				return;
			}
			if (!coroutines.Contains(c)) coroutines.Add(c);
			object wait = c.routine.Current;
			c.frame = frame;
			c.endOfFrame = wait is WaitForEndOfFrame;
			c.at = time + (wait is WaitForSeconds ? ((WaitForSeconds)wait).seconds : 0);
		}

		internal static GameObject Clone(GameObject original, Vector3 position)
		{
			bool wasBuilding = building;
			building = true;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Transform || pair.Key is GameObject) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) f.SetValue(pair.Value, MapValue(f.GetValue(pair.Key), map));
				}
				if (pair.Key is Behaviour) ((Behaviour)pair.Value).CopyEnabled((Behaviour)pair.Key);
			}
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			building = wasBuilding;
			Sync(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.active = original.active;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(n);
				map[c] = n;
			}
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}

		internal static void SendMessage(GameObject go, string method)
		{
			foreach (Behaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.Call(method);
		}

		internal static void Sound(AudioClip clip)
		{
			Camera camera = Camera.main;
			AudioListener listener = camera == null ? null : camera.GetComponent<AudioListener>();
			if (listener != null && listener.enabled && clip != null) Console.WriteLine("sound: " + clip.name);
		}

		internal static void Log(Exception e)
		{
			Console.Error.WriteLine("error: " + e);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get { return (float)Engine.time; } }
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only L, Q and W exist here, unlike Unity's KeyCode, which lists every key.
		/// </summary>
		L,
		Q,
		W
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			// Only the int overload exists here; Unity also has a float Range.
			return random.Next(min, max);
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// Only the int Clamp and FloorToInt are given, while Unity's Mathf also has float
		/// overloads and much more.
		/// </summary>
		public static int Clamp(int value, int min, int max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		/// <summary>
		/// Save does nothing, and prefs live only in memory until DeleteAll or process exit, unlike
		/// Unity, which writes them to persistent storage.
		/// </summary>
		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			// Finds only objects registered through Engine.AddPrefab, not assets in Resources
			// folders as Unity does.
			GameObject prefab;
			return Engine.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}
	}
}
