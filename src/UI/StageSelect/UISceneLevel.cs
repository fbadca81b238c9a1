/*
 * Sets up one stage button from its object name and saved progress, then loads that stage when
 * tapped. Init must run first. It caches the manager and collider, takes the stage number from the
 * name, and reads the unlocked and cleared keys built from that number. Those keys set the
 * collider, the gray filter and the option marker. OnScene blocks all buttons through the manager
 * and then changes scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI.StageSelect
{
	/// <summary>
	/// UISceneLevel
	/// </summary>
	public class UISceneLevel : MonoBehaviour
	{
		[SerializeField]
		private GameObject grayfilter;

		[SerializeField]
		private GameObject option;

		public int Number { get; private set; }

		public bool IsColl2D
		{
			get { return coll2d != null && coll2d.enabled; }
			set { if (coll2d != null) { coll2d.enabled = value; } }
		}

		public bool IsButton
		{
			get { return IsColl2D; }
			// A locked button has its collider off and the gray filter shown.
			set { IsColl2D = value; grayfilter.SetActive(!value); }
		}

		private UIStageSelect manager;

		private Collider2D coll2d;

		private bool istap;

		private GameObject cache_gameobj;

		/// <summary>
		/// 初期化
		/// </summary>
		public void Init(UIStageSelect _manager)
		{
			manager = _manager;
			cache_gameobj = gameObject;

			if (coll2d == null)
			{
				coll2d = cache_gameobj.GetComponent<Collider2D>();
			}

			// ステージ番号
			int num = 0;
			string str = cache_gameobj.name.Replace("Stage", string.Empty);
			// A name such as Stage07 leaves 07 and gives 7; a name that does not parse leaves 0,
			// and OnScene ignores stage 0.
			int.TryParse(str, out num);
			Number = num;

			// 解放済み
			string key_open = PublicMethod.StringBuild("ステージ", Number, "_解放");
			bool isopen = PlayerPrefs.GetInt(key_open, 0) == 1;
			this.IsButton = isopen;

			// クリア済み
			string key_clear = PublicMethod.StringBuild("ステージ", Number, "_クリア");
			bool isclear = PlayerPrefs.GetInt(key_clear, 0) == 1;
			if (isclear)
			{
				option.SetActive(true);
			}
			else
			{
				option.SetActive(false);
			}
		}

		/// <summary>
		/// クリックしてシーン遷移
		/// </summary>
		public void OnScene()
		{
			Debug.Log("Number----------->" + Number);
			if (Number >= 1)
			{
				if (CameraFade.IsActive || istap)
				{
					return;
				}
				istap = true;

				manager.OnLevelButton();
				// d2 pads to two digits: 7 gives Stage07, and 12 gives Stage12.
				string scenename = PublicMethod.StringBuild("Stage", Number.ToString("d2"));// ←シーン名
				StartCoroutine(OnButton(scenename));
			}
		}

		/// <summary>
		/// ボタンを押した時の処理
		/// </summary>
		/// <returns>The button.</returns>
		/// <param name="scenename">Scenename.</param>
		/// <param name="ienumerator">Ienumerator.</param>
		private IEnumerator OnButton(string scenename, IEnumerator ienumerator = null)
		{
			if (Singleton<AdManager>.Instance != null)
			{
				Singleton<AdManager>.Instance.RectangleHide(string.Empty);
			}

			AudioObject audio = AudioController.Play("UI_Btn");
			// Waits for the button sound, or 0.1 seconds when Play returns null.
			yield return new WaitForSeconds(audio != null ? audio.clipLength : 0.1f);

			CameraFade.IsFadeLock = true;

			// シーン切り替え
			yield return CameraFade.Trans(0.25f, scenename);

			GC.Collect();
			Resources.UnloadUnusedAssets();
		}
	}
}
