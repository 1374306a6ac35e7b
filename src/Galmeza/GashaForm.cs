using System;
using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// Gacha answers: the open series and view banners (gacha/get/list), the drawn cards (gacha/rotate).
	/// </summary>
	[Serializable]
	public class GashaForm
	{
		public List<GashaInfoDto> listGashaInfoDto;
		public List<GashaViewDto> listGashaViewDto;
		public List<DrawnCardDto> listDrawnCardDto;
	}
}
