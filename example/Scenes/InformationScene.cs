using Galmeza;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The Information scene: InformationManager, the dialog holding InformationUi (four tabs with
	/// their window backgrounds, the list in ScrollView/Content, the "none" text, the close button,
	/// the detail view with its text and web view) and the notice row prefab.
	/// </summary>
	public static class InformationScene
	{
		static readonly string[] TabNames = { "すべて", "イベント", "ガシャ", "その他" };

		[SceneBuilder(SceneID.Information)]
		public static void Build(GameObject root)
		{
			InformationManager manager = Wiring.Child(root, "InformationManager").AddComponent<InformationManager>();
			root.GetComponent<SceneRoot>().SceneInitalizerObject = manager.gameObject;
			BaseDialogUi dialog = Wiring.Add<BaseDialogUi>(root, "InformationDialog");
			// saved shown in the scene file: InformationUi runs its coroutines before OnStart opens the dialog
			dialog.OpenDialog();
			Wiring.Set(manager, "informationDialog", dialog);
			InformationUi ui = Wiring.Child(dialog.gameObject, "InformationUi").AddComponent<InformationUi>();

			var tabs = new GameObject[TabNames.Length];
			var backgrounds = new GameObject[TabNames.Length];
			for (int i = 0; i < TabNames.Length; i++) {
				Button tab = Wiring.Add<Button>(ui.gameObject, "Tab" + i);
				Wiring.Add<Text>(tab.gameObject, "Label").text = TabNames[i];
				int index = i;
				tab.onClick.AddListener(() => ui.OnClickTab(index));
				tabs[i] = tab.gameObject;
				backgrounds[i] = Wiring.Child(ui.gameObject, "WindowBG" + i);
			}
			Wiring.Set(ui, "tabObject", tabs);
			Wiring.Set(ui, "windowBG", backgrounds);
			ScrollRect scroll = Wiring.Add<ScrollRect>(ui.gameObject, "ScrollView");
			Wiring.Set(ui, "scrollRect", scroll);
			Wiring.Set(ui, "informationArea", Wiring.Child(scroll.gameObject, "Content"));
			Text none = Wiring.Add<Text>(ui.gameObject, "NonePossession");
			none.text = "お知らせはありません";
			Wiring.Set(ui, "nonePossessionText", none.gameObject);

			// the detail view: the notice's header, its text and the web view for page notices
			InformationData detail = Wiring.Add<InformationData>(ui.gameObject, "Detail");
			detail.gameObject.SetActive(false);
			Wiring.Set(ui, "informationDetailData", detail);
			Wiring.Set(ui, "informationMainText", Wiring.Add<Text>(detail.gameObject, "MainText"));
			InformationWebView webView = Wiring.Add<InformationWebView>(detail.gameObject, "WebView");
			webView.gameObject.AddComponent<RectTransform>();
			webView.gameObject.AddComponent<WebViewObject>();
			Wiring.Set(ui, "informationWebView", webView);

			// a notice row: tapping it opens the notice
			GameObject prefabs = Wiring.Child(root, "Prefabs");
			prefabs.SetActive(false);
			GameObject row = Wiring.Child(prefabs, "InformationRow");
			row.AddComponent<Button>();
			Wiring.Fill(row.AddComponent<InformationData>());
			Wiring.Set(ui, "informationPrefab", row);

			Wiring.Fill(ui);
			Wiring.OnClick(ui, "closeButton", ui.OnClickClose);
			Wiring.Fill(manager);
		}
	}
}
