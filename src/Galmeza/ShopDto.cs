using System;
using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// One shop (a tab): goods, store products or store product ids of the billing master.
	/// </summary>
	[Serializable]
	public class ShopDto
	{
		public int eventId;
		public string name;
		public int salesShopFlag;
		public List<GoodsDto> listGoodsDto;
		public List<BillingDto> listBillingDto;
		public List<string> listProductId;
	}
}
