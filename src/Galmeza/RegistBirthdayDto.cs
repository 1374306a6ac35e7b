namespace Galmeza
{
	/// <summary>
	/// Registers the birthday ("yyyy/M/d") on the server.
	/// </summary>
	public class RegistBirthdayDto : BaseRequestDto
	{
		public string birthday;

		public override ApiID ApiId { get { return ApiID.UserRegistBirthday; } }
	}
}
