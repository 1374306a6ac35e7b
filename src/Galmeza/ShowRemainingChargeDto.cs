namespace Galmeza
{
	/// <summary>
	/// Asks the player's age and this month's remaining charge.
	/// </summary>
	public class ShowRemainingChargeDto : BaseRequestDto
	{
		public override ApiID ApiId { get { return ApiID.ShopRemainingCharge; } }
	}
}
