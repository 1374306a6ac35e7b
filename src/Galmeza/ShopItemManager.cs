namespace Galmeza
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// The shops the server answered (goods and store products) and the billing master, for the shop screen.
	/// </summary>
	public static class ShopItemManager
	{
		/// <summary>
		/// One entry of goodsInfo / valueInfo / limitedInfo: type ITEM, GEM, PGEM, CARD or LGD, the id and the count.
		/// </summary>
		[Serializable]
		public class ItemJson
		{
			public string type;
			public long id;
			public int quantity;
		}

		private static List<ShopDto> shopDtoList = new List<ShopDto>();
		public static List<ShopDto> ShopDtoList { get { return shopDtoList; } }

		private static List<MBilling> billingList = new List<MBilling>();
		public static List<MBilling> BillingList { get { return billingList; } }

		//==================================================
		//通常ショップの商品取得.
		public static void ReqeustShowGoods(Action onComplete)
		{
			RequestShops(new ShowGoodsDto(), onComplete);
		}

		//==================================================
		//イベントショップの商品取得.
		public static void ReqeustShowEventGoods(Action onComplete, int eventId)
		{
			ShowGoodsDto dto = new ShowGoodsDto();
			dto.eventId = eventId;
			RequestShops(dto, onComplete);
		}

		private static void RequestShops(ShowGoodsDto dto, Action onComplete)
		{
			RequestQueuePack pack = Api.CreateReqeustQueuePack(onComplete, null);
			Api.AddReqeustQueueData<ShopForm>(pack, dto, form =>
			{
				shopDtoList = form.listShopDto ?? new List<ShopDto>();
			});
			Api.StartReqeustQueuePack(pack);
		}

		//==================================================
		//商品購入. The player's info, items and cards are reloaded in the same queue, before onComplete.
		public static void ReqeustBuyGoods(int shopId, int quantity, Action onComplete, Action<ShopForm> callback)
		{
			BuyGoodsDto dto = new BuyGoodsDto();
			dto.shopId = shopId;
			dto.quantity = quantity;

			RequestQueuePack pack = Api.CreateReqeustQueuePack(onComplete, null);
			Api.AddReqeustQueueData<ShopForm>(pack, dto, callback);
			PlayerManager.LoadUserInfo(pack);
			PlayerManager.LoadUserItem(pack);
			DeckManager.LoadCards(pack);
			Api.StartReqeustQueuePack(pack);
		}

		//==================================================
		//課金マスター取得.
		public static void LoadBillingItems()
		{
			billingList = MasterDataBilling.GetAllData();
		}

		public static int GetShopCount()
		{
			return shopDtoList.Count;
		}

		public static List<int> GetEventIdList()
		{
			return shopDtoList.ConvertAll(shop => shop.eventId);
		}

		public static string GetShopNameFromEventId(int eventId)
		{
			ShopDto shop = GetGoodsListFromEventId(eventId);
			return shop != null ? shop.name : string.Empty;
		}

		/// <summary>The shop of eventId, or null.</summary>
		public static ShopDto GetGoodsListFromEventId(int eventId)
		{
			return shopDtoList.Find(shop => shop.eventId == eventId);
		}

		/// <summary>Every item id the shops name (goods and prices), for the small icons.</summary>
		public static List<long> GetItemIdList()
		{
			List<long> list = GetGoodsItemIdList();
			foreach (long id in GetValueItemIdList())
			{
				if (!list.Contains(id))
				{
					list.Add(id);
				}
			}
			return list;
		}

		/// <summary>Item ids of the goods and of the store products' images, for the large icons.</summary>
		public static List<long> GetGoodsItemIdList()
		{
			List<long> list = new List<long>();
			foreach (ShopDto shop in shopDtoList)
			{
				if (shop.listGoodsDto != null)
				{
					foreach (GoodsDto goods in shop.listGoodsDto)
					{
						foreach (ItemJson item in JsonUtility.DeserializeJson<ItemJson[]>(goods.goodsInfo))
						{
							AddItemId(list, item);
						}
					}
				}
				if (shop.listBillingDto != null)
				{
					foreach (BillingDto billing in shop.listBillingDto)
					{
						long id;
						if (long.TryParse(billing.imgFile, out id) && !list.Contains(id))
						{
							list.Add(id);
						}
					}
				}
			}
			return list;
		}

		/// <summary>Item ids the goods are paid with.</summary>
		public static List<long> GetValueItemIdList()
		{
			List<long> list = new List<long>();
			foreach (ShopDto shop in shopDtoList)
			{
				if (shop.listGoodsDto != null)
				{
					foreach (GoodsDto goods in shop.listGoodsDto)
					{
						AddItemId(list, JsonUtility.DeserializeJson<ItemJson>(goods.valueInfo));
					}
				}
			}
			return list;
		}

		private static void AddItemId(List<long> list, ItemJson item)
		{
			if (item != null && item.type == "ITEM" && !list.Contains(item.id))
			{
				list.Add(item.id);
			}
		}

		/// <summary>Sprite of a loaded texture (null when it is not loaded).</summary>
		public static Sprite GetCreateSprite(string assetPath)
		{
			return IconManager.GetItemIcon(assetPath);
		}
	}
}
