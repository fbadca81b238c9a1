// Stand-in for the game engine's player loop and scene loading: the host steps frames on a
// fixed clock, registers a builder for each scene name, and sets touches and animation events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's player loop for tests: Step runs queued scene loads, then Start, Update and
	/// coroutines, and scenes come from builders registered by name instead of from scene files.
	/// </summary>
	internal class SceneData
	{
		public string name;
		public readonly List<GameObject> roots = new List<GameObject>();
		public SceneData(string n) { name = n; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		internal int frame;
		internal bool done;
	}

	public static class World
	{
		/// <summary>
		/// Every frame moves the clock by exactly 1/30 s, unlike Unity, where frame time varies
		/// from frame to frame.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		private static readonly List<SceneData> scenes = new List<SceneData>();
		private static readonly List<MonoBehaviour> pendingstart = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<(string, bool, AsyncOperation)> pendingloads = new List<(string, bool, AsyncOperation)>();
		internal static SceneData DontDestroyScene = new SceneData("DontDestroyOnLoad");
		internal static SceneData CreatingScene => building ?? Active;
		private static SceneData building;
		internal static bool IsBuilding => building != null;
		internal static SceneData Active => scenes.FirstOrDefault() ?? DontDestroyScene;

		public static float Time { get; private set; }
		public static int FrameCount { get; private set; }
		public static IEnumerable<string> LoadedScenes => scenes.Select(s => s.name);

		/// <summary>Registers what a scene holds, as a scene file would.</summary>
		public static void RegisterScene(string name, Action builder) => builders[name] = builder;

		/// <summary>Empties the world as a new launch of the app finds it: the objects of the last
		/// one are gone without a message, and so are the scenes, coroutines and the clock.</summary>
		public static void Reset()
		{
			foreach (Object o in Objects.SelectMany(g => g.components.Append<Object>(g)).ToList()) o.destroyed = true;
			DontDestroyScene.roots.Clear();
			scenes.Clear();
			pendingstart.Clear();
			coroutines.Clear();
			pendingloads.Clear();
			Time = 0f;
			FrameCount = 0;
			Input.Clear();
			PlayerPrefs.Launch();
		}

		internal static void LoadScene(string name, bool additive, AsyncOperation op)
		{
			if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			pendingloads.Add((name, additive, op));
		}

		private static void DoLoad(string name, bool additive)
		{
			if (!additive)
				foreach (SceneData s in scenes.ToList())
				{
					foreach (GameObject g in s.roots.ToList()) g.DestroyTree();
					scenes.Remove(s);
				}
			var data = new SceneData(name);
			scenes.Add(data);
			building = data;
			try { builders[name](); }
			finally { building = null; }
			foreach (GameObject root in data.roots.ToList())
				if (root.activeInHierarchy) ActiveChanged(root, true);
		}

		internal static SceneData FindScene(string name) => scenes.FirstOrDefault(s => s.name == name);
		internal static int SceneCount => scenes.Count;
		internal static SceneData SceneAt(int i) => scenes[i];

		public static IEnumerable<Object> FindObjectsOfType(Type type) =>
			scenes.Append(DontDestroyScene).SelectMany(s => s.roots).ToList()
				.SelectMany(r => r.Tree()).Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed);

		/// <summary>Every loaded object, inactive ones too.</summary>
		public static IEnumerable<GameObject> Objects =>
			scenes.Append(DontDestroyScene).SelectMany(s => s.roots).ToList().SelectMany(r => r.Tree());

		/// <summary>Finds a loaded object by name, inactive ones too.</summary>
		public static GameObject Find(string name) => Objects.FirstOrDefault(g => g.name == name);

		/// <summary>One frame: pending loads, Starts, Updates, coroutines, then the clock moves on.</summary>
		public static void Step()
		{
			foreach (var (name, additive, op) in pendingloads.ToList())
			{
				pendingloads.RemoveAt(0);
				DoLoad(name, additive);
				if (op != null) op.isDone = true;
			}
			foreach (MonoBehaviour mb in pendingstart.ToList())
			{
				pendingstart.Remove(mb);
				if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				object r = Message(mb, "Start");
				if (r is IEnumerator e) StartCoroutine(mb, e);
			}
			foreach (MonoBehaviour mb in FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList())
				if (mb.started && mb.enabled && !mb.destroyed) Message(mb, "Update");
			foreach (Coroutine co in coroutines.ToList())
				if (!co.done && co.frame < FrameCount && Ready(co.waiting)) Resume(co);
			Input.Clear();
			Time += FrameTime;
			FrameCount++;
		}

		/// <summary>Steps frames until the clock has moved on by the given seconds.</summary>
		public static void Wait(float seconds)
		{
			float end = Time + seconds - 0.0001f;
			do Step(); while (Time < end);
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

		public static void Quit() => Broadcast("OnApplicationQuit");

		private static void Broadcast(string method, object arg = null)
		{
			foreach (MonoBehaviour mb in FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList()) Message(mb, method, arg);
		}

		/// <summary>An animation event: the clip calls the method on every script of the object.</summary>
		public static void AnimationEvent(GameObject target, string method) => target.SendMessage(method);

		internal static void ActiveChanged(GameObject go, bool nowactive)
		{
			foreach (GameObject g in go.Tree().ToList())
			{
				if (g != go && !g.activeSelf) continue;
				foreach (Component c in g.components.ToList())
					if (c is MonoBehaviour mb && !mb.destroyed)
					{
						if (nowactive) Activate(mb);
						else Deactivate(mb, false);
					}
			}
		}

		internal static void Activate(Component c)
		{
			if (!(c is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed) Enable(mb);
		}

		internal static void Enable(MonoBehaviour mb)
		{
			Message(mb, "OnEnable");
			if (!mb.started && !pendingstart.Contains(mb)) pendingstart.Add(mb);
		}

		internal static void Deactivate(MonoBehaviour mb, bool destroying)
		{
			if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnDisable");
			StopCoroutines(mb);
			if (destroying && mb.awoken) Message(mb, "OnDestroy");
		}

		internal static object Message(MonoBehaviour mb, string name, object arg = null)
		{
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length > 1 || (ps.Length == 1 && (arg == null || !ps[0].ParameterType.IsInstanceOfType(arg)))) continue;
					try { return m.Invoke(mb, ps.Length == 0 ? null : new[] { arg }); }
					catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
				}
			}
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutine(Coroutine co)
		{
			if (co == null) return;
			co.done = true;
			coroutines.Remove(co);
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner && c.stack.Contains(routine)).ToList()) StopCoroutine(co);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList()) StopCoroutine(co);
		}

		private static bool Ready(object w)
		{
			switch (w)
			{
				case WaitForSeconds s: return Time >= s.until;
				case CustomYieldInstruction c: return !c.keepWaiting;
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				default: return true;
			}
		}

		private static void Resume(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { StopCoroutine(co); return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); StopCoroutine(co); return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object w = top.Current;
				if (w is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (w is WaitForSeconds s) s.until = Time + s.seconds;
				co.waiting = w;
				co.frame = FrameCount;
				return;
			}
		}
	}
}
