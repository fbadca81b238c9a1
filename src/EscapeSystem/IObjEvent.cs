/*
 * An abstract base for touchable objects that hands each touch phase to an inspector-wired
 * UnityEvent. A manager sets GroupTag, which forms the "group/name" key that SearchTag builds.
 * Subclasses can override the Button methods to add behaviour around the events. Collider and
 * save-data access go through this object's own components.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EscapeSystem
{
	/// <summary>
	/// タッチでイベントが発生するオブジェクトの基底クラス
	/// The events are wired in the inspector: down, up, drag and drag end (or leaving the object).
	/// </summary>
	public abstract class IObjEvent : MonoBehaviour
	{
		public enum ObjType
		{
			/// <summary>
			/// The only value, so every object's type is MATERIAL.
			/// </summary>
			MATERIAL,
		}

		public ObjType type;

		[SerializeField]
		private UnityEvent downevent = new UnityEvent();

		[SerializeField]
		private UnityEvent upevent = new UnityEvent();

		[SerializeField]
		private UnityEvent moveevent = new UnityEvent();

		[SerializeField]
		private UnityEvent movedevent = new UnityEvent();

		private SaveDataToObj savedata;

		/// <summary>
		/// 背景名またはアップ画面のタグ (管理クラスが設定)
		/// </summary>
		public string GroupTag { get; set; }

		/// <summary>
		/// Counts only listeners set in the inspector; a listener added at runtime with AddListener
		/// does not make this true.
		/// </summary>
		public bool IsButtonDown { get { return downevent.GetPersistentEventCount() > 0; } }

		public bool IsButtonUp { get { return upevent.GetPersistentEventCount() > 0; } }

		public bool IsActive
		{
			// Reads activeSelf, so an object whose parent is hidden still reports true.
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		public bool IsColl
		{
			// With no Collider2D the getter returns false and the setter does nothing.
			get { Collider2D coll = GetComponent<Collider2D>(); return coll != null && coll.enabled; }
			set { Collider2D coll = GetComponent<Collider2D>(); if (coll != null) coll.enabled = value; }
		}

		public SaveDataToObj GetSaveData
		{
			get
			{
				// Cached after the first hit; while the component is missing, every access looks
				// it up again and returns null.
				if (savedata == null)
				{
					savedata = GetComponent<SaveDataToObj>();
				}
				return savedata;
			}
		}

		public Transform GetTransform { get { return transform; } }

		// セーブキーの接頭辞
		public string SearchTag { get { return PublicMethod.StringBuild(GroupTag, "/", name); } }

		public T GetObjComponent<T>()
		{
			return GetComponent<T>();
		}

		public virtual void ButtonDown()
		{
			downevent.Invoke();
		}

		public virtual void ButtonUp()
		{
			upevent.Invoke();
		}

		public virtual void ButtonMove()
		{
			moveevent.Invoke();
		}

		public virtual void ButtonMoved()
		{
			movedevent.Invoke();
		}
	}
}
