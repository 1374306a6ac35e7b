/*
 * Runs the home scene: during scene initialization it resets the party, sends a batch of
 * home-screen server requests as one queued pack, waits for it, then loads emblem and banner
 * assets before initializing the UI. OnStart then enables the back key and shows the login bonus
 * dialog. Update polls Escape once per frame and closes the topmost overlay or quits. OnEnable and
 * OnDisable wire the HomeUi and OptionMenu button events to handlers that play a sound effect and
 * then change scene, open a web view or open an option dialog. The static banners list is filled
 * by a response callback inside LoadHomeInfo and read by LoadBanner, so those two must run in that
 * order.
 */
using UnityEngine;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using SHADA2;

namespace Galmeza
{
    public class HomeManager : SingletonMonoBehaviour<HomeManager> , SceneInitializer
    {
        [SerializeField]
        private HomeUi ui;
        [SerializeField]
        private OptionMenu optionMenu;
        [SerializeField]
        private BaseDialogUi informationDialog;
        /// <summary>
        /// Stays false through Initialize and becomes true in OnStart, so Escape is ignored until
        /// the scene has fully started.
        /// </summary>
        private bool backKeyStart = false;
        /// <summary>
        /// Edge flag for Escape: set after a press is handled and cleared only when the key is
        /// released, so holding the key triggers one action rather than one per frame.
        /// </summary>
        private bool isPushBackKey = false;

        /// <summary>
        /// The order matters: the party is cleared before it is re-initialized, and LoadHomeInfo
        /// must finish before LoadBanner because banners is only assigned by the UpdateBanner
        /// callback during that request pack.
        /// </summary>
        IEnumerator SceneInitializer.Initialize()
        {
            // Also reset here so a scene re-entry does not accept Escape before OnStart runs.
            this.backKeyStart = false;
            AtomSoundManager.LoadSe(SeCueSheet.Common);
            //一応パーティの状態をクリア（バトル、追加終了から始動した場合のため）
            PartyManager.ClearParty();
            //ホームからきたという記録をたてておく
            SceneChangeManager.IsDojoMode = false;
            //ホーム来た時用にパーティに情報をセット
            PartyManager.Initialize();
            //ホーム情報取得
            yield return LoadHomeInfo();
            // Reads banners, which LoadHomeInfo has just filled.
            yield return LoadBanner();
            // The UI is initialized only after the emblem and banner assets are loaded.
            yield return ui.Initialize();
            //アイテム情報(ガチャ回数)を再取得
            ShopItemManager.LoadBillingItems();
            //再開するレシートチェックがあれば、チェックを開始する
            if(BillingManager.IsResponseInterruption())
            {
                // Runs only when BillingManager reports an interrupted response.
                BillingCheckManager.StartCheck();
            }
            yield break;
        }

        IEnumerator SceneInitializer.OnStart()
        {
            // From here on BackKeyInput responds to Escape.
            this.backKeyStart = true;
            //ログインボーナスチェック
            ui.ShowLoginBonusDialog(HomeUi.LoginBonusType.SPECIAL);
            yield break;
        }

        /// <summary>
        /// Static, so it is shared rather than held per instance; it stays null until the first
        /// UpdateBanner call and is replaced as a whole on each call.
        /// </summary>
        public static List<HomeBannerDto> banners { get; protected set; }

        void Start()
        {

        }

        void Update()
        {
            // Runs every frame, but BackKeyInput returns at once until OnStart has set
            // backKeyStart.
            BackKeyInput();
        }

        void BackKeyInput()
        {
            if (!this.backKeyStart)
            {
                return;
            }

            // GetKey is true on every frame the key is held; together with isPushBackKey only the
            // first frame of a press acts.
            if (Input.GetKey(KeyCode.Escape))
            {
                if (!this.isPushBackKey)
                {
                    // Only the first matching branch acts, in this priority: open web view,
                    // quit-dialog flag, information dialog, option menu, otherwise quit. For
                    // example, with both the web view and the option menu open, one press closes
                    // only the web view.
                    if (SingletonMonoBehaviour<WebViewManager>.Instance.IsOpen)
                    {
                            SingletonMonoBehaviour<WebViewManager>.Instance.OnClickWebViewClose();
                    }
                    else if (SceneChangeManager.IsApplicationQuitDialog)
                    {
                        SceneChangeManager.ApplicationQuit();
                    }
                    else if (this.informationDialog.IsOpen)
                    {
                        //バナー情報が開いているならば閉じる
                        this.informationDialog.CloseDialog();
                    }
                    else if (this.optionMenu.IsOpen)
                    {
                        //オプションが開いていれば閉じる
                        this.optionMenu.CloseOptionDialog();
                    }
                    else
                    {
                        //ホームならアプリ終了
                        SceneChangeManager.ApplicationQuit();
                    }
                    // Set whichever branch ran, so a held key cannot close a dialog on one frame
                    // and then quit on the next.
                    this.isPushBackKey = true;
                }
            }
            else
            {
                // Releasing the key re-arms the handler for the next press.
                this.isPushBackKey = false;
            }
        }

