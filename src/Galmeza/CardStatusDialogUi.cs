using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// A card's status: picture, info and skills, with the favorite, deck, home and close buttons
    /// passed on as events.
    /// </summary>
    public class CardStatusDialogUi : BaseDialogUi
    {
        [SerializeField]
        private CardModel cardModel;
        [SerializeField]
        private InfoViewUi infoView;
        [SerializeField]
        private SkillViewUi skillView;
        [SerializeField]
        private Button deckButton;
        [SerializeField]
        private Text deckButtonText;
        [SerializeField]
        private Image favoriteButtonImage;
        [SerializeField]
        private GameObject favoriteOnMark;

        public event Action OnClickCloseEvent;
        public event Action OnClickDeckEvent;
        public event Action OnClickHomeEvent;
        public event Action OnDownFavoriteEvent;
        public event Action OnUpFavoriteEvent;

        public UserCardDto CurrentCard { get; private set; }

        /// <summary>
        /// Loads the card's picture, shows the card and opens; isDeckButton shows the deck button.
        /// list (the cards in the list's order) is not used: the dialog does not page.
        /// </summary>
        public IEnumerator Initialize(UserCardDto card, List<UserCardDto> list, bool isDeckButton)
        {
            CurrentCard = card;
            yield return ResourceManager.LoadAssets(new[] { AssetBundleUtility.GetAssetBundlePath(AssetBundleType.cards, card.mCard.strCid) });

            cardModel.SetCard(card.mCard, card.tUserCard.uid > 0);
            infoView.Initialize(card);
            skillView.Initialize(card);
            deckButton.gameObject.SetActive(isDeckButton);
            deckButtonText.text = DeckManager.IsCard(card)
                ? TextManager.GetExternalConstxtText("CardStatusDeckOut", "外す")
                : TextManager.GetExternalConstxtText("CardStatusDeckIn", "編成する");
            SettingFavoriteButton();
            OpenDialog();
        }

        /// <summary>Shows the favorite button pressed.</summary>
        public void PushFavoriteButton()
        {
            favoriteButtonImage.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }

        /// <summary>Shows the favorite button released, on or off as the card's flag.</summary>
        public void SettingFavoriteButton()
        {
            favoriteButtonImage.color = Color.white;
            favoriteOnMark.SetActive(CurrentCard.tUserCard.favoriteFlag != 0);
        }

        public void OnClickClose()
        {
            if (OnClickCloseEvent != null)
            {
                OnClickCloseEvent();
            }
        }

        public void OnClickDeck()
        {
            if (OnClickDeckEvent != null)
            {
                OnClickDeckEvent();
            }
        }

        public void OnClickHome()
        {
            if (OnClickHomeEvent != null)
            {
                OnClickHomeEvent();
            }
        }

        /// <summary>A tap of the favorite button: pressed, then released.</summary>
        public void OnClickFavorite()
        {
            if (OnDownFavoriteEvent != null)
            {
                OnDownFavoriteEvent();
            }
            if (OnUpFavoriteEvent != null)
            {
                OnUpFavoriteEvent();
            }
        }
    }
}
