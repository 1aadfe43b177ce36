// Stand-in for the Unity engine's player loop and its services (Time, Application, Input,
// PlayerPrefs, Resources, Debug, Screen): a plain, headless replacement that lets the game's
// scripts run. Not the engine itself: the program that plays the engine's part (example/)
// registers the scenes and assets, feeds the input and calls Host.Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The length of one frame in unscaled seconds.</summary>
		public const float FrameTime = 1f / 30f;

		/// <summary>The scenes Application.LoadLevel can load, by name: each builds its objects.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		/// <summary>Every line printed (Debug.Log, sounds, the services), in order.</summary>
		public static readonly List<string> Lines = new List<string>();
		/// <summary>The exceptions the scripts threw, which the engine logs and goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>The GUI.Label texts drawn in the last frame.</summary>
		public static readonly List<string> GuiLabels = new List<string>();
		public static TextWriter Out = Console.Out;

		public static bool QuitRequested { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static int loading;
		internal static bool buildingAssets;

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static string sceneToLoad;

		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		/// <summary>
		/// Starts the engine afresh: prefs read from dataPath, the assets built by registerAssets,
		/// then the first scene loaded and woken.
		/// </summary>
		public static void Start(string dataPath, Action registerAssets, string firstScene)
		{
			objects.Clear(); scripts.Clear(); colliders.Clear(); coroutines.Clear(); invokes.Clear();
			toDestroy.Clear(); assets.Clear(); touching.Clear(); Lines.Clear(); Errors.Clear(); GuiLabels.Clear();
			sceneToLoad = null;
			QuitRequested = false;
			Time.Reset();
			Input.Clear();
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = Path.GetFullPath(dataPath);
			Application.internetReachability = NetworkInterface.GetIsNetworkAvailable()
				? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			PlayerPrefs.Load();
			loading++;
			buildingAssets = true;
			try { registerAssets(); }
			finally { buildingAssets = false; loading--; }
			LoadScene(firstScene);
		}

		/// <summary>Makes the object an asset that Resources.Load and LoadAll find under that path.</summary>
		public static void AddAsset(string path, Object asset) { assets.Add(new KeyValuePair<string, Object>(path, asset)); }

		/// <summary>The machine's network state as the game sees it.</summary>
		public static void SetOnline(bool online)
		{
			Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		}

		/// <summary>Feeds a touch to the next frame.</summary>
		public static void Touch(Touch touch) { Input.frameTouches.Add(touch); }

		/// <summary>Feeds a key release to the next frame.</summary>
		public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }

		/// <summary>The saved prefs, one "key = value" a line.</summary>
		public static IEnumerable<string> SavedPrefs() { return PlayerPrefs.Lines(); }

		/// <summary>The active scene objects, in the order they were made.</summary>
		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.liveActive).ToList(); }

		public static void Print(string line)
		{
			Lines.Add(line);
			Out.WriteLine(line);
		}

		/// <summary>One frame: starts, triggers, Update, invokes, coroutines, LateUpdate, OnGUI, end of frame.</summary>
		public static void Step()
		{
			if (QuitRequested) return;
			Time.Advance(FrameTime);
			for (int i = 0; i < scripts.Count; i++)
			{
				MonoBehaviour s = scripts[i];
				if (!s.started && s.enableCalled && !s.destroyed)
				{
					s.started = true;
					Call(s, "Start");
				}
			}
			Physics.Step();
			CallAll("Update");
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.owner.destroyed || Time.time < inv.due || !invokes.Contains(inv)) continue;
				if (inv.rate > 0f) inv.due += inv.rate; else invokes.Remove(inv);
				Invoke(inv.owner, FindMethod(inv.owner.GetType(), inv.method, 0), null);
			}
			ResumeCoroutines(false);
			CallAll("LateUpdate");
			GuiLabels.Clear();
			CallAll("OnGUI");
			ResumeCoroutines(true);
			Input.Clear();
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			Sweep();
			if (sceneToLoad != null) LoadScene(sceneToLoad);
		}

		static void CallAll(string method)
		{
			int count = scripts.Count;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour s = scripts[i];
				if (s.started && s.enableCalled && !s.destroyed) Call(s, method);
			}
		}

		internal static void RequestLoad(string name) { sceneToLoad = name; }

		internal static void RequestQuit()
		{
			QuitRequested = true;
			PlayerPrefs.Save();
		}

		static void LoadScene(string name)
		{
			sceneToLoad = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.asset && g.transform.parentTransform is null) DestroyNow(g);
			Sweep();
			coroutines.Clear();
			invokes.Clear();
			touching.Clear();
			int first = objects.Count;
			loading++;
			try { Scenes[name](); }
			finally { loading--; }
			foreach (GameObject g in objects.Skip(first).ToArray())
				if (g.transform.parentTransform is null) g.Refresh();
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
		}

		internal static void Destroy(Object o)
		{
			if (o) toDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			GameObject g = o as GameObject;
			if (g is null)
			{
				o.destroyed = true;
				return;
			}
			if (g.destroyed) return;
			g.active = false;
			g.Refresh();
			if (!(g.transform.parentTransform is null)) g.transform.parentTransform.children.Remove(g.transform);
			MarkDestroyed(g);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) MarkDestroyed(child.owner);
		}

		static void Sweep()
		{
			objects.RemoveAll(g => g.destroyed);
			scripts.RemoveAll(s => s.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in objects)
			{
				if (!g.liveActive) continue;
				if (type == typeof(GameObject)) found.Add(g);
				else foreach (Component c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return Typed(type, found);
		}

		/// <summary>An array whose element type is the one asked for, as the engine returns.</summary>
		internal static Object[] Typed<T>(Type type, List<T> found) where T : Object
		{
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[])typed;
		}

		internal static Object LoadAsset(string path, Type type)
		{
			foreach (KeyValuePair<string, Object> a in assets)
			{
				if (a.Key != path) continue;
				if (type == null || type.IsInstanceOfType(a.Value)) return a.Value;
				GameObject g = a.Value as GameObject;
				if (!(g is null) && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
			}
			return null;
		}

		internal static Object[] LoadAllAssets(string folder)
		{
			return assets.Where(a => a.Key.StartsWith(folder + "/")).Select(a => a.Value).ToArray();
		}

		// Messages: the scripts' methods are found by name, whatever their access, as the engine does.

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour script, string method)
		{
			MethodInfo m = FindMethod(script.GetType(), method, 0);
			if (m != null) Invoke(script, m, null);
		}

		internal static object Invoke(MonoBehaviour script, MethodInfo method, object[] args)
		{
			try { return method.Invoke(script, args); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				string line = "Error: " + script.GetType().Name + "." + method.Name + ": " + inner.GetType().Name + ": " + inner.Message;
				string where = (inner.StackTrace ?? "").Split('\n').FirstOrDefault();
				Errors.Add(line + " " + where);
				Print(line);
				return null;
			}
		}

		internal static void Send(GameObject g, string name, object value, bool withValue, bool requireReceiver)
		{
			if (!g.liveActive) return;
			bool received = false;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script is null) continue;
				MethodInfo m = withValue ? FindMethod(script.GetType(), name, 1) : null;
				if (m != null) Invoke(script, m, new object[] { value });
				else if ((m = FindMethod(script.GetType(), name, 0)) != null) Invoke(script, m, null);
				received |= m != null;
			}
			if (!received && requireReceiver)
			{
				Errors.Add("SendMessage " + name + " has no receiver on " + g.name);
				Print("Error: SendMessage " + name + " has no receiver on " + g.name + "!");
			}
		}

		// Coroutines and invokes.

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Errors.Add("Error: coroutine of " + c.owner.GetType().Name + ": " + e.Message);
				Print("Error: coroutine of " + c.owner.GetType().Name + ": " + e.Message);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			// Only WaitForEndOfFrame and WaitForSeconds change when the routine resumes; any other
			// yielded value, a Coroutine included, waits one frame, whereas Unity holds the caller
			// until that coroutine has finished.
			object wait = c.routine.Current;
			c.atEndOfFrame = wait is WaitForEndOfFrame;
			c.readyFrame = c.atEndOfFrame ? Time.frameCount : Time.frameCount + 1;
			c.readyTime = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0f;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.atEndOfFrame != endOfFrame || c.owner.destroyed) continue;
				if (Time.frameCount >= c.readyFrame && Time.time >= c.readyTime) Resume(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner).ToArray())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + delay, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner) { invokes.RemoveAll(i => i.owner == (object)owner); }

		// Triggers: a pair of active colliders whose world boxes start to overlap.

		internal static class Physics
		{
			/// <summary>
			/// Any two enabled colliders on active objects whose boxes overlap raise OnTriggerEnter
			/// on both, checked once per frame; unlike Unity, neither needs to be a trigger or
			/// carry a Rigidbody, and no OnTriggerStay or OnTriggerExit is ever sent.
			/// </summary>
			internal static void Step()
			{
				List<KeyValuePair<Collider, Bounds>> live = new List<KeyValuePair<Collider, Bounds>>();
				foreach (Collider c in colliders)
					if (c.enabled && c.owner.liveActive) live.Add(new KeyValuePair<Collider, Bounds>(c, c.bounds));
				live.Sort((a, b) => a.Value.min.z.CompareTo(b.Value.min.z));
				HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
				List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
				for (int i = 0; i < live.Count; i++)
				{
					Bounds a = live[i].Value;
					for (int j = i + 1; j < live.Count && live[j].Value.min.z <= a.max.z; j++)
					{
						Bounds b = live[j].Value;
						if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y) continue;
						Collider first = live[i].Key, second = live[j].Key;
						if (first.id > second.id) { Collider t = first; first = second; second = t; }
						now.Add((first, second));
						if (!touching.Contains((first, second))) entered.Add((first, second));
					}
				}
				touching = now;
				foreach ((Collider a, Collider b) in entered)
				{
					if (!a.destroyed && !b.destroyed) a.owner.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					if (!a.destroyed && !b.destroyed) b.owner.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	/// <summary>Makes the copies that Instantiate returns.</summary>
	static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy;
			Host.loading++;
			try
			{
				copy = CopyTree(source, null, copies);
				foreach (KeyValuePair<Object, Object> pair in copies.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
			}
			finally { Host.loading--; }
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			copy.Refresh();
			return copies[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject g = new GameObject(source.name);
			g.tag = source.tag;
			g.isStatic = source.isStatic;
			g.active = source.active;
			copies[source] = g;
			copies[source.transform] = g.transform;
			if (!(parent is null))
			{
				g.transform.parentTransform = parent;
				parent.children.Add(g.transform);
			}
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				copies[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.owner, g.transform, copies);
			return g;
		}

		/// <summary>
		/// The engine copies what it saves of a script, its public fields; the stand-in's own
		/// components keep all their state. References into the copied hierarchy point at the copies.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				bool own = t.Assembly == typeof(Object).Assembly;
				// Private fields marked SerializeField, which Unity also copies, keep the initial
				// values the new script was created with here.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((own || f.IsPublic) && !f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), copies));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			Object o = value as Object;
			if (!(o is null)) return copies.TryGetValue(o, out Object copy) ? copy : o;
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array mapped = (Array)array.Clone();
				for (int i = 0; i < mapped.Length; i++) mapped.SetValue(Remap(mapped.GetValue(i), copies), i);
				return mapped;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
			{
				IList mapped = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) mapped.Add(Remap(item, copies));
				return mapped;
			}
			// An array or list of plain values is shared by the original and the clone here,
			// whereas Unity gives each clone its own copy of what it serializes.
			return value;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Grows by the fixed frame length, not by wall-clock time as in Unity, so a slow frame
		/// does not show in it.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		/// <summary>
		/// No FixedUpdate is ever sent in this stub, so this value has no effect; Unity calls
		/// FixedUpdate at this interval.
		/// </summary>
		public static float fixedDeltaTime = 0.02f;

		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Has no effect here: each frame lasts Host.FrameTime whatever this holds, while Unity
		/// paces its frames by it.
		/// </summary>
		public static int targetFrameRate = -1;
		public static string persistentDataPath { get; internal set; }
		public static NetworkReachability internetReachability { get; internal set; }

		/// <summary>Replaces the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.RequestLoad(name); }

		/// <summary>Ends the host's loop; the prefs are written out.</summary>
		public static void Quit() { Host.RequestQuit(); }
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Screen
	{
		public static int width = 720;
		/// <summary>
		/// Fixed at a portrait size and writable, whereas Unity reports the device's actual screen.
		/// </summary>
		public static int height = 1280;
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public int tapCount;
	}

	/// <summary>What the host fed this frame: touches and key releases; no mouse, no joystick.</summary>
	public static class Input
	{
		internal static readonly List<Touch> frameTouches = new List<Touch>();
		internal static readonly List<KeyCode> keysUp = new List<KeyCode>();

		internal static void Clear()
		{
			frameTouches.Clear();
			keysUp.Clear();
		}

		public static Touch[] touches { get { return frameTouches.ToArray(); } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// Always false, and mousePosition is always zero: a touch does not also count as a mouse
		/// click here, as it does in Unity by default.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static string[] GetJoystickNames() { return new string[0]; }
		public static float GetAxis(string axisName) { return 0f; }
	}

	/// <summary>One plain text file in Application.persistentDataPath, read at start.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

		/// <summary>
		/// Unity keeps prefs in the platform's own store rather than in persistentDataPath; here
		/// they sit in the data folder, and only int and string values survive a reload.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				if (parts[0] == "int") values[parts[1]] = int.Parse(parts[2]);
				else values[parts[1]] = parts[2];
			}
		}

		internal static IEnumerable<string> Lines() { return values.Select(v => v.Key + " = " + v.Value); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(FilePath, values.Select(v => (v.Value is int ? "int" : "string") + "\t" + v.Key + "\t" + v.Value));
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.LoadAsset(path, null); }
		public static Object Load(string path, Type systemTypeInstance) { return Host.LoadAsset(path, systemTypeInstance); }
		public static Object[] LoadAll(string path) { return Host.LoadAllAssets(path); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
	}
}