        /// <summary>
        /// Subscribes 11 HomeUi and 15 OptionMenu events; OnDisable removes exactly the same set,
        /// so re-enabling does not double-subscribe and a disabled manager is not called.
        /// </summary>
        void OnEnable()
        {
            this.ui.OnClickBoxEvent += OnClickBox;
            this.ui.OnClickQuizEvent += OnClickQuiz;
            this.ui.OnClickMissionEvent += OnClickMission;
            this.ui.OnClickStrengtheningEvent += OnClickStrengthening;
            this.ui.OnClickGashaEvent += OnClickGasha;
            this.ui.OnClickShopEvent += OnClickShop;
            this.ui.OnClickBannerEvent += OnClickBanner;
            this.ui.OnClickFriendEvent += OnClickFriend;
            this.ui.OnClickWarsEvent += OnClickWars;
            this.ui.OnClickMyCollectionEvent += OnClickMyCollection;
            this.ui.OnClickOptionEvent += OnClickOption;
            this.optionMenu.OnClickTosEvent += OnClickTos;
            this.optionMenu.OnClickSettlementEvent += OnClickSettlement;
            this.optionMenu.OnClickTransactionEvent += OnClickTransaction;
            this.optionMenu.OnClickDeviceChangeEvent += OnClickDeviceChange;
            this.optionMenu.OnClickReferenceEvent += OnClickReference;
            this.optionMenu.OnClickCopyrightEvent += OnClickCopyright;
            this.optionMenu.OnClickTitleEvent += OnClickTitle;
            this.optionMenu.OnClickVGemEvent += OnClickVGem;
            this.optionMenu.OnClickTakeoverEvent += OnClickTakeOver;
            this.optionMenu.OnClickHelpEvent += OnClickHelp;
            this.optionMenu.OnClickImageQualityEvent += OnClickImageQuality;
            this.optionMenu.OnClickSoundSettingEvent += OnClickSoundSetting;
            this.optionMenu.OnClickPushEvent += OnClickPush;
            this.optionMenu.OnClickSavingModeEvent += OnClickSavingMode;
            this.optionMenu.OnClickCloseEvent += OnClickClose;
        }

        /// <summary>
        /// Mirrors OnEnable one to one; any handler added there must also be removed here.
        /// </summary>
        void OnDisable()
        {
            this.ui.OnClickBoxEvent -= OnClickBox;
            this.ui.OnClickQuizEvent -= OnClickQuiz;
            this.ui.OnClickMissionEvent -= OnClickMission;
            this.ui.OnClickStrengtheningEvent -= OnClickStrengthening;
            this.ui.OnClickGashaEvent -= OnClickGasha;
            this.ui.OnClickShopEvent -= OnClickShop;
            this.ui.OnClickBannerEvent -= OnClickBanner;
            this.ui.OnClickFriendEvent -= OnClickFriend;
            this.ui.OnClickWarsEvent -= OnClickWars;
            this.ui.OnClickMyCollectionEvent -= OnClickMyCollection;
            this.ui.OnClickOptionEvent -= OnClickOption;
            this.optionMenu.OnClickTosEvent -= OnClickTos;
            this.optionMenu.OnClickSettlementEvent -= OnClickSettlement;
            this.optionMenu.OnClickTransactionEvent -= OnClickTransaction;
            this.optionMenu.OnClickDeviceChangeEvent -= OnClickDeviceChange;
            this.optionMenu.OnClickReferenceEvent -= OnClickReference;
            this.optionMenu.OnClickCopyrightEvent -= OnClickCopyright;
            this.optionMenu.OnClickTitleEvent -= OnClickTitle;
            this.optionMenu.OnClickVGemEvent -= OnClickVGem;
            this.optionMenu.OnClickTakeoverEvent -= OnClickTakeOver;
            this.optionMenu.OnClickHelpEvent -= OnClickHelp;
            this.optionMenu.OnClickImageQualityEvent -= OnClickImageQuality;
            this.optionMenu.OnClickSoundSettingEvent -= OnClickSoundSetting;
            this.optionMenu.OnClickPushEvent -= OnClickPush;
            this.optionMenu.OnClickSavingModeEvent -= OnClickSavingMode;
            this.optionMenu.OnClickCloseEvent -= OnClickClose;
        }

