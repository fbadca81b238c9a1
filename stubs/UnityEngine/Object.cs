// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): a plain in-process object tree that World drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string objname;
		internal bool destroyed;

		public virtual string name { get { return objname; } set { objname = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool anull = a is null || a.destroyed, bnull = b is null || b.destroyed;
			return anull || bnull ? anull && bnull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj)
		{
			// Takes effect at once, while Unity destroys at the end of the frame.
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c && !(c is Transform)) c.DestroyComponent();
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			// Here a child moves its whole root hierarchy, while Unity applies this only to root
			// objects.
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.MoveToScene(World.DontDestroyScene);
		}

		/// <summary>A copy of the object and its children, each component's fields copied as they are.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			// The copy keeps the original's parent, while Unity's Instantiate without a parent
			// puts it at the scene root.
			GameObject copy = source.Clone(source.transform.parent);
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
		}

		public static Object FindObjectOfType(Type type) => World.FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal SceneData scenedata;
		private bool active = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			scenedata = World.CreatingScene;
			scenedata.roots.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public SceneManagement.Scene scene => new SceneManagement.Scene(scenedata);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) World.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !World.IsBuilding) World.Activate(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Tree()) yield return g;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour mb && !c.destroyed) World.Message(mb, methodName, value);
		}

		internal GameObject Clone(Transform parent)
		{
			var copy = new GameObject(name) { layer = layer, tag = tag, active = false };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1))
			{
				// Fields are copied shallowly, so references to the source's own children or
				// components still point at the source, while Unity remaps them to the copy.
				var clone = (Component)c.MemberwiseCloneComponent();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
			copy.SetActive(active);
			return copy;
		}

		internal void MoveToScene(SceneData data)
		{
			scenedata.roots.Remove(this);
			data.roots.Add(this);
			foreach (GameObject g in Tree()) g.scenedata = data;
		}

		internal void DestroyTree()
		{
			if (destroyed) return;
			if (activeInHierarchy) World.ActiveChanged(this, false);
			foreach (GameObject g in Tree().Reverse().ToList())
			{
				foreach (Component c in g.components.ToList()) c.DestroyComponent();
				g.destroyed = true;
			}
			if (transform.parent != null) transform.parent.children.Remove(transform);
			else scenedata.roots.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal object MemberwiseCloneComponent()
		{
			var clone = (Component)MemberwiseClone();
			if (clone is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
			return clone;
		}

		internal virtual void DestroyComponent()
		{
			if (destroyed) return;
			if (this is MonoBehaviour mb) World.Deactivate(mb, true);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		private bool isenabled = true;

		public bool enabled
		{
			get { return isenabled; }
			set
			{
				if (isenabled == value) return;
				isenabled = value;
				if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.awoken)
				{
					if (value) World.Enable(mb); else World.Message(mb, "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
		public void StopCoroutine(Coroutine routine) => World.StopCoroutine(routine);
		public void StopCoroutine(IEnumerator routine) => World.StopCoroutine(this, routine);
		public void StopAllCoroutines() => World.StopCoroutines(this);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentT;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value); }
		}

		public void SetParent(Transform value)
		{
			if (parentT == value) return;
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this); else gameObject.scenedata.roots.Remove(gameObject);
			parentT = value;
			if (value != null)
			{
				value.children.Add(this);
				foreach (GameObject g in gameObject.Tree()) g.scenedata = value.gameObject.scenedata;
			}
			else gameObject.scenedata.roots.Add(gameObject);
			position = world;
			if (was != gameObject.activeInHierarchy) World.ActiveChanged(gameObject, !was);
		}

		public Vector3 position
		{
			// Only adds up parent offsets and ignores the parent rotation and scale that Unity
			// applies.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Matches direct children by name only, while Unity also accepts a slash-separated path.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
	}
}
