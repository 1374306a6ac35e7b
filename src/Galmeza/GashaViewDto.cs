using System;

namespace Galmeza
{
	/// <summary>
	/// A gacha view banner shown as a dialog on entering the screen (viewFlag 1: only while its server key is set).
	/// </summary>
	[Serializable]
	public class GashaViewDto
	{
		public string fileName;
		public int viewFlag;
	}
}
