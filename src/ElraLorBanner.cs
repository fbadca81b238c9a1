using UnityEngine;
using Ad.Extension;
using AdSettings.WebView;
using System;

public class ElraLorBanner : MonoBehaviour {

	private float waitingtime;//WebViewを表示するまでの待ち時間

	string url;
	WebViewObject webviewobj;

	bool iswebview;
	bool isinit = false;
	public bool IsWebView{
		get{
			return iswebview;
		}
		set{
			if(!isinit){
				AdDebug.LogWarning("ElraLorBanner--->Init Err!!");
				return;
			}
			iswebview = value;
			AdDebug.Log("ElraLorBanner------>" + gameObject.name + (!iswebview ? "/Off" : "/On"));
			if(webviewobj != null){
				webviewobj.SetVisibility(iswebview);
			}
		}
	}

	public void Init(){
		string aid = string.Empty;
		#if UNITY_EDITOR
		aid = "10182";
		#elif UNITY_ANDROID
		aid = "10182";
		#elif UNITY_IPHONE
		aid = "20162";
		#endif

		url = AdExtensions.StringBuild(ServerExamination.BaseURL, "webview/actad/act3dad/act3dbanner.php", "?os=", "android",
			"&aid=", aid);

		//Banner
		var left = Mathf.CeilToInt(Screen.width/2 - 160.0f * DeviceInfo.WebDpiRatio);
		var right = Screen.width-Mathf.CeilToInt(Screen.width/2 + 160.0f * DeviceInfo.WebDpiRatio);
		var bottom = Screen.height - Mathf.CeilToInt(50.0f * DeviceInfo.WebDpiRatio);
		var margin = new AdWebViewSettings.Margin(left, 0, right, bottom);

		AdDebug.Log("WebViewURL->" + url);
		string bannerlog = AdExtensions.StringBuild("ElraLorBanner-->Banner ", margin.ToString());
		AdDebug.Log(bannerlog);

		waitingtime = PlayerPrefs.GetFloat("act3dbanner_rate", 15.0f);

		CreateWebView(margin);
	}

	private void CreateWebView(AdSettings.WebView.AdWebViewSettings.Margin margin, bool isautoshow = false){
		//Banner
		if(webviewobj == null){
			webviewobj = gameObject.AddComponent<WebViewObject>();
			webviewobj.Init(
				msg => {
					AdDebug.Log(string.Format("CallFromJS[{0}]", msg));
				});
					webviewobj.SetMargins(margin.Left, margin.Top,
				margin.Right, margin.Bottom);
			try {
				#if UNITY_ANDROID
				webviewobj.LoadURLWithData(url);
				#else
				webviewobj.LoadURL(url);
				#endif
				isinit = true;
			}catch(Exception e){
				isinit = false;
				AdDebug.LogWarning(e);
			}
		}
	}

	public void Show(){
		IsWebView = true;
	}

	public void Hide(){
		IsWebView = false;
	}

	public void ReLoad(){
		if(!IsWebView) return;
		#if UNITY_ANDROID
		webviewobj.LoadURLWithData(url);
		#else
		webviewobj.LoadURL(url);
		#endif
	}
}
