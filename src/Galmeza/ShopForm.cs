using System;
using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// Shop answers: the shops (shop/get), the purchase message (item/buy), the remaining charge.
	/// </summary>
	[Serializable]
	public class ShopForm
	{
		public List<ShopDto> listShopDto;
		public string message;
		public RemainingChargeDto remainingChargeDto;
	}
}
