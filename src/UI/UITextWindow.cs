/*
 * Shows a dialogue window that plays a list of text entries looked up by level and call tags. Each
 * OnShow overload stops any running sequence, then starts ISendText. For each entry, ISendText
 * applies OnTextWindowSetting, runs start hooks, types the text or shows it at once, runs end
 * hooks, and blocks until OnSend clears IsWait. OnSend first skips typing and then advances. The
 * bottom toolbar is hidden while a sequence runs and shown again when it stops, or at the end
 * unless IsLock is set.
 */
using System.Collections.Generic;
using System.Collections;
using UI.TextWindowExtention.Chara;
using UnityEngine;
using UI.TextWindowExtention;
using UI.TextWindowExtention.Option;

/// <summary>
/// テキストウィンドウ
/// </summary>
namespace UI
{
	public class UITextWindow : MonoBehaviour, IUIObject
	{
		[SerializeField]
		private GameObject body;

		[SerializeField]
		private UITextWindowNamePlate nameplate;

		[SerializeField]
		private UITextWindowLabel windowlabel;

		[SerializeField]
		private EscapeSystem.TextDataAsset textasset;

		[SerializeField]
		private UITextWindowChara chara;

		[SerializeField]
		private Collider2D sendbutton;

		public bool IsWait { get; private set; }

		public bool IsActive
		{
			get { return body.activeSelf; }
			set { body.SetActive(value); }
		}

		public bool IsSendButton
		{
			get { return sendbutton.gameObject.activeSelf; }
			set { sendbutton.gameObject.SetActive(value); }
		}

		public bool IsSendButtonColl
		{
			get { return sendbutton.enabled; }
			set { sendbutton.enabled = value; }
		}

		public bool IsSend { get; private set; }

		public bool IsLock { get; set; }

		/// <summary>
		/// Public so callers can swap the per-entry setup; Init points it at TextWindowSetting, and
		/// a null value skips setup.
		/// </summary>
		public TextWindowSetting OnTextWindowSetting;

		private BaseGameManager manager;

		private float sendspeed;

		/// <summary>
		/// The enumerator of the running sequence, kept so StopCoroutine can end it.
		/// </summary>
		private IEnumerator nowmethod;

		/// <summary>
		/// Set by OnNonSend so the next OnSend is swallowed once.
		/// </summary>
		private bool dragover;

		public void Init(BaseGameManager manager)
		{
			this.manager = manager;
			if (IsActive)
			{
				StopCoroutine();
				IsActive = false;
			}
			windowlabel.Label = string.Empty;
			nameplate.Label = string.Empty;
			OnTextWindowSetting = TextWindowSetting;
		}

		/// <summary>
		/// ウィンドウを表示して文字列を送る
		/// </summary>
		/// <param name="leveltag">Leveltag.</param>
		/// <param name="calltag">Calltag.</param>
		public Coroutine OnShow(string leveltag, string calltag)
		{
			StopCoroutine();
			// StopCoroutine() leaves nowmethod null, so each call starts a fresh sequence.
			if (nowmethod == null)
			{
				// The send button is shown, and waittime -1 means no timer.
				nowmethod = ISendText(leveltag, calltag, true, -1.0f);
			}
			return StartCoroutine(nowmethod);
		}

		public Coroutine OnShow(string leveltag, string calltag, bool issendbutton)
		{
			StopCoroutine();
			if (nowmethod == null)
			{
				nowmethod = ISendText(leveltag, calltag, issendbutton, -1.0f);
			}
			return StartCoroutine(nowmethod);
		}

		/// <summary>
		/// ウィンドウを表示して文字列を送る（時間により自動的に次の文字を送る）
		/// </summary>
		/// <param name="leveltag">Leveltag.</param>
		/// <param name="calltag">Calltag.</param>
		/// <param name="waittime">デフォルト：-1 ( 時間なし ＝ボタン操作でのみ次の文字を送る） 0以上 ( 時間経過で次の文字を送る )</param>
		public Coroutine OnShow(string leveltag, string calltag, float waittime)
		{
			StopCoroutine();
			if (nowmethod == null)
			{
				nowmethod = ISendText(leveltag, calltag, true, waittime);
			}
			return StartCoroutine(nowmethod);
		}

		private void StopCoroutine()
		{
			if (nowmethod != null)
			{
				StopCoroutine(nowmethod);
				nowmethod = null;
				IsActive = false;
			}
			// Runs even when nothing was playing, so the send button and the skip flag are reset
			// on every stop.
			IsSendButtonColl = false;
			IsSendButton = false;
			IsSend = false;
			manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, true);
		}

		private IEnumerator ISendText(string leveltag, string calltag, bool issendbutton, float waittime)
		{
			EscapeSystem.TextDataAsset.TextData textdatas = textasset.GetTextData(leveltag, calltag);
			// With no data, an error is logged and the window is not opened.
			if (textdatas == null)
			{
				Debug.LogError("テキストデータがありません！！\n[" + leveltag + "]の[" + calltag + "]");
				yield break;
			}

			if (!IsActive)
			{
				IsActive = true;
			}
			manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, false);

