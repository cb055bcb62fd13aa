// Plain stand-in for the Unity engine, written for this project: script lifecycle, frame loop, coroutines, time, input and the host entry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = World.Method(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal int frame;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress stays at 0.9 until isDone, while Unity's progress climbs from 0 toward 0.9 as
		/// loading proceeds.
		/// </summary>
		public float progress => isDone ? 1f : 0.9f;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool isPlaying => true;
		/// <summary>
		/// This only sets a flag for the host, while Unity's Application.Quit closes the player.
		/// </summary>
		public static void Quit() => Host.QuitRequested = true;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed, while Unity reports the current window or screen resolution.
		/// </summary>
		public static int width => 1366;
		public static int height => 768;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => held.Contains(k) && !last.Contains(k);
		public static bool GetKeyUp(KeyCode k) => !held.Contains(k) && last.Contains(k);
		public static float GetAxis(string axis)
		{
			// This returns -1, 0 or 1 at once and reads only the arrows or WASD; Unity smooths
			// GetAxis by the input manager's sensitivity and gravity and reads any mapped device.
			if (axis == "Horizontal") return Dir(KeyCode.RightArrow, KeyCode.D) - Dir(KeyCode.LeftArrow, KeyCode.A);
			if (axis == "Vertical") return Dir(KeyCode.UpArrow, KeyCode.W) - Dir(KeyCode.DownArrow, KeyCode.S);
			return 0;
		}
		public static float GetAxisRaw(string axis) => GetAxis(axis);
		static float Dir(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1 : 0;
		/// <summary>
		/// This is always empty, while Unity lists the connected joysticks.
		/// </summary>
		public static string[] GetJoystickNames() => new string[0];
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
		Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
		Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14,
		Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19
	}

	public static class Host
	{
		public static bool QuitRequested { get; set; }
		public static IEnumerable<GameObject> Objects => World.objects.Where(g => !g.destroyed).ToList();
		public static void Reset() => World.Reset();
		public static void RegisterScene(string name, Action build) => World.scenes[name] = build;
		public static void RegisterPrefab(string path, Action<GameObject> recipe) { World.prefabs[path] = recipe; Resources.cache.Clear(); }
		public static void LoadScene(string name) => World.LoadScene(name);
		public static void SetKeys(params KeyCode[] keys) => Input.next = new HashSet<KeyCode>(keys ?? new KeyCode[0]);
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) World.Frame(); }
	}

	internal static class World
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Component> physics = new List<Component>();
		internal static List<Animator> animators = new List<Animator>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object obj, float at)> doomed = new List<(Object, float)>();
		internal static List<Component> pending = new List<Component>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
		internal static string activeScene = "";
		internal static AsyncOperation loading;
		static int defer;
		static float fixedAcc;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); physics.Clear(); animators.Clear(); coroutines.Clear(); doomed.Clear(); pending.Clear();
			scenes.Clear(); prefabs.Clear(); Resources.cache.Clear();
			activeScene = ""; loading = null; defer = 0; fixedAcc = 0;
			Input.held.Clear(); Input.last.Clear(); Input.next.Clear();
			Physics2D.Reset();
			Camera.current_ = null;
			Random.Reset();
			Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0; Time.frameCount = 0;
			Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
			Host.QuitRequested = false;
		}

		internal static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type b = t; b != null && m == null && b != typeof(MonoBehaviour); b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(t, name)] = m;
		}

		internal static object Call(MonoBehaviour b, string name, object arg = null)
		{
			var m = Method(b.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		internal static void Report(Exception e) => Console.Out.WriteLine("Exception: " + e);

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b) behaviours.Add(b);
			if (c is Rigidbody2D || c is Collider2D) physics.Add(c);
			if (c is Animator a) animators.Add(a);
			if (c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			if (defer > 0) { pending.Add(c); return; }
			if (c is MonoBehaviour b)
			{
				if (b.awoken) return;
				b.awoken = true;
				Call(b, "Awake");
				if (b.enabled && !b.destroyed) Call(b, "OnEnable");
			}
			else if (c is AudioSource s && s.playOnAwake && s.clip != null && s.enabled) s.Play();
		}

		internal static void Activated(GameObject g)
		{
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour b && b.awoken) { if (b.enabled) Call(b, "OnEnable"); }
				else Wake(c);
			foreach (var t in g.transform.children.ToArray()) if (t.gameObject.active) Activated(t.gameObject);
		}

		internal static void Enabled(Behaviour b, bool on)
		{
			if (b is MonoBehaviour m && m.awoken && b.gameObject.activeInHierarchy) Call(m, on ? "OnEnable" : "OnDisable");
		}

		internal static void Deferred(Action a)
		{
			defer++;
			try { a(); }
			catch (Exception e) { Report(e); }
			finally { defer--; }
			if (defer > 0) return;
			while (pending.Count > 0)
			{
				var list = pending.ToArray();
				pending.Clear();
				foreach (var c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
			}
		}

		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only GameObjects are cloned, and only by rerunning their registered recipe; Unity
			// copies any Object, including scene objects with their components and values.
			var tpl = original as GameObject ?? throw new NotSupportedException("Instantiate supports registered prefabs only");
			var g = new GameObject(tpl.name + "(Clone)");
			Deferred(() =>
			{
				if (tpl.recipe != null) tpl.recipe(g);
				if (pos.HasValue) g.transform.position = pos.Value;
				if (rot.HasValue) g.transform.rotation = rot.Value;
			});
			return g;
		}

		internal static void Destroy(Object o, float t)
		{
			if (o is null || o.destroyed) return;
			if (o is Transform) { Debug.LogError("Can't destroy Transform component. Destroy the GameObject instead."); return; }
			doomed.Add((o, Time.time + t));
		}

		static void Sweep()
		{
			if (doomed.Count == 0) return;
			var due = doomed.Where(d => d.at <= Time.time + 1e-5f).ToList();
			doomed.RemoveAll(d => d.at <= Time.time + 1e-5f);
			foreach (var d in due) Kill(d.obj);
		}

		internal static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
				foreach (var c in g.comps.ToArray()) Kill(c);
				g.transform.parentT?.children.Remove(g.transform);
				g.destroyed = true;
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					behaviours.Remove(b);
					if (b.awoken)
					{
						if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
						Call(b, "OnDestroy");
					}
				}
				c.destroyed = true;
				if (!(c is Transform)) c.gameObject.comps.Remove(c);
				physics.Remove(c);
				if (c is Animator a) animators.Remove(a);
			}
			o.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			var co = new Coroutine { owner = owner, frame = Time.frameCount };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (true)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				co.wait = y;
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.frame == Time.frameCount) continue;
				bool ready = co.wait switch
				{
					WaitForSeconds _ => Time.time >= co.resumeAt - 1e-5f,
					AsyncOperation a => a.isDone,
					Coroutine c => c.done,
					_ => true
				};
				if (ready) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Starts()
		{
			foreach (var b in behaviours.ToArray())
				if (!b.started && b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e);
				}
		}

		static void Each(string name)
		{
			foreach (var b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, name);
		}

		internal static void Frame()
		{
			Time.frameCount++;
			Input.last = Input.held;
			// Held keys come from Host.SetKeys rather than from a device as in Unity.
			Input.held = new HashSet<KeyCode>(Input.next);
			// Each frame is a fixed 1/60 second scaled by timeScale, so a timeScale of 0 adds no
			// time and runs no FixedUpdate; Unity measures the real time elapsed in each frame.
			float dt = 1f / 60f * Time.timeScale;
			Time.unscaledDeltaTime = 1f / 60f;
			Time.unscaledTime += 1f / 60f;
			Starts();
			fixedAcc += dt;
			while (Time.fixedDeltaTime > 0 && fixedAcc >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAcc -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Sweep();
				Starts();
			}
			Time.time += dt;
			Time.deltaTime = dt;
			Starts();
			Each("Update");
			RunCoroutines();
			foreach (var a in animators.ToArray()) if (!a.destroyed && a.enabled && a.gameObject.activeInHierarchy) a.Advance(dt);
			Each("LateUpdate");
			Sweep();
			if (loading != null && loading.allowSceneActivation && loading.frame < Time.frameCount)
			{
				var op = loading;
				loading = null;
				LoadScene(op.scene);
				op.isDone = true;
			}
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered."); return null; }
			return loading = new AsyncOperation { scene = name, frame = Time.frameCount };
		}

		internal static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered."); return; }
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent is null && !g.keep) Kill(g);
			activeScene = name;
			Deferred(build);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = World.activeScene };
		public static AsyncOperation LoadSceneAsync(string sceneName) => World.LoadSceneAsync(sceneName);
		public static void LoadScene(string sceneName) => World.LoadScene(sceneName);
	}
}
