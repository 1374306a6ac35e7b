using System;

namespace Galmeza
{
	[Serializable]
	public class TUserLegendia
	{
		public long id;
		public long uid;
		public int lgdId;
	}
}
