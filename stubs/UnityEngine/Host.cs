// Stand-in for the Unity player loop: Load() wakes the built scene, Run(seconds) plays frames of
// 1/60 s (fixed steps of 0.02 s with the physics check, Update, coroutines, LateUpdate), Reset()
// clears everything for the next test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Collider> colliders = new List<Collider>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<double, Action>> later = new List<KeyValuePair<double, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool loaded;
		internal static int frame;
		internal static double time, fixedTime, loadTime;
		internal static bool inFixedStep;

		/// <summary>Exceptions the scripts threw; Unity logs them and plays on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		public static void Load()
		{
			loaded = true;
			loadTime = time;
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour b in all)
			{
				if (b.destroyed || b.awoken || !b.gameObject.activeInHierarchy) continue;
				b.awoken = true;
				Call(b, "Awake");
			}
			// All Awakes run before any OnEnable here, while Unity calls each script's OnEnable
			// right after its own Awake.
			foreach (MonoBehaviour b in all)
				if (!b.destroyed && b.awoken && b.enabled && !b.onEnabled && b.gameObject.activeInHierarchy) Enable(b);
		}

		public static void Run(float seconds)
		{
			// A real player's frame time varies; here every frame is 1/60 s, so Run(0.5) plays
			// exactly 30 frames.
			int frames = (int)Math.Round(seconds * 60);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			routines.Clear();
			later.Clear();
			errors.Clear();
			Physics.Clear();
			loaded = false;
			frame = 0;
			time = fixedTime = loadTime = 0;
			Time.timeScale = 1;
			Input.Clear();
			PlayerPrefs.DeleteAll();
			OnePF.OpenIAB.Clear();
			Britenia.BriteniaSDK.Clear();
		}

		// Stand-in SDK answers arrive at the start of a later frame (after the given seconds, if any),
		// as a service's answers would.
		internal static void Later(Action action, double seconds = 0) { later.Add(new KeyValuePair<double, Action>(time + seconds, action)); }

		static void Frame()
		{
			frame++;
			Input.BeginFrame();
			Action[] answers = later.FindAll(a => a.Key <= time).ConvertAll(a => a.Value).ToArray();
			later.RemoveAll(a => a.Key <= time);
			foreach (Action a in answers) Guard(a);

			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started || !Live(b)) continue;
				b.started = true;
				if (Find(b.GetType(), "Start") == null) continue;
				object r = Invoke(b, "Start", null);
				if (r is IEnumerator) StartRoutine(b, (IEnumerator)r, null);
			}

			time += Time.deltaTime;
			// Frames of 1/60 s against fixed steps of 0.02 s mean no step falls in the first frame
			// and five fall in every six frames: after frame 6 the time is 0.1 and the steps at
			// 0.02 to 0.10 have run.
			while (fixedTime + 0.02 <= time + 1e-9)
			{
				fixedTime += 0.02;
				inFixedStep = true;
				Each("FixedUpdate");
				Physics.Step();
				inFixedStep = false;
			}
			Each("Update");
			RunRoutines();
			Each("LateUpdate");
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Live(b) && Find(b.GetType(), method) != null) Invoke(b, method, null);
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.onEnabled && b.gameObject.activeInHierarchy; }

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !loaded || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && b.gameObject.activeInHierarchy) Enable(b);
		}

		// Fires Awake/OnEnable or OnDisable down the hierarchy of an object whose active state changed.
		internal static void ActiveChanged(Transform t, bool active)
		{
			foreach (Component c in t.gameObject.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (active)
				{
					if (!t.gameObject.activeInHierarchy) return;
					if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
					if (b.enabled && t.gameObject.activeInHierarchy) Enable(b);
				}
				else Disable(b, true);
			}
			foreach (Transform child in t.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child, active);
		}

		internal static void Enable(MonoBehaviour b)
		{
			if (b.onEnabled) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			b.onEnabled = true;
			Call(b, "OnEnable");
		}

		internal static void Disable(MonoBehaviour b, bool stopRoutines)
		{
			if (stopRoutines) StopRoutines(b, null);
			if (!b.onEnabled) return;
			b.onEnabled = false;
			Call(b, "OnDisable");
		}

		internal static void DestroyTree(Transform t)
		{
			if (t.gameObject.destroyed) return;
			if (loaded && t.gameObject.activeInHierarchy) ActiveChanged(t, false);
			if (t.parent != null) t.parent.children.Remove(t);
			t.parent = null;
			Forget(t);
		}

		static void Forget(Transform t)
		{
			t.gameObject.destroyed = true;
			objects.Remove(t.gameObject);
			foreach (Component c in t.gameObject.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
				if (c is Collider) colliders.Remove((Collider)c);
			}
			foreach (Transform child in t.children) Forget(child);
		}

		// Finds a method by name on the behaviour's type or its bases, whatever its access.
		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length > 0)) found = m;
			methods[(type, name)] = found;
			return found;
		}

		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			if (Find(b.GetType(), name) == null) return false;
			Invoke(b, name, arg);
			return true;
		}

		static object Invoke(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find(b.GetType(), name);
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Report(e); }
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine, owner = owner, name = name };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more || c.done) { c.done = true; return; }
			object current = c.routine.Current;
			c.yieldFrame = frame;
			c.resumeAt = time;
			c.waitFor = current as Coroutine;
			WaitForSeconds wait = current as WaitForSeconds;
			if (wait != null) c.resumeAt = time + wait.seconds;
		}

		static void RunRoutines()
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || c.yieldFrame >= frame || time + 1e-6 < c.resumeAt) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				Step(c);
			}
			routines.RemoveAll(c => c.done);
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in routines)
				if (c.owner == owner && (name == null || c.name == name)) c.done = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Host.inFixedStep ? 0.02f : timeScale / 60f; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeSinceLevelLoad { get { return (float)(Host.time - Host.loadTime); } }
	}
}
