/*
 * The root of one close-up: Show activates it and then runs every registered show callback, each
 * time it is shown.
 */
using System;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// アップ画面ひとつ分のルート
	/// </summary>
	public class UpObj : MonoBehaviour
	{
		private Action showevent;

		// 表示されるたびに呼ばれる
		public void AddShowEvent(Action callback)
		{
			// Callbacks accumulate with no removal, and the same callback added twice runs twice
			// per Show.
			showevent += callback;
		}

		public void Show()
		{
			gameObject.SetActive(true);
			if (showevent != null)
			{
				showevent();
			}
		}
	}
}
