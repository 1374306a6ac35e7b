using System.Collections;
using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// Shows web pages over the game in the native web view (through InformationWebView, which keeps it over its
	/// rectangle). Without a web view in the scene the page opens in the browser instead.
	/// </summary>
	public class WebViewManager : SingletonMonoBehaviour<WebViewManager>
	{
		[SerializeField]
		private InformationWebView webView;

		private bool isOpen;

		/// <summary>True from opening a page until it is closed.</summary>
		public bool IsOpen { get { return isOpen; } }

		public static void OpenWebView(string url)
		{
			WebViewManager manager = Instance;
			if (manager == null || manager.webView == null)
			{
				Application.OpenURL(PlayerManager.AddURLParameter(url));
				return;
			}
			manager.Open(url);
		}

		/// <summary>Opens a page given by its URL (from master data), or, without one, the page of that name on the web page base.</summary>
		public static void OpenWebView(string fileName, string url)
		{
			OpenWebView(string.IsNullOrEmpty(url) ? Api.WebUrl + fileName : url);
		}

		public void OnClickWebViewClose()
		{
			if (!isOpen)
			{
				return;
			}
			isOpen = false;
			StartCoroutine(Close());
		}

		private void Open(string url)
		{
			isOpen = true;
			webView.gameObject.SetActive(true);
			StartCoroutine(webView.Open(url));
		}

		private IEnumerator Close()
		{
			yield return webView.Close();
			// The web view object stays off while no page is shown.
			if (!isOpen)
			{
				webView.gameObject.SetActive(false);
			}
		}
	}
}
