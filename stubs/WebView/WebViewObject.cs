// Stand-in for the third-party web view plugin: nothing is rendered; the page asked for, the
// margins and the visibility are recorded.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string URL { get; private set; }
	public int[] Margins { get; private set; }
	public bool IsVisible { get; private set; }
	private Action<string> callback;

	public void Init(Action<string> cb) => callback = cb;
	public void SetMargins(int left, int top, int right, int bottom) => Margins = new[] { left, top, right, bottom };
	public void LoadURL(string url) => URL = url;
	public void LoadURLWithData(string url) => URL = url;
	public void SetVisibility(bool v) => IsVisible = v;
}
