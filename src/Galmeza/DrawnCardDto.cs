using System;

namespace Galmeza
{
	/// <summary>
	/// One drawn card: the player's card after the draw, and before it when the card was already owned.
	/// </summary>
	[Serializable]
	public class DrawnCardDto
	{
		public UserCardDto beforeUserCardDto;
		public UserCardDto afterUserCardDto;
	}
}
