namespace Galmeza
{
	/// <summary>A unit in battle: its side, its hit points now and the card it fights as.</summary>
	public class BattleUnit
	{
		public enum UnitType
		{
			PLAYER,
			ENEMY,
		}

		public class BattleCard
		{
			public UserCardDto card;
		}

		public UnitType unitType;
		public int hp;
		public BattleCard battleCard;
	}
}
