/*
 * Shows or hides the top and bottom bars, or only switches their colliders, as ToolBarType flags
 * choose. The top bar is handled here directly and the bottom bar through its own members.
 */
using System;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// 上下のツールバー
	/// The buttons' click handlers are here; each runs the event that UIManager or a room set.
	/// </summary>
	public class UIToolBar : MonoBehaviour, IUIObject
	{
		[SerializeField]
		private UIBottombar bottombar;

		[SerializeField]
		private UITopbar topbar;

		private Action<string> bgmoveevent;

		public UIBottombar Bottombar { get { return bottombar; } }

		public UITopbar Topbar { get { return topbar; } }

		public void Init(BaseGameManager manager)
		{
			Bottombar.Init();
		}

		public void SetBgMoveDelegate(Action<string> callback)
		{
			bgmoveevent = callback;
		}

		public void IsToolBarActive(ToolBarType type, bool isactive)
		{
			// With type All both tests pass; with Top only this one passes.
			if (type.HasFlag(ToolBarType.Top))
			{
				Topbar.gameObject.SetActive(isactive);
			}
			if (type.HasFlag(ToolBarType.Bottom))
			{
				Bottombar.IsActive = isactive;
			}
		}

		public void IsToolBarCollActive(ToolBarType type, bool isactive)
		{
			if (type.HasFlag(ToolBarType.Top))
			{
				// Passing true also reaches colliders on inactive children, so they already hold
				// the new state when shown.
				foreach (Collider2D coll in Topbar.GetComponentsInChildren<Collider2D>(true))
				{
					coll.enabled = isactive;
				}
			}
			if (type.HasFlag(ToolBarType.Bottom))
			{
				Bottombar.IsCollActive(isactive);
			}
		}

		// フェード後に下のツールバーを出す
		public void BottombarActiveSwitch()
		{
			Bottombar.IsActive = true;
		}

		public void OnHome()
		{
			Topbar.Home.EventExecute();
		}

		public void OnSelect()
		{
			Topbar.Select.EventExecute();
		}

		public void OnUpClose()
		{
			Bottombar.UpClose.EventExecute();
		}

		public void OnBgUpClose()
		{
			Bottombar.BgUpClose.EventExecute();
		}
	}
}
