/*
 * Runs the title screen. Start fades the camera in, asks actpackage whether to display, and posts
 * the device type to the server. It then fades out and shows either the package web view or the
 * title with two banners. The start and stage-select buttons share the istap flag and the
 * CameraFade.IsActive check, so only one scene change begins. Every scene change goes through
 * OnButton.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// タイトル画面のマネージャー
/// </summary>
public class Home : MonoBehaviour
{
	[SerializeField]
	private ActPackage actpackage;

	[SerializeField]
	private AdEscapeBaner escape;

	[SerializeField]
	private GameObject title;

	[SerializeField]
	private GameObject osusume;

	[SerializeField]
	private GameObject resetkakunin;

	private bool istap;

	private IEnumerator Start()
	{
		// カメラフェード開始
		CameraFade.SetCameraActive(true);
		CameraFade.IsLoadingTextShow = false;

		// パッケージ
		bool ispackage = actpackage.EnableDisplay();

		// アクト送信
		ActTransmission.PostData data = new ActTransmission.PostData("device_type",
			PublicMethod.StringBuild(DeviceInfo.GetAndroidType, ".", DeviceInfo.GetAndroidAPILevel));
		yield return ActTransmission.DataTransmission.LogToServer(false, data);

		CameraFade.IsFadeLock = false;

		// カメラフェード終了
		yield return CameraFade.Start(CameraFade.Mode.Out, 0.5f);

		// With the package shown, the title stays hidden until OnActPackageClose turns it on.
		if (!ispackage)
		{
			title.SetActive(true);
		}

		CameraFade.IsLoadingTextShow = true;
		CameraFade.IsFadeLock = false;

		// カメラフェードが終わるまで待つ
		yield return new WaitWhile(() => CameraFade.IsActive);

		if (ispackage)
		{
			// パッケージ有効
			actpackage.LoadUniWebView();
		}
		else if (Singleton<AdManager>.Instance != null)
		{
			// 広告表示
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
	}

	// アクトページ：閉じる
	public void OnActPackageClose()
	{
		AudioController.Play("UIBtn");
		actpackage.Close();
		escape.Show();
		title.SetActive(true);
	}

	// ゲームスタートボタンを押した時の処理
	public void GameStart()
	{
		AudioController.Play("Start");
		// The sound plays before the guard, so a blocked tap is still heard.
		if (CameraFade.IsActive || istap)
		{
			return;
		}
		istap = true;

		// After any earlier start the key exists, so the player must confirm a reset first; istap
		// stays true until OnNoBtn clears it.
		if (PlayerPrefs.HasKey("初回起動した"))
		{
			resetkakunin.SetActive(true);
			return;
		}
		PlayerPrefs.SetString("初回起動した", "Yes");
		GameFirst();
	}

	public void OnYesBtn()
	{
		GameFirst();
	}

	public void OnNoBtn()
	{
		resetkakunin.SetActive(false);
		istap = false;
	}

	private void GameFirst()
	{
		// 初回起動（データ初期化）
		EscapeSystem.SaveDataUtility.InitData();
		StartCoroutine(OnButton("Stage01"));
	}

	// ステージ選択ボタンを押した時の処理
	public void StageSelect()
	{
		AudioController.Play("CardGet");
		if (CameraFade.IsActive || istap)
		{
			return;
		}
		istap = true;
		StartCoroutine(OnButton("Select"));
	}

	/// <summary>
	/// シーン切り替え
	/// </summary>
	/// <returns>The button.</returns>
	/// <param name="scenename">Scenename.</param>
	/// <param name="ienumerator">Ienumerator.</param>
	private IEnumerator OnButton(string scenename, IEnumerator ienumerator = null)
	{
		if (AdManager.IsAd)
		{
			escape.Hide();
		}
		else
		{
			Singleton<AdManager>.Instance.BannerHide(string.Empty);
		}

		AudioObject audio = AudioController.Play("UIBtn");
		// Waits for the click sound to finish, or 0.2 seconds when Play returns null.
		yield return new WaitForSeconds(audio != null ? audio.clipLength : 0.2f);

		CameraFade.IsFadeLock = true;

		yield return CameraFade.Trans(0.25f, scenename);

		// Runs only after the transition coroutine has returned.
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}
}
