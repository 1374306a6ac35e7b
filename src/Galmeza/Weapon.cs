namespace Galmeza
{
	/// <summary>
	/// Weapon attributes of skills (MCard bswAttribute*/sswAttribute* hold the numbers).
	/// </summary>
	public static class Weapon
	{
		public enum Attribute
		{
			NONE,
			SWORD,
			GUN,
			BOW,
			FIST
		}

		static readonly string[] names = { "", "剣", "銃", "弓", "拳" };

		/// <summary>属性名を前後の括弧付きで返す (empty for NONE or an unknown number)</summary>
		public static string getAttributeName(Attribute attribute, string prefix, string suffix)
		{
			int index = (int)attribute;
			if (index <= 0 || index >= names.Length)
			{
				return string.Empty;
			}
			return prefix + names[index] + suffix;
		}
	}
}
