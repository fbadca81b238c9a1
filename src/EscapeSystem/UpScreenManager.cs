/*
 * Manages close-up screens as a stack of tags whose last entry is the visible top. Init registers
 * every child UpObj, hides it, and indexes its UpObjEvent children by "close-up/object". It then
 * applies any saved state. Opening the first close-up locks the background through the manager,
 * switches the camera and changes the bottom bar. Removing the last entry from the stack reverses
 * all three, so Open and CloseTop must stay the only paths that change the stack.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// アップ画面の管理
	/// Each child UpObj is one close-up, named by its tag. Close-ups stack over the background and
	/// over each other; while any is open the background takes no touch.
	/// </summary>
	public class UpScreenManager : MonoBehaviour
	{
		private BaseGameManager manager;

		private readonly Dictionary<string, UpObj> ups = new Dictionary<string, UpObj>();

		private readonly Dictionary<string, UpObjEvent> objs = new Dictionary<string, UpObjEvent>();

		/// <summary>
		/// Open order; lower entries stay active beneath the top one.
		/// </summary>
		private readonly List<string> shown = new List<string>();

		// true: アップ画面の操作禁止
		public bool IsColl { get; set; }

		public bool IsUp { get { return shown.Count > 0; } }

		// 表示中のアップ画面 (なければ空)
		public string GetUpName { get { return IsUp ? shown[shown.Count - 1] : string.Empty; } }

		public void Init(BaseGameManager _manager)
		{
			manager = _manager;
			foreach (UpObj up in GetComponentsInChildren<UpObj>(true))
			{
				ups[up.name] = up;
				// All close-ups start hidden whatever their scene state.
				up.gameObject.SetActive(false);
				foreach (UpObjEvent obj in up.GetComponentsInChildren<UpObjEvent>(true))
				{
					obj.GroupTag = up.name;
					objs[PublicMethod.StringBuild(up.name, "/", obj.name)] = obj;
					if (obj.GetSaveData != null)
					{
						obj.GetSaveData.DataSet();
					}
				}
			}
		}

		public UpObj GetUpObj(string uptag)
		{
			UpObj up;
			ups.TryGetValue(uptag, out up);
			return up;
		}

		public UpObjEvent GetUpObjEvent(string uptag, string objtag)
		{
			UpObjEvent obj;
			// Returns null for unknown keys without logging, unlike BgObjManager.
			objs.TryGetValue(PublicMethod.StringBuild(uptag, "/", objtag), out obj);
			return obj;
		}

		// objtagが空ならアップ画面のルートとその子から探す
		public T GetUpObjComponent<T>(string uptag, string objtag = "")
		{
			UpObj up = GetUpObj(uptag);
			if (up == null)
			{
				return default(T);
			}
			foreach (Transform child in up.GetComponentsInChildren<Transform>(true))
			{
				T component = child.GetComponent<T>();
				// With an empty objtag this returns the first match in depth-first order, which
				// starts with the close-up root itself.
				if ((objtag == string.Empty || child.name == objtag) && component != null)
				{
					return component;
				}
			}
			return default(T);
		}

		public void Show(string uptag)
		{
			UpObj up = GetUpObj(uptag);
			// Unknown tags and the close-up already on top are ignored.
			if (up == null || GetUpName == uptag)
			{
				return;
			}
			// A tag already lower in the stack is moved to the top rather than added twice; its
			// object stays active.
			shown.Remove(uptag);
			shown.Add(uptag);
			Open(up);
		}

		// 表示中のアップ画面を差し替える
		public void SelectShow(string uptag)
		{
			UpObj up = GetUpObj(uptag);
			if (up == null)
			{
				return;
			}
			if (IsUp)
			{
				// Only the top entry is hidden and popped; anything beneath it stays open.
				ups[GetUpName].gameObject.SetActive(false);
				shown.RemoveAt(shown.Count - 1);
			}
			shown.Remove(uptag);
			shown.Add(uptag);
			Open(up);
		}

		private void Open(UpObj up)
		{
			// Runs on every open, even when close-ups were already shown, which is harmless
			// because the values are the same.
			manager.GetBgObj.IsColl = true;
			manager.GetCameraCon.IsUpCamera = true;
			manager.GetUIManager.ToolBar.Bottombar.UpClose.SetActive(false, true);
			up.Show();
		}

		public void Close()
		{
			if (!IsUp)
			{
				return;
			}
			// The back sound plays only when something is actually closed.
			AudioController.Play("Back");
			CloseTop();
		}

		public void AllClose(bool isse)
		{
			// One sound for the whole batch, then pops until empty.
			if (isse && IsUp)
			{
				AudioController.Play("Back");
			}
			while (IsUp)
			{
				CloseTop();
			}
		}

		private void CloseTop()
		{
			ups[GetUpName].gameObject.SetActive(false);
			shown.RemoveAt(shown.Count - 1);
			// Only emptying the stack unlocks the background; IsCollLock on the background still
			// overrides this.
			if (!IsUp)
			{
				manager.GetCameraCon.IsUpCamera = false;
				manager.GetBgObj.IsColl = false;
				manager.GetUIManager.ToolBar.Bottombar.UpClose.SetActive(false, false);
			}
		}
	}
}
