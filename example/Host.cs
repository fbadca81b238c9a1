// The host's part: it drives the engine stand-in as the engine would, from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	public class Host
	{
		/// <summary>A launch of the app: empties the world, keeps what PlayerPrefs holds, registers
		/// the scenes and loads "Home".</summary>
		public void Start()
		{
			World.Reset();
			ResetStatics();
			Scenes.Register();
			Load("Home");
			Settle();
		}

		private static void ResetStatics()
		{
			CameraFade.IsFadeLock = false;
			CameraFade.SetCameraActive(false);
			Session.AllDelete();
			AdInterstitial.IsExclusion = false;
			Application.OpenedURLs.Clear();
			Debug.Logs.Clear();
			ActTransmission.DataTransmission.Sent.Clear();
		}

		public string Execute(string line)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words[0] == "show") return Show();
			HashSet<string> before = ActiveObjects();
			string scenes = string.Join(",", World.LoadedScenes);
			switch (words[0])
			{
				case "load": Load(words[1]); break;
				case "call": Call(words[1], words.Skip(2).ToArray()); break;
				case "tap": Tap(words[1]); break;
				case "anim": Anim(words[1], words[2]); break;
				case "wait": Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); return Changes(before, scenes);
				default: throw new ArgumentException("unknown command " + words[0]);
			}
			Settle();
			return Changes(before, scenes);
		}

		/// <summary>Loads a scene at once, as the engine loads the first one.</summary>
		public void Load(string scene)
		{
			SceneManager.LoadScene(scene);
			World.Step();
		}

		/// <summary>Presses what the scenes wire to the handler; else runs a public method of a
		/// component, or a public static method or property, as the caller of a part that no object
		/// carries.
		/// A handler that takes a GameObject gets the named object; otherwise a first argument
		/// that names an object picks the component on it; the rest are the method's arguments (a
		/// component one by the name of its object). A value returned, a popup's result and a
		/// loaded texture are reported.</summary>
		public object Call(string target, params string[] args)
		{
			string[] parts = target.Split('.');
			// What the scenes wire to the handler (a UI kit button, a room object, a key) is pressed
			// through one of them that is shown with its collider on, the one that the first argument
			// names where one does; while none is, nothing happens.
			var carriers = Scenes.Carriers(parts[0], parts[1]).ToList();
			if (carriers.Count > 0)
			{
				carriers.FirstOrDefault(c => Touchable(c.obj) && (args.Length == 0 || c.obj.name == args[0])).press?.Invoke();
				return null;
			}
			MethodInfo method = null;
			Component component = null;
			foreach (Component c in Components(parts[0]))
			{
				method = c.GetType().GetMethods().Where(m => m.Name == parts[1]).OrderBy(m => Fit(m, args.Length)).FirstOrDefault();
				if (method != null) { component = c; break; }
			}
			method ??= typeof(BaseGameManager).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
				.Where(m => m.DeclaringType.Name == parts[0] && (m.Name == parts[1] || m.Name == "get_" + parts[1])).OrderBy(m => Fit(m, args.Length)).FirstOrDefault();
			if (method == null) throw new ArgumentException("no " + target + " in the loaded scenes");
			ParameterInfo[] ps = method.GetParameters();
			var values = new List<object>();
			if (ps.Length == 1 && ps[0].ParameterType == typeof(GameObject))
			{
				GameObject obj = args[0].Contains('/') ? Find(args[0]) : component.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == args[0])?.gameObject ?? Find(args[0]);
				if (!Touchable(obj)) return null;
				for (Transform t = obj.transform; t != null; t = t.parent)
					if (t.GetComponent(component.GetType()) is Component owner) { component = owner; break; }
				values.Add(obj);
			}
			else
			{
				if (component != null && args.Length > ps.Count(p => !p.IsOptional) && World.Objects.Select(g => g.GetComponent(component.GetType())).FirstOrDefault(c => c != null && c.name == args[0]) is Component own)
				{
					if (!Touchable(own.gameObject)) return null;
					component = own;
					args = args.Skip(1).ToArray();
				}
				for (int i = 0; i < ps.Length; i++)
					values.Add(i >= args.Length ? ps[i].DefaultValue : typeof(Component).IsAssignableFrom(ps[i].ParameterType) ? Find(args[i]).GetComponent(ps[i].ParameterType)
						: Convert.ChangeType(args[i], ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture));
			}
			object result = method.Invoke(component, values.ToArray());
			if (result is System.Collections.IEnumerator e && component is MonoBehaviour mb) mb.StartCoroutine(e);
			if (result is string || result != null && result.GetType().IsValueType) reports.Add("returned: " + result);
			if (result is MNPopup popup) popup.OnComplete += r => reports.Add(popup.name + ": " + r);
			if (result is WWWTextureLoader loader) loader.OnLoad += t => reports.Add("texture: " + (t == null ? "null" : t.data.Length + " bytes"));
			return result;
		}

		// Of a method's overloads, the one that takes the arguments given comes first, then one
		// that takes them after the object that the first names.
		private static int Fit(MethodInfo m, int args)
		{
			ParameterInfo[] ps = m.GetParameters();
			bool fits(int n) => n >= ps.Count(p => !p.IsOptional) && n <= ps.Length;
			return fits(args) ? 0 : fits(args - 1) ? 1 : 2;
		}

		// A button or key that is hidden, or has its collider off, takes no touch.
		private static bool Touchable(GameObject obj) =>
			obj.activeInHierarchy && !(obj.GetComponent<Collider2D>() is Collider2D coll && !coll.enabled);

		/// <summary>A touch on the object: down this frame, up the next.</summary>
		public void Tap(string name)
		{
			Vector3 p = Find(name).transform.position;
			Input.SetTouch(p, TouchPhase.Began);
			World.Step();
			Input.SetTouch(p, TouchPhase.Ended);
			World.Step();
		}

		public void Anim(string name, string method) => World.AnimationEvent(Find(name), method);

		public void Wait(float seconds) => World.Wait(seconds);

		/// <summary>Steps frames until no fade has run and the stage, if any, has been initialised for
		/// half a second (ten seconds at most).</summary>
		public void Settle()
		{
			float end = World.Time + 10f, calm = World.Time + 0.5f;
			while (World.Time < calm && World.Time < end)
			{
				World.Step();
				if (CameraFade.IsActive || BaseGameManager.Instance is BaseGameManager room && !room.IsInit) calm = World.Time + 0.5f;
			}
		}

		/// <summary>An object by name, or by "PARENT/NAME" where names repeat.</summary>
		public GameObject Find(string name)
		{
			string[] path = name.Split('/');
			GameObject found = path.Length == 1 ? World.Find(name)
				: World.Objects.Where(g => g.name == path[0]).SelectMany(g => g.GetComponentsInChildren<Transform>(true).Skip(1)).FirstOrDefault(t => t.name == path[1])?.gameObject;
			return found ?? throw new ArgumentException("no object " + name);
		}

		public T Get<T>(string name = null) where T : Component =>
			name == null ? (T)Components(typeof(T).Name).FirstOrDefault() : Find(name).GetComponent<T>();

		private static IEnumerable<Component> Components(string typename) =>
			World.Objects.SelectMany(g => g.GetComponents<Component>())
				.Where(c => c.GetType().Name == typename)
				.OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1);

		private static HashSet<string> ActiveObjects() =>
			new HashSet<string>(World.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).name));

		// What the parts run from the program have handed back since the last command.
		private readonly List<string> reports = new List<string>();

		private string Changes(HashSet<string> before, string scenes)
		{
			var lines = new List<string>(reports);
			reports.Clear();
			string now = string.Join(",", World.LoadedScenes);
			if (now != scenes) lines.Add("scenes: " + now);
			HashSet<string> after = ActiveObjects();
			string shown = string.Join(" ", after.Except(before)), hidden = string.Join(" ", before.Except(after));
			if (now == scenes && shown != "") lines.Add("shown: " + shown);
			if (now == scenes && hidden != "") lines.Add("hidden: " + hidden);
			return lines.Count == 0 ? "(no change)" : string.Join(Environment.NewLine, lines);
		}

		/// <summary>The loaded scenes, what the ad and analytics stand-ins hold and what the player
		/// sees.</summary>
		public string Show()
		{
			var lines = new List<string> { "scenes: " + string.Join(",", World.LoadedScenes),
				"sent: " + string.Join(" ", ActTransmission.DataTransmission.Sent.Select(p => p.Key + "=" + p.Value)),
				"ads on screen: " + string.Join(" ", Singleton<AdManager>.Instance?.Shown ?? new HashSet<string>()),
				"ads asked: " + string.Join(" ", Singleton<AdInterstitial>.Instance?.Requests ?? new List<string>()) };
			lines.AddRange(Scenes.Describe());
			return string.Join(Environment.NewLine, lines);
		}
	}
}
