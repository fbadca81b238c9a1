// Stand-in for the ad service's banner and rectangle manager. No ad is ever shown: the player
// is unpaid, so ads are on (IsAd), and each banner or rectangle asked for is only recorded.
using System.Collections.Generic;
using UnityEngine;

public class AdManager : Singleton<AdManager>
{
	public static bool IsAd => true;

	/// <summary>The banners and rectangles that the game has asked to be on screen.</summary>
	public readonly HashSet<string> Shown = new HashSet<string>();

	private void Awake()
	{
		if (Instance != this) Destroy(gameObject); else DontDestroyOnLoad(gameObject);
	}

	public void BannerShow(string tag) => Shown.Add(tag);
	public void BannerHide(string tag = "") => Hide(tag, "バナー");
	public void RectangleShow(string tag) => Shown.Add(tag);
	public void RectangleHide(string tag) => Hide(tag, "レクタングル");

	// An empty tag hides every one of its kind.
	private void Hide(string tag, string kind) => Shown.RemoveWhere(s => string.IsNullOrEmpty(tag) ? s.Contains(kind) : s == tag);
}

/// <summary>Stand-in for the interstitial and full-screen ad service: each request is recorded.</summary>
public class AdInterstitial : Singleton<AdInterstitial>
{
	public static bool IsExclusion { get; set; }

	public readonly List<string> Requests = new List<string>();

	private void Awake()
	{
		if (Instance != this) Destroy(gameObject); else DontDestroyOnLoad(gameObject);
	}

	public void InterstitialShow() => Requests.Add("Interstitial");
	public void StageSelectAdShow() => Requests.Add("StageSelect");

	// Leaving the app on purpose excludes the next full-screen ad once.
	public void FullScreenAdShow()
	{
		if (IsExclusion) IsExclusion = false; else Requests.Add("FullScreen");
	}
}

/// <summary>Stand-in for the in-house cross-promotion banner of the title screen.</summary>
public class AdEscapeBaner : MonoBehaviour
{
	public bool IsShown { get; private set; }
	public void Show() => IsShown = true;
	public void Hide() => IsShown = false;
}

/// <summary>Stand-in for the in-house package page; it has nothing to show here.</summary>
public class ActPackage : MonoBehaviour
{
	public bool IsShown { get; private set; }
	public bool EnableDisplay() => false;
	public void LoadUniWebView() => IsShown = true;
	public void Close() => IsShown = false;
}
