// Stand-in for the Unity engine (UnityEngine): the player loop. It keeps the objects of the running scene,
// calls the scripts' messages as the engine does (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy), runs coroutines and invokes on a simulated clock, and loads scenes through the host's builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, stopped;
		internal int lastFrame = -1;
		internal object waitingOn;
		internal float resumeAt;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	/// <summary>The engine's part. Not a Unity API: the host and the tests drive the game through it.</summary>
	public static class Runtime
	{
		public const float FrameTime = 1f / 30f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly List<Func<bool>> timers = new List<Func<bool>>();
		static readonly HashSet<Func<bool>> endlessTimers = new HashSet<Func<bool>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		static int buildDepth;
		static bool changed;
		internal static string pendingScene;

		/// <summary>The builder of the named scene's objects; null when there is none.</summary>
		public static Func<string, Action> SceneBuilder;
		/// <summary>Every exception a script threw, as the engine's console would show it.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static Action<string> Log = Console.WriteLine;
		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }

		/// <summary>Marks a hidden object as a prefab: a copy made from it starts active, as an instance of a prefab asset does.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.SetActive(false);
			g.prefab = true;
			return g;
		}

		/// <summary>Clears every object, coroutine and timer, and the clock: a fresh start. The objects end first as when the program quits (OnDisable, OnDestroy).</summary>
		public static void Reset()
		{
			foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
			objects.Clear(); toggled.Clear(); flipped.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); timers.Clear(); endlessTimers.Clear(); Errors.Clear();
			pendingScene = null; QuitRequested = false; FrameCount = 0; buildDepth = 0;
			Time.time = 0; Time.timeSinceLevelLoad = 0;
			SceneManagement.SceneManager.active = new SceneManagement.Scene();
		}

		internal static void Register(GameObject g) => objects.Add(g);
		public static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToList();
		internal static void Changed() => changed = true;
		/// <summary>An object shown or hidden; it counts as a change only if its state at the frame's end differs from before (scripts that hide a prompt and show it again each frame change nothing).</summary>
		internal static void Toggled(GameObject g, bool was) => toggled.TryAdd(g, was);
		static readonly Dictionary<GameObject, bool> toggled = new Dictionary<GameObject, bool>();
		/// <summary>A control made (un)pressable or a text rewritten; as with Toggled, a value set back within the frame changes nothing.</summary>
		internal static void Flipped(object owner, object was, Func<object> now) => flipped.TryAdd(owner, (was, now));
		static readonly Dictionary<object, (object was, Func<object> now)> flipped = new Dictionary<object, (object, Func<object>)>();
		public static bool KeptOnLoad(GameObject g) => g.transform.root.gameObject.keepOnLoad;

		/// <summary>A ticker that runs once a frame until it answers false (tweens and transitions use it).</summary>
		public static void AddTimer(Func<bool> tick, bool endless = false)
		{
			timers.Add(tick);
			if (endless) endlessTimers.Add(tick);
		}

		/// <summary>A ticker added before now runs on with no end from here (a tween set to loop for ever after it was made).</summary>
		internal static void Endless(Func<bool> tick)
		{
			if (timers.Contains(tick)) endlessTimers.Add(tick);
		}

		/// <summary>Runs the action without its changes counting as something moving (a tween that loops for ever).</summary>
		internal static void Unseen(Action action)
		{
			bool was = changed;
			action();
			changed = was;
		}

		/// <summary>Runs the action once, at the next frame (the answer of a service that replies "later").</summary>
		public static void Later(Action action) => timers.Add(() => { action(); return false; });

		/// <summary>Objects made inside Build get their Awake and OnEnable only after the builder has linked them, as a scene's objects do.</summary>
		public static void Build(Action build)
		{
			buildDepth++;
			try { build(); }
			finally { buildDepth--; }
			if (buildDepth == 0)
				foreach (var g in objects.ToList())
					if (g.activeInHierarchy) Wake(g);
		}

		static void Wake(GameObject g)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (b.destroyed || !g.activeInHierarchy) return;
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
				if (b.enabledField && !b.onEnableCalled && g.activeInHierarchy) { b.onEnableCalled = true; Call(b, "OnEnable"); }
			}
		}

		static void Sleep(GameObject g)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
				StopAllCoroutines(b);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (buildDepth == 0 && c is MonoBehaviour && c.gameObject.activeInHierarchy) Wake(c.gameObject);
		}

		internal static void ActivationChanged(GameObject g, bool nowActive)
		{
			if (buildDepth > 0) return;
			foreach (Transform t in g.transform.SelfAndDescendants().ToList())
			{
				if (t != g.transform && !t.gameObject.activeSelf) continue;	// the object itself sleeps when it is the one turned off
				if (nowActive && t.gameObject.activeInHierarchy) Wake(t.gameObject);
				if (!nowActive) Sleep(t.gameObject);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (buildDepth > 0 || !(b is MonoBehaviour m) || !b.gameObject.activeInHierarchy) return;
			if (b.enabledField) Wake(b.gameObject);
			else if (m.onEnableCalled) { m.onEnableCalled = false; Call(m, "OnDisable"); }
		}

		// ---- messages -------------------------------------------------------------------------

		public static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			if (methodCache.TryGetValue((type, name, argCount), out var m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
			return methodCache[(type, name, argCount)] = m;
		}

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m == null) return;
			object r = Guard(() => m.Invoke(b, null));
			if (r is IEnumerator e) StartCoroutine(b, e);
		}

		internal static void CallMessage(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 1) ?? FindMethod(b.GetType(), name, 0);
			if (m != null) Guard(() => m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null));
		}

		/// <summary>Runs a handler as the engine runs an event's: an exception is logged, not thrown.</summary>
		public static void Catch(Action action) => Guard(() => { action(); return null; });

		static object Guard(Func<object> f)
		{
			try { return f(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Errors.Add(e);
				Log($"[exception] {e.GetType().Name}: {e.Message}\n{e.StackTrace}");
				return null;
			}
		}

		// ---- coroutines -----------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (routine == null) { c.done = true; return c; }
			if (!owner.gameObject.activeInHierarchy) { Log($"[warning] Coroutine couldn't be started because {owner.name} is inactive"); c.done = true; return c; }
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (true)
			{
				if (c.done || c.stopped) return;
				c.lastFrame = FrameCount;
				c.waitingOn = null;
				bool more = false;
				Guard(() => { more = c.routine.MoveNext(); return null; });
				if (c.stopped && more) return;	// a routine that hid its own object as its last step has still finished: its waiters go on
				if (!more) { Finish(c); return; }
				object y = c.routine.Current;
				if (y is IEnumerator e && !(y is CustomYieldInstruction)) y = StartCoroutine(c.owner, e);
				if (y is Coroutine child)
				{
					if (child.done) continue;
					child.waiters.Add(c);
					c.waitingOn = child;
				}
				else if (y is WaitForSeconds w) { c.waitingOn = w; c.resumeAt = Time.time + w.seconds; }
				else if (y is CustomYieldInstruction cy) { if (!cy.keepWaiting) { c.waitingOn = null; return; } c.waitingOn = cy; }
				else c.waitingOn = null;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			foreach (var w in c.waiters.ToList())
				if (!w.stopped && !w.done) Step(w);
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waitingOn)
			{
				case Coroutine child: return child.done;
				case WaitForSeconds _: return Time.time >= c.resumeAt - 1e-4f;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
				default: return c.lastFrame < FrameCount;
			}
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine c) { if (c != null && c.owner == owner) Stop(c); }
		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator e) { foreach (var c in coroutines.Where(c => c.owner == owner && c.routine == e).ToList()) Stop(c); }
		internal static void StopCoroutine(MonoBehaviour owner, string method)
		{
			foreach (var c in coroutines.Where(c => c.owner == owner && c.routine.GetType().Name.StartsWith("<" + method + ">")).ToList()) Stop(c);
		}
		internal static void StopAllCoroutines(MonoBehaviour owner) { foreach (var c in coroutines.Where(c => c.owner == owner).ToList()) Stop(c); }
		static void Stop(Coroutine c) { c.stopped = true; coroutines.Remove(c); }

		internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));
		internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == owner && i.method == method);

		// ---- destroy and clone ----------------------------------------------------------------

		internal static void Destroy(Object o, float delay)
		{
			if (!ReferenceEquals(o, null)) destroyQueue.Add((o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				bool active = g.activeInHierarchy;
				foreach (var c in g.components.ToList())
				{
					if (c is MonoBehaviour b)
					{
						if (active && b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
						if (b.awoken) Call(b, "OnDestroy");
						StopAllCoroutines(b);
						invokes.RemoveAll(i => i.owner == b);
					}
					c.destroyed = true;
				}
				g.transform.parentField?.children.Remove(g.transform);
				g.destroyed = true;
				objects.Remove(g);
				Changed();
			}
			else if (o is Component comp && !(comp is Transform))
			{
				if (comp is MonoBehaviour b)
				{
					if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
					if (b.awoken) Call(b, "OnDestroy");
					StopAllCoroutines(b);
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else o.destroyed = true;
		}

		/// <summary>Instantiate: copies the object, its children and its components' fields; references inside the copied tree point at the copies.</summary>
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			buildDepth++;
			try
			{
				copy = CopyTree(src, map);
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
					foreach (var f in Fields(pair.Key.GetType()))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				copy.name = src.name + "(Clone)";
				copy.activeSelfField |= src.prefab;
				if (parent != null) copy.transform.SetParent(parent, false);
			}
			finally { buildDepth--; }
			if (buildDepth == 0 && copy.activeInHierarchy)
				foreach (Transform t in copy.transform.SelfAndDescendants().ToList())
					if (t.gameObject.activeInHierarchy) Wake(t.gameObject);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { layer = src.layer, tag = src.tag, activeSelfField = src.activeSelfField };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			var rs = (RectTransform)src.transform; var rd = (RectTransform)g.transform;
			rd.sizeDelta = rs.sizeDelta; rd.anchorMin = rs.anchorMin; rd.anchorMax = rs.anchorMax; rd.pivot = rs.pivot;
			foreach (var c in src.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				foreach (var f in Fields(c.GetType())) f.SetValue(n, f.GetValue(c));
				if (n is MonoBehaviour mb) { mb.awoken = mb.started = mb.onEnableCalled = false; }
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.DeclaringType != typeof(MonoBehaviour) && f.DeclaringType != typeof(Behaviour)) yield return f;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var n)) return n;
			if (value is Array a && a.GetType().GetElementType() is Type et && typeof(Object).IsAssignableFrom(et))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is ICollection && value.GetType().IsGenericType && value is IList list && !(value is Array))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// ---- the frame loop -------------------------------------------------------------------

		/// <summary>One frame: pending scene load, Start, Update, coroutines, timers, LateUpdate, destroys; then the clock moves on.</summary>
		public static void Frame()
		{
			FrameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			Time.timeSinceLevelLoad += FrameTime;
			changed = false;
			LoadPendingScene();
			var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in live)
				if (!b.started && b.isActiveAndEnabled && b.awoken) { b.started = true; Call(b, "Start"); }
			foreach (var b in live)
				if (b.started && b.isActiveAndEnabled) Call(b, "Update");
			foreach (var c in coroutines.ToList())
				if (!c.done && !c.stopped && Ready(c)) Step(c);
			foreach (var i in invokes.Where(i => Time.time >= i.at).ToList())
			{
				invokes.Remove(i);
				if (!i.owner.destroyed) CallMessage(i.owner, i.method, null);
			}
			foreach (var t in timers.ToList())
				if (!(bool)(Guard(() => t()) ?? false)) { timers.Remove(t); endlessTimers.Remove(t); }
			foreach (var b in live)
				if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
			foreach (var d in destroyQueue.Where(d => Time.time >= d.at).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.obj);
			}
			if (toggled.Any(t => t.Key.activeSelf != t.Value) || flipped.Any(f => !Equals(f.Value.now(), f.Value.was))) changed = true;
			toggled.Clear();
			flipped.Clear();
		}

		/// <summary>True while something waits on the clock: a timed coroutine, a tween, an invoke, a scene load or a pending destroy.</summary>
		public static bool Waiting =>
			pendingScene != null || timers.Count > endlessTimers.Count || invokes.Count > 0 || destroyQueue.Count > 0 ||
			coroutines.Any(c => c.waitingOn is WaitForSeconds || (c.waitingOn is CustomYieldInstruction cy && cy is ITimed));

		/// <summary>True while something waits on the clock or something moved in the last frame.</summary>
		public static bool Busy => Waiting || changed;

		/// <summary>
		/// Runs frames until nothing has moved or waited on time for a second of frames in a row (a chain of coroutines may pass several frames on "yield return null"),
		/// and the other copy of an online game has answered what this one sent; or until the limit, or until stop answers true.
		/// </summary>
		public static void RunUntilIdle(Func<bool> stop = null, float maxSeconds = 600f)
		{
			int quiet = 0;
			float end = Time.time + maxSeconds;
			while (quiet < 30 && Time.time < end && !QuitRequested && !(stop?.Invoke() ?? false))
			{
				Frame();
				quiet = Busy ? 0 : quiet + 1;
				if (quiet == 30 && !Networking.NetworkManager.Settled(true)) quiet = 0;
			}
			Networking.NetworkManager.Stopped(quiet < 30 && Time.time < end && !QuitRequested);   // stopped by the caller before it was idle
		}

		public static void RunSeconds(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-4f && !QuitRequested) Frame();
		}

		static void LoadPendingScene()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			LoadScene(name);
		}

		/// <summary>Ends the current scene's objects (but those kept with DontDestroyOnLoad) and builds the named one.</summary>
		public static void LoadScene(string name)
		{
			Action build = SceneBuilder?.Invoke(name);
			if (build == null) { Log($"[scene] \"{name}\" is not built yet"); return; }
			foreach (var g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
			SceneManagement.SceneManager.active = new SceneManagement.Scene { name = name };
			Time.timeSinceLevelLoad = 0;
			Build(build);
		}
	}

	/// <summary>Marks a wait that runs on the clock (a tween's completion), so the host keeps running frames for it.</summary>
	public interface ITimed { }
}
