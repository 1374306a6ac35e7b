// Stand-in for the native web view plug-in (unity-webview's WebViewObject). No page is drawn: it keeps the page asked
// for and the visibility for the host to show; SendMessageFromPage is what the page's script would send,
// and reaches the Init callback as with the plug-in.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> callback;

	public string Url { get; private set; }
	public bool Visible { get; private set; }

	public void Init(Action<string> cb)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		Url = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool v)
	{
		Visible = v;
	}

	public void SendMessageFromPage(string msg)
	{
		callback?.Invoke(msg);
	}
}
