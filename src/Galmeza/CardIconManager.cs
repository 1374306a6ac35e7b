using System;
using System.Collections.Generic;

namespace Galmeza
{
    /// <summary>
    /// The card icons shown in a list; passes a tapped icon to selectCallback and its card to
    /// OnClickLineupCardEvent.
    /// </summary>
    public class CardIconManager : CustomMonoBehaviour
    {
        public List<CardData> CardList = new List<CardData>();

        public event Action<CardData> selectCallback;

        public event Action<UserCardDto> OnClickLineupCardEvent;

        public void Select(CardData card)
        {
            if (selectCallback != null)
            {
                selectCallback(card);
            }
            if (OnClickLineupCardEvent != null)
            {
                OnClickLineupCardEvent(card.uCard);
            }
        }
    }
}
