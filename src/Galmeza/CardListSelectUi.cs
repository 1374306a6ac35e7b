/*
 * Scene UI that forwards button clicks and the sort dropdown to C# events; each raiser checks for
 * null, so a click with no subscriber does nothing. Initialize decides which buttons show from
 * SceneChangeManager's add-deck and from-home flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace Galmeza
{
    public class CardListSelectUi : CustomMonoBehaviour
    {
        [SerializeField]
        private ScrollRect scrollRect;
        [SerializeField]
        private Button closeButton;
        [SerializeField]
        private Button cancelButton;
        [SerializeField]
        private Button addDeckButton;
        [SerializeField]
        private Button filterButton;                    // フィルタボタン
        [SerializeField]
        private GameObject NonePossession;                 // 「所持していない」テキスト
        [SerializeField]
        private GameObject AddDeckDescription;             // 「表示しているカードを書き換える」テキスト

        public event Action OnClickCloseEvent;
        public event Action OnClickAddDeckEvent;
        public event Action OnClickFilterEvent;
        public event Action<int> OnDropDownkSortEvent;
        public event Action<CardData> OnClickCardEvent;

        List<CardData> cardDataList = new List<CardData>();

        public void Initialize()
        {
            // Scrolling stays disabled until TutorialManager.EndTutorial returns true.
            scrollRect.enabled = TutorialManager.EndTutorial();
            bool isAddDeckMode = SceneChangeManager.AddDeckFlag;
            // Close and cancel are mutually exclusive: add-deck mode shows cancel, the add button
            // and its description instead of close.
            closeButton.gameObject.SetActive(!isAddDeckMode);
            cancelButton.gameObject.SetActive(isAddDeckMode);
            addDeckButton.gameObject.SetActive(isAddDeckMode);

            // The filter button appears only when FromHomeDeckFlag is set.
            filterButton.gameObject.SetActive(SceneChangeManager.FromHomeDeckFlag);

            AddDeckDescription.SetActive(isAddDeckMode);
        }

        public void OnClickClose()
        {
            if (OnClickCloseEvent != null)
            {
                OnClickCloseEvent();
            }
        }

        public void OnClickAddDeck()
        {
            if (OnClickAddDeckEvent != null)
            {
                OnClickAddDeckEvent();
            }
        }

        public void OnClickFilter()
        {
            if (OnClickFilterEvent != null)
            {
                OnClickFilterEvent();
            }
        }

        /// <summary>
        /// The dropdown's selected index is sent as the sort mode, which the manager stores and
        /// passes to DeckManager.GetSortList.
        /// </summary>
        public void ChangeDropdown(Dropdown dropdown)
        {
            if (OnDropDownkSortEvent != null)
            {
                OnDropDownkSortEvent(dropdown.value);
            }
        }

        public void AddButtonEnable(bool enable)
        {
            addDeckButton.interactable = enable;
        }

        /// <summary>
        /// The manager passes true when the displayed card list is empty.
        /// </summary>
        public void DispNonePossession(bool enable)
        {
            NonePossession.SetActive(enable);
        }
    }
}
