namespace Galmeza
{
	/// <summary>
	/// Draw request: gdid is the chosen draw entry (GashaDrawInfoDto.gdid).
	/// </summary>
	public class DrawGashaDto : BaseRequestDto
	{
		public int gdid;

		public override ApiID ApiId { get { return ApiID.GachaRotate; } }
	}
}
