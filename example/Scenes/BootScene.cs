/*
 * Builds the objects of the boot scene under its root. It adds the managers, then patches their
 * generated children, then hides overlays that start closed. Boot goes last on the root itself.
 * Scenes builds this root inactive and marks it DontDestroyOnLoad.
 */
using Galmeza;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The boot scene: the start (Boot) and the managers that live through every scene, with the
	/// overlays (progress, system dialog, tutorial, web view).
	/// </summary>
	public static class BootScene
	{
		public static void Build(GameObject root)
		{
			Wiring.Add<SceneChangeManager>(root, "SceneChangeManager");
			GameObject push = Wiring.Child(root, "PushManager");
			// The PushManager type is looked up by name in the assembly that holds
			// SceneChangeManager.
			push.AddComponent(typeof(SceneChangeManager).Assembly.GetType("Galmeza.PushManager"));

			UIManager ui = Wiring.Add<UIManager>(root, "UIManager");
			CanvasScaler scaler = ui.transform.Find("UiSsOverlayRootCanvas").gameObject.AddComponent<CanvasScaler>();
			// The UI scales from a 1136x640 reference resolution.
			scaler.referenceResolution = new Vector2(1136, 640);

			Wiring.Add<LayerManager>(root, "LayerManager");
			TutorialUi tutorial = Wiring.Add<TutorialUi>(root, "TutorialUi");
			GameObject window = tutorial.transform.Find("Window").gameObject;
			// StepText moves under Window with worldPositionStays false, so hiding or showing
			// Window also hides or shows the step text.
			tutorial.transform.Find("StepText").SetParent(window.transform, false);
			window.AddComponent<Button>().onClick.AddListener(tutorial.OnClickWindow);
			window.SetActive(false);

			WebViewManager webViewManager = Wiring.Add<WebViewManager>(root, "WebViewManager");
			InformationWebView webView = webViewManager.GetComponentInChildren<InformationWebView>(true);
			// Show lists each WebViewObject's Url, so the information web view appears in its
			// output.
			webView.gameObject.AddComponent<WebViewObject>();
			webView.gameObject.AddComponent<RectTransform>();
			webView.gameObject.SetActive(false);

			ProgressManager progress = Wiring.Add<ProgressManager>(root, "ProgressManager");
			ProgressCardIllust illust = progress.GetComponentInChildren<ProgressCardIllust>(true);
			illust.gameObject.AddComponent<Animator>();
			// The illustration's alphaMask field gets a material built on the UI/Default shader.
			Wiring.Set(illust, "alphaMask", new Material(Shader.Find("UI/Default")));
			illust.gameObject.SetActive(false);
			Transform progressText = progress.GetComponentInChildren<Text>(true).transform;
			progressText.SetParent(progress.transform.Find("LoadingView"), false);
			Wiring.Add<Text>(progress.transform.Find("ConnectingView").gameObject, "ConnectingText").text = "通信中";

			Wiring.Add<SystemDialog>(root, "SystemDialog");
			// Host.Boot searches for this component and waits for it to report IsDone.
			root.AddComponent<Boot>();
		}
	}
}
