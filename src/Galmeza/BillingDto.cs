using System;

namespace Galmeza
{
	/// <summary>
	/// A product sold through the app store; price in yen, imgFile the item id of its icon.
	/// </summary>
	[Serializable]
	public class BillingDto
	{
		public string platformProductId;
		public string productName;
		public string productDesc;
		public int price;
		public string imgFile;
		public string adjustToken;
	}
}
