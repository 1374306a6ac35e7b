using System;

namespace Galmeza
{
	/// <summary>
	/// One way to draw a series: how many cards, and what it costs (valueType "GEM" or "ITEM", valueId, valueQuantity).
	/// </summary>
	[Serializable]
	public class GashaDrawInfoDto
	{
		public int gdid;
		public int drawableQuantity;
		public string valueType;
		public int valueId;
		public int valueQuantity;
	}
}
