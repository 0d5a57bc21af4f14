// Stand-in for the Unity 4 engine: the host's entry (Engine) and the player loop it runs: scene
// building and loading, Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/OnDisable/OnDestroy,
// coroutines, messages by name, Find, Destroy and Instantiate. Tests and the example drive the game
// through Engine alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FixedStep = 0.02f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building;
		static double fixedTime;
		internal static double time;
		internal static int frame;
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;
		/// <summary>Errors the game logged (Debug.LogError and exceptions thrown by scripts).</summary>
		public static readonly List<string> Errors = new List<string>();
		internal static event Action Resetting;
		internal static event Action FrameStarting;

		/// <summary>Registers the builder that Application.LoadLevel calls for a scene name.</summary>
		public static void Scene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Builds objects as a scene load does: Awake and OnEnable run once all exist.</summary>
		public static void Build(Action builder)
		{
			building++;
			try { builder(); }
			finally { building--; }
			if (building == 0) {
				var awake = pendingAwake.ToList();
				pendingAwake.Clear();
				foreach (MonoBehaviour mb in awake) Wake(mb);
			}
		}

		/// <summary>Loads a scene at once, as Application.LoadLevel does at the end of a frame.</summary>
		public static void LoadScene(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.Where(o => !o.persistent && !o.asset && o.transform.parent == null).ToList())
				DestroyNow(go);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			Action builder;
			if (scenes.TryGetValue(name, out builder)) Build(builder);
			else Debug.LogError("Level '" + name + "' couldn't be loaded: no scene builder registered");
			if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation = null; }
		}

		/// <summary>Runs frames of 0.02 s times Time.timeScale.</summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Ends every object and coroutine, clears time and forgets unsaved PlayerPrefs, as an app restart.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			objects.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); coroutines.Clear(); Errors.Clear();
			time = fixedTime = 0; frame = 0; pendingLevel = null; pendingOperation = null;
			Time.timeScale = 1; Time.deltaTime = 0; Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = "";
			Screen.width = 1280; Screen.height = 720;
			AudioListener.pause = false;
			// With a fixed seed, every run draws the same numbers, unlike Unity, which seeds its
			// generator differently at each start.
			Random.source = new System.Random(0);
			PlayerPrefs.Forget();
			Resetting?.Invoke();
		}

		/// <summary>The app leaves the screen (false) or comes back to it (true).</summary>
		public static void Focus(bool focused)
		{
			foreach (MonoBehaviour mb in Live()) {
				Invoke(mb, "OnApplicationPause", !focused);
				Invoke(mb, "OnApplicationFocus", focused);
			}
		}

		/// <summary>The player quits the app: PlayerPrefs are written, as Unity does on quit, and all ends.</summary>
		public static void Quit()
		{
			// No OnApplicationQuit message is sent here, unlike Unity, which sends it to scripts
			// before they are disabled and destroyed.
			PlayerPrefs.Save();
			Reset();
		}

		/// <summary>A prefab: an object outside the scene, only to be instantiated.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.asset = true;
			return go;
		}

		static void Frame()
		{
			frame++;
			FrameStarting?.Invoke();
			// Each frame's deltaTime is exactly 0.02 s times timeScale, where Unity measures the
			// real time each frame took. So in this stub a count of frames stands for a fixed span
			// of game time: 50 frames at a timeScale of 1 always make one second and 50
			// FixedUpdate calls.
			Time.deltaTime = FixedStep * Time.timeScale;
			time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			StartPending();
			float frameDelta = Time.deltaTime;
			while (time - fixedTime >= FixedStep - 1e-6) {
				fixedTime += FixedStep;
				Time.deltaTime = FixedStep;
				Call("FixedUpdate");
				Physics.Simulate();
			}
			Time.deltaTime = frameDelta;
			NavMeshAgent.MoveAll();
			Call("Update");
			RunCoroutines();
			Call("LateUpdate");
			AudioSource.Tick();
			Animation.Tick();
			EndOfFrame();
		}

		static void StartPending()
		{
			foreach (MonoBehaviour mb in Live().Where(m => m.awoken && !m.started && m.isActiveAndEnabled)) {
				mb.started = true;
				Invoke(mb, "Start", null);
			}
		}

		static void Call(string method)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Invoke(mb, method, null);
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => !o.isAsset).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		internal static List<T> All<T>()
		{
			return objects.Where(o => !o.isAsset && o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();
		}

		static void EndOfFrame()
		{
			foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		// ---- objects ----
		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.isAsset) return;
			if (building > 0) pendingAwake.Add(mb);
			else if (c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Invoke(mb, "Awake", null); }
			if (mb.enabled && !mb.onEnableCalled && mb.gameObject.activeInHierarchy) { mb.onEnableCalled = true; Invoke(mb, "OnEnable", null); }
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			coroutines.RemoveAll(c => c.owner == owner);
		}

		static void Sleep(MonoBehaviour mb)
		{
			StopCoroutines(mb);
			if (mb.onEnableCalled) { mb.onEnableCalled = false; Invoke(mb, "OnDisable", null); }
		}

		internal static Dictionary<GameObject, bool> ActiveStates(GameObject go)
		{
			return go.transform.Subtree().ToDictionary(t => t.gameObject, t => t.gameObject.activeInHierarchy);
		}

		internal static void ActivationChanged(Dictionary<GameObject, bool> before)
		{
			foreach (var pair in before) {
				GameObject go = pair.Key;
				if (go.activeInHierarchy == pair.Value || go.isAsset) continue;
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) {
					if (!go.activeInHierarchy) Sleep(mb);
					else if (building > 0) { if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb); }
					else Wake(mb);
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled && !mb.onEnableCalled) { mb.onEnableCalled = true; Invoke(mb, "OnEnable", null); }
			else if (!mb.enabled && mb.onEnableCalled) { mb.onEnableCalled = false; Invoke(mb, "OnDisable", null); }
		}

		internal static void Destroy(Object o)
		{
			if (!Object.IsNull(o) && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is GameObject go) {
				foreach (Transform t in go.transform.Subtree().Reverse().ToList()) {
					foreach (Component c in t.gameObject.components.ToList()) DestroyNow(c);
					t.gameObject.destroyed = t.destroyed = true;
					objects.Remove(t.gameObject);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			var comp = (Component)o;
			if (comp is MonoBehaviour mb) {
				if (mb.gameObject.activeInHierarchy) Sleep(mb);
				if (mb.awoken) Invoke(mb, "OnDestroy", null);
			}
			// When a Transform is destroyed by itself, the stub does nothing at all, while Unity
			// refuses it with an error.
			if (comp is Transform) return;
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
		}

		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() => {
				copy = CloneTree(source, map);
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform)) Remap((Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			});
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[st] = t;
			foreach (Component c in source.components.Skip(1)) {
				var clone = (Component)c.Copy();
				clone.owner = go;
				go.components.Add(clone);
				if (clone is MonoBehaviour mb) { mb.awoken = mb.started = mb.onEnableCalled = false; }
				clone.Copied();
				map[c] = clone;
				Added(clone);
			}
			foreach (Transform child in st.children.ToList()) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent = t;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			return go;
		}

		static void Remap(Component clone, Dictionary<Object, Object> map)
		{
			for (Type type = clone.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(clone);
					Object mapped;
					if (value is Object o && map.TryGetValue(o, out mapped)) f.SetValue(clone, mapped);
					else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) {
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object item && map.TryGetValue(item, out mapped)) copy.SetValue(mapped, i);
						f.SetValue(clone, copy);
					}
				}
		}

		internal static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in objects) {
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1] || go.isAsset) continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--) {
					t = t.parent;
					if (t == null || t.name != parts[i]) break;
				}
				if (i < 0 && (!rooted || t.parent == null)) return go;
			}
			return null;
		}

		internal static GameObject[] FindWithTag(string tag)
		{
			return objects.Where(o => o.activeInHierarchy && o.tag == tag && !o.isAsset).ToArray();
		}

		// ---- messages ----
		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[(type, name)] = m;
			return m;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed && Method(mb.GetType(), name) != null) {
					received = true;
					Invoke(mb, name, value);
				}
			return received;
		}

		static void Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			try {
				object[] args = ps.Length == 0 ? null : new[] { Argument(value, ps[0].ParameterType) };
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			} catch (TargetInvocationException e) {
				Debug.LogError(mb.GetType().Name + "." + name + ": " + e.InnerException);
			} catch (InvalidCastException e) {
				Debug.LogError(mb.GetType().Name + "." + name + ": " + e.Message);
			}
		}

		static object Argument(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			// Unity converts nothing: an int sent to a float parameter fails the call.
			throw new InvalidCastException("failed to call it with a " + value.GetType().Name + " where it takes a " + type.Name);
		}

		// ---- coroutines ----
		class CoroutineState
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public object waitFor;
			public double resumeAt;
			public int yieldFrame;
			public Coroutine handle;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var state = new CoroutineState { owner = owner, routine = routine, handle = new Coroutine() };
			if (Advance(state)) coroutines.Add(state);
			return state.handle;
		}

		static bool Advance(CoroutineState state)
		{
			bool more;
			try { more = state.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(state.owner.GetType().Name + " coroutine: " + e); more = false; }
			if (!more) { state.handle.done = true; return false; }
			state.waitFor = state.routine.Current;
			state.yieldFrame = frame;
			if (state.waitFor is WaitForSeconds w) state.resumeAt = time + w.seconds;
			return true;
		}

		static bool Ready(CoroutineState state)
		{
			switch (state.waitFor) {
				case WaitForSeconds _: return time >= state.resumeAt - 1e-6;
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				default: return frame > state.yieldFrame;
			}
		}

		static void RunCoroutines()
		{
			foreach (CoroutineState state in coroutines.ToList()) {
				if (!coroutines.Contains(state) || !Ready(state)) continue;
				if (state.owner.destroyed || !state.owner.gameObject.activeInHierarchy) { coroutines.Remove(state); continue; }
				if (!Advance(state)) coroutines.Remove(state);
			}
		}
	}

	public class Coroutine { internal bool done; }
}
