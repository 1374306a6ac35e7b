namespace Galmeza
{
	/// <summary>
	/// Asks the shops: the normal shops, or with eventId the one event shop.
	/// </summary>
	public class ShowGoodsDto : BaseRequestDto
	{
		public int eventId;

		public override ApiID ApiId { get { return ApiID.ShopGet; } }
	}
}
