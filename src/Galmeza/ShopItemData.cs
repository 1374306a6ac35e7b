/*
 * Holds one shop list entry and fills its UI from one of three sources: a goods record with its
 * shop, a store billing record, or an MBilling record. Each Initialize overload stores its source
 * in its own field, which IsGoods, IsBilling and IsBillingOld later test, and sets the name, price
 * text, badges and icon for that kind. Goods entries decode their JSON strings into goodsJson,
 * valueJson and limitJson, then show an emblem, an item icon, a card or a legendia based on the
 * first goods entry. Taps arrive through pointer handlers that work with the parent ShopScrollRect
 * so a scroll does not count as a tap, and both tap paths raise OnPointerUpEvent with this entry.
 */
namespace Galmeza
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.EventSystems;

	//==================================================
	//ショップ項目のデータ単体
	//==================================================
	public class ShopItemData : CustomMonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		/// <summary>
		/// Each Initialize overload assigns only its own source field (goods, billing or
		/// billingOld) and leaves the other two as they were.
		/// </summary>
		private GoodsDto goods;
		public GoodsDto Goods { get { return goods; } }

		private ShopDto shop;
		public ShopDto Shop { get { return shop; } }

		private BillingDto billing;
		public BillingDto Billing { get { return billing; } }

		private MBilling billingOld;
		public MBilling BillingOld { get { return billingOld; } }

		/// <summary>
		/// Set to the server price by the two billing overloads and left unchanged by the goods
		/// overload, so a goods entry on a fresh instance reports 0; ShopManager compares it with
		/// the remaining charge before buying.
		/// </summary>
		private int price;
		public int Price { get { return price; } }

		/// <summary>
		/// Cleared on pointer down and set by ShopScrollRect when a drag begins; while it is true,
		/// OnPointerUp does not raise the tap event.
		/// </summary>
		private bool isDrag;
		public bool IsDrag { set { isDrag = value; } }

		// 商品名のテキスト.
		[SerializeField]
		private Text productNameText;

		// 商品値段のテキスト.
		[SerializeField]
		private Text purchaseText;

		// 吹き出しアイコン.
		[SerializeField]
		private Image fukidashiIcon;

		// 限定アイコン.
		[SerializeField]
		private Image limitedIcon;

		// 商品アイコン.
		[SerializeField]
		private Image iconImage;

		// 値段アイコン.
		[SerializeField]
		private Image valueIconImage;

		// レジェンディアアイコン.
		[SerializeField]
		private LegendiaIcon legendiaIcon;

		// カードモデル.
		[SerializeField]
		private CardModel cardModel;

		// マーク.
		[SerializeField]
		private EmblemModel emblemModel;

		// 親のスクロールビュー.
		[SerializeField]
		private ShopScrollRect parentScrollRect;

		// 通常.
		[SerializeField]
		private Shader normalShader;

		// グレー.
		[SerializeField]
		private Shader grayScaleShader;

		// VGem数のテキスト.
		[SerializeField]
		private Text vgemCountText;

		// 商品データのjsonパラメータ.
		private ShopItemManager.ItemJson[] goodsJson;
		public ShopItemManager.ItemJson[] GoodsJson { get { return goodsJson; } }

		// 値段のjsonパラメータ.
		private ShopItemManager.ItemJson valueJson;
		public ShopItemManager.ItemJson ValueJson { get { return valueJson; } }

		// リミットのjsonパラメータ.
		private ShopItemManager.ItemJson limitJson;
		public ShopItemManager.ItemJson LimitJson { get { return limitJson; } }

		public bool IsGoods()
		{
			return !(goods == null);
		}

		public bool IsBilling()
		{
			return !(billing == null);
		}

		public bool IsBillingOld()
		{
			return !(billingOld == null);
		}

		public Sprite GetIcon()
		{
			return iconImage.sprite;
		}

		/// <summary>
		/// For item goods this is the same sprite as iconImage, and for emblem items it is null;
		/// the card, legendia and billing paths do not touch it.
		/// </summary>
		private Sprite smallIcon;
		public Sprite GetSmallIcon()
		{
			return smallIcon;
		}

		/// <summary>
		/// Reads goods directly, so it needs the goods Initialize to have run; on a billing-only
		/// entry goods is null and this throws NullReferenceException.
		/// </summary>
		public int ListOrder
		{
			get
			{
				return goods.listOrder;
			}
		}

		/// <summary>
		/// -1 means no emblem; 0 or above is the emblem index passed to EmblemModel.SetEmblem.
		/// </summary>
		private long galmezaId = -1;
		public long GalmezaId
		{
			get
			{
				return galmezaId;
			}
		}

		//==================================================
		//Api.ShopList.Shopsで初期化
		public void Initialize(GoodsDto goods, ShopDto shop)
		{
			// データ設定.
			this.goods = goods;

			// ショップ情報設定.
			this.shop = shop;

			// 商品情報取得.
			goodsJson = JsonUtility.DeserializeJson<ShopItemManager.ItemJson[]>(goods.goodsInfo);
			// valueJson drives the price text and price icon below; limitJson is only stored for
			// readers of LimitJson.
			valueJson = JsonUtility.DeserializeJson<ShopItemManager.ItemJson>(goods.valueInfo);
			limitJson = JsonUtility.DeserializeJson<ShopItemManager.ItemJson>(goods.limitedInfo);

			// 商品名設定.
			productNameText.text = goods.name;

			// 吹き出し非アクティブ.
			fukidashiIcon.gameObject.SetActive(false);

			// 限定アイコン非アクティブ.
			limitedIcon.gameObject.SetActive(false);

			// 特かの有無.
			if (goods.salesGoodsFlag > 0)
			{
				// 吹き出し.
				if (goods.salesGoodsFlag >= 100 && goods.salesGoodsFlag < 200)
				{
					// 吹き出し背景.
					string iconAssetPath = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.shop, "shop_fuki_" + goods.salesGoodsFlag);
					// salesGoodsFlag 100 to 199 selects a balloon; for example, 150 loads
					// shop_fuki_150 and puts salesGoodsMsg in the balloon's child Text, which is
					// found even while inactive. Flags 1 to 99 show neither badge.
					fukidashiIcon.sprite = IconManager.GetItemIcon(iconAssetPath);

					// 吹き出し文.
					fukidashiIcon.GetComponentInChildren<Text>(true).text = goods.salesGoodsMsg;

					// 吹き出しアクティブ.
					fukidashiIcon.gameObject.SetActive(true);
				}
				// 限定アイコン.
				else if (goods.salesGoodsFlag >= 200)
				{
					// 限定アイコン画像.
					string iconAssetPath = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.shop, "shop_gentei_" + goods.salesGoodsFlag);
					// Flags of 200 and up pick the limited badge instead; for example, 210 loads
					// shop_gentei_210 and the balloon stays hidden.
					limitedIcon.sprite = IconManager.GetItemIcon(iconAssetPath);

					// 限定アイコンアクティブ.
					limitedIcon.gameObject.SetActive(true);
				}
			}

			// VGem数非表示.
			if (vgemCountText != null)
				vgemCountText.text = string.Empty;

			// 値段設定.
			purchaseText.text = valueJson.quantity.ToString();
			// The price icon follows the currency type: ITEM uses the small icon of that item id,
			// and GEM and PGEM both use the GEM icon with id 0. Any other type leaves the earlier
			// sprite in place.
			if (String.Equals(valueJson.type, "ITEM"))
			{
				// アイテム.
				valueIconImage.sprite = ShopItemManager.GetCreateSprite(IconManager.smallIconTextureAssetPath("ITEM", valueJson.id));
			}
			else if (String.Equals(valueJson.type, "GEM"))
			{
				// VGem.
				valueIconImage.sprite = ShopItemManager.GetCreateSprite(IconManager.smallIconTextureAssetPath("GEM", 0));
			}
			else if (String.Equals(valueJson.type, "PGEM"))
			{
				// PGem.
				valueIconImage.sprite = ShopItemManager.GetCreateSprite(IconManager.smallIconTextureAssetPath("GEM", 0));
			}

			// 非アクティブ.
			iconImage.gameObject.SetActive(false);
			// All three display kinds are hidden and galmezaId is reset before the type switch, so
			// a reused entry does not keep the previous item's visuals.
			cardModel.gameObject.SetActive(false);
			legendiaIcon.gameObject.SetActive(false);
			galmezaId = -1;


			// Only the first goods entry decides the display, so goodsJson must hold at least one
			// element; an empty array makes this index throw IndexOutOfRangeException.
			if (String.Equals(goodsJson[0].type, "ITEM"))
			{
				// These bounds come from external constants, with the given defaults used when a
				// constant is absent.
				long offset = TextManager.GetExternalConstxtText("ItemGalmezaIdOffset", 1000);
				long maxOffset = TextManager.GetExternalConstxtText("ItemGalmezaIdOffsetMax", 1100);
				long allBadgeItemId = TextManager.GetExternalConstxtText("allBadgeItemId",9);

				if(goodsJson[0].id > offset && goodsJson[0].id <= maxOffset)
				{
					// An item id in (offset, maxOffset] maps to an emblem index, e.g. with the
					// defaults 1000 and 1100, id 1005 gives galmezaId 5 and id 1000 stays unmapped.
					galmezaId = goodsJson[0].id - offset;
				}
				else if (goodsJson[0].id == allBadgeItemId)
				{
					// The all-badge item shows emblem index 0; any other item leaves galmezaId at
					// -1 and falls through to the plain item icon.
					galmezaId = 0;
				}
				
				// Emblem items leave iconImage hidden and clear smallIcon, so GetSmallIcon returns
				// null for them.
				if (galmezaId != -1)
				{
					if (emblemModel != null)
					{
						emblemModel.SetEmblem(Character.Color.RED, (int)galmezaId);
					}
					smallIcon = null;
				}
				else
				{
					// アイテム.
					iconImage.gameObject.SetActive(true);
					iconImage.sprite = ShopItemManager.GetCreateSprite(IconManager.largeIconTextureAssetPath("ITEM", goodsJson[0].id));
					smallIcon = iconImage.sprite;
				}
			}
			else if (String.Equals(goodsJson[0].type, "CARD"))
			{
				// カード.
				cardModel.gameObject.SetActive(true);
				// SetCard runs only when both the master card and the user's card record are
				// found; the flag it receives is whether that record's uid is above 0.
				MCard mCard = MasterDataCard.GetCardData(goodsJson[0].id);
				if (mCard != null)
				{
					UserCardDto cardDataFromId = DeckManager.GetUserCardDataFromId(mCard.strCid);
					if (cardDataFromId != null)
					{
						bool activeKanbanFlag = cardDataFromId.tUserCard.uid > 0;
						cardModel.SetCard(mCard, activeKanbanFlag);
					}
				}
			}
			else if (String.Equals(goodsJson[0].type, "LGD"))
			{
				// レジェンディア.
				legendiaIcon.gameObject.SetActive(true);
				legendiaIcon.Initialize(MasterDataLegendia.GetLegendiaData(goodsJson[0].id));
			}
		}

		//==================================================
		//Api.Billing, Api.BillingOldで初期化
		public void Initialize(BillingDto billing)
		{
			// データ設定.
			this.billing = billing;

			// 商品名設定.
			productNameText.text = billing.productName;

			// 吹き出し非アクティブ.
			fukidashiIcon.gameObject.SetActive(false);

			// 限定アイコン非アクティブ.
			limitedIcon.gameObject.SetActive(false);

			// 商品アイコン設定.
			iconImage.sprite = ShopItemManager.GetCreateSprite(IconManager.largeIconTextureAssetPath("ITEM", long.Parse(billing.imgFile)));

			// アクティブ.
			iconImage.gameObject.SetActive(true);

			// 商品説明設定.
			if (vgemCountText != null)
				vgemCountText.text = billing.productDesc;

			// ストアから取得した価格を取得する.
			string productPrice = BillingManager.GetProductPrice(billing.platformProductId);

			// 値段設定.
			if (productPrice != null)
			{
				// The price text prefers the price string BillingManager holds for the platform
				// product id. When it has none, the server price is shown after a yen sign, for
				// example 120 becomes ￥120.
				purchaseText.text = productPrice;
			}
			else
			{
				purchaseText.text = "￥" + billing.price;
			}
			// The numeric server price is kept either way, because ShopManager.Purchase compares
			// it with the remaining charge.
			price = billing.price;

			// 非アクティブ.
			valueIconImage.gameObject.SetActive(false);
		}

		//==================================================
		//Api.BillingOld..Newで初期化
		public void Initialize(MBilling billing)
		{
			// データ設定.
			this.billingOld = billing;

			// 商品名設定.
			productNameText.text = billing.productName;

			// 吹き出し非アクティブ.
			fukidashiIcon.gameObject.SetActive(false);

			// 限定アイコン非アクティブ.
			limitedIcon.gameObject.SetActive(false);

			// 商品アイコン設定.
			iconImage.sprite = ShopItemManager.GetCreateSprite(IconManager.largeIconTextureAssetPath("GEM", 0));

			// アクティブ.
			iconImage.gameObject.SetActive(true);

			// 商品説明設定.
			if (vgemCountText != null)
				vgemCountText.text = billing.productDesc;

			// ストアから取得した価格を取得する.
			string productPrice = BillingManager.GetProductPrice(billing.platformProductId);

			// 値段設定.
			if (productPrice != null)
			{
				// Uses the same pricing as the BillingDto overload, but this one always shows the
				// GEM icon instead of an image id taken from the record.
				purchaseText.text = productPrice;
			}
			else
			{
				purchaseText.text = "￥" + billing.price;
			}
			price = billing.price;

			// 非アクティブ.
			valueIconImage.gameObject.SetActive(false);
		}

		//プッシュする前.
		public void OnPointerDown(PointerEventData eventData)
		{
			// A new press starts as a tap. Registering with the parent scroll rect lets it mark
			// this entry as dragged and later decide whether the drag ended as a tap.
			isDrag = false;
			if (parentScrollRect != null)
			{
				parentScrollRect.PushItemData = this;
			}
		}

		//画面から指を話した瞬間.
		public void OnPointerUp(PointerEventData eventData)
		{
			// Only a press that never began a drag counts here; dragged presses are settled by
			// ShopScrollRect.OnEndDrag instead.
			if (!isDrag)
			{
				if (OnPointerUpEvent != null)
				{
					OnPointerUpEvent(this);
				}
			}
		}

		//プッシュイベント
		public void PressEvent()
		{
			// Called by ShopScrollRect when a short drag ends over this entry, and raises the same
			// event as an undragged release.
			if (OnPointerUpEvent != null)
			{
				OnPointerUpEvent(this);
			}
		}

		// タッチした瞬間.
		public System.Action<ShopItemData> OnPointerUpEvent;
	}
}
