// Stand-in for the game engine's UnityEngine API (console, simulated time): the host-side runner (frames, lifecycle, coroutines, messages, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Runner
	{
		public static float step = 0.02f;
		public static bool quitRequested;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Component> pendingActivate = new List<Component>();
		internal static List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		internal static GameObject creating;
		static int building;
		static double clock, gameClock;

		// One frame: Start, FixedUpdate, physics, Update, built-in ticks, coroutines, LateUpdate, OnGUI, end of frame.
		// Game time moves by step * timeScale; while it stands still, FixedUpdate and physics wait.
		public static void Frame()
		{
			Time.frameCount++;
			// realtimeSinceStartup moves by the fixed step each frame here, not by the wall clock
			// as in Unity.
			Time.realtimeSinceStartup = (float)(clock += step);
			Time.deltaTime = step * Time.timeScale;
			Time.time = (float)(gameClock += Time.deltaTime);
			Component[] all = components.ToArray();
			foreach (Component c in all)
				if (c is MonoBehaviour mb && mb.onEnabled && !mb.started)
				{
					mb.started = true;
					if (mb.hooks[0] != null)
						Run(mb, mb.hooks[0], null);
				}
			// While time moves, exactly one FixedUpdate and physics pass run per frame, and the
			// frame step serves as the fixed step; Unity runs as many fixed steps of
			// fixedDeltaTime as the elapsed game time needs, which can be none or several in one
			// frame.
			if (Time.deltaTime > 0f)
			{
				Phase(all, 1);
				Physics.Simulate();
			}
			Phase(all, 2);
			foreach (Component c in all)
				if (c.onEnabled)
					c.EngineUpdate();
			TickCoroutines();
			Phase(all, 3);
			GUI.BeginFrame();
			Phase(all, 4);
			ProcessDestroys();
			List<AsyncOperation> loads = pendingLoads;
			pendingLoads = new List<AsyncOperation>();
			foreach (AsyncOperation op in loads)
			{
				Load(op);
				ProcessDestroys();
			}
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / step);
			for (int i = 0; i < n && !quitRequested; i++)
				Frame();
		}

		// Drops everything (no OnDisable/OnDestroy) and starts over at time 0.
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
				{
					c.destroyed = true;
					c.onEnabled = false;
				}
			}
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingActivate.Clear();
			pendingLoads.Clear();
			Application.levels.Clear();
			Application.loadedLevelName = "";
			Resources.assets.Clear();
			Input.presses.Clear();
			GUI.Reset();
			building = 0;
			clock = gameClock = 0;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			quitRequested = false;
			Random.seed = 0;
		}

		static void Phase(Component[] all, int which)
		{
			foreach (Component c in all)
				if (c is MonoBehaviour mb && mb.onEnabled && mb.started && mb.hooks[which] != null)
					Run(mb, mb.hooks[which], null);
		}

		// ---- Reflection: the most-derived declared method of a name on a game script.

		static readonly string[] phaseNames = { "Start", "FixedUpdate", "Update", "LateUpdate", "OnGUI" };

		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static Dictionary<Type, MethodInfo[]> hookCache = new Dictionary<Type, MethodInfo[]>();

		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo[] found))
				return found;
			found = Array.Empty<MethodInfo>();
			for (Type k = type; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
			{
				MethodInfo[] ms = Array.FindAll(k.GetMethods(Declared), m => m.Name == name && !m.IsGenericMethodDefinition);
				if (ms.Length > 0)
				{
					found = ms;
					break;
				}
			}
			methodCache[(type, name)] = found;
			return found;
		}

		internal static MethodInfo[] HooksFor(Type type)
		{
			if (!hookCache.TryGetValue(type, out MethodInfo[] h))
				hookCache[type] = h = Array.ConvertAll(phaseNames, n => Pick(Methods(type, n), null, false));
			return h;
		}

		// With a value: a one-parameter method that takes it, else a parameterless one. Without: parameterless only.
		internal static MethodInfo Pick(MethodInfo[] ms, object value, bool hasValue)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
					none = none ?? m;
				else if (ps.Length == 1 && hasValue && Fits(ps[0].ParameterType, value))
					return m;
			}
			return none;
		}

		static bool Fits(Type t, object value)
		{
			if (value == null)
				return !t.IsValueType;
			return t.IsInstanceOfType(value) || (t.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive);
		}

		internal static object[] Args(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0)
				return null;
			Type t = ps[0].ParameterType;
			return new object[] { value == null || t.IsInstanceOfType(value) ? value : Convert.ChangeType(value, t) };
		}

		// Exceptions in game code are logged as errors and the game goes on, as in the engine.
		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException ex)
			{
				Report(ex.InnerException ?? ex);
			}
			return null;
		}

		// Invoke; an IEnumerator result runs as a coroutine.
		internal static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			if (Invoke(mb, m, args) is IEnumerator e)
				StartRoutine(mb, e, null);
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			if (Pick(Methods(mb.GetType(), name), null, false) is MethodInfo m)
				Run(mb, m, null);
		}

		static void Report(Exception ex)
		{
			string at = (ex.StackTrace ?? "").Split('\n')[0].Trim();
			Debug.LogError(ex.GetType().Name + ": " + ex.Message + " " + Regex.Replace(at, " in .*/", " in "));
		}

		// ---- Lifecycle.

		// A component comes alive on an active object: Awake once, then OnEnable (and EngineEnable) if enabled.
		internal static void Activate(Component c)
		{
			if (c.destroyed || c.go is null || !c.go.activeInHierarchy)
				return;
			if (building > 0)
			{
				if (!c.queued)
				{
					c.queued = true;
					pendingActivate.Add(c);
				}
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (!c.awoken)
			{
				c.awoken = true;
				if (mb != null)
					Call(mb, "Awake");
				if (c.destroyed || !c.go.activeInHierarchy)
					return;
			}
			if (!c.onEnabled && (!(c is Behaviour b) || b.enabled))
			{
				c.onEnabled = true;
				if (mb != null)
					Call(mb, "OnEnable");
				c.EngineEnable();
			}
		}

		internal static void Deactivate(Component c)
		{
			if (!c.onEnabled)
				return;
			c.onEnabled = false;
			if (c is MonoBehaviour mb)
				Call(mb, "OnDisable");
		}

		internal static void ActiveChanged(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (was && !now)
				Deactivated(g);
			else if (!was && now)
				Activated(g);
		}

		internal static void Activated(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				Activate(c);
			foreach (Transform t in g.tr.children.ToArray())
				if (t.gameObject.active)
					Activated(t.gameObject);
		}

		// OnDisable down the subtree; its coroutines stop.
		internal static void Deactivated(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				Deactivate(c);
				if (c is MonoBehaviour mb)
					mb.StopAllCoroutines();
			}
			foreach (Transform t in g.tr.children.ToArray())
				Deactivated(t.gameObject);
		}

		static void Subtree(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform t in g.tr.children)
				Subtree(t.gameObject, list);
		}

		// OnDisable (if alive) then OnDestroy (if awoken); a GameObject takes its children with it.
		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed)
				return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy)
					Deactivated(g);
				List<GameObject> all = new List<GameObject>();
				Subtree(g, all);
				foreach (GameObject x in all)
					foreach (Component c in x.components.ToArray())
						if (c.awoken && c is MonoBehaviour mb)
							Call(mb, "OnDestroy");
				g.tr.Link(null);
				foreach (GameObject x in all)
				{
					x.destroyed = true;
					foreach (Component c in x.components)
					{
						c.destroyed = true;
						c.onEnabled = false;
					}
				}
			}
			else if (o is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				Deactivate(c);
				MonoBehaviour mb = c as MonoBehaviour;
				mb?.StopAllCoroutines();
				if (c.awoken && mb != null)
					Call(mb, "OnDestroy");
				c.go.components.Remove(c);
				c.destroyed = true;
				c.onEnabled = false;
			}
			else
				o.destroyed = true;
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
		}

		// ---- Coroutines.

		internal static bool CanRun(MonoBehaviour mb)
		{
			if (!mb.destroyed && mb.go.activeInHierarchy)
				return true;
			Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
			return false;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null || !CanRun(owner))
				return null;
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = Time.frameCount;
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception ex)
			{
				Report(ex);
				co.done = true;
				return;
			}
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds w)
				co.resumeAt = Time.time + w.seconds;
		}

		static bool Ready(Coroutine co)
		{
			if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
			{
				co.done = true;
				return false;
			}
			switch (co.wait)
			{
				case WaitForSeconds _:
					return Time.time + 1e-4f >= co.resumeAt;
				case AsyncOperation op:
					return op.isDone;
				case Coroutine other:
					return other.done;
				// Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included,
				// resumes at the next frame's coroutine tick after Update; Unity resumes those at
				// the end of the current frame and after the next fixed step.
				default:
					return true;
			}
		}

		static void TickCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.lastFrame != Time.frameCount && Ready(co))
					Step(co);
			coroutines.RemoveAll(co => co.done);
		}

		// ---- Messages: 0 = the object, 1 = it and its children, 2 = it and its parents.

		internal static void Message(GameObject g, string name, object value, bool hasValue, SendMessageOptions options, int mode)
		{
			List<GameObject> targets = new List<GameObject>();
			if (mode == 1)
				Subtree(g, targets);
			else
				for (Transform t = g.tr; t is not null; t = mode == 2 ? t.parentT : null)
					targets.Add(t.gameObject);
			int taken = 0;
			foreach (GameObject x in targets)
			{
				if (x.destroyed || !x.activeInHierarchy)
					continue;
				foreach (Component c in x.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed)
						continue;
					MethodInfo m = Pick(Methods(mb.GetType(), name), value, hasValue);
					if (m == null)
						continue;
					taken++;
					Run(mb, m, Args(m, value));
				}
			}
			if (taken == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError((mode == 1 ? "BroadcastMessage " : mode == 2 ? "SendMessageUpwards " : "SendMessage ") + name + " has no receiver!");
		}

		// ---- Levels: at the end of the frame; the builder's Awake/OnEnable wait until it returns.

		static void Load(AsyncOperation op)
		{
			if (!Application.levels.TryGetValue(op.level, out Action builder))
			{
				Debug.LogError("Level '" + op.level + "' couldn't be loaded because it has not been registered.");
				return;
			}
			if (!op.additive)
			{
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.tr.parentT is null && !g.dontDestroy && !g.prefab)
						DestroyNow(g);
				Application.loadedLevelName = op.level;
			}
			building++;
			try
			{
				builder();
			}
			catch (Exception ex)
			{
				Report(ex);
			}
			building--;
			Console.WriteLine("[level] " + op.level);
			List<Component> list = pendingActivate;
			pendingActivate = new List<Component>();
			foreach (Component c in list)
			{
				c.queued = false;
				Activate(c);
			}
			// An asynchronous load finishes whole at the end of the frame it was queued in, and
			// progress jumps straight to 1; Unity may spread an asynchronous load over several
			// frames.
			op.isDone = true;
			op.progress = 1f;
		}
	}
}
