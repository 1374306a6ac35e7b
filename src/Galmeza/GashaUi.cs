/*
 * Runs the gacha screen. Initialize collects the open gacha series from AllGashaManager and
 * preloads their banners, button icons, cost icons and sales stamps, plus tutorial textures while
 * the gacha tutorial flag is unset. After the load finishes, GashaListUpdate builds one series
 * button per series and calls createCardLineup for the chosen series, which sets up the lineup and
 * the single and multi draw buttons from that series' draw entries. RequestGashaResult puts the
 * draw and the data reloads into one request pack, registers GashaResultUpdate to store the drawn
 * cards, and once the pack finishes CompleteGashaResult hands those cards to the manager.
 * finishGasha then rebuilds the screen through reloadServerData, which opens the review dialog if
 * a card above rarity 4 was drawn for the first time. The steps share showGashaId,
 * previewGashaInfo, dropCards and gashaSeriesButtonList.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Galmeza
{
	public class GashaUi : CustomMonoBehaviour
	{
		/// <summary>
		/// Supplies the card-back effect object hidden at start and the showGashaResult coroutine
		/// that plays the drawn cards.
		/// </summary>
		[SerializeField] GashaManager Manager;
		[SerializeField] GashaCardStatusDialogUi cardInfoUi;
		/// <summary>
		/// Receives the rarity-sorted lineup list built in createCardLineup.
		/// </summary>
		[SerializeField] ItemControllerLimited itemControllerLimited;
		[SerializeField] CardIconPool cardIconPool;

		// 各UIのルートオブジェクト
		[SerializeField] RectTransform baseUiRoot;
		[SerializeField] RectTransform gashaUiRoot;
		[SerializeField] RectTransform tapNaviRoot;

		// 共通アクション
		[SerializeField] Button closeButton;

		[SerializeField] GameObject bannerObject;

		// アクション
		[SerializeField] Button cardListButton;
		[SerializeField] Button descriptionButton;

		[SerializeField] Button singleGashaButton;

		[SerializeField] Button multiGashaButton;

		[SerializeField] Image bannerIllust; // ガシャまわりのオブジェクト
		[SerializeField] Image bannerSale; // ガシャまわりのオブジェクト


		[SerializeField] GameObject singleGasha; // 1回ガシャ消費コスト
		[SerializeField] GameObject multipleGasha; // 10回ガシャ消費コスト
		[SerializeField] Image  stepUpIcon; // ガシャまわりのオブジェクト

		/// <summary>
		/// Hidden while the gacha tutorial is unfinished and shown again otherwise.
		/// </summary>
		[SerializeField] GameObject GashaLineupCardPrefab;
		/// <summary>
		/// Template instantiated once per series under GashaSeriesField by createGashaSeries.
		/// </summary>
		[SerializeField] GameObject GashaSeriesButton;
		[SerializeField] ScrollRect CardLineup;
		[SerializeField] GameObject CardLineupField;
		[SerializeField] GameObject GashaSeriesField;
		[SerializeField] Text Attention = null;

		[SerializeField] Button screenButton;

		// ガシャ結果
		[SerializeField] RectTransform normalResultWindow;
		[SerializeField] RectTransform fusionResultWindow;
		[SerializeField] GashaReviewDialogUi	reviewDialog;
		[SerializeField] GashaResultDialogUi	resultDialog;

		// その他
		[SerializeField] RectTransform messageWindow;
		public event Action OnClickCloseEvent;
		public event Action OnClickBannerEvent;
		public event Action OnClickCardListEvent;
		public event Action OnClickDescriptionEvent;
		public event Action OnClickSingleGashaEvent;
		public event Action OnClickMultipleGashaEvent;
		public event Action OnClickScreenEvent;

		[SerializeField] Image costIcon;
		[SerializeField] Text costNum;

		// public
		public GashaDrawInfoDto gashaDraw { get; set; }
		public bool IsGashaProduction { get { return isGashaProduction; } }
		public List<DrawnCardDto> showDropCardList { get { return dropCards; } }
		public GashaInfoDto showPreviewGashaInfo { get { return previewGashaInfo; } }

		/// <summary>
		/// Read by finishGasha, so the screen reopens on the series last selected.
		/// </summary>
		public int showGashaSeriesId { set{ showGashaId = value; } get{ return showGashaId; } }
		/// <summary>
		/// Used as the gdid of the draw request in RequestGashaResult; this class only reads it, so
		/// a caller must set it before the request.
		/// </summary>
		public int selectGashaDrawId { set{ gashaDrawId = value; } get{ return gashaDrawId; } }

		// private
		string DescriptionURL = string.Empty;
		string LineUpURL = string.Empty;
		bool isLoad = false;
		bool isGashaProduction = false;


		/// <summary>
		/// Set in GashaResultUpdate when the first high-rarity card is recorded, consumed and reset
		/// in reloadServerData.
		/// </summary>
		bool isOpenReview = false;
		List<GashaInfoDto> gashaInfo = new List<GashaInfoDto>();
		GashaInfoDto previewGashaInfo = null;
		List<DrawnCardDto> dropCards = new List<DrawnCardDto>();
		int showGashaId = 0;
		int gashaDrawId = 0;
		List<GashaDrawInfoDto> gashaDrawList = new List<GashaDrawInfoDto>();

		//先頭のBGMは初めのボタン配置時に再生するBGM
		BgmID[] gashaBGM = { BgmID.BGM_08_48, BgmID.BGM_29 };


		/// <summary>
		/// While the gacha tutorial flag is unset, this series replaces any requested one, and
		/// draws from it never trigger the review dialog.
		/// </summary>
		readonly int tutorialGashaId = 1004001;//チュートリアルガシャのガシャID固定


		//---------------------------------------
		// method
		//---------------------------------------
		public IEnumerator Initialize ()
		{
			//ガシャ演出で表示される2Dキャラクター表示を非表示
			Manager.getCardBackEffecct.SetActive (false);
			
			// Cleared by the LoadAssets completion callback; the loop below yields once per frame
			// until then.
			bool isLoadAsset = true;

			// UI初期化
			DeleteCardProduct ();
			DeleteGashaProduct ();
			//ガシャまでの残り時間が短い場合にボタンが上から降り注いでくるように見えるので、
			//初期化しての新UIにセットされるときにはボタンを非表示にする
			singleGashaButton.gameObject.SetActive (false);
			multiGashaButton.gameObject.SetActive (false);

			// ガシャタブで最初に開くガシャを指定
			//　-指定がなければ一番上のガシャを表示
			showGashaId = SceneChangeManager.gashaSeriesID;
			
			//チュートリアルガシャの場合
			if(!ServerData.Get<bool>("Tutorial"+TutorialManager.TutorialProgress.Gasha ,false))
			{
				// Tutorial mode ignores SceneChangeManager.gashaSeriesID and hides the description
				// button and lineup card prefab.
				showGashaId = tutorialGashaId;
				descriptionButton.gameObject.SetActive(false);
				GashaLineupCardPrefab.SetActive(false);
			}
			else
			{
				descriptionButton.gameObject.SetActive(true);
				GashaLineupCardPrefab.SetActive(true);
				
				//チュートリアル演出進行
				if(!ServerData.Get<bool>("Tutorial_Limitbreak" ,false))
				{
					//やり直し可能に設定
					if(TutorialManager.EndTutorial())
					{
						// Storing the flag before SetTutorial means later Initialize calls skip
						// this branch once the value is saved.
						ServerData.RequestAddData("Tutorial_Limitbreak", true);
						TutorialManager.SetTutorial(TutorialManager.TutorialType.TutorialGasha);
					}
				}
			}

			// Hidden here; GashaListUpdate shows it again only when no series is open.
			Attention.gameObject.SetActive(false);
			
			gashaInfo.Clear ();
			DeleteGashaProduct ();
			// The list is replaced, so the sort and button indices below always refer to this
			// fresh data.
			gashaInfo = AllGashaManager.GetAllGasha ();
			
			List<string> pathList = new List<string>();
			int max = gashaInfo.Count;
			for (int i = 0; i < max; i++) {
				// Banner and button icon for every series are loaded up front so the selection
				// code can fetch them without waiting.
				pathList.Add(GashaLogoManager.largeBannerTextureAssetPath(gashaInfo[i].gsid));
				pathList.Add(GashaLogoManager.gashaButtonIconTextureAssetPath(gashaInfo[i].gsid));

				// Only the first draw entry's cost icon is preloaded, so every series needs at
				// least one draw entry. An ITEM cost loads the icon of the master item's iid, a
				// GEM cost loads icon id 0, and any other type adds nothing.
				GashaDrawInfoDto firstGashaDrawInfoDto = gashaInfo[i].listGashaDrawInfoDto[0];
				switch (firstGashaDrawInfoDto.valueType) {
				case "ITEM": {
						MItem item = MasterDataItem.GetItemData(firstGashaDrawInfoDto.valueId);
						pathList.Add(IconManager.largeIconTextureAssetPath(firstGashaDrawInfoDto.valueType, item.iid));
					} 
					break;
				case "GEM": {
						pathList.Add (IconManager.largeIconTextureAssetPath (firstGashaDrawInfoDto.valueType, 0));
					}
					break;
				default: {

					} break;
				}
				// The stamp is preloaded so createCardLineup can fetch it synchronously with
				// GetAsset.
				if(gashaInfo[i].salesFile != null)
				{
					string salesFilePath = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.gashastamp, gashaInfo[i].salesFile); 
					pathList.Add(salesFilePath);
				}
			}
			//チュートリアルかつストーリー進捗がガシャ出現前
			if(!ServerData.Get<bool>("Tutorial"+TutorialManager.TutorialProgress.Gasha ,false))
			{
				//背景、キャラクターの２０枚をダウンロード
				List<int> indexs = TutorialManager.GetTextureIndexs(TutorialManager.TutorialProgress.Gasha);
				// max is reused here for the tutorial index count.
				max = indexs.Count;
				for (int i = 0; i < max; i++) {
					pathList.Add (TutorialManager.GetTextureAssetPath (indexs[i]));
				}
			}
			// All paths go in one batch, and the single callback ends the wait below.
			StartCoroutine(ResourceManager.LoadAssets(pathList.ToArray(), () => { isLoadAsset = false; }));

			while (isLoadAsset)	{ yield return 0; }

			// Runs after the wait, so banner and stamp lookups in createCardLineup find loaded
			// assets.
			GashaListUpdate(showGashaId);


			yield break;
		}

		void OnDisable()
		{
			// Only references are dropped here; the button objects stay until DeleteGashaProduct
			// destroys them.
			gashaSeriesButtonList.Clear();
		}

		private void GashaListUpdate(int showId)
		{
			Debug.Log("ガシャ開催情報更新");

			closeButton.gameObject.SetActive(true);
			multiGashaButton.gameObject.SetActive(true);
			// If showId matches no series, index 0 stays selected, so the top series after sorting
			// is shown.
			int showIndex =0;
			//開催中のガシャが存在するならボタンを展開する
			if(AllGashaManager.openGashaCount > 0)
			{

				bool isNotTutorial = ServerData.Get<bool>("Tutorial"+TutorialManager.TutorialProgress.Gasha ,false);

				//Order比較用Lamda式
				gashaInfo.Sort((a, b) => b.listOrder - a.listOrder);

				if(showGashaId == 0)
				{
					// When no series was requested, the top series becomes the current one. The
					// showIndex search still uses showId, which leaves index 0, the same series.
					showGashaId = gashaInfo[0].gsid;
				}
				for (int i = 0; i < gashaInfo.Count; i++) 
				{
					//チュートリアル以外はガシャシリーズボタンを生成
					if(isNotTutorial)
					{
						// Buttons are created in sorted order, so gashaSeriesButtonList[i] matches
						// gashaInfo[i], and the highlight below depends on this.
						createGashaSeries (gashaInfo [i],i);
					}

					if(showId == gashaInfo[i].gsid)
					{
						showIndex = i;
					}
				}
				//最初のガシャボタンを押した時と同等の初回処理を行う
				createCardLineup (gashaInfo[showIndex]);
				//カードラインナップが実行されるとセットを押しているかのようになる
				if(isNotTutorial)
				{
					// Lights the initial series at full alpha, the same look a click gives it in
					// createGashaSeries.
					gashaSeriesButtonList[showIndex].transform.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
					gashaSeriesButtonList[showIndex].transform.FindChild("GashaIcon").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
					//クリックさせない
					gashaSeriesButtonList[showIndex].interactable = false;
				}
			}
			else
			{
				Debug.Log("開催中のガシャなし");
				// With no open series, no buttons or lineup are built and only this notice is
				// shown.
				Attention.gameObject.SetActive(true);
			}


			//ガシャのチュートリアルで、レアガチャ演出中はバーを表示しない(閉じるボタンを表示してしまうため)
			//レアガシャのチュートリアルで進捗が必要
			bool isNotStage1Tutorial = ServerData.Get<bool>("Tutorial"+TutorialManager.TutorialProgress.Stage1_1 ,false);
			// Until the Stage1_1 tutorial flag is set, the method ends here, leaving the close and
			// multi buttons active as set above.
			if(!isNotStage1Tutorial)
			{
				return;
			}

			if(!ServerData.Get<bool>("Tutorial"+TutorialManager.TutorialProgress.Gasha ,false))
			{
				//チュートリアル中は閉じるボタンを表示しない
				closeButton.gameObject.SetActive(false);
				// During the gacha tutorial the close and multi-draw buttons and the featured
				// banner are hidden, so only the single draw remains.
				multiGashaButton.gameObject.SetActive(false);
				//目玉バナー
				bannerObject.SetActive(false);

				//ガシャチュートリアル中にガシャ画面に遷移した瞬間にこれを実行
				TutorialManager.SetTutorial(TutorialManager.TutorialType.TutorialGashaStart);		
			}
		}

		/// <summary>
		/// Resets every series button to half alpha and clickable; the clicked button restores its
		/// own highlight afterwards.
		/// </summary>
		void DeselectAllSeriesButtons()
		{
			int max = gashaSeriesButtonList.Count;
			for(int i = 0; i < max; i++)
			{
				gashaSeriesButtonList[i].transform.GetComponent<Image>().color = new Color(1f,1f,1f,0.5f);
				gashaSeriesButtonList[i].transform.FindChild("GashaIcon").GetComponent<Image>().color = new Color(1f,1f,1f,0.5f);
				gashaSeriesButtonList[i].interactable = true;

			}
		}

		/// <summary>
		/// Filled in gashaInfo order by createGashaSeries and emptied by DeleteGashaProduct and
		/// OnDisable.
		/// </summary>
		List<UnityEngine.UI.Button> gashaSeriesButtonList = new List<UnityEngine.UI.Button>();
		
		/// <summary>
		/// The button starts dimmed and clickable. Clicking it dims every button through
		/// DeselectAllSeriesButtons and then lights and locks this one, so exactly one series is selected.
		/// </summary>
		private void createGashaSeries(GashaInfoDto gashaInfo,int index)
		{
			//ガシャシリーズ情報入力ボタンを作成
			GameObject seriesButton = Instantiate(GashaSeriesButton);
			seriesButton.transform.SetParent(GashaSeriesField.transform, false);
			seriesButton.transform.localScale = Vector3.one;
			GashaButtonData data = seriesButton.GetComponent<GashaButtonData>();
			// The button data receives the current showGashaId along with its series.
			data.Initialize(gashaInfo,showGashaId);
			UnityEngine.UI.Button GashaButton = seriesButton.GetComponent<UnityEngine.UI.Button>();
			GashaButton.name = gashaInfo.name;
			
			GashaButton.interactable = true;
			GashaButton.transform.GetComponent<Image>().color = new Color(1f,1f,1f,0.5f);
			GashaButton.transform.FindChild("GashaIcon").GetComponent<Image>().color = new Color(1f,1f,1f,0.5f);
			//ガシャアイコンボタン　押したイベント
			GashaButton.onClick.AddListener(()=>
		                                {
				// The lineup is rebuilt first, then all buttons are dimmed, and this button
				// re-lights itself at the end of the handler.
				createCardLineup(gashaInfo);
				DeselectAllSeriesButtons();
				showGashaId = gashaInfo.gsid;
				// The series id is saved under a per-series key, and the new icon is turned off
				// only in the save's completion callback.
				if(data.isNewItem())
				{
					ServerData.RequestAddData("gasha_gsid_" + gashaInfo.gsid, gashaInfo.gsid, () => {
						data.turnOffNewIcon();
					});
				}

				// 目玉バナー
				bannerIllust.sprite 
					= GashaLogoManager.GetGashaBanner(GashaLogoManager.largeBannerTextureAssetPath(gashaInfo.gsid));
				bannerIllust.gameObject.SetActive(bannerIllust.sprite != null);
				bannerObject.SetActive(bannerIllust.sprite != null);

				//ボタンを押した際BGMの再生を行う
				BgmID bgmtype = (BgmID)Enum.Parse(typeof(BgmID),gashaInfo.musicFile);
				SceneChangeManager.PlayBgm(bgmtype);
				

				//ボタンを押した際の効果音再生
				AtomSoundManager.PlaySe(SeCue.button_touch);
				GashaButton.transform.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
				GashaButton.transform.FindChild("GashaIcon").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
				//クリックさせない
				GashaButton.interactable = false;
			}
			);
			gashaSeriesButtonList.Add(GashaButton);
		}
		
		/// <summary>
		/// Rebuilds everything tied to one series: banner, sales stamp, lineup, draw buttons and
		/// cost display. It is called from GashaListUpdate and from each series button click.
		/// </summary>
		private void createCardLineup(GashaInfoDto gashaInfo)
		{
			bannerIllust.sprite = GashaLogoManager.GetGashaBanner(GashaLogoManager.largeBannerTextureAssetPath(gashaInfo.gsid));
			bannerIllust.gameObject.SetActive(bannerIllust.sprite != null);
			bannerObject.SetActive(bannerIllust.sprite != null);

			// Both draw buttons are hidden first, and only the ones that fit the draw entries are
			// shown again below.
			singleGashaButton.gameObject.SetActive(false);
			multiGashaButton.gameObject.SetActive(false);
			// Old lineup children are deactivated, not destroyed.
			DeleteCardProduct ();

			gashaDrawList = gashaInfo.listGashaDrawInfoDto;
			DescriptionURL = gashaInfo.descriptionUrl;
			LineUpURL = gashaInfo.gashaRateUrl;

			if(gashaInfo != null)
			{
				//ここでガシャバナー読み込み
				if(gashaInfo.salesFile == null)
				{
					bannerSale.gameObject.SetActive(false);
				}
				else
				{
					string salesFilePath = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.gashastamp, gashaInfo.salesFile); 
					// Reads the stamp preloaded in Initialize; if it is missing, the previous
					// sprite stays but the stamp object is still shown.
					Texture2D salesStampTexture = ResourceManager.GetAsset<Texture2D>(salesFilePath);
					if(salesStampTexture != null)
					{
						bannerSale.sprite = Sprite.Create(salesStampTexture,new Rect(0,0,salesStampTexture.width,salesStampTexture.height),new Vector2(0.5f, 0.5f));
					}
					bannerSale.gameObject.SetActive(true);
				}
			}

            List<UserCardDto> LineUpCard = new List<UserCardDto>();
            List<UserCardDto> LineUpCardD = new List<UserCardDto>();
            List<UserCardDto> LineUpCardC = new List<UserCardDto>();
            List<UserCardDto> LineUpCardLR = new List<UserCardDto>();

            List<UserCardDto> LineUpCardR = new List<UserCardDto>();
            List<UserCardDto> LineUpCardSR = new List<UserCardDto>();
            List<UserCardDto> LineUpCardUR = new List<UserCardDto>();


            // Cards not found by DeckManager are skipped, and rarities outside 1 to 6 fall through
            // the switch and are left out of the lineup.
            for (int i = gashaInfo.listCid.Count - 1; i >= 0; i--)
            {
                UserCardDto card = DeckManager.GetUserCardDataFromId(gashaInfo.listCid[i]);
                if (card != null)
                {
                    int rarity = card.mCard.rarity;
                    switch (rarity)
                    {
                        case 1:
                            LineUpCardD.Add(card);
                            break;

                        case 2:
                            LineUpCardC.Add(card);
                            break;

                        case 3:
                            LineUpCardR.Add(card);
                            break;

                        case 4:
                            LineUpCardSR.Add(card);
                            break;

                        case 5:
                            LineUpCardUR.Add(card);
                            break;

                        case 6:
                            LineUpCardLR.Add(card);
                            break;
                    }
                }
            }

            // Rarity groups are appended in the order 6, 5, 4, 3, 2, 1, with each group sorted by
            // ascending mGalmeza.listOrder.
            if (LineUpCardLR.Count > 0)
            {
                // List.Sort is not stable, so cards with equal listOrder may appear in either
                // order.
                LineUpCardLR.Sort((a, b) => a.mGalmeza.listOrder - b.mGalmeza.listOrder);
                LineUpCard.AddRange(LineUpCardLR);
            }
            if (LineUpCardUR.Count > 0)
            {
                LineUpCardUR.Sort((a, b) => a.mGalmeza.listOrder - b.mGalmeza.listOrder);
                LineUpCard.AddRange(LineUpCardUR);
            }
            if (LineUpCardSR.Count > 0)
            {
                LineUpCardSR.Sort((a, b) => a.mGalmeza.listOrder - b.mGalmeza.listOrder);
                LineUpCard.AddRange(LineUpCardSR);
            }
            if (LineUpCardR.Count > 0)
            {
                LineUpCardR.Sort((a, b) => a.mGalmeza.listOrder - b.mGalmeza.listOrder);
                LineUpCard.AddRange(LineUpCardR);
            }
            if (LineUpCardC.Count > 0)
            {
                LineUpCardC.Sort((a, b) => a.mGalmeza.listOrder - b.mGalmeza.listOrder);
                LineUpCard.AddRange(LineUpCardC);
            }
            if (LineUpCardD.Count > 0)
            {
                LineUpCardD.Sort((a, b) => a.mGalmeza.listOrder - b.mGalmeza.listOrder);
                LineUpCard.AddRange(LineUpCardD);
            }
            // The finished list is the only lineup data handed to the controller.
            itemControllerLimited.Inisialize (LineUpCard);
			//ガシャ情報は念のため保存しておく
			previewGashaInfo = gashaInfo;
            //10連ガシャは、再掲2回目が0なら無い扱い
            bool isSingleDrawOnly = false;
            if (gashaInfo.listGashaDrawInfoDto.Count > 1)
            {
                // A second entry with drawableQuantity 1 counts as no multi draw. For example,
                // entries [single, drawableQuantity 1] show only the single button.
                isSingleDrawOnly = gashaInfo.listGashaDrawInfoDto[1].drawableQuantity == 1;
            }

			stepUpIcon.gameObject.SetActive(false);
            // Fewer than two entries, or a single-only second entry, gives a layout with the
            // single button alone.
            if (gashaInfo.listGashaDrawInfoDto.Count < 2 || isSingleDrawOnly)
            {
                //一回分のみの場合ボタンを中央にくるように移動させる
                multipleGasha.SetActive(false);

                singleGashaButton.gameObject.SetActive(true);
                singleGashaButton.GetComponent<GashaPlayButtonData>().Initialize(gashaInfo.listGashaDrawInfoDto[0]);

				if(gashaInfo.salesMsg != null)
				{
					stepUpIcon.gameObject.SetActive(true);
					//ステップアイコン表示
					string stepUpIconPath = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.stepupgasha, gashaInfo.salesMsg);
		
					string[] paths = {stepUpIconPath};
					// The step-up icon is activated at once, and its sprite is assigned when this
					// asynchronous load finishes.
					StartCoroutine(ResourceManager.LoadAssets(paths,() =>{
                        Texture2D stepUpTexture = ResourceManager.GetAsset<Texture2D>(stepUpIconPath);
						if(stepUpTexture != null)
						{
							stepUpIcon.sprite = Sprite.Create(stepUpTexture, new Rect(0, 0, stepUpTexture.width, stepUpTexture.height), new Vector2(0.5f, 0.5f));
						}
					}));
				}
            }
            else
            {
                //単発、多重の判別でボタンに入力情報が異なります
                multipleGasha.SetActive(true);

                singleGashaButton.gameObject.SetActive(true);
                singleGashaButton.GetComponent<GashaPlayButtonData>().Initialize(gashaInfo.listGashaDrawInfoDto[0]);

                multiGashaButton.gameObject.SetActive(true);
                // The multi button is bound to entry 1, the same entry OnClickMultipleGasha copies
                // into gashaDraw.
                multiGashaButton.GetComponent<GashaPlayButtonData>().Initialize(gashaInfo.listGashaDrawInfoDto[1]);
            }
			//両消費タイプの使用券情報表示
			costIcon.sprite 
			= IconManager.GetItemIcon(IconManager.largeIconTextureAssetPath(gashaInfo.listGashaDrawInfoDto[0].valueType,
	                                                                                    gashaInfo.listGashaDrawInfoDto[0].valueId));
			// The cost icon always comes from entry 0, even when both buttons are shown.
			costIcon.gameObject.SetActive(costIcon.sprite != null);
			//消費情報
			switch(gashaInfo.listGashaDrawInfoDto[0].valueType)
			{
			case "GEM":
				// GEM shows the gem balance, ITEM shows the owned count or 0 when the item is not
				// owned, and any other type leaves costNum unchanged.
				costNum.text = "所持数:" +PlayerManager.UserInfo.gemQuantity.ToString();
				break;
			
			case "ITEM":
				int count = 0;
				if(PlayerManager.IsItem(gashaInfo.listGashaDrawInfoDto[0].valueId))
				{
					count = PlayerManager.GetItemCount(gashaInfo.listGashaDrawInfoDto[0].valueId);
				}
				costNum.text = "所持数:" + count;
				break;
			}
		}
		
		/// <summary>
		/// The draw and all reloads travel in one pack, so CompleteGashaResult runs only after
		/// cards, user info, items and the gacha list are refreshed.
		/// </summary>
		public IEnumerator RequestGashaResult()
		{
			// リクエスト待機中
			bool isLoading = true;

			// The pack's completion callback ends the wait loop below.
			RequestQueuePack pack = Api.CreateReqeustQueuePack	(
					() => { isLoading = false; }
				);
			//ガシャを引いた場合のリクエストパック記入(カード報酬取得　GashaForm)
			DrawGashaDto postData = new DrawGashaDto ();
			postData.gdid = selectGashaDrawId;
			Api.AddReqeustQueueData<GashaForm> (pack
				, postData
				, GashaResultUpdate
			);
			//チュートリアルガシャチュートリアル
			TutorialManager.TutorialStartGashaEnd(pack);
			//データリロード処理
			DeckManager.LoadCards(pack);
			// User info and items are reloaded so gem and item counts reflect the spent cost.
			PlayerManager.LoadUserInfo(pack);
			PlayerManager.LoadUserItem(pack);

			// The gacha list is refreshed so the next Initialize sees current series.
			AllGashaManager.RequestShowGasha (pack);
			//ガシャを引く
			Api.StartReqeustQueuePack(pack);
			//リクエスト受理待機
			while(isLoading) { yield return 0; }

			// Runs after every queued handler, including GashaResultUpdate, has had a chance to
			// fill dropCards.
			CompleteGashaResult ();

			yield break;
		}
		//ガシャ結果を表に出す(チュートリアルに入ったときはここが完了しないためチュートリアル完了直後に強制的にここを進ませたい)
		public void CompleteGashaResult() {
			// Passes the cards stored by GashaResultUpdate; if no result arrived, the earlier list
			// is passed.
			StartCoroutine(Manager.showGashaResult (showDropCardList));
		}

		//ガシャ結果取得　
		public void GashaResultUpdate(GashaForm gashaForm)
		{
			Debug.Log("ガシャ結果");

			//引いたカードリストを入れこみ
			dropCards = gashaForm.listDrawnCardDto;

			int listCount = dropCards.Count;
			//AfterCardを更新
			for(int i = 0 ; i < listCount ;i++)
			{
				// The local card cache is updated with the after state, and with the before state
				// when one is present.
				DeckManager.UpdateUserCardDto(dropCards[i].afterUserCardDto);
				if(dropCards[i].beforeUserCardDto != null)
				{
					DeckManager.UpdateUserCardDto(dropCards[i].beforeUserCardDto);
				}
				//１回でもレジェンドが出たらアンケートを開く
				if(!isOpenReview && dropCards[i].afterUserCardDto.mCard.rarity > 4 && showGashaId != tutorialGashaId)
				{
					// -1 means the key was never stored, and storing 1 stops every later draw from
					// opening the review again. isOpenReview also limits it to once per result.
					if(ServerData.Get<int>("isFirstGetLegendCard", -1) == -1)
					{
						ServerData.RequestAddData("isFirstGetLegendCard", 1);
						isOpenReview = true;
					}
				}
			}

			// Rarities are copied in draw order to find the card to move to the front.
			List<int> rarityList = new List<int>();
			for (int i = 0; i < listCount; i++) 
			{
				rarityList.Add(dropCards[i].afterUserCardDto.mCard.rarity);
			}

			int swapIndex = 0;

			//powerEnerceによってレアリティ1が一番上に来ているリストがあるため修正を行う
			if(listCount > 1 && rarityList[0] < 4)
			{
				// Finds the first position whose rarity is higher than the one before and swaps it
				// into slot 0. For example, [1,1,3,2] becomes [3,1,1,2], while a non-rising list
				// such as [3,2,1] stays unchanged.
				for (int i = 1; i < listCount; i++) 
				{
					if(rarityList[i] > rarityList[i - 1])
					{
						swapIndex = i;
						break;
					}
				}

				if(swapIndex > 0)
				{
					Swap(dropCards, 0, swapIndex);
				}
			}
			
			// An empty result is only logged; dropCards stays an empty list.
			if(dropCards.Count > 0)
			{
			}
			else
			{
				Debug.Log("ガシャ失敗");
			}
		}
		// リストの交換を行う
		public static void Swap(List<DrawnCardDto> list, int indexA, int indexB)
		{
			// Swaps in place, so dropCards itself is reordered.
			DrawnCardDto temporary = list[indexA];
			list[indexA] = list[indexB];
			list[indexB] = temporary;
		}


		// ガシャダイアログの表示設定
		public void SetGashaMode(bool enable) 
		{
			// The base UI and the gacha UI are shown alternately; result and message windows are
			// always hidden by this call.
			baseUiRoot.gameObject.SetActive(!enable);
			gashaUiRoot.gameObject.SetActive(enable);

			// 表示しない
			normalResultWindow.gameObject.SetActive(false);
			fusionResultWindow.gameObject.SetActive(false);
			messageWindow.gameObject.SetActive(false);

			// show mode flag
			isGashaProduction = enable;
		}

		// タップ案内の可視設定
		public void SetEnableTapNavi(bool isEnable)
		{
			// Only shows or hides the tap guidance root.
			tapNaviRoot.gameObject.SetActive(isEnable);
		}

		public void finishGasha(){
			// Rebuilds the screen on the series that was selected when the draw began.
			reloadServerData(showGashaSeriesId);
		}

		// サーバデータをリロードしてガシャ画面初期化
		public void reloadServerData(int gashaSeriesId)
		{
			// Initialize reads this value as the series to show first.
			SceneChangeManager.gashaSeriesID = gashaSeriesId;			
			//ガシャ画面の初期化前にガシャ出現
			StartCoroutine(Initialize());	//gashaUi.Initializeはボタン生成を行う

			// The dialog opens at once while the Initialize coroutine keeps loading, and the flag
			// is cleared so it opens only once.
			if(isOpenReview)
			{
				reviewDialog.OpenDialog();
			}
			isOpenReview = false;
		}



		// Event Handler
		public void OnClickClose()
		{
			// The cancel sound plays whether or not a listener is attached.
			if(OnClickCloseEvent != null) { OnClickCloseEvent(); }
			AtomSoundManager.PlaySe(SeCue.button_cancel);
		}
		public void OnClickBanner()
		{
			if(OnClickBannerEvent != null) { OnClickBannerEvent(); }			
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		public void OnClickCardList()
		{
			// Unlike the other handlers, this one plays its sound only when a listener exists.
			if(OnClickCardListEvent != null) 
			{
				OnClickCardListEvent();
				AtomSoundManager.PlaySe(SeCue.button_touch);
			}
		}
		public void OnClickDescription()
		{
			// Opens the description page of the series last passed to createCardLineup.
			WebViewManager.OpenWebView(Api.WebUrl + DescriptionURL);

			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		public void OnClickSingleGasha()
		{
			// Requires previewGashaInfo from createCardLineup; gashaDraw is set only when a
			// listener exists, and before it is called.
			if(OnClickSingleGashaEvent != null) { gashaDraw = previewGashaInfo.listGashaDrawInfoDto[0]; OnClickSingleGashaEvent();}
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}
		public void OnClickMultipleGasha()
		{
			// Uses draw entry 1, so it only works for series that have a second draw entry.
			if(OnClickMultipleGashaEvent != null) { gashaDraw = previewGashaInfo.listGashaDrawInfoDto[1]; OnClickMultipleGashaEvent(); }
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}
		public void OnClickScreen()
		{
			if(OnClickScreenEvent != null) { OnClickScreenEvent(); }
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		//特定商取引法に基づく表記(特取法)
		public void OnClickTransaction()
		{
			AtomSoundManager.PlaySe(SeCue.button_touch);
			MExternalConst targetData = MasterDataExternalConst.GetExternalConstData("特定取引法_AND");
			// Opens the local Transaction.html page with the value stored under this master key.
			WebViewManager.OpenWebView("Transaction.html",targetData.value);
		}

		public void OnClickAdventCard() 
		{
			AtomSoundManager.PlaySe(SeCue.button_touch);
			//LineupCardを見るためのwebview
			MExternalConst targetData = MasterDataExternalConst.GetExternalConstData("特定取引法_AND");
			// Opens the rate page taken from gashaRateUrl of the current series.
			WebViewManager.OpenWebView(Api.WebUrl + LineUpURL);
		}

		//今回のガシャラインナップを削除する
		public void DeleteCardProduct()
		{
			// Children are only deactivated, so the lineup objects stay in the hierarchy.
			if(CardLineupField == null) { return; }

			foreach(Transform child in CardLineupField.transform) 
			{
				child.gameObject.SetActive(false);
			}
		}
		//ガシャシリーズを削除する
		public void DeleteGashaProduct()
		{
			if(GashaSeriesField == null) { return; }

			foreach(Transform child in GashaSeriesField.transform) 
			{
				// Destroy is applied to every series button under the field before the list is
				// cleared.
				Destroy(child.gameObject);
			}
			// The button list is cleared together with the destroyed objects, so DeselectAllSeriesButtons
			// and the highlight never touch destroyed buttons.
			gashaSeriesButtonList.Clear();
		}
		
	    // カードラインナップの押下
		public void OnClickLineupCard(UserCardDto cardData)
		{
			// Fills the card detail dialog with the tapped card before opening it.
			cardInfoUi.Initialize(cardData);
			cardInfoUi.OpenDialog();
			
			AtomSoundManager.PlaySe(SeCue.card_touch);
		}
	}
}
