namespace Galmeza
{
	/// <summary>
	/// Request for the open gacha series and view banners.
	/// </summary>
	public class ShowGashaDto : BaseRequestDto
	{
		public override ApiID ApiId { get { return ApiID.GachaGetList; } }
	}
}
