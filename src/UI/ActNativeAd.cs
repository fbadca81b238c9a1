using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Ad.Extension;

namespace UI
{

	public class ActNativeAd : MonoBehaviour, IUIObject
	{

		public delegate void SuccessFul(string data);

		[SerializeField]
		private ServerSide serverside;
		[SerializeField]
		private GameObject self;
		[SerializeField]
		private UILabel textlabel;
		[SerializeField]
		private Animator anima;

		private enum ServerSide
		{

			OFF,
			ON

		}

		public struct AdObj
		{

			public string text;
			string andurl;
			string iosurl;

			public AdObj (string _text, string _andurl, string _iosurl)
			{
				text = _text;
				andurl = _andurl;
				iosurl = _iosurl;
			}

			public string URL {
				get {
					string openurl = string.Empty;
					#if UNITY_ANDROID

					//アンドロイドとiOSでURL分ける
					openurl = andurl;

					#elif UNITY_IOS

					openurl = iosurl;

					#endif
					return openurl;
				}
			}

		}

		List<string> texts = new List<string> (){
			"夜景が綺麗なお部屋はこちら",
		};

		List<string> andurls = new List<string> (){
			"http://links.example/room-android"
		};
		List<string> iosurls = new List<string> (){
			"http://links.example/room-ios"
		};

		List<AdObj> adobjs = new List<AdObj> ();
		private string openurl;

		int previndex;

		SuccessFul OnSuccessFul;

		public void Init (BaseGameManager _manager)
		{

			if (serverside == ServerSide.ON) {
				OnSuccessFul = ServerAdSet;
			} else {
				OnSuccessFul = DatasSet;
			}

			StartCoroutine (IGetData ());
		}

		IEnumerator IGetData ()
		{
			string url = PublicMethod.StringBuild (ServerExamination.BaseURL, "act_native.php");
			StringBuilder adddata = new StringBuilder ();
			adddata.Append (url);
			adddata.Append (string.Format ("?hash={0}", PlayerPrefs.GetString ("hash", "000000000000")));
			adddata.Append (string.Format ("&os={0}", "android"));
			string aid = string.Empty;
			#if UNITY_EDITOR
			aid = "10182";
			#elif UNITY_ANDROID
			aid = "10182";
			#elif UNITY_IPHONE
			aid = "20162";
			#endif
			adddata.Append (string.Format ("&aid={0}", aid));
			bool isserverside = serverside == ServerSide.ON;
			adddata.Append (string.Format ("&serverside={0}", isserverside.ToString ().ToLower ()));

			string requesturl = adddata.ToString ();

			using (WWW www = new WWW (requesturl)) {
				yield return www;
				try {
					if (www.isDone) {
						if (!string.IsNullOrEmpty (www.error)) {
							string err = PublicMethod.StringBuild ("ActNativeAd-->IGetRequest Warning!!!\n", url, "\n", www.error);
							Debug.LogWarning (err);
						} else {
							if (OnSuccessFul != null) {
								OnSuccessFul (www.text);
							}
						}
					}
				} catch (Exception ex) {
					Debug.LogException (ex);
				}
			}
		}

		private void DatasSet (string data)
		{
			
			string[] values = data.TrimEnd ('\n').Split ('\n');

			for (int i = 0; i < values.Length; i++) {

				string texts = values [i].Split ('=') [0];
				string[] urls = values [i].Split ('=') [1].Split ('+');

				adobjs.Add (new AdObj (texts, urls [0], urls [1]));
			}


			AppliAdSet ();
		}

		void AppliAdSet ()
		{
			int index = UnityEngine.Random.Range (0, adobjs.Count);
			textlabel.text = adobjs [index].text;
			openurl = adobjs [index].URL;
			textlabel.ResizeCollider ();

			anima.Play ("ループ開始");
		}

		void ServerAdSet (string data)
		{
			
			string text = data.Split ('=') [0];
			string[] urls = data.Split ('=') [1].Split ('+');

			textlabel.text = text;
			openurl = new AdObj (text, urls [0], urls [1]).URL;
				
			anima.Play ("ループ開始");
		}

		void AnimaFinish ()
		{
			if (serverside == ServerSide.ON) {
				StartCoroutine (IGetData ());
			} else {
				AppliAdSet ();
			}
			
		}

		public void OnText ()
		{
			
			if (AdInterstitial.Instance != null)
				AdInterstitial.IsExclusion = true;
			
			Application.OpenURL (openurl);
		}



	}
}