        /// <summary>
        /// Queues every request into one pack, starts it, then waits for the pack's completion
        /// callback before loading emblem assets.
        /// </summary>
        IEnumerator LoadHomeInfo()
        {
            var isLoading = true;
            // The callback clears the local isLoading captured by the lambda, which ends the wait
            // loop below.
            var pack = Api.CreateReqeustQueuePack(
                ()=>{isLoading = false;}
            );
            PlayerManager.LoadUserInfo(pack);
            PlayerManager.LoadHeroPower(pack);
            PlayerManager.LoadUserItem(pack);
            PlayerManager.LoadUserVStar(pack);
            PlayerManager.loginRequest(pack);
            PlayerManager.LoadPresent(pack);
            PlayerManager.ReceiveRequestFriend(pack);
            AllMissionManager.RequestShowMission(pack);
            // The banner request's HomeForm response is passed to UpdateBanner, which fills the
            // static banners list.
            var banner = new ShowHomeBannerDto();
            Api.AddReqeustQueueData<HomeForm>(
                 pack,
                 banner,
                 UpdateBanner
             );
     
            // Requests are only sent once the pack starts, so every request must be added before
            // this call.
            Api.StartReqeustQueuePack(pack);

            // Checks once per frame until the completion callback runs.
            while(isLoading)
            {
                yield return 0;
            }

            // The paths are collected first and then loaded in a single LoadAssets call, whose
            // coroutine is waited on.
            var pathList = new List<string>();
            //フレーム
            var galmezaNum = TextManager.GetExternalConstxtText("GalmezaCount", 40);
            // The bound is inclusive, so emblem indices 0 through galmezaNum are loaded, one more
            // than the count; with the default 40 that is 41 paths.
            for(var i = 0; i <= galmezaNum; i++)
            {
                pathList.Add(GalmezaLogoManager.GetGalmezaEmblemAssetPath(i));
            }
            //ロード
            yield return this.StartCoroutine(ResourceManager.LoadAssets(pathList.ToArray()));
        }

        /// <summary>
        /// Builds one homebanner asset-bundle path per entry in banners and waits for them all to
        /// load; an empty list produces an empty load request.
        /// </summary>
        IEnumerator LoadBanner()
        {
            var pathList = new List<string>();
            //バナー
            var max = banners.Count;
            for(var i = 0; i < max; i++)
            {
                // Each path combines the homebanner bundle type with that banner's imgFile.
                pathList.Add(AssetBundleUtility.GetAssetBundlePath(AssetBundleType.homebanner,banners[i].imgFile));
            }
            //ロード
            yield return this.StartCoroutine(ResourceManager.LoadAssets(pathList.ToArray()));
        }

        /// <summary>
        /// Response callback for the banner request queued in LoadHomeInfo.
        /// </summary>
        private void UpdateBanner(HomeForm homeForm)
        {
            banners = homeForm.listHomeBannerDto;
        }

        /// <summary>
        /// Each simple navigation handler plays the touch sound and then changes scene with Home as
        /// the source.
        /// </summary>
        void OnClickBox()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            SceneChangeManager.SceneChange(SceneID.Home,SceneID.Present);
        }

