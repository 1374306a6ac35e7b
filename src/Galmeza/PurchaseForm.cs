using System;

namespace Galmeza
{
	/// <summary>
	/// The server's answer to a checked purchase: what it gave.
	/// </summary>
	[Serializable]
	public class PurchaseForm
	{
		public ShopItemManager.ItemJson[] listItem;
	}
}
