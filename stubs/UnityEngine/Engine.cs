// Stand-in for the Unity engine's player loop, driven by the host: Step runs one frame (posted work,
// FrameStart, scene loads, Start, Update, coroutines, 2D triggers, LateUpdate, end-of-frame
// coroutines, destruction); the host registers scenes and prefabs, presses keys and sends pointer
// events. Component messages are found by name on any component type, public or private.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Action> posted = new List<Action>();
		static double clock;
		static GameObject pressTarget;
		static Vector2 pressPosition;

		/// <summary>Raised each Step after the posted actions.</summary>
		public static event Action FrameStart;

		/// <summary>Unscaled seconds since the start: the sum of the deltas given to Step.</summary>
		public static float Clock => (float)clock;

		/// <summary>Folder Resources.Load reads text and bytes from.</summary>
		public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Queues work for the main thread (any thread may call it); it runs at the start of the next Step.</summary>
		public static void Post(Action action) {
			lock (posted) posted.Add(action);
		}

		/// <summary>One frame. Time (and Clock) advance first, so the frame sees its own delta.</summary>
		public static void Step(float delta) {
			clock += delta;
			Time.Advance(delta);
			Input.NextFrame();
			Action[] work;
			lock (posted) { work = posted.ToArray(); posted.Clear(); }
			foreach (var a in work) Guard(a);
			if (FrameStart != null) foreach (Action a in FrameStart.GetInvocationList()) Guard(a);
			SceneManager.Advance();
			for (int round = 0; round < 10 && StartPass(); round++) { }
			EachLive("Update");
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.lastFrame != Time.frameCount && Alive(co) && Ready(co)) Run(co);
			Physics2D.Triggers();
			EachLive("LateUpdate");
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.waitFor is WaitForEndOfFrame && Alive(co)) { co.waitFor = null; Run(co); }
			coroutines.RemoveAll(co => co.done);
			for (int round = 0; round < 100 && pendingDestroy.Count > 0; round++) {
				var list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			objects.RemoveAll(g => g.destroyed);
		}

		static void Guard(Action a) {
			try { a(); } catch (Exception e) { Debug.LogException(e); }
		}

		/// <summary>Start, once, for components awake and enabled on live objects; true if any ran.</summary>
		static bool StartPass() {
			bool any = false;
			foreach (var g in objects.ToArray())
				foreach (var c in g.components.ToArray())
					if (!c.started && c.awoken && c.IsEnabled && !c.destroyed && g.Live) {
						c.started = true;
						any = true;
						Send(c, "Start");
					}
			return any;
		}

		static void EachLive(string message) {
			foreach (var g in objects.ToArray())
				foreach (var c in g.components.ToArray())
					if (c.started && c.IsEnabled && !c.destroyed && g.Live) Send(c, message);
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Method(Type type, string name) {
			if (methods.TryGetValue((type, name), out var m)) return m;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
				m = t.GetMethods(flags).FirstOrDefault(x => x.Name == name && !x.IsAbstract && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls the component's message method, if it has one; exceptions are logged.</summary>
		internal static void Send(Component c, string message, object arg = null) {
			var m = Method(c.GetType(), message);
			if (m == null) return;
			try {
				var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		/// <summary>Awake (once) and OnEnable for a component of a live object.</summary>
		internal static void Wake(Component c) {
			if (!c.awoken) {
				c.awoken = true;
				Send(c, "Awake");
			}
			if (c.IsEnabled && !c.enabledCalled && !c.destroyed && c.go.Live) {
				c.enabledCalled = true;
				Send(c, "OnEnable");
			}
		}

		/// <summary>The object has become live: wakes it and its active children.</summary>
		internal static void Activate(GameObject g) {
			for (int i = 0; i < g.components.Count && g.Live; i++) Wake(g.components[i]);
			foreach (var child in g.transform.children.ToArray())
				if (child.gameObject.Live) Activate(child.gameObject);
		}

		/// <summary>The object is no longer live: OnDisable on it and its active children; their coroutines stop.</summary>
		internal static void Deactivate(GameObject g, bool root) {
			if (!root && !g.activeSelf) return;
			foreach (var c in g.components.ToArray())
				if (c.enabledCalled) {
					c.enabledCalled = false;
					Send(c, "OnDisable");
				}
			foreach (var co in coroutines) if (co.owner.go == g) co.done = true;
			foreach (var child in g.transform.children.ToArray()) Deactivate(child.gameObject, false);
		}

		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			switch (o) {
				case GameObject g:
					if (g.Live) Deactivate(g, true);
					var all = g.GetComponentsInChildren<Component>(true);
					foreach (var c in all) if (c.awoken) Send(c, "OnDestroy");
					foreach (var c in all) c.destroyed = true;
					foreach (var x in g.GetComponentsInChildren<Transform>(true)) x.go.destroyed = true;
					g.transform.parentT?.children.Remove(g.transform);
					g.transform.parentT = null;
					g.sceneData = null;
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not allowed.");
					o.pendingDestroy = false;
					break;
				case Component c:
					if (c.enabledCalled) {
						c.enabledCalled = false;
						Send(c, "OnDisable");
					}
					if (c.awoken) Send(c, "OnDestroy");
					c.destroyed = true;
					c.go.components.Remove(c);
					break;
				default:
					o.destroyed = true;
					break;
			}
		}

		// ---- coroutines ----

		static bool Alive(Coroutine co) {
			if (co.owner.destroyed) co.done = true;
			return !co.done;
		}

		static bool Ready(Coroutine co) {
			switch (co.waitFor) {
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return Time.timeD >= co.resumeAt;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		/// <summary>Runs the coroutine to its next wait; a yielded IEnumerator runs nested at once.</summary>
		internal static void Run(Coroutine co) {
			co.lastFrame = Time.frameCount;
			co.waitFor = null;
			while (!co.done) {
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				if (top.Current is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.waitFor = top.Current;
				if (co.waitFor is WaitForSeconds w) co.resumeAt = Time.timeD + w.seconds;
				return;
			}
		}

		// ---- host ----

		/// <summary>Registers a scene; `build` creates its root objects (new GameObject...) when it loads.</summary>
		public static void RegisterScene(int buildIndex, string name, Action build) => SceneManager.Register(buildIndex, name, build);

		/// <summary>Builds scene 0 (the base scene, never unloaded) now.</summary>
		public static void LoadBase() => SceneManager.LoadBase();

		/// <summary>Resources.Load&lt;GameObject&gt;(path) returns the prefab: a template outside every scene,
		/// never updated, whose clones come out active. Build prefabs before LoadBase (objects made while
		/// no scene is loaded stay dormant) or inactive, so their components do not wake.</summary>
		public static void RegisterPrefab(string resourcesPath, GameObject prefab) {
			if (prefab.Live) Deactivate(prefab, true);
			prefab.template = true;
			prefab.sceneData = null;
			Resources.prefabs[resourcesPath] = prefab;
		}

		public static void PressKey(KeyCode key) => Input.Press(key);
		public static void ReleaseKey(KeyCode key) => Input.Release(key);

		/// <summary>IPointerDownHandler on the target (or the nearest parent with one); also touch 0 Began.</summary>
		public static void PointerDown(GameObject target, Vector2 position) {
			pressTarget = target;
			pressPosition = position;
			Input.QueueTouch(position, TouchPhase.Began);
			Pointer<IPointerDownHandler>(target, position, (h, e) => h.OnPointerDown(e));
		}

		public static void PointerDrag(GameObject target, Vector2 position) {
			Input.QueueTouch(position, TouchPhase.Moved);
			Pointer<IDragHandler>(target, position, (h, e) => h.OnDrag(e));
		}

		/// <summary>IPointerUpHandler, then IPointerClickHandler if the press began on the same object.</summary>
		public static void PointerUp(GameObject target, Vector2 position) {
			Input.QueueTouch(position, TouchPhase.Ended);
			Pointer<IPointerUpHandler>(target, position, (h, e) => h.OnPointerUp(e));
			if (target == pressTarget) Pointer<IPointerClickHandler>(target, position, (h, e) => h.OnPointerClick(e));
			pressTarget = null;
		}

		/// <summary>A click on a UI object (Button, Toggle or any IPointerClickHandler); false if nothing took it.</summary>
		public static bool Click(GameObject target) {
			pressPosition = Vector2.zero;
			return Pointer<IPointerClickHandler>(target, Vector2.zero, (h, e) => h.OnPointerClick(e));
		}

		static bool Pointer<T>(GameObject target, Vector2 position, Action<T, PointerEventData> call) where T : class {
			if (target == null || !target.activeInHierarchy) return false;
			var data = new PointerEventData { pointerId = 0, position = position, pressPosition = pressPosition };
			for (var t = target.transform; t != null; t = t.parent) {
				var handlers = t.gameObject.components.Where(c => c is T && c.IsEnabled).ToArray();
				if (handlers.Length == 0) continue;
				foreach (var h in handlers) Guard(() => call(h as T, data));
				return true;
			}
			return false;
		}

		/// <summary>Destroys every object (prefabs and DontDestroyOnLoad ones too) and clears scenes,
		/// prefabs, resources, posted work, coroutines, input and time, for a fresh world.</summary>
		public static void Reset() {
			foreach (var g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			lock (posted) posted.Clear();
			SceneManager.Reset();
			Resources.Reset();
			Input.Reset();
			Time.Reset();
			Physics2D.Reset();
			clock = 0;
			pressTarget = null;
		}
	}
}