        void OnClickQuiz()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            SceneChangeManager.SceneChange(SceneID.Home,SceneID.Quiz);
        }

        void OnClickMission()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            SceneChangeManager.SceneChange(SceneID.Home,SceneID.Mission);
        }

        void OnClickStrengthening()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            // Sets up the card list scene: stage 0, the recently used selection, a filter of up
            // to 100 recently used cards, no deck adding, and a return to Home.
            SceneChangeManager.CurrentStageIndex = 0;
            Debug.Log("フィルター最近使った");
            SceneChangeManager.SelectGalmeza = SceneChangeManager.RECENTLY;
            // Caps the recently used card filter at 100 cards.
            SceneChangeManager.FilterUserCard = PartyManager.GetRecentlyCardList(100);
            SceneChangeManager.AddDeckFlag = false;
            SceneChangeManager.FromHomeDeckFlag = true;
            SceneChangeManager.CardListReturnScene = SceneID.Home;
            SceneChangeManager.SceneChange(SceneID.Home, SceneID.CardListSelect);

        }

        void OnClickGasha()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            SceneChangeManager.SceneChange(SceneID.Home,SceneID.Gasha);
        }

        /// <summary>
        /// The shop mode and return page are set before the scene change so the Shop scene can read
        /// them.
        /// </summary>
        void OnClickShop()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            //ポインタを置いておくので、セットしておく
            SceneChangeManager.SetShopMode = SceneChangeManager.ShopMode.Default;
            SceneChangeManager.ShopReturnPage = SceneID.Home;
            SceneChangeManager.SceneChange(SceneID.Home,SceneID.Shop);
        }

         /// <summary>
         /// The URL comes from the clicked banner through HomeUi's event argument.
         /// </summary>
         void OnClickBanner(string url)
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            SceneChangeManager.jump(url);
        }

        void OnClickFriend()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            SceneChangeManager.SceneChange(SceneID.Home,SceneID.Friend);
        }

        /// <summary>
        /// Uses its own sound effect, and the scene change runs only in the callback passed to
        /// RequestShowEvent.
        /// </summary>
        void OnClickWars()
        {
            AtomSoundManager.PlaySe(SeCue.menu_wars);
            WarsManager.RequestShowEvent(()=>
            {
                SceneChangeManager.SceneChange(SceneID.Home , SceneID.WarsTop);
            });
        }

        void OnClickMyCollection()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            SceneChangeManager.SceneChange(SceneID.Home, SceneID.MyCollection);
        }

        /// <summary>
        /// Only opens the dialog; its buttons are handled by the OptionMenu handlers below.
        /// </summary>
        void OnClickOption()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            this.optionMenu.OpenDialog();
        }

        void OnClickTos()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            MExternalConst mExternalConst = MasterDataExternalConst.GetExternalConstData("利用規約_AND");
            WebViewManager.OpenWebView("Tos.html", mExternalConst.value);
            Debug.Log("【利用規約】");
        }

        void OnClickSettlement()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            MExternalConst mExternalConst = MasterDataExternalConst.GetExternalConstData("資金決済法_AND");
            WebViewManager.OpenWebView("Settlement.html", mExternalConst.value);
            Debug.Log("【資金決済法】");
        }

        void OnClickTransaction()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            MExternalConst mExternalConst = MasterDataExternalConst.GetExternalConstData("特定取引法_AND");
            WebViewManager.OpenWebView("Transaction.html", mExternalConst.value);
            Debug.Log("【特定取引法】");
        }
        /// <summary>
        /// Plays the sound and logs, and takes no other action.
        /// </summary>
        void OnClickDeviceChange()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            Debug.Log("【機種変更】");
        }

        /// <summary>
        /// Passes the constant's key name directly to jump, while OnClickBanner passes a URL.
        /// </summary>
        void OnClickReference()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            SceneChangeManager.jump("サポートURL_AND");
            Debug.Log("【お問い合わせ】");
        }

        void OnClickCopyright()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            MExternalConst mExternalConst = MasterDataExternalConst.GetExternalConstData("コピーライト_AND");
            WebViewManager.OpenWebView("Reference.html", mExternalConst.value);
            Debug.Log("【コピーライト】");
        }

        /// <summary>
        /// Closes the option menu before leaving Home for the TermsOfService scene.
        /// </summary>
        void OnClickTitle()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            optionMenu.CloseDialog();
            SceneChangeManager.SceneChange(SceneID.Home, SceneID.TermsOfService);
        }

        /// <summary>
        /// The dialog coroutines run on this MonoBehaviour, so they stop if this object is
        /// deactivated.
        /// </summary>
        void OnClickVGem()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            StartCoroutine(optionMenu.OpenGemDialog());
        }

        void OnClickTakeOver()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            StartCoroutine(optionMenu.OpenTakeOverDialog());
            Debug.Log("【引き継ぎ】");
        }

        void OnClickImageQuality()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            StartCoroutine(optionMenu.OpenImageQualityDialog());
            Debug.Log("【画質設定】");
        }

        void OnClickSoundSetting()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            StartCoroutine(optionMenu.OpenSoundSettingDialog());
            Debug.Log("【サウンド設定】");
        }

        void OnClickPush()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            StartCoroutine(optionMenu.OpenPushDialog());
            Debug.Log("【プッシュ通知設定】");
        }

        void OnClickSavingMode()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            StartCoroutine(optionMenu.OpenSavingModeDialog());
            Debug.Log("【省電力モード設定】");
        }

        void OnClickHelp()
        {
            AtomSoundManager.PlaySe(SeCue.button_touch);
            StartCoroutine(optionMenu.OpenHelpDialog());
            Debug.Log("【ヘルプ】");
        }

        /// <summary>
        /// Uses the cancel sound instead of the touch sound.
        /// </summary>
        void OnClickClose()
        {
            AtomSoundManager.PlaySe(SeCue.button_cancel);
            optionMenu.CloseDialog();
        }
    }
}
