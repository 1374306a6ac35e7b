using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// One card icon of a list: name, rarity and the favorite, selected and in-deck marks. A tap
    /// or a long press is passed to the CardIconManager.
    /// </summary>
    public class CardData : CustomMonoBehaviour
    {
        [SerializeField]
        private Text nameText;
        [SerializeField]
        private Text rarityText;
        [SerializeField]
        private GameObject favoriteMark;
        [SerializeField]
        private GameObject checkMark;
        [SerializeField]
        private GameObject joinMark;

        public UserCardDto uCard;
        public bool IsLongPress;

        private CardIconManager manager;

        public void SetCard(UserCardDto card, CardIconManager manager)
        {
            this.uCard = card;
            this.manager = manager;
            nameText.text = card.mCard.name;
            rarityText.text = new string('★', card.mCard.rarity);
            checkMark.SetActive(false);
            UpdateFavorite();
            UpdateIsJoin();
        }

        /// <summary>Takes the latest copy of the card from DeckManager.</summary>
        public void UserCardUpdate()
        {
            var card = DeckManager.GetUserCardDataFromId(uCard.tUserCard.cid);
            if (card != null)
            {
                uCard = card;
            }
        }

        public void UpdateFavorite()
        {
            favoriteMark.SetActive(uCard.tUserCard.favoriteFlag != 0);
        }

        /// <summary>Shows the selected mark when the card is in the list (by cid).</summary>
        public void UpdateCheck(List<UserCardDto> selected)
        {
            checkMark.SetActive(selected.Exists(c => c.tUserCard.cid == uCard.tUserCard.cid));
        }

        public void UpdateIsJoin()
        {
            joinMark.SetActive(DeckManager.IsCard(uCard));
        }

        public void OnClick()
        {
            IsLongPress = false;
            manager.Select(this);
        }

        public void OnLongPress()
        {
            IsLongPress = true;
            manager.Select(this);
            IsLongPress = false;
        }
    }
}
