namespace Galmeza
{
	/// <summary>
	/// Buys quantity times the goods shopId for its price.
	/// </summary>
	public class BuyGoodsDto : BaseRequestDto
	{
		public int shopId;
		public int quantity;

		public override ApiID ApiId { get { return ApiID.ItemBuy; } }
	}
}
