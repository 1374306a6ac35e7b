using System;

namespace Galmeza
{
	/// <summary>
	/// Answer of the birthday registration.
	/// </summary>
	[Serializable]
	public class UserForm
	{
	}
}
