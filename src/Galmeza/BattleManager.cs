using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>The units of the battle being fought, on both sides.</summary>
	public static class BattleManager
	{
		static readonly List<BattleUnit> units = new List<BattleUnit>();

		public static void AddBattleUnit(BattleUnit unit)
		{
			units.Add(unit);
		}

		/// <summary>Ends the battle: no units remain.</summary>
		public static void ClearBattleUnits()
		{
			units.Clear();
		}

		/// <summary>The units of one side, in the order they joined.</summary>
		public static List<BattleUnit> GetBattleUnits(BattleUnit.UnitType type)
		{
			return units.FindAll(u => u.unitType == type);
		}
	}
}
