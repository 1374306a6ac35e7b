using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// One card cell of a list (gacha line-up, gacha result): its CardData shows cards[index] and reports taps to cardIconManager.
	/// </summary>
	public class Item : CustomMonoBehaviour
	{
		public CardIconManager cardIconManager;

		public void UpdateItem(int index, List<UserCardDto> cards)
		{
			CardData cardData = GetComponentInChildren<CardData>(true);
			cardData.SetCard(cards[index], cardIconManager);
			if (cardIconManager != null)
			{
				cardIconManager.CardList.Add(cardData);
			}
		}
	}
}
