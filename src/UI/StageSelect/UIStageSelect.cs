/*
 * Builds the stage-select screen: Start waits for Init, then releases the fade lock and shows an
 * interstitial ad. Init sets up stage01 and each UISceneLevel under parent. It keeps the latter in
 * levels so OnLevelButton can turn their colliders off once any scene change begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIのSceneManager
/// </summary>
namespace UI.StageSelect
{
	/// <summary>
	/// UIStageSelect
	/// </summary>
	public class UIStageSelect : MonoBehaviour
	{
		[SerializeField]
		private GameObject parent;

		[SerializeField]
		private UISceneLevel stage01;

		private bool istap;

		private List<UISceneLevel> levels = new List<UISceneLevel>();

		private IEnumerator Start()
		{
			yield return StartCoroutine(Init());

			CameraFade.IsFadeLock = false;

			// 広告
			if (Singleton<AdInterstitial>.Instance != null)
			{
				Singleton<AdInterstitial>.Instance.StageSelectAdShow();
			}
		}

		/// <summary>
		/// ボタン系の初期化
		/// </summary>
		private IEnumerator Init()
		{
			// 解放
			if (!PlayerPrefs.HasKey("ステージ1_解放"))
			{
				// Runs before the buttons read their keys, so stage 1 is unlocked on the very
				// first visit.
				PlayerPrefs.SetInt("ステージ1_解放", 1);
			}

			// ボタン初期化
			stage01.Init(this);

			List<UISceneLevel> levelbuttons = parent.transform.GetAllChildren<UISceneLevel>(true);
			for (int i = 0; i < levelbuttons.Count; i++)
			{
				levelbuttons[i].Init(this);
				levels.Add(levelbuttons[i]);
				// One button is set up per frame.
				yield return null;
			}
			yield return null;
		}

		/// <summary>
		/// ツールバーのホームボタンが押された
		/// </summary>
		public void OnHome()
		{
			AudioController.Play("UIBtn");
			if (CameraFade.IsActive || istap)
			{
				return;
			}
			OnLevelButton();	// レベルスケールボタンの処理
			StartCoroutine(IOnButton("Home"));
		}

		/// <summary>
		/// レベルスケールのボタンが選択された
		/// </summary>
		public void OnLevelButton()
		{
			AudioController.Play("Start");
			istap = true;
			// Only buttons gathered from parent are in levels; stage01 is disabled here only if it
			// is also under parent.
			levels.ForEach(level => level.IsColl2D = false);
		}

		/// <summary>
		/// ボタンを押した時の処理
		/// </summary>
		private IEnumerator IOnButton(string scenename)
		{
			AudioObject audio = AudioController.Play("Start");
			yield return new WaitForSeconds(audio != null ? audio.clipLength : 0.1f);

			CameraFade.IsFadeLock = true;

			// シーン切り替え
			yield return CameraFade.Trans(0.25f, scenename);

			GC.Collect();
			Resources.UnloadUnusedAssets();
		}
	}
}