			// 取得されたテキストデータの最初 ウィンドウが現れた直後の処理
			if (textdatas.start.action != null)
			{
				textdatas.start.action.Invoke();
			}
			if (textdatas.start.ienumerator != null)
			{
				yield return StartCoroutine(textdatas.start.ienumerator);
			}

			for (int i = 0; i < textdatas.dataobjs.Count; i++)
			{
				EscapeSystem.TextDataAsset.DataObj textdata = textdatas.dataobjs[i];
				// 文字データのV1でのウィンドウ設定
				if (OnTextWindowSetting != null)
				{
					OnTextWindowSetting(textdata);
				}
				// 取得されたテキストデータ ウィンドウが現れた直後の処理
				if (textdata.start.action != null)
				{
					textdata.start.action.Invoke();
				}
				if (textdata.start.ienumerator != null)
				{
					yield return StartCoroutine(textdata.start.ienumerator);
				}

				////////////////////// ここから文字スクロール処理

				// 文字スクロールの文字送りスピードを変えれる（見ればわかる）
				if (sendspeed > 0.0f)
				{
					// ボタンを表示する
					IsSendButton = true;

					// ちまちま文字を表示
					for (int j = 0; j < textdata.text.Length; j++)
					{
						string charstr = textdata.text[j].ToString();
						windowlabel.Label += charstr;
						yield return new WaitForSeconds(sendspeed);
						// IsSend is checked after each character's wait, so a tap shows the full
						// text within one step; unskipped, 40 characters at 0.05 take about 2
						// seconds.
						if (IsSend)
						{
							IsSend = false;
							windowlabel.Label = textdata.text;
							break;
						}
					}
				}
				// 文字を即座に表示
				else
				{
					windowlabel.Label = textdata.text;
				}

				// 文字スクロールの終了処理
				IsWait = true;
				// Resetting the speed switches OnSend from skipping to advancing; the next entry's
				// setting sets it again.
				sendspeed = -1.0f;
				yield return null;
				// The collider comes back one frame after the text completes.
				IsSendButtonColl = true;

				// ボタンの表示・非表示
				if (issendbutton)
				{
					// ボタンを表示する
					IsSendButton = true;
				}

				// 時間で文字を送る際の処理
				if (waittime > 0.0f)
				{
					// This wait only delays; the WaitWhile below still needs OnSend to clear
					// IsWait.
					yield return new WaitForSeconds(waittime);
				}

				////////////////////// ここまで文字スクロール処理

				// 「次へ」ボタンが押されるまでの間の処理
				if (textdata.end.action != null)
				{
					textdata.end.action.Invoke();
				}
				if (textdata.end.ienumerator != null)
				{
					yield return StartCoroutine(textdata.end.ienumerator);
				}

				// ボタンクリックで次の文字データを表示
				yield return new WaitWhile(() => IsWait);
				windowlabel.Label = string.Empty;
				yield return null;
			}

			// ロックされていない時はツールバーを表示する（選択肢用）
			if (!IsLock)
			{
				manager.GetUIManager.ToolBar.IsToolBarActive(ToolBarType.Bottom, true);
			}

			// 取得されたテキストデータの最後 ウィンドウが消える直前の処理
			if (textdatas.end.action != null)
			{
				textdatas.end.action.Invoke();
			}
			if (textdatas.end.ienumerator != null)
			{
				yield return StartCoroutine(textdatas.end.ienumerator);
			}

			yield return null;
			// nowmethod is not cleared here; the next OnShow's stop call clears it.
			IsActive = false;
		}

		public void OnSend()
		{
			if (dragover)
			{
				dragover = false;
				return;
			}

			AudioController.Play("UI_Btn");
			// sendspeed is above 0 only while typing, so a tap then requests a skip and disables
			// the collider until typing ends.
			if (sendspeed > 0)
			{
				IsSendButtonColl = false;
				IsSend = true;
				return;
			}
			IsWait = false;
			IsSendButton = false;
		}

		public void OnNonSend()
		{
			dragover = true;
		}

		public void OnClose()
		{
			AudioController.Play("Item_Up_Close");
			windowlabel.Label = string.Empty;
			nameplate.Label = string.Empty;
			StopCoroutine();
			IsActive = false;
		}

		private void TextWindowSetting(EscapeSystem.TextDataAsset.DataObj dataobj)
		{
			// An empty charatag hides every character slot; otherwise the slot for the entry's
			// point is filled.
			if (string.IsNullOrEmpty(dataobj.charatag))
			{
				// 非表示（文章のみ）
				chara.AllDisable();
			}
			else
			{
				// キャラ表示
				chara.Show(textasset, dataobj);
			}

			if (string.IsNullOrEmpty(dataobj.charaname))
			{
				nameplate.IsActive = false;
			}
			else
			{
				nameplate.IsActive = true;
				nameplate.Label = dataobj.charaname;
			}

			// A speed of 0 or below becomes -1, which shows the entry at once.
			if (dataobj.sendspeed > 0)
			{
				sendspeed = dataobj.sendspeed;
			}
			else
			{
				sendspeed = -1.0f;
			}
		}
	}
}
