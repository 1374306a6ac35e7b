/*
 * Builds the Shop scene under root, with ShopManager as the scene's initializer object and ShopUi
 * given the product list, a hidden product template, five header tabs and its buttons, followed by
 * the product, birthday, birthday confirmation and parental consent dialogs. Fields that need a
 * specific object are set with Wiring.Set before that component's Wiring.Fill, because Fill only
 * fills fields that are still null. ShopManager is filled last, so any of its fields typed as one
 * of the scene's own components resolves to the exact-type component already built here rather
 * than to a new empty child.
 */
using System.Collections.Generic;
using Galmeza;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The Shop scene: ShopManager, ShopUi (five tabs, the product list in ShopBG/ScrollView/ShopArea, the product
	/// prefab), the product, birthday, birthday confirmation and parental consent dialogs.
	/// </summary>
	public static class ShopScene
	{
		/// <summary>
		/// Size of the five parallel tab lists; index i in each list belongs to the same tab.
		/// </summary>
		const int TabCount = 5;

		[SceneBuilder(SceneID.Shop)]
		public static void Build(GameObject root)
		{
			ShopManager manager = Wiring.Child(root, "ShopManager").AddComponent<ShopManager>();
			root.GetComponent<SceneRoot>().SceneInitalizerObject = manager.gameObject;
			ShopUi ui = Wiring.Child(root, "ShopUi").AddComponent<ShopUi>();
			// Set before Fill(manager) at the end so this tween component on ShopUi's object is
			// kept.
			Wiring.Set(manager, "windowTweenUi", ui.gameObject.AddComponent<WindowTweenUi>());

			// the product list and the product prefab
			GameObject shopBG = Wiring.Child(ui.gameObject, "ShopBG");
			ShopScrollRect scroll = Wiring.Add<ShopScrollRect>(shopBG, "ScrollView");
			Wiring.Set(ui, "shopBG", shopBG);
			Wiring.Set(ui, "shopArea", Wiring.Child(scroll.gameObject, "ShopArea"));
			GameObject prefabs = Wiring.Child(root, "Prefabs");
			// The template item sits under this inactive parent, so it stays hidden while ShopUi
			// still holds it as shopPrefab.
			prefabs.SetActive(false);
			GameObject item = Wiring.Child(prefabs, "ShopItem");
			Image fukidashi = Wiring.Add<Image>(item, "FukidashiIcon");
			Wiring.Add<Text>(fukidashi.gameObject, "Message");
			// Set returns the component, so data is the ShopItemData with its icon field already
			// set; it is filled at the Fill(Wiring.Set(data, ...)) call below.
			ShopItemData data = Wiring.Set(item.AddComponent<ShopItemData>(), "fukidashiIcon", fukidashi);
			LegendiaIcon legendia = Wiring.Child(item, "LegendiaIcon").AddComponent<LegendiaIcon>();
			Wiring.Fill(Wiring.Set(legendia, "emblemModel", Wiring.Add<EmblemModel>(legendia.gameObject, "EmblemModel")));
			Wiring.Set(data, "legendiaIcon", legendia);
			Wiring.Fill(Wiring.Set(data, "emblemModel", Wiring.Add<EmblemModel>(item, "EmblemModel")));
			// LimitedIcon and CardModel exist only as children that Fill(data) created from
			// ShopItemData fields whose names capitalize to them; if those fields are renamed,
			// Find returns null here and the scene build fails.
			foreach (string hidden in new[] { "FukidashiIcon", "LimitedIcon", "LegendiaIcon", "CardModel" }) {
				item.transform.Find(hidden).gameObject.SetActive(false);
			}
			Wiring.Set(ui, "shopPrefab", item);

			// the header tabs: the selected one (Enable) and the one to tap (Disable), each with the shop's name
			GameObject header = Wiring.Child(ui.gameObject, "Header");
			var enables = new List<GameObject>();
			var disables = new List<GameObject>();
			var enableNames = new List<Text>();
			var names = new List<Text>();
			var saleIcons = new List<GameObject>();
			for (int i = 0; i < TabCount; i++) {
				GameObject tab = Wiring.Child(header, "Tab" + i);
				GameObject enable = Wiring.Child(tab, "Enable");
				Button disable = Wiring.Add<Button>(tab, "Disable");
				// A copy per pass: the lambdas would otherwise share the loop variable, and every
				// tab would call OnClickTab(5).
				int index = i;
				disable.onClick.AddListener(() => ui.OnClickTab(index));
				enables.Add(enable);
				disables.Add(disable.gameObject);
				enableNames.Add(Wiring.Add<Text>(enable, "Name"));
				names.Add(Wiring.Add<Text>(disable.gameObject, "Name"));
				saleIcons.Add(Wiring.Child(tab, "SaleIcon"));
			}
			Wiring.Set(ui, "enableTabList", enables);
			Wiring.Set(ui, "disableTabList", disables);
			Wiring.Set(ui, "headerEnableTabNameList", enableNames);
			Wiring.Set(ui, "headerTabNameList", names);
			Wiring.Set(ui, "saleIcons", saleIcons);
			Text none = Wiring.Add<Text>(ui.gameObject, "NonePossession");
			none.text = "商品がありません";
			Wiring.Set(ui, "nonePossession", none);
			GameObject billingBack = Wiring.Child(ui.gameObject, "BillingBack");
			// The billing backdrop starts hidden.
			billingBack.SetActive(false);
			Wiring.Set(ui, "billingBack", billingBack);
			GameObject valueRoot = Wiring.Child(ui.gameObject, "ValueRoot");
			Wiring.Set(ui, "valueRoot", valueRoot);
			Wiring.Set(ui, "valueIcons", Wiring.Add<Image>(valueRoot, "ValueIcon"));
			Wiring.Set(ui, "valueText", Wiring.Add<Text>(valueRoot, "ValueText"));
			// Fill must come before OnClick, which reads backButton: that Button exists only once
			// Fill has created it as a child named BackButton.
			Wiring.Fill(ui);
			Wiring.OnClick(ui, "backButton", ui.OnClickClose);
			// Adds TosButton, SettlementButton and TransactionButton, which call OnClickTos,
			// OnClickSettlement and OnClickTransaction; CreateDelegate throws if ShopUi lacks one
			// of them.
			Wiring.Buttons(ui, "Tos", "Settlement", "Transaction");

			// the dialogs
			var product = Wiring.Child(root, "ProductDialog").AddComponent<ProductDialogUi>();
			Wiring.Set(product, "emblemModel", Wiring.Add<EmblemModel>(product.gameObject, "EmblemModel"));
			// Same order as for ShopUi: emblemModel is set first, then Fill, and only then can
			// purchaseButton be wired.
			Wiring.Fill(product);
			Wiring.OnClick(product, "purchaseButton", product.OnClickPurchase);
			Wiring.Buttons(product, "Close");
			var birthday = Wiring.Add<BirthdayDialog>(root, "BirthdayDialog");
			Wiring.Buttons(birthday, "Ok", "Cancel");
			var confirmation = Wiring.Add<BirthdayConfirmationDialog>(root, "BirthdayConfirmationDialog");
			Wiring.Buttons(confirmation, "Yes", "No");
			var consent = Wiring.Add<ParentalConsentDialog>(root, "ParentalConsentDialog");
			Wiring.Buttons(consent, "Consent", "DoNotBuy");
			Wiring.Fill(manager);
		}
	}
}
