using System;

namespace Galmeza
{
	/// <summary>
	/// The player's age and what may still be charged this month (yen; -1 when there is no limit).
	/// </summary>
	[Serializable]
	public class RemainingChargeDto
	{
		public int userAge;
		public int remainingCharge;
	}
}
