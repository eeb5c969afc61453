// Plain stand-in for the Unity 4 player loop (not the engine): the host's side that the example and the tests
// drive — scene builders, Resources, prefabs, frames — and the lifecycle, messages, coroutines, invokes,
// destroys and scene loads that the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class InvokeEntry { public MonoBehaviour target; public string method; public float at; public float rate; }

		public static float frameStep = 0.02f;
		public static bool quitRequested;
		public static string openedURL;
		public static readonly List<Exception> errors = new List<Exception>();

		internal static bool makingPrefab;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly List<Component> wakeQueue = new List<Component>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static readonly HashSet<string> reported = new HashSet<string>();
		static int buildDepth;
		static bool inFrame;
		static bool loading;
		static string pendingLoad;
		static AsyncOperation pendingOperation;

		// ---- the host's part ----

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear(); sceneOrder.Clear();
			wakeQueue.Clear(); errors.Clear(); reported.Clear(); Resources.assets.Clear(); PlayerPrefs.values.Clear();
			Physics.touching.Clear(); Physics.ignored.Clear();
			Input.touches.Clear(); Input.keys.Clear(); Input.keysDown.Clear(); Input.mouseButtons.Clear(); Input.mouseButtonsDown.Clear();
			buildDepth = 0; inFrame = false; loading = false; makingPrefab = false; pendingLoad = null; pendingOperation = null;
			quitRequested = false; openedURL = null;
			Time.time = 0; Time.realtimeSinceStartup = 0; Time.timeScale = 1; Time.deltaTime = frameStep; Time.frameCount = 0; Time.levelLoadTime = 0;
			Screen.width = 1280; Screen.height = 720;
			Application.loadedLevelName = "";
			QualitySettings.level = 3; RenderSettings.fog = false;
			Random.generator = new System.Random(1);
			// the ad SDKs' static events lose the handlers of the run before
			foreach (Type t in typeof(Host).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly) f.SetValue(null, null);
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		public static void RegisterResource(string path, Object asset) { Resources.assets[path] = asset; }

		public static GameObject MakePrefab(string name)
		{
			makingPrefab = true;
			try { return new GameObject(name); } finally { makingPrefab = false; }
		}

		// Runs code that makes objects the way a scene load does: all are made first, then woken in order.
		public static void Build(Action build)
		{
			buildDepth++;
			try { build(); }
			finally { buildDepth--; }
			if (buildDepth > 0) return;
			while (wakeQueue.Count > 0)
			{
				Component c = wakeQueue[0];
				wakeQueue.RemoveAt(0);
				Wake(c);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / frameStep);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			inFrame = true;
			// Unlike Unity, where realtimeSinceStartup follows the wall clock, real time here
			// grows by exactly frameStep each frame while scaled time grows by frameStep times
			// timeScale: at frameStep 0.02 and timeScale 0, a frame adds 0.02 to
			// realtimeSinceStartup and nothing to Time.time.
			Time.deltaTime = frameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += frameStep;
			Time.frameCount++;
			foreach (MonoBehaviour mb in Behaviours())
				if (Runs(mb) && !mb.started) { mb.started = true; Call(mb, "Start", null); }
			foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb) && mb.started) Call(mb, "Update", null);
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb) && mb.started) Call(mb, "LateUpdate", null);
			// Unlike Unity, no FixedUpdate is ever called, and physics steps after LateUpdate
			// rather than before Update.
			Physics.Step(Time.deltaTime);
			Render();
			// Due destroys are carried out here, after Render, whereas Unity finishes pending
			// destroys before it renders the frame.
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (Time.time >= d.Value - 1e-4f) { destroys.Remove(d); DestroyNow(d.Key); }
			Input.keysDown.Clear();
			Input.mouseButtonsDown.Clear();
			inFrame = false;
			if (pendingLoad != null) Load();
		}

		// ---- lifecycle ----

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

		// Wakes a new component in the scene: a behaviour gets Awake and OnEnable, a particle system plays unless playOnAwake is off.
		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			ParticleSystem ps = c as ParticleSystem;
			if ((mb == null && ps == null) || (mb != null && mb.awoken) || c.destroyed || c.gameObject.isPrefab || !c.gameObject.activeInHierarchy) return;
			if (buildDepth > 0) { if (!wakeQueue.Contains(c)) wakeQueue.Add(c); return; }
			if (ps != null) { if (ps.playOnAwake) ps.Play(); return; }
			mb.awoken = true;
			Call(mb, "Awake", null);
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (!mb.awoken) { if (active) Wake(mb); }
				else if (mb.enabled) Call(mb, active ? "OnEnable" : "OnDisable", null);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
		}

		// Rendering, plain: each enabled camera's object gets OnPreRender and OnPostRender around the render, and an
		// enabled Renderer's object gets OnBecameVisible/OnBecameInvisible when it comes into or leaves the main camera's view.
		static void Render()
		{
			Camera main = Camera.main;
			List<Camera> cameras = new List<Camera>();
			foreach (GameObject go in objects.ToArray())
				if (go.camera != null && go.camera.enabled && go.activeInHierarchy) cameras.Add(go.camera);
			foreach (Camera cam in cameras) cam.gameObject.SendMessage("OnPreRender", null, SendMessageOptions.DontRequireReceiver);
			foreach (GameObject go in objects.ToArray())
			{
				Renderer r = go.renderer;
				if (r == null || go.destroyed) continue;
				// Only the main camera's view counts here, while in Unity a renderer seen by any
				// camera counts as visible.
				bool sees = r.enabled && go.activeInHierarchy && main != null && main.enabled && main.Sees(go.transform.position);
				if (sees == r.visible) continue;
				r.visible = sees;
				if (go.activeInHierarchy) go.SendMessage(sees ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
			}
			foreach (Camera cam in cameras) cam.gameObject.SendMessage("OnPostRender", null, SendMessageOptions.DontRequireReceiver);
		}

		// Calls a method by name on one behaviour, with the argument where it takes one; an IEnumerator result runs as a coroutine.
		internal static bool Call(MonoBehaviour target, string name, object arg)
		{
			MethodInfo[] pair = Methods(target.GetType(), name);
			MethodInfo m = pair[1] != null && (arg != null || pair[0] == null) ? pair[1] : pair[0];
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			if (args != null && arg != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
			{
				if (pair[0] == null) return false;
				m = pair[0];
				args = null;
			}
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator) StartCoroutine(target, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException, target, name); }
			return true;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] pair;
			if (methods.TryGetValue(key, out pair)) return pair;
			pair = new MethodInfo[2];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && n < 2 && pair[n] == null) pair[n] = m;
				}
			methods[key] = pair;
			return pair;
		}

		static void Report(Exception e, Object target, string where)
		{
			errors.Add(e);
			string key = e.GetType().Name + e.Message + where + target.GetType().Name;
			if (reported.Add(key))
				Console.Error.WriteLine("[engine] " + e.GetType().Name + " in " + target.GetType().Name + "." + where + ": " + e.Message
					+ Environment.NewLine + e.StackTrace);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, startFrame = Time.frameCount };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Report(e, c.owner, "coroutine"); return; }
			c.waitingFor = c.routine.Current;
			WaitForSeconds wait = c.waitingFor as WaitForSeconds;
			if (wait != null) c.resumeAt = Time.time + wait.seconds;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; routines.Remove(c); continue; }
				if (c.startFrame == Time.frameCount) { c.startFrame = -1; continue; }
				object w = c.waitingFor;
				if (w is WaitForSeconds && Time.time < c.resumeAt - 1e-4f) continue;
				if (w is Coroutine && !((Coroutine)w).done) continue;
				if (w is AsyncOperation && !((AsyncOperation)w).isDone) continue;
				Step(c);
				if (c.done) routines.Remove(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + time, rate = rate });
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.at - 1e-4f || !invokes.Contains(i)) continue;
				if (i.rate > 0f) i.at += i.rate; else invokes.Remove(i);
				Call(i.target, i.method, null);
			}
		}

		// ---- destroy, instantiate, load ----

		internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			MonoBehaviour mb = obj as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
				Call(mb, "OnDestroy", null);
			}
			obj.destroyed = true;
			if (comp != null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject copy = CloneTree(source, map, sources);
			foreach (Component c in sources) CopyFields(c, (Component)map[c], map);
			copy.name = source.name + "(Clone)";
			copy.transform.parentTransform = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in sources) Wake((Component)map[c]);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPos = source.transform.localPos;
			copy.transform.localRot = source.transform.localRot;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
				sources.Add(c);
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map, sources);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		// Unity copies what it serializes: the public fields of the game's classes, the whole state of its own.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Host).Assembly;
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unity also copies private fields marked SerializeField, which keep their
					// constructor values in this copy. A public List, Dictionary or plain object
					// ends up shared by reference between the original and the copy, where Unity
					// gives the copy its own list or leaves a type it doesn't serialize at its
					// initial value.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(engineType || f.IsPublic)) continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			System.Array array = value as System.Array;
			if (array != null)
			{
				System.Array copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static AsyncOperation RequestLoad(string name)
		{
			pendingLoad = name;
			pendingOperation = new AsyncOperation();
			AsyncOperation op = pendingOperation;
			if (!inFrame && !loading) Load();
			return op;
		}

		static void Load()
		{
			string name = pendingLoad;
			AsyncOperation op = pendingOperation;
			pendingLoad = null;
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Console.Error.WriteLine("[engine] Level '" + name + "' couldn't be loaded: no scene builder"); return; }
			List<GameObject> kept = new List<GameObject>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.transform.parentTransform != null) continue;
				if (go.keepOnLoad) kept.Add(go); else DestroyNow(go);
			}
			destroys.RemoveAll(d => !Object.Alive(d.Key));
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.time;
			loading = true;
			try { Build(build); } finally { loading = false; }
			op.isDone = true;
			foreach (GameObject go in kept) if (!go.destroyed) go.SendMessage("OnLevelWasLoaded", sceneOrder.IndexOf(name), SendMessageOptions.DontRequireReceiver);
		}
	}
}
