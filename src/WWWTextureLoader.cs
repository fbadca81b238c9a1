/*
 * Downloads an image from a URL on its own GameObject and reports the texture through OnLoad, or
 * null on any request error.
 */
using UnityEngine;
using System.Collections;
using System;

public class WWWTextureLoader : MonoBehaviour {

	/// <summary>
	/// The empty default delegate lets OnLoad be raised with no subscribers.
	/// </summary>
	public event Action<Texture2D> OnLoad = delegate{};
	private string url;

	public static WWWTextureLoader Create() {
		return new GameObject("WWWTextureLoader").AddComponent<WWWTextureLoader>();
	}

	public void LoadTexture(string url) {
		this.url = url;
		StartCoroutine(LoadCoroutin());
	}

	private IEnumerator LoadCoroutin() {
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null) {
			OnLoad(www.texture);
		} else {
			OnLoad(null);
		}
		www.Dispose();
	}
}
