using System;
using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// An open gacha series: its line-up (card ids), draw entries, pages and banner files.
	/// </summary>
	[Serializable]
	public class GashaInfoDto
	{
		public int gsid;
		public string name;
		public int listOrder;
		public List<int> listCid = new List<int>();
		public List<GashaDrawInfoDto> listGashaDrawInfoDto = new List<GashaDrawInfoDto>();
		public string descriptionUrl;
		public string gashaRateUrl;
		public string musicFile;
		public string salesFile;
		public string salesMsg;
	}
}
