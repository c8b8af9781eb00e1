// Stands in for the Unity engine's player loop (host driver Player, not Unity API) and its Time, Input, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Player
	{
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested, WentHome;
		public static string SceneName { get; private set; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> ops = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static double fixedAcc;
		internal static int fixedCount;

		public static IEnumerable<GameObject> Roots
		{
			get { return objects.FindAll(g => g.transform.par is null && !g.hidden); }
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.par is null) g.Kill();
			objects.Clear(); coroutines.Clear(); ops.Clear(); Log.Clear();
			Resources.cache.Clear();
			Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear();
			Time.t = Time.rt = fixedAcc = 0; Time.dt = Time.udt = 0; Time.timeScale = 1; Time.frameCount = fixedCount = 0;
			SceneName = null; QuitRequested = WentHome = false;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		internal static bool HasScene(string name) { return scenes.ContainsKey(name); }
		internal static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			foreach (GameObject g in Roots) if (!g.keep) g.Kill();
			SceneName = name;
			build();
		}

		public static void Step(float dt = 0.02f)
		{
			Time.frameCount++;
			Time.rt += dt; Time.udt = dt;
			double s = dt * (double)Time.timeScale;
			Time.t += s; Time.dt = (float)s;
			Each(null);
			for (fixedAcc += s; fixedAcc >= Time.fixedDeltaTime - 1e-6; fixedAcc -= Time.fixedDeltaTime)
			{
				fixedCount++;
				Time.dt = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Time.dt = (float)s;
			}
			foreach (AsyncOperation op in ops.ToArray()) op.Tick();
			ops.RemoveAll(o => o.isDone);
			// Coroutines resume here, before Update. In Unity, those waiting on null or
			// WaitForSeconds resume after Update and before LateUpdate.
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.Live) c.done = true;
				else if (Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			Each("Update");
			Each("LateUpdate");
			Input.down.Clear(); Input.up.Clear();
		}

		public static void Run(float seconds, float dt = 0.02f)
		{
			double end = Time.rt + seconds - 1e-6;
			while (Time.rt < end) Step(dt);
		}

		public static void Press(KeyCode k) { if (Input.held.Add(k)) Input.down.Add(k); }
		public static void Release(KeyCode k) { if (Input.held.Remove(k)) Input.up.Add(k); }
		public static void Tap(KeyCode k) { Press(k); Step(); Release(k); Step(); }
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

		public static GameObject Find(string path)
		{
			string[] p = path.Split('/');
			foreach (GameObject r in Roots)
			{
				if (r.name != p[0]) continue;
				Transform t = Walk(r.transform, p, 1);
				if (t is not null) return t.go;
			}
			return null;
		}
		static Transform Walk(Transform t, string[] p, int i)
		{
			if (i == p.Length) return t;
			foreach (Transform c in t.children)
				if (c.go.name == p[i]) { Transform r = Walk(c, p, i + 1); if (r is not null) return r; }
			return null;
		}

		public static void Click(string path)
		{
			GameObject g = Find(path);
			if (g is null) throw new ArgumentException("No object at " + path);
			if (!g.activeInHierarchy) throw new InvalidOperationException(path + " is inactive");
			g.SendMessage("OnClick");
		}

		internal static void Write(string line)
		{
			lock (Log) Log.Add(line);
			if (Environment.GetEnvironmentVariable("UNITY_LOG") == "1") Console.Error.WriteLine(line);
		}
		internal static void Exception(Exception e)
		{
			lock (Log) Log.Add("Exception: " + e);
			Console.Error.WriteLine("Exception: " + e);
		}

		static void Each(string name)
		{
			var l = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.Live) foreach (Component c in g.comps) if (c is MonoBehaviour m) l.Add(m);
			foreach (MonoBehaviour m in l)
			{
				if (!Runs(m)) continue;
				if (!m.started) { m.started = true; Call(m, "Start"); if (!Runs(m)) continue; }
				if (name != null) Call(m, name);
			}
		}
		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.en && m.awoken && m.go.Live; }

		internal static void Call(MonoBehaviour target, string name, object arg = null, bool withArg = false)
		{
			var key = (target.GetType(), name, withArg);
			MethodInfo mi;
			if (!methods.TryGetValue(key, out mi))
			{
				for (Type t = key.Item1; mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo none = null;
					foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (x.Name != name || x.IsGenericMethodDefinition) continue;
						int n = x.GetParameters().Length;
						if (n == 0) none = x;
						else if (n == 1 && withArg) mi = x;
					}
					if (mi == null) mi = none;
				}
				methods[key] = mi;
			}
			if (mi == null) return;
			try
			{
				object r = mi.Invoke(target, mi.GetParameters().Length == 1 ? new[] { arg } : null);
				if (name == "Start" && r is IEnumerator e) target.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Exception(e.InnerException ?? e); }
			catch (ArgumentException e) { Exception(e); }
		}

		internal static void Change(GameObject top, Action change)
		{
			var l = new List<GameObject>();
			top.Collect(l);
			var before = l.ConvertAll(g => g.Live);
			change();
			for (int i = 0; i < l.Count; i++)
			{
				bool now = l[i].Live;
				if (now && !before[i]) Activate(l[i]);
				else if (!now && before[i]) Deactivate(l[i]);
			}
		}
		static void Activate(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
			{
				if (!(c is MonoBehaviour m) || m.destroyed || !g.Live) continue;
				if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
				if (m.en && !m.destroyed && g.Live) Call(m, "OnEnable");
			}
		}
		internal static void Deactivate(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour m)
				{
					if (m.awoken && m.en) Call(m, "OnDisable");
					StopCoroutines(m, x => true);
				}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.destroyed || !owner.go.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner && which(c)) c.done = true;
		}

		static void Advance(Coroutine c)
		{
			while (true)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Exception(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator n) { c.stack.Push(n); continue; }
				c.wait = y;
				c.mark = y is WaitForFixedUpdate ? fixedCount : Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.t + w.seconds;
				return;
			}
		}
		static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is WaitForSeconds) return Time.t >= c.until - 1e-5;
			if (w is WaitForFixedUpdate) return fixedCount > c.mark;
			if (w is Coroutine o) return o.done;
			if (w is AsyncOperation a) return a.isDone;
			return Time.frameCount > c.mark;
		}
	}

	public static class Time
	{
		internal static double t, rt;
		internal static float dt, udt;
		public static float time { get { return (float)t; } }
		public static float deltaTime { get { return dt; } }
		public static float unscaledDeltaTime { get { return udt; } }
		public static float realtimeSinceStartup { get { return (float)rt; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// An axis that was never set reads 0 here. Unity throws an ArgumentException for an axis
		/// name that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		/// <summary>
		/// This returns the same value as GetAxis. In Unity, GetAxis smooths keyboard input while
		/// GetAxisRaw does not.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		// The characters typed this frame: letters, digits and space; a backspace as '\b'.
		public static string inputString
		{
			get
			{
				string s = "";
				// Return is left out here. Unity also puts '\n' into the string for Return or
				// Enter.
				foreach (KeyCode k in down)
					if (k == KeyCode.Backspace || k == KeyCode.Space || (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) || (k >= KeyCode.A && k <= KeyCode.Z)) s += (char)k;
				return s;
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal int mark;
		internal bool done;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
