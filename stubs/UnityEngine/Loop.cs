// Stand-in for the Unity engine (UnityEngine): the frame loop the host drives, time, input and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>Host hooks: the host runs frames through this class in place of the player.</summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		internal static readonly List<Task> requests = new List<Task>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Runs one frame: Start, FixedUpdate (once), Update, animations, coroutines, LateUpdate, end of frame, Destroy.</summary>
		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			// Requests in flight may take up to a frame of real time, so engine time never outruns them.
			Task[] pending = requests.ToArray();
			if (pending.Length > 0) Task.WaitAll(pending, TimeSpan.FromSeconds(deltaTime));
			requests.RemoveAll(t => t.IsCompleted);
			Input.BeginFrame();
			Action[] actions = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in actions) a();

			MonoBehaviour[] list = behaviours.Where(b => !b.destroyed).ToArray();
			foreach (MonoBehaviour b in list)
				if (!b.started && b.isActiveAndEnabled && b.go.Live) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in list)
				if (b.started && !b.destroyed && b.isActiveAndEnabled && b.go.Live) { Call(b, "FixedUpdate"); Call(b, "Update"); }
			foreach (Animation a in Animation.all.ToArray())
				if (!a.destroyed && a.isActiveAndEnabled && a.go.Live) a.Tick(Time.deltaTime);
			RunRoutines(false);
			foreach (MonoBehaviour b in list)
				if (b.started && !b.destroyed && b.isActiveAndEnabled && b.go.Live) Call(b, "LateUpdate");
			RunRoutines(true);

			var due = doomed.Where(d => d.at <= Time.time).ToList();
			doomed.RemoveAll(d => d.at <= Time.time);
			foreach (var d in due) DestroyNow(d.obj);
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(g => g.destroyed);
			Animation.all.RemoveAll(a => a.destroyed);
			Input.EndFrame();
		}

		/// <summary>Runs frames of deltaTime until the given seconds have passed.</summary>
		public static void RunFor(float seconds, float deltaTime = 1f / 30f)
		{
			int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame(deltaTime);
		}

		/// <summary>Destroys everything, clears the hooks and resets time (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); routines.Clear(); doomed.Clear(); nextFrame.Clear(); requests.Clear();
			Animation.all.Clear();
			SceneManager.Reset();
			Resources.PrefabBuilder = null;
			AndroidBilling.Paid = false;
			Input.Reset();
			Time.Reset();
			PlayerPrefs.Reload();
		}

		/// <summary>Makes Input.GetKeyDown/GetKeyUp(key) true during the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.queued.Add(key); }

		/// <summary>Moves the pointer (Input.mousePosition, in screen pixels).</summary>
		public static void MovePointer(Vector3 position) { Input.mousePosition = position; }

		// Finds a method by name up the class chain, private ones included, as the engine's messages do.
		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = found;
		}

		// Calls a message on one component (lifecycle ones take no argument); a coroutine method is
		// started. False when it has none.
		internal static bool Call(Component target, string name, object value = null, bool send = false)
		{
			MethodInfo m = Find(target.GetType(), name);
			ParameterInfo[] ps = m?.GetParameters();
			if (m == null || ps.Length > 0 && !send) return false;
			try
			{
				object arg = value;
				if (arg == null && ps.Length > 0 && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
				object result = m.Invoke(target, ps.Length == 0 ? null : new[] { arg });
				if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			catch (ArgumentException ex) { Debug.LogError(name + ": " + ex.Message); }
			return true;
		}

		internal static void WakeComponent(Behaviour b)
		{
			if (!b.awakened) { b.awakened = true; Call(b, "Awake"); }
			if (b._enabled && !b.live && !b.destroyed && b.go.Live) { b.live = true; Call(b, "OnEnable"); }
		}

		// Awake and OnEnable for every behaviour of a tree that has become active.
		internal static void Wake(GameObject go)
		{
			if (!go.Live) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && go.Live) WakeComponent(b);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Wake(child.gameObject);
		}

		// OnDisable for every live behaviour of a tree that has become inactive; its coroutines stop.
		static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.live)
				{
					b.live = false;
					Call(b, "OnDisable");
					foreach (Coroutine r in routines) if (r.owner == b) r.done = true;
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Sleep(child.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.Live;
			if (now && !was) Wake(go);
			else if (!now && was) Sleep(go);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.Live) Sleep(go);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				go.transform.destroyed = go.destroyed = true;
			}
			else if (obj is Component c)
			{
				if (c is Transform) return;
				if (c is Behaviour b)
				{
					if (b.live) { b.live = false; Call(b, "OnDisable"); }
					if (b.awakened) Call(b, "OnDestroy");
				}
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.go.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine };
			c.stack.Push(routine);
			routines.Add(c);
			Step(c);
			return c;
		}

		// Runs a coroutine to its next wait; a yielded enumerator runs nested in place.
		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (c.stack.Count == 0) { c.done = true; break; }
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.done = true; break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				c.wait = y;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
				break;
			}
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.Live) { c.done = true; continue; }
				bool ready = c.wait is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && Time.frameCount > c.frame && (c.wait is WaitForSeconds ? Time.time >= c.until
					: c.wait is Coroutine other ? other.done
					: c.wait is AsyncOperation op ? op.isDone : true);
				if (ready) Step(c);
			}
			routines.RemoveAll(c => c.done);
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		// Engine time: the sum of the frames' unscaled times.
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		internal static int frameCount;

		internal static void Advance(float dt)
		{
			frameCount++;
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
	}

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	/// <summary>No touches: keys come only from EngineLoop.PressKey (Escape is the back key), the pointer from EngineLoop.MovePointer.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		internal static void BeginFrame() { pressed.UnionWith(queued); queued.Clear(); }
		internal static void EndFrame() { pressed.Clear(); }
		internal static void Reset() { queued.Clear(); pressed.Clear(); mousePosition = Vector3.zero; }

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	/// <summary>The log writes to standard output.</summary>
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogException(Exception exception) { Log("Exception: " + exception); }
		public static bool developerConsoleVisible { get; set; }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
	}
}
