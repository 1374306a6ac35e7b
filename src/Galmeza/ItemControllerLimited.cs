using System.Collections.Generic;
using UnityEngine;

namespace Galmeza
{
    /// <summary>
    /// Fills a scroll list with one cell a card, cloned from a hidden template cell; the cells'
    /// icons join the CardIconManager.
    /// </summary>
    public class ItemControllerLimited : CustomMonoBehaviour
    {
        [SerializeField]
        private Item itemBase;
        [SerializeField]
        private CardIconManager cardIconManager;

        private List<GameObject> cells = new List<GameObject>();

        public void Inisialize(List<UserCardDto> cards)
        {
            itemBase.gameObject.SetActive(false);
            cells.ForEach(Destroy);
            cells.Clear();
            cardIconManager.CardList.Clear();

            for (int i = 0; i < cards.Count; i++)
            {
                var clone = Instantiate(itemBase.gameObject);
                clone.name = "Card_" + cards[i].tUserCard.cid;
                clone.transform.SetParent(itemBase.transform.parent, false);
                clone.SetActive(true);
                cells.Add(clone);
                var item = clone.GetComponent<Item>();
                item.cardIconManager = cardIconManager;
                item.UpdateItem(i, cards);
            }
        }
    }
}
