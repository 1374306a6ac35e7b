/*
 * Serializable player legendia row that holds only lgdId.
 */
using System;

namespace Galmeza
{
	[Serializable]
	public class TUserLegendia
	{
		public int lgdId;
	}
}
