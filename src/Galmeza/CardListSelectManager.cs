/*
 * Runs the card list selection scene. SceneInitializer.Initialize waits for the user item request
 * queue, preloads tutorial and galmeza logo assets, sets up the UI, builds the sorted displayed
 * list and copies the current deck into addCardList; OnStart then turns on back-key handling. In
 * add-deck mode, card taps toggle cards in addCardList, asking first when a card of the same
 * character is already chosen. The add-deck button turns the difference between addCardList and
 * the deck snapshot into add and remove id lists for DeckManager.SwapDeck. Otherwise taps open the
 * status dialog, whose button events are subscribed in OnEnable.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using com.adjust.sdk;

namespace Galmeza
{
    public class CardListSelectManager : SingletonMonoBehaviour<CardListSelectManager>, SceneInitializer
    {
        [SerializeField]
        private CardListSelectUi ui;
        [SerializeField]
        private TopWindowUi topUi;
        [SerializeField]
        private ItemControllerLimited itemControllerLimited = null;
        [SerializeField]
        private CardIconManager cardIconManager = null;
        [SerializeField]
        private CardStatusDialogUi cardStatus;
        [SerializeField]
        private SkillLevelUpDialog skillLevelUpDialog;
        [SerializeField]
        private InfoViewUi infoViewUi;
        [SerializeField]
        private SkillViewUi skillViewUi;
        [SerializeField]
        private EvolutionViewUi evolutionViewUi;


        /// <summary>
        /// Working selection: after Initialize it is a copy of the deck snapshot. SwitchCheck
        /// toggles it, every icon's UpdateCheck receives it each frame, and SwapDeck compares it by
        /// cid with currentDeckList.
        /// </summary>
        List<UserCardDto> addCardList = new List<UserCardDto>();

        /// <summary>
        /// The deck as it was when the scene initialized. SwapDeck removes any of its cards whose
        /// cid is missing from addCardList, and OnClickDeckButtonComplete drops cards the status
        /// dialog has already handled.
        /// </summary>
        private List<UserCardDto> currentDeckList;
        /// <summary>
        /// Cards being shown: either all user cards, or the filter list handed over through
        /// SceneChangeManager.FilterUserCard.
        /// </summary>
        private List<UserCardDto> dispCardsList;
        /// <summary>
        /// Sort key passed to DeckManager.GetSortList; it starts at 0 and is set by the sort
        /// dropdown or forced to 4 by InitScrollView.
        /// </summary>
        private int sortMode;
        /// <summary>
        /// Copied from SceneChangeManager.AddDeckFlag; when true, taps toggle the selection instead
        /// of opening the status dialog.
        /// </summary>
        private bool cardCheckMode = false;

        /// <summary>
        /// Stays false until OnStart, so Escape is ignored while the scene is still loading.
        /// </summary>
        private bool backKeyStart = false;
        /// <summary>
        /// Remembers that Escape is already held, so holding the key triggers OnClickClose once
        /// rather than every frame.
        /// </summary>
        private bool isPushBackKey = false;


        /// <summary>
        /// Only the request queue's completion callback clears isLoading, so the loop below polls
        /// once per frame until every queued request has finished.
        /// </summary>
        IEnumerator SceneInitializer.Initialize()
        {
            var isLoading = true;
            RequestQueuePack pack = Api.CreateReqeustQueuePack(() =>
            {
                isLoading = false;
            });
            PlayerManager.LoadUserItem(pack);
            Api.StartReqeustQueuePack(pack);
            while (isLoading)
            {
                yield return 0;
            }

            var loadPath = new List<string>();

            // tutorial_sheetAssetBundleファイルが削除されるまでのあいだ、名前つけの場所などで使われるため読み込んでおきます
            loadPath.Add(AssetBundleUtility.GetAssetBundlePath(AssetBundleType.tutorial, "tutorial1"));
            loadPath.Add(AssetBundleUtility.GetAssetBundlePath(AssetBundleType.tutorial, "tutorial2"));
            loadPath.Add(AssetBundleUtility.GetAssetBundlePath(AssetBundleType.tutorial, "tutorial_15"));
            loadPath.Add(AssetBundleUtility.GetAssetBundlePath(AssetBundleType.tutorial, "tutorial_16"));
            
            // The loop is inclusive: with the default of 40, indices 0 to 40 give 41 iterations
            // and 123 logo and emblem paths, which load together with the four tutorial bundles.
            var galmezaCount = TextManager.GetExternalConstxtText("GalmezaCount", 40);
            for (int cnt = 0; cnt <= galmezaCount; cnt++)
            {
                loadPath.Add(GalmezaLogoManager.LogoSmallTextureAssetPath(cnt));
                loadPath.Add(GalmezaLogoManager.GetGalmezaEmblemAssetPath(cnt));
                loadPath.Add(GalmezaLogoManager.GetGalmezaClearEmblemAssetPath(cnt));
            }

            // Waits for all of these assets before any UI is set up.
            yield return StartCoroutine(ResourceManager.LoadAssets(loadPath.ToArray()));

            // Kept false through initialization; OnStart sets it to true.
            backKeyStart = false;
            ui.Initialize();

            cardCheckMode = SceneChangeManager.AddDeckFlag;

            // Fills dispCardsList, so it must run before DispNonePossession below reads the list's
            // Count.
            InitScrollView();

            // 所持済み判定の元のデータを残しておく
            currentDeckList = DeckManager.GetCurrentDeck();
            // A separate list, so toggling selections never changes currentDeckList, which
            // SwapDeck needs as the before state.
            addCardList = new List<UserCardDto>(currentDeckList);

            // Shows the not-possessed text only when no card is displayed.
            ui.DispNonePossession(dispCardsList.Count == 0);

            AtomSoundManager.LoadSe(SeCueSheet.Common, true);

            topUi.Load();
        }

        /// <summary>
        /// Moves the tutorial from deck edit step 2 to step 3 only when step 2 is flagged and step
        /// 3 is not yet.
        /// </summary>
        IEnumerator SceneInitializer.OnStart()
        {
            backKeyStart = true;

            if (TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit2) &&
                !TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit3))
            {
                TutorialManager.SetTutorial(TutorialManager.TutorialType.TutorialDeckEdit3);
            }

            yield break;
        }

        /// <summary>
        /// Runs every frame: refreshes every icon first, then checks Escape.
        /// </summary>
        void Update()
        {
            UpdateUserCard();
            BackKeyInput();
        }

        /// <summary>
        /// Escape is ignored before OnStart and while a SystemDialog is open. Otherwise one press
        /// calls OnClickClose once, and releasing the key re-arms it.
        /// </summary>
        void BackKeyInput()
        {
            if (!backKeyStart)
            {
                return;
            }
            if (SystemDialog.IsOpen)
            {
                return;
            }
            if (Input.GetKey(KeyCode.Escape))
            {
                if (!isPushBackKey)
                {
                    OnClickClose();
                    isPushBackKey = true;
                }
            }
            else
            {
                isPushBackKey = false;
            }
        }

        /// <summary>
        /// ユーザーフラグなどの変更は通知がないので、毎フレーム更新する
        /// </summary>
        void UpdateUserCard()
        {
            // Every icon receives addCardList, so check marks follow the selection without any
            // event from the selection code.
            var cardList = cardIconManager.CardList;
            var cardCount = cardList.Count;
            for (int i = 0; i < cardCount; ++i)
            {
                cardList[i].UserCardUpdate();
                cardList[i].UpdateFavorite();
                cardList[i].UpdateCheck(addCardList);
            }
        }

        /// <summary>
        /// Linear search by cid over the shown icons; returns null when the card is not listed.
        /// </summary>
        private CardData GetCardData(UserCardDto userCard)
        {
            var cardList = cardIconManager.CardList;
            var cardCount = cardList.Count;
            for (int i = 0; i < cardCount; ++i)
            {
                if (cardList[i].uCard.tUserCard.cid == userCard.tUserCard.cid)
                {
                    return cardList[i];
                }
            }
            return null;
        }



        /// <summary>
        /// Close events from this scene's UI, the status dialog and the skill dialog all route to
        /// OnClickClose, which decides what to close. OnDisable must remove exactly the same
        /// handlers.
        /// </summary>
        void OnEnable()
        {
            ui.OnClickCloseEvent += OnClickClose;
            ui.OnClickAddDeckEvent += OnClickAddDeck;
            ui.OnClickFilterEvent += OnClickFilter;
            ui.OnDropDownkSortEvent += OnDropDownkSort;
            cardStatus.OnClickDeckEvent += OnClickDeckButton;
            cardStatus.OnDownFavoriteEvent += OnDownFavoriteButton;
            cardStatus.OnUpFavoriteEvent += OnUpFavoriteButton;
            cardStatus.OnClickCloseEvent += OnClickClose;

            cardStatus.OnClickHomeEvent += OnClickHome;
            skillLevelUpDialog.OnClickCloseEvent += OnClickClose;
            cardIconManager.selectCallback += OnClickCard;
        }

        void OnDisable()
        {
            ui.OnClickCloseEvent -= OnClickClose;
            ui.OnClickAddDeckEvent -= OnClickAddDeck;
            ui.OnClickFilterEvent -= OnClickFilter;
            ui.OnDropDownkSortEvent -= OnDropDownkSort;
            cardStatus.OnClickDeckEvent -= OnClickDeckButton;
            cardStatus.OnDownFavoriteEvent -= OnDownFavoriteButton;
            cardStatus.OnUpFavoriteEvent -= OnUpFavoriteButton;
            cardStatus.OnClickCloseEvent -= OnClickClose;

            cardStatus.OnClickHomeEvent -= OnClickHome;
            skillLevelUpDialog.OnClickCloseEvent -= OnClickClose;
            cardIconManager.selectCallback -= OnClickCard;
        }

        /// <summary>
        /// When a filter list exists, dispCardsList becomes that same list object, so the loop
        /// below replaces its entries in place with fresh data looked up by cid.
        /// </summary>
        private void InitScrollView()
        {
            //　リストの変更
            if (SceneChangeManager.FilterUserCard == null)
            {
                dispCardsList = DeckManager.GetAllUserCard();
            }
            else
            {
                dispCardsList = SceneChangeManager.FilterUserCard;

                // 新しいリストを更新してやる。古いので初回実行時と味方になる
                for (int i = 0; i < dispCardsList.Count; i++)
                {
                    dispCardsList[i] = DeckManager.GetUserCardDataFromId(dispCardsList[i].tUserCard.cid);
                }

                // シンタローの場合は、降順
                if (SceneChangeManager.SelectGalmeza == 102)
                {
                    // Sort mode 4 is forced only for this galmeza id, and it stays in sortMode
                    // afterwards.
                    sortMode = 4;
                }
            }

            // Only the result of GetSortList goes to the scroll view. Other callers call
            // GetSortList again with the same sortMode to get the order the user sees.
            var list = DeckManager.GetSortList(dispCardsList, sortMode);
            itemControllerLimited.Inisialize(list);
        }

        /// <summary>
        /// Closes the innermost open layer: the skill level-up dialog first, then the status
        /// dialog. Only when neither is open does it leave the scene.
        /// </summary>
        private void OnClickClose()
        {
            AtomSoundManager.PlaySe(SeCue.button_cancel);

            if (skillLevelUpDialog.IsOpen)
            {
                skillLevelUpDialog.CloseDialog();
            }
            else if (cardStatus.IsOpen)
            {
                cardStatus.CloseDialog();
                // The top window is reloaded whenever the status dialog closes this way, as
                // OnClickDeckButtonComplete also does.
                topUi.Load();
            }
            else
            {
                // Example: with CardListReturnScene left at 0 the scene returns Home; any other
                // value is used as the target, and afterwards the field is reset to SceneID.None.
                SceneID returnScene = SceneID.Home;
                if (SceneChangeManager.CardListReturnScene != 0)
                {
                    returnScene = SceneChangeManager.CardListReturnScene;
                }
                SceneChangeManager.SceneChange(SceneID.CardListSelect, returnScene);

                SceneChangeManager.CardListReturnScene = SceneID.None;

                // 戻る時はホームなのであとの戦隊選択はホームへ戻すフラグもクリアする
                if (returnScene == SceneID.Home)
                {
                    SceneChangeManager.FromHomeDeckFlag = false;
                }
            }
        }

        /// <summary>
        /// Records this scene as the filter's return target before switching to the galmeza
        /// selection scene.
        /// </summary>
        private void OnClickFilter()
        {
            AtomSoundManager.PlaySe(SeCue.button_cancel);
            SceneChangeManager.FilterReturnScene = SceneID.CardListSelect;
            SceneChangeManager.SceneChange(SceneID.CardListSelect, SceneID.MyCardGalmezaSelect);
        }

        /// <summary>
        /// Advances the tutorial from step 6 to 7. It then checks whether any displayed card is in
        /// addCardList, matching by cid and skipping entries with no tUserCard; if none is, the
        /// user must confirm before the swap.
        /// </summary>
        public void OnClickAddDeck()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);

            if (TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit6) &&
                !TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit7))
            {
                TutorialManager.SetTutorial(TutorialManager.TutorialType.TutorialDeckEdit7);
            }



            bool anyShownCardSelected = false;
            for (int i = 0; i < dispCardsList.Count; i++)
            {
                if (dispCardsList[i].tUserCard == null)
                {
                    continue;
                }
                for (int j = 0; j < addCardList.Count; j++)
                {
                    if (addCardList[j].tUserCard == null)
                    {
                        continue;
                    }
                    if (dispCardsList[i].tUserCard.cid == addCardList[j].tUserCard.cid)
                    {
                        anyShownCardSelected = true;
                        break;
                    }
                }
            }
            // Example: a selection made only of cards outside the current filter leaves this
            // false, so the confirmation opens even though addCardList is not empty.
            if (anyShownCardSelected)
            {
                SwapDeck();
            }
            else
            {
                SystemDialog.OpenDialogTwoButtons(
                            "確認",
                            TextManager.GetExternalConstxtText("NoneSelectCard", "カードが選択されていませんがよろしいですか？"),
                            OnNoneSelectCardOk,
                            OnNoneSelectCardCancel,
                            0
                );
            }
        }

        /// <summary>
        /// OK closes the dialog and swaps anyway, which removes every snapshot card that is missing
        /// from addCardList.
        /// </summary>
        private void OnNoneSelectCardOk()
        {
            SystemDialog.CloseDialog();
            SwapDeck();
        }

        /// <summary>
        /// Cancel only closes the dialog and leaves the selection as it is.
        /// </summary>
        private void OnNoneSelectCardCancel()
        {
            SystemDialog.CloseDialog();
        }

        /// <summary>
        /// Builds two id lists from cid comparisons. Example: snapshot {A, B} and selection {B, C}
        /// give add [C] and remove [A], with C added only when DeckManager.IsCard reports it is not
        /// in the deck.
        /// </summary>
        private void SwapDeck()
        {
            // 入れ替え先のカード一覧
            var addCards = new List<long>();

            // 取り外しカード
            var removeCards = new List<long>();


            // 入れ替え先カード
            for (int i = 0; i < addCardList.Count; ++i)
            {
                // Selected cards already in the deck are not sent again.
                if (!DeckManager.IsCard(addCardList[i]))
                {
                    addCards.Add(addCardList[i].tUserCard.id);
                }
            }

            // 取り外しカード
            for (int i = 0; i < this.currentDeckList.Count; ++i)
            {
                bool notSelected = true;
                for (int j = 0; j < addCardList.Count; ++j)
                {
                    if (this.currentDeckList[i].tUserCard.cid == addCardList[j].tUserCard.cid)
                    {
                        notSelected = false;
                        break;
                    }
                }
                if (notSelected)
                {
                    // Matching is by cid, but the request carries tUserCard.id.
                    removeCards.Add(this.currentDeckList[i].tUserCard.id);
                }
            }


            // SwapComplate runs when DeckManager reports completion, and it moves to the deck
            // browse scene.
            DeckManager.SwapDeck(addCards, removeCards, () => SwapComplate());
        }

        /// <summary>
        /// In add-deck mode, a long press opens the status dialog unless the tutorial step 3 flag
        /// is set. A normal tap first looks for a different selected card of the same character
        /// and, if one exists, asks before swapping it out; otherwise the tap toggles the card.
        /// Outside add-deck mode every tap opens the status dialog.
        /// </summary>
        private void OnClickCard(CardData cardData)
        {
            AtomSoundManager.PlaySe(SeCue.card_touch);

            if (cardCheckMode)
            {
                var isTutorial = TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit3);
                // ロングタップでステータス画面へ
                if (cardData.IsLongPress && !isTutorial)
                {
                    var list = DeckManager.GetSortList(dispCardsList, sortMode);
                    StartCoroutine(cardStatus.Initialize(cardData.uCard, list, true));
                }
                else
                {
                    var count = addCardList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // The tapped card itself is skipped, so tapping an already selected card
                        // falls through to SwitchCheck and deselects it without a prompt.
                        if (cardData.uCard.tUserCard.cid == addCardList[i].tUserCard.cid)
                        {
                            continue;
                        }

                        var otherForm = false;
                        // These two strChid values count as the same character in both directions,
                        // in addition to cards with equal chid.
                        if (cardData.uCard.mCharacter.strChid == "07res")
                        {
                            otherForm = (addCardList[i].mCharacter.strChid == "07re");
                        }
                        else if (cardData.uCard.mCharacter.strChid == "07re")
                        {
                            otherForm = (addCardList[i].mCharacter.strChid == "07res");
                        }

                        if (cardData.uCard.mCharacter.chid == addCardList[i].mCharacter.chid || otherForm)
                        {
                            string text = TextManager.GetExternalConstxtText("CardSwapText1", "既に同一キャラクターが選択されています\n選択を切り替えますか？");
                            SystemDialog.OpenDialogTwoButtons(
                                    "確認",
                                    text,
                                    () =>
                                    {
                                        if (TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit4) &&
                                            !TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit5))
                                        {
                                            TutorialManager.SetTutorial(TutorialManager.TutorialType.TutorialDeckEdit5);
                                        }
                                        if (TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit5) &&
                                            !TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit6))
                                        {
                                            TutorialManager.SetTutorial(TutorialManager.TutorialType.TutorialDeckEdit6);
                                        }
                                        // i is the loop variable captured by the lambda, but
                                        // return right after opening the dialog stops the loop, so
                                        // i still points at the clashing card when OK runs; it is
                                        // removed by index, as it may have no shown icon.
                                        addCardList.RemoveAt(i);
                                        // SwitchCheck then toggles the tapped card, which adds it
                                        // when it was not already selected.
                                        SwitchCheck(cardData);
                                        SystemDialog.CloseDialog();
                                    },
                                    () =>
                                    {
                                        SystemDialog.CloseDialog();
                                    },
                                    0
                            );
                            // This runs right after the dialog opens, before the user answers.
                            if (TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit3) &&
                                !TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit4))
                            {
                                TutorialManager.SetTutorial(TutorialManager.TutorialType.TutorialDeckEdit4);
                            }
                            // Only the first clashing card prompts. The tap ends here, and nothing
                            // is toggled until OK is pressed.
                            return;
                        }
                    }

                    // When the tutorial tap at step 3 finds no clash, steps 4 and 5 are added to
                    // the flags directly and the tutorial jumps to step 6.
                    if (TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit3) &&
                        !TutorialManager.flags.Contains(TutorialManager.TutorialType.TutorialDeckEdit4))
                    {
                        TutorialManager.flags.Add(TutorialManager.TutorialType.TutorialDeckEdit4);
                        TutorialManager.flags.Add(TutorialManager.TutorialType.TutorialDeckEdit5);
                        TutorialManager.SetTutorial(TutorialManager.TutorialType.TutorialDeckEdit6);
                    }
                    SwitchCheck(cardData);
                }
            }
            else
            {
                // The status dialog receives the list in the same sort order as the scroll view.
                var list = DeckManager.GetSortList(dispCardsList, sortMode);
                StartCoroutine(cardStatus.Initialize(cardData.uCard, list, true));
            }
        }

        /// <summary>
        /// Closes at most one dialog, with the same precedence as OnClickClose. It then always goes
        /// Home and clears both the return scene and FromHomeDeckFlag.
        /// </summary>
        private void OnClickHome()
        {
            AtomSoundManager.PlaySe(SeCue.button_cancel);

            if (skillLevelUpDialog.IsOpen)
            {
                skillLevelUpDialog.CloseDialog();
            }
            else if (cardStatus.IsOpen)
            {
                cardStatus.CloseDialog();
            }

            SceneChangeManager.SceneChange(SceneID.CardListSelect, SceneID.Home);
            SceneChangeManager.CardListReturnScene = SceneID.None;
            SceneChangeManager.FromHomeDeckFlag = false;
        }

        /// <summary>
        /// Toggles by cid: a selected entry with the tapped card's cid is removed, otherwise the
        /// tapped UserCardDto is added. Example: with selection [A, B], tapping B gives [A], and
        /// tapping C gives [A, B, C].
        /// </summary>
        private void SwitchCheck(CardData cardData)
        {
            UserCardDto userCard = null;
            for (int i = 0; i < addCardList.Count; i++)
            {
                if (addCardList[i].tUserCard.cid == cardData.uCard.tUserCard.cid)
                {
                    userCard = addCardList[i];
                }
            }

            if (userCard != null)
            {
                addCardList.Remove(userCard);
            }
            else
            {
                addCardList.Add(cardData.uCard);
            }
        }

        /// <summary>
        /// The parameter shadows the field, hence this.sortMode; the list is rebuilt and the scroll
        /// view reinitialized in the new order.
        /// </summary>
        public void OnDropDownkSort(int sortMode)
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);

            this.sortMode = sortMode;
            InitScrollView();
        }

        private void OnDownFavoriteButton()
        {
            cardStatus.PushFavoriteButton();
        }

        /// <summary>
        /// Flips favoriteFlag on the local card before the request is sent: 0 becomes 1, and any
        /// other value becomes 0. It then refreshes the dialog button and, when the card has an
        /// icon, its favourite mark.
        /// </summary>
        private void OnUpFavoriteButton()
        {
            if (cardStatus.CurrentCard.tUserCard != null)
            {
                var userCard = cardStatus.CurrentCard.tUserCard;
                userCard.favoriteFlag = (cardStatus.CurrentCard.tUserCard.favoriteFlag == 0 ? 1 : 0);

                DeckManager.RequestFavorite(cardStatus.CurrentCard, () => FavoriteComplate(),
                    (form) => UpdateFavorite(form));
            }

            cardStatus.SettingFavoriteButton();
            CardData cardData = GetCardData(cardStatus.CurrentCard);
            if (cardData != null)
            {
                cardData.UpdateFavorite();
            }
        }

        private void UpdateFavorite(DeckForm form)
        {
        }

        private void FavoriteComplate()
        {
        }

        // 「編成する」ボタンを押してカードを取り外すかどうか
        private void OnClickDeckButton()
        {
            // A party member is replaced and completes at once. Otherwise the card is taken out of
            // the deck when DeckManager.IsCard says it is in, or put in when it is not, and
            // completion waits for SetCard's callback. The recent-card list is updated right after
            // SetCard is called, without waiting for that callback.
            if (PartyManager.IsPartyMember())
            {
                // 近所・戦隊メンバーの被り許可追加に伴い、置き換え
                PartyManager.SwapPartyMember(cardStatus.CurrentCard);
                OnClickDeckButtonComplete();
            }
            else
            {
                if (DeckManager.IsCard(cardStatus.CurrentCard))
                {
                    DeckManager.SetCard(null, cardStatus.CurrentCard, () => OnClickDeckButtonComplete());
                }
                else
                {
                    DeckManager.SetCard(cardStatus.CurrentCard, null, () => OnClickDeckButtonComplete());
                }

                //パーティーの変更履歴を保存
                PartyManager.AddRecentlyCardList(cardStatus.CurrentCard);
            }
        }

        /// <summary>
        /// Outside add-deck mode the scene moves to deck browse. In add-deck mode the card's icon
        /// is refreshed and the card is dropped from currentDeckList, so a later SwapDeck does not
        /// list it for removal.
        /// </summary>
        private void OnClickDeckButtonComplete()
        {
            cardStatus.CloseDialog();
            topUi.Load();

            if (!cardCheckMode)
            {
                SceneChangeManager.SceneChange(SceneID.CardListSelect, SceneID.DeckBrowse);
            }
            else
            {
                CardData cardData = GetCardData(cardStatus.CurrentCard);
                if (cardData != null)
                {
                    cardData.UpdateIsJoin();
                    cardData.UpdateFavorite();
                }
                currentDeckList.Remove(cardStatus.CurrentCard);
            }
        }

        /// <summary>
        /// Called from SwapDeck's completion callback.
        /// </summary>
        private void SwapComplate()
        {
            SceneChangeManager.SceneChange(SceneID.CardListSelect, SceneID.DeckBrowse);
        }
    }
}
