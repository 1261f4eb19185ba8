// Stand-in for the Unity engine's player loop: the host that runs frames, loads scenes by index
// with the builders it is given, keeps prefabs aside and copies them; with Time and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Builds the objects of a scene; Application.LoadLevel runs it.</summary>
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<Coroutine> invokes = new List<Coroutine> ();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		internal static double now, levelStart;
		internal static int frame, pendingLevel = -1;
		const double epsilon = 1e-6;

		/// <summary>Empties the world and every stand-in's state.</summary>
		public static void reset ()
		{
			objects.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			doomed.Clear ();
			scenes.Clear ();
			now = levelStart = 0;
			frame = 0;
			pendingLevel = -1;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Application.loadedLevel = 0;
			Application.lastOpenedURL = null;
			Application.quitRequested = false;
			AudioListener.pause = false;
			PlayerPrefs.DeleteAll ();
			Random.InitState (1);
			Social.reset ();
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear ();
			Soomla.Store.SoomlaStore.reset ();
			GooglePlayGames.PlayGamesPlatform.Instance = new GooglePlayGames.PlayGamesPlatform ();
		}

		/// <summary>An object set aside to be copied: its scripts do not run and Find does not see it.</summary>
		public static GameObject prefab (string name)
		{
			GameObject go = new GameObject (name);
			go.prefab = true;
			return go;
		}

		public static void run (float seconds, float dt = 0.02f)
		{
			for (double t = dt; t <= seconds + epsilon; t += dt) step (dt);
		}

		/// <summary>One frame: Awake/OnEnable of new objects, Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate.</summary>
		public static void step (float dt = 0.02f)
		{
			loadPending ();
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			now += Time.deltaTime;
			// Objects created since the last frame get Awake and OnEnable only here, unlike Unity,
			// which calls them as soon as a script is added to an active object.
			for (int i = 0; i < objects.Count; i++)
				if (objects[i].live && objects[i].activeInHierarchy) wake (objects[i], false);
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				if (go.live) foreach (Component c in go.components) if (c is MonoBehaviour b && b.awoken) scripts.Add (b);
			foreach (MonoBehaviour b in scripts)
				if (!b.started && b.isActiveAndEnabled) { b.started = true; call (b, "Start", null); }
			// FixedUpdate runs exactly once per frame, on the frame's own time step. Unity instead
			// calls it zero or more times a frame, on a fixed step of Time.fixedDeltaTime. A frame
			// whose deltaTime is 0, as when timeScale is 0, skips it here.
			if (Time.deltaTime > 0) each (scripts, "FixedUpdate");
			each (scripts, "Update");
			foreach (Coroutine c in coroutines.ToArray ())
				if (!c.done && c.resumeFrame <= frame && now + epsilon >= c.resumeAt) advance (c);
			coroutines.RemoveAll (c => c.done);
			foreach (Coroutine i in invokes.ToArray ())
				if (now + epsilon >= i.resumeAt && invokes.Remove (i) && !i.owner.destroyed) call (i.owner, i.name, null);
			each (scripts, "LateUpdate");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray ())
				if (now + epsilon >= d.Value) { doomed.Remove (d); destroyNow (d.Key); }
			loadPending ();
		}

		static void each (List<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour b in scripts) if (b.started && b.isActiveAndEnabled) call (b, message, null);
		}

		/// <summary>Calls a method by name whatever its access; null when the script has none.</summary>
		internal static object call (MonoBehaviour target, string name, object value)
		{
			MethodInfo m = find (target.GetType (), name);
			if (m == null) return null;
			try {
				return m.Invoke (target, m.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		static MethodInfo find (Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (methods.TryGetValue (key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof (MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length <= 1) { found = m; break; }
			return methods[key] = found;
		}

		internal static void advance (Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext ()) { c.done = true; return; }
			c.resumeFrame = frame + 1;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? now + w.seconds : now;
		}

		/// <summary>Awake and OnEnable for the scripts of a subtree that is now active; OnDisable when it is not.</summary>
		internal static void activeChanged (GameObject go, bool nowActive)
		{
			if (!go.live) return;
			if (nowActive) wake (go, true);
			else foreach (GameObject o in subtree (go)) foreach (Component c in o.components.ToArray ())
				if (c is MonoBehaviour b) disable (b);
		}

		static void wake (GameObject go, bool deep)
		{
			foreach (GameObject o in deep ? subtree (go) : new List<GameObject> { go })
				foreach (Component c in o.components.ToArray ())
					if (c is MonoBehaviour b && !b.destroyed && o.activeInHierarchy) {
						if (!b.awoken) { b.awoken = true; call (b, "Awake", null); }
						if (b.enabled && !b.onEnabled && o.activeInHierarchy) { b.onEnabled = true; call (b, "OnEnable", null); }
					}
		}

		static void disable (MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines) if (c.owner == b) c.done = true;
			if (b.onEnabled) { b.onEnabled = false; call (b, "OnDisable", null); }
		}

		internal static void enabledChanged (MonoBehaviour b)
		{
			if (!b.awoken || !b.owner.live || !b.owner.activeInHierarchy) return;
			if (b.enabled && !b.onEnabled) { b.onEnabled = true; call (b, "OnEnable", null); }
			else if (!b.enabled && b.onEnabled) { b.onEnabled = false; call (b, "OnDisable", null); }
		}

		static List<GameObject> subtree (GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			for (int i = 0; i < all.Count; i++) foreach (Transform t in all[i].transform.children) if (t.gameObject.active) all.Add (t.gameObject);
			return all;
		}

		internal static void destroyLater (Object obj, float t)
		{
			if (!ReferenceEquals (obj, null)) doomed.Add (new KeyValuePair<Object, double> (obj, now + t));
		}

		static void destroyNow (Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component c && !(obj is Transform)) {
				if (c is MonoBehaviour b) disable (b);
				c.owner.components.Remove (c);
				c.destroyed = true;
				return;
			}
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			if (go.live && go.activeInHierarchy) activeChanged (go, false);
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove (go.transform);
			go.transform.parentTransform = null;
			List<GameObject> all = new List<GameObject> { go };
			for (int i = 0; i < all.Count; i++) foreach (Transform t in all[i].transform.children) all.Add (t.gameObject);
			foreach (GameObject o in all) {
				o.destroyed = true;
				foreach (Component part in o.components) part.destroyed = true;
				objects.Remove (o);
			}
		}

		static void loadPending ()
		{
			if (pendingLevel < 0) return;
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray ())
				if (!go.destroyed && go.transform.parent == null && !go.prefab && !go.persistent) destroyNow (go);
			Application.loadedLevel = level;
			levelStart = now;
			if (scenes.TryGetValue (level, out Action build)) build ();
		}

		/// <summary>Copies a hierarchy with its components' fields; references inside the copy point into the copy.</summary>
		internal static Object instantiate (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object> ();
			GameObject copy = copyTree (source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>> (map))
				if (pair.Key is Component && !(pair.Key is Transform)) copyFields (pair.Key, pair.Value, map);
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			if (copy.activeInHierarchy) wake (copy, true);
			return (Object)map[original];
		}

		static GameObject copyTree (GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component made = (Component)Activator.CreateInstance (c.GetType (), true);
				copy.attach (made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = copyTree (child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add (childCopy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Private fields are copied too, unless they are marked NonSerialized. Unity's Instantiate
		/// copies only public fields and fields marked SerializeField, and leaves the rest at their
		/// defaults.
		/// </summary>
		static void copyFields (object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType (); t != typeof (Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized) f.SetValue (to, remap (f.GetValue (from), map));
		}

		static object remap (object value, Dictionary<object, object> map)
		{
			if (value == null || value is string) return value;
			if (map.TryGetValue (value, out object mapped)) return mapped;
			if (value is Material m) return m.copy ();
			if (value is Array a) {
				Array arr = (Array)a.Clone ();
				for (int i = 0; i < arr.Length; i++) arr.SetValue (remap (arr.GetValue (i), map), i);
				return arr;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				IList made = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) made.Add (remap (item, map));
				return made;
			}
			return value;
		}
	}

	public static class Time
	{
		/// <summary>Seconds of the last frame, scaled by timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Host.now; } }
		public static float timeSinceLevelLoad { get { return (float)(Host.now - Host.levelStart); } }
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string lastOpenedURL;
		public static bool quitRequested;

		/// <summary>Loads the scene at the end of the frame: every object not kept by DontDestroyOnLoad goes.</summary>
		public static void LoadLevel (int index) { Host.pendingLevel = index; }
		/// <summary>
		/// This only records the request, and the run goes on, whereas Unity closes a player build.
		/// </summary>
		public static void Quit () { quitRequested = true; }
		/// <summary>
		/// This records the address and opens nothing, unlike Unity, which hands it to the system
		/// to open.
		/// </summary>
		public static void OpenURL (string url) { lastOpenedURL = url; }
	}
}
