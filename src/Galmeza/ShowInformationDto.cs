namespace Galmeza
{
	/// <summary>
	/// Request for the notices open now.
	/// </summary>
	public class ShowInformationDto : BaseRequestDto
	{
		public override ApiID ApiId { get { return ApiID.Information; } }
	}
}
