using System;

namespace Galmeza
{
	/// <summary>
	/// A shop's goods. goodsInfo (an array), valueInfo and limitedInfo hold ShopItemManager.ItemJson as JSON text;
	/// limitedInfo is empty when the stock is not limited.
	/// </summary>
	[Serializable]
	public class GoodsDto
	{
		public int shopId;
		public string name;
		public string description;
		public int listOrder;
		public string goodsInfo;
		public string valueInfo;
		public string limitedInfo;
		public int remainingGoods;
		public int salesGoodsFlag;
		public string salesGoodsMsg;
	}
}
