// Stands in for the WebViewObject plug-in (a native web view): it loads nothing and logs the URL it is given.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public void Init(Action<string> cb = null, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false) { }
	public void SetMargins(int left, int top, int right, int bottom) { }
	public void SetVisibility(bool v) { }
	public void LoadURL(string url) { Debug.Log("WebViewObject.LoadURL " + url); }
}
