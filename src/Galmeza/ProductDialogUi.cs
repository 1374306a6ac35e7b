/*
 * Fills a purchase confirmation dialog from one ShopItemData and passes the purchase tap on to
 * whoever subscribes. Initialize takes one of two paths. The first is in-game goods paid with an
 * item, free gems or paid gems. The second is a store billing product priced by the platform. The
 * data stays readable through ItemData for the event handlers. The dialog never buys anything or
 * closes itself on purchase; it only raises OnClickPurchaseEvent and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Galmeza
{
	public class ProductDialogUi : BaseDialogUi {

		[SerializeField] private Text productName;
		[SerializeField] private Text productDescription;
		[SerializeField] private Image itemIcon;
		[SerializeField] private Text infoText;
		[SerializeField] private Text usePriceText;
		[SerializeField] private Image usePriceIcon;
		[SerializeField] private Button purchaseButton;
		[SerializeField] private Text RemainingText;
		[SerializeField] private EmblemModel emblemModel;

		private ShopItemData itemData;
		public ShopItemData ItemData { get { return itemData; } }

		public event System.Action OnClickPurchaseEvent;

		public void Initialize(ShopItemData data)
		{
			itemData = data;
			//内部課金ではない場合
			if (data.IsGoods ()) {
				//必要アイテム情報一覧
				ShopItemManager.ItemJson[] goodsJsonArray = data.GoodsJson;
				//消費するアイテム情報
				ShopItemManager.ItemJson valueJson = data.ValueJson;
				//限定アイテム情報
				ShopItemManager.ItemJson limitJson = data.LimitJson;
				int itemNum = 0;

				string itemName = string.Empty;

				// The currency type picks the name, the icon and the owned count. A type that
				// matches none of the three leaves the name empty, the count at 0 and the price
				// icon's sprite unchanged. GEM and PGEM share the gem icon but read the free and
				// paid gem counts separately.
				if (valueJson.type.Equals ("ITEM")) {
					itemName = MasterDataItem.GetItemData(valueJson.id).name;
					usePriceIcon.sprite = ShopItemManager.GetCreateSprite(IconManager.smallIconTextureAssetPath("ITEM", valueJson.id));
					itemNum = PlayerManager.GetItemCount(valueJson.id);
				} else if (valueJson.type.Equals ("GEM")) {
					itemName = TextManager.GetExternalConstxtText ("ShopVGemName", "Vジェム");
					usePriceIcon.sprite = ShopItemManager.GetCreateSprite(IconManager.smallIconTextureAssetPath("GEM", 0L));
					itemNum = PlayerManager.UserGem.gemQuantity;
				} else if (valueJson.type.Equals ("PGEM")) {
					itemName = TextManager.GetExternalConstxtText ("ShopPVGemName", "有償Vジェム");
					usePriceIcon.sprite = ShopItemManager.GetCreateSprite(IconManager.smallIconTextureAssetPath("GEM", 0L));
					itemNum = PlayerManager.UserGem.payGemQuantity;
				}

				productName.text = data.Goods.name;
				productDescription.text = data.Goods.description;

				//ガシャチケットはitemIconなし
				if (string.Equals (goodsJsonArray[0].type, "ITEM")) {
					itemIcon.sprite = data.GetSmallIcon ();
					// With no item sprite, the galmeza emblem is shown instead, but only when a
					// galmeza id is set (-1 means none).
					if (itemIcon.sprite != null) {
						itemIcon.gameObject.SetActive(true);
					} else {
						itemIcon.gameObject.SetActive (false);
						if (data.GalmezaId != -1L) {
							emblemModel.SetEmblem (Character.Color.RED, (int)data.GalmezaId);
						}
					}

				} else if (string.Equals (goodsJsonArray[0].type, "CARD")) { //カード
					itemIcon.gameObject.SetActive (false);

				} else if (string.Equals (goodsJsonArray[0].type, "LGD")) { //レジェンディア
					itemIcon.gameObject.SetActive (false);
				}

				//所持Vジェム
				usePriceText.text = TextManager.GetExternalConstxtText("ShopUseItem","所持数：") + itemNum.ToString ();
				// Example: spending 300 of a currency named X gives 【X】を300 followed by the
				// localized suffix.
				infoText.text = "【" + itemName+ "】を" + valueJson.quantity + TextManager.GetExternalConstxtText("PurchaseValueCheck","個消費して購入します");

				// The remaining stock line is shown only for limited goods, that is, when
				// LimitJson is set.
				if (limitJson != null) {
					RemainingText.text = "※" + data.Goods.remainingGoods + "個限定！";
					RemainingText.gameObject.SetActive (true);
				} else {
					RemainingText.gameObject.SetActive (false);
				}

				usePriceIcon.gameObject.SetActive(true);
			} else if (data.IsBilling ()) {
				productName.text = data.Billing.productName;
				productDescription.text = data.Billing.productDesc;
				itemIcon.sprite = data.GetIcon();

				// The price string reported by the store is preferred. If it is null, the master
				// price is shown with a yen sign, so a price of 120 becomes ￥120.
				string productPrice = BillingManager.GetProductPrice(data.Billing.platformProductId);
				if (productPrice != null) {
					usePriceText.text = productPrice;
				} else {
					usePriceText.text = "￥" + data.Billing.price;
				}
				infoText.text = TextManager.GetExternalConstxtText ("BillingCheckText", "以下の金額で購入します");

				usePriceIcon.gameObject.SetActive (false);
				RemainingText.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Subscribers run before the tap sound plays; with no subscribers, only the sound plays.
		/// </summary>
		public void OnClickPurchase()
		{
			if (OnClickPurchaseEvent != null) {
				OnClickPurchaseEvent();
			}

			AtomSoundManager.PlaySe (SeCue.button_touch);
		}

		public void OnClickClose()
		{
			this.CloseDialog();

			AtomSoundManager.PlaySe (SeCue.button_cancel);
		}
	}
}
