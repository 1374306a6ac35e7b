/*
 * Builds the Gasha scene. The manager, the UI and five dialogs are children of the root. An
 * inactive Prefabs object holds the series button template. GashaUi's screen lives under
 * BaseUiRoot and the draw reveal under GashaUiRoot, which starts hidden. After Wiring.Fill(ui),
 * every other child of GashaUi is moved under BaseUiRoot. Buttons are wired once the fields they
 * are stored in exist. The manager is filled last.
 */
using System.Linq;
using Galmeza;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The Gasha scene: GashaManager, GashaUi (the screen under BaseUiRoot, the draw reveal under GashaUiRoot),
	/// the confirm, result, review, banner and card status dialogs, and the series button prefab.
	/// </summary>
	public static class GashaScene
	{
		[SceneBuilder(SceneID.Gasha)]
		public static void Build(GameObject root)
		{
			GameObject prefabs = Wiring.Child(root, "Prefabs");
			// Prefabs is inactive, so templates under it are neither shown nor listed by "show".
			prefabs.SetActive(false);
			GameObject seriesButton = Wiring.Child(prefabs, "GashaSeriesButton");
			seriesButton.AddComponent<Image>();
			seriesButton.AddComponent<Button>();
			Wiring.Fill(seriesButton.AddComponent<GashaButtonData>());

			GashaManager manager = Wiring.Child(root, "GashaManager").AddComponent<GashaManager>();
			root.GetComponent<SceneRoot>().SceneInitalizerObject = manager.gameObject;
			GashaUi ui = Wiring.Child(root, "GashaUi").AddComponent<GashaUi>();
			var confirm = Wiring.Child(root, "ConfirmDialog").AddComponent<GashaConfirmDialogUi>();
			var result = Wiring.Child(root, "ResultDialog").AddComponent<GashaResultDialogUi>();
			var review = Wiring.Child(root, "ReviewDialog").AddComponent<GashaReviewDialogUi>();
			var info = Wiring.Child(root, "InfoDialog").AddComponent<GashaInfoDialogUi>();
			var status = Wiring.Child(root, "CardStatusDialog").AddComponent<GashaCardStatusDialogUi>();

			// the screen
			RectTransform baseRoot = Wiring.Add<RectTransform>(ui.gameObject, "BaseUiRoot");
			Wiring.Set(ui, "baseUiRoot", baseRoot);
			Wiring.Set(ui, "GashaSeriesButton", seriesButton);
			GameObject banner = Wiring.Child(baseRoot.gameObject, "Banner");
			Wiring.Set(ui, "bannerObject", banner);
			Wiring.Set(ui, "bannerIllust", Wiring.Add<Image>(banner, "BannerIllust"));
			Wiring.Set(ui, "bannerSale", Wiring.Add<Image>(banner, "BannerSale"));
			GameObject lineup = Wiring.Child(baseRoot.gameObject, "Lineup");
			ScrollRect scroll = Wiring.Add<ScrollRect>(lineup, "CardLineup");
			GameObject field = Wiring.Child(scroll.gameObject, "CardLineupField");
			CardIconManager icons = field.AddComponent<CardIconManager>();
			ItemControllerLimited cells = field.AddComponent<ItemControllerLimited>();
			// Cell builds the lineup's cell template.
			Wiring.Set(cells, "itemBase", Cell(field, "ItemBase"));
			Wiring.Set(cells, "cardIconManager", icons);
			// The manager and the lineup cells share one CardIconManager.
			Wiring.Set(manager, "cardIconManager", icons);
			Wiring.Set(ui, "GashaLineupCardPrefab", lineup);
			Wiring.Set(ui, "CardLineup", scroll);
			Wiring.Set(ui, "CardLineupField", field);
			Wiring.Set(ui, "singleGashaButton", PlayButton(baseRoot.gameObject, "SingleGashaButton"));
			GameObject multi = Wiring.Child(baseRoot.gameObject, "MultipleGasha");
			Wiring.Set(ui, "multipleGasha", multi);
			Wiring.Set(ui, "multiGashaButton", PlayButton(multi, "MultiGashaButton"));
			Text attention = Wiring.Add<Text>(baseRoot.gameObject, "Attention");
			attention.text = "開催中のガシャはありません";
			Wiring.Set(ui, "Attention", attention);

			// the draw reveal
			RectTransform gashaRoot = Wiring.Add<RectTransform>(ui.gameObject, "GashaUiRoot");
			Wiring.Set(ui, "gashaUiRoot", gashaRoot);
			var loop = Wiring.Child(gashaRoot.gameObject, "GetNewCardLoopUi").AddComponent<GetNewCardLoopUi>();
			GameObject card = Wiring.Child(loop.gameObject, "CardRoot");
			Wiring.Set(loop, "cardRoot", card);
			Wiring.Set(loop, "cardNameText", Wiring.Add<Text>(card, "CardName"));
			Wiring.Set(loop, "rarityText", Wiring.Add<Text>(card, "Rarity"));
			Wiring.Set(loop, "newCardIcon", Wiring.Child(card, "NewCardIcon"));
			Wiring.Fill(loop);
			Wiring.Set(ui, "screenButton", Wiring.Add<Button>(gashaRoot.gameObject, "ScreenButton"));
			Wiring.Set(ui, "tapNaviRoot", Wiring.Add<RectTransform>(gashaRoot.gameObject, "TapNavi"));
			// The reveal is hidden until a draw shows it.
			gashaRoot.gameObject.SetActive(false);

			Wiring.Fill(ui);
			// ToList takes a snapshot, because reparenting changes the transform's child list
			// while it is being enumerated. Only BaseUiRoot and GashaUiRoot stay directly under
			// GashaUi.
			foreach (Transform child in ui.transform.Cast<Transform>().ToList()) {
				if (child != baseRoot && child != gashaRoot) {
					child.SetParent(baseRoot, false);
				}
			}
			foreach (string window in new[] { "NormalResultWindow", "FusionResultWindow", "MessageWindow" }) {
				// These windows must be under BaseUiRoot by now; Transform.Find returns null
				// otherwise and this line throws.
				baseRoot.Find(window).gameObject.SetActive(false);
			}
			// These OnClick calls come after Wiring.Fill(ui). closeButton, descriptionButton and
			// cardListButton are not set explicitly above.
			Wiring.OnClick(ui, "closeButton", ui.OnClickClose);
			Wiring.OnClick(ui, "descriptionButton", ui.OnClickDescription);
			Wiring.OnClick(ui, "cardListButton", ui.OnClickAdventCard);
			Wiring.OnClick(ui, "singleGashaButton", ui.OnClickSingleGasha);
			Wiring.OnClick(ui, "multiGashaButton", ui.OnClickMultipleGasha);
			Wiring.OnClick(ui, "screenButton", ui.OnClickScreen);
			// TransactionButton is not stored in a field; its listener is attached directly.
			Wiring.Add<Button>(baseRoot.gameObject, "TransactionButton").onClick.AddListener(ui.OnClickTransaction);

			// the dialogs
			Wiring.Fill(confirm);
			Wiring.Add<Button>(confirm.gameObject, "OkButton").onClick.AddListener(confirm.OnClickGashaStart);
			Wiring.Add<Button>(confirm.gameObject, "CancelButton").onClick.AddListener(confirm.OnClickCloseDialog);
			RectTransform resultBase = Wiring.Add<RectTransform>(result.gameObject, "ResultBase");
			Wiring.Set(result, "ResultBase", resultBase);
			// The result dialog takes the cell template's RectTransform rather than its Item.
			Wiring.Set(result, "m_ItemBase", Cell(resultBase.gameObject, "ItemBase").GetComponent<RectTransform>());
			result.gameObject.AddComponent<CardIconManager>();
			Wiring.Set(result, "singleGashaButton", PlayButton(result.gameObject, "SingleGashaButton"));
			GameObject resultMulti = Wiring.Child(result.gameObject, "MultipleGasha");
			Wiring.Set(result, "multipleGasha", resultMulti);
			Wiring.Set(result, "multiGashaButton", PlayButton(resultMulti, "MultiGashaButton"));
			Wiring.Fill(result);
			Wiring.OnClick(result, "singleGashaButton", result.OnClickSingleGasha);
			Wiring.OnClick(result, "multiGashaButton", result.OnClickMultipleGasha);
			// The handler name OnclickClose is used as declared.
			Wiring.Add<Button>(result.gameObject, "CloseButton").onClick.AddListener(result.OnclickClose);
			Wiring.Buttons(review, "Consent", "Refusal");
			Wiring.Fill(info);
			Wiring.Buttons(info, "Close");
			var skills = Wiring.Child(status.gameObject, "SkillView").AddComponent<GashaSkillViewUi>();
			// A SkillRow child with GashaSkillVewDataUi becomes the charge-time row template
			// before the skill view is filled.
			Wiring.Set(skills, "chargeTimePrefab", Wiring.Add<GashaSkillVewDataUi>(skills.gameObject, "SkillRow").gameObject);
			Wiring.Fill(skills);
			Wiring.Fill(status);
			Wiring.Buttons(status, "Close");
			Wiring.Fill(manager);
		}

		/// <summary>A draw button with its cost display.</summary>
		static Button PlayButton(GameObject parent, string name)
		{
			// Each draw button gets its cost display component, filled before the button is
			// returned.
			Button button = Wiring.Add<Button>(parent, name);
			Wiring.Fill(button.gameObject.AddComponent<GashaPlayButtonData>());
			return button;
		}

		/// <summary>A card cell template: Item with its CardData icon, the tap going to the icon.</summary>
		static Item Cell(GameObject parent, string name)
		{
			// The template is a RectTransform object. Its Button click goes to CardData.OnClick,
			// and the Item component is what the caller stores.
			GameObject go = Wiring.Add<RectTransform>(parent, name).gameObject;
			CardData card = Wiring.Fill(go.AddComponent<CardData>());
			go.AddComponent<Button>().onClick.AddListener(card.OnClick);
			return go.AddComponent<Item>();
		}
	}
}
