namespace Galmeza
{
	/// <summary>
	/// An app store purchase for the server to check and give: the product, the store's transaction and its receipt.
	/// </summary>
	public class PurchaseItemDto : BaseRequestDto
	{
		public override ApiID ApiId { get { return ApiID.ItemPurchase; } }

		public string platformProductId;
		public string transactionId;
		public string receipt;
	}
}
