using System;

namespace Galmeza
{
	/// <summary>
	/// One owned legendia with its master record.
	/// </summary>
	[Serializable]
	public class UserLgdDto
	{
		public TUserLegendia tUserLegendia;
		public MLegendia mLegendia;
	}
}
