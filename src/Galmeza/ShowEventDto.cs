namespace Galmeza
{
	/// <summary>Asks for the chapters open now and the player's stage clears.</summary>
	public class ShowEventDto : BaseRequestDto
	{
		public override ApiID ApiId { get { return ApiID.EventShow; } }
	}
}
