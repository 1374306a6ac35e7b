/*
 * Drives the gacha screen. On scene setup it queues server requests for gacha, user and item data,
 * then waits for their shared completion callback. It then loads emblem assets, initialises the
 * page UI and starts music and sound. OnEnable wires clicks from the page, confirm dialog, result
 * dialog and card-icon lineup into its handlers, and OnDisable removes the same wiring. A draw
 * goes from OnClickGasha to the confirm dialog, then through OnClickGashaStart to the page's
 * result request, and showGashaResult plays each card before opening the result dialog. Gacha info
 * images are shown one at a time by showGashaInfo, whose position is kept in fields between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
/// <summary>
/// ガシャ画面コントローラ
/// </summary>
namespace Galmeza
{
	public class GashaManager : SingletonMonoBehaviour<GashaManager>, IPreLoadAssetSettingEvent, SceneInitializer
    {

		[SerializeField]
		private GashaUi ui;

		[SerializeField]private GashaConfirmDialogUi dialogUi;

        [SerializeField]
		private GashaExplanationDialogUi expUi;
		[SerializeField]
		private GashaResultDialogUi resultUi;

		[SerializeField]
		private GashaInfoDialogUi infoViewUi;

		[SerializeField]
		private GetNewCardLoopUi getNewCardLoopUi;

		[SerializeField]
		public GameObject getCardBackEffecct;
		
		[SerializeField]
		private CardIconManager cardIconManager;

		private bool isComplete;

		/// <summary>
		/// Set true only when OnStart runs, so back-key handling stays off while the scene is still
		/// initialising.
		/// </summary>
		private bool backKeyStart = false;

		/// <summary>
		/// Remembers that Escape was already acted on while held, so holding the key closes only
		/// once; it is cleared on the first frame the key is up.
		/// </summary>
		private bool isPushBackKey = false;
		private List<GashaViewDto> listGashaView = new List<GashaViewDto>();
		/// <summary>
		/// Count of info views and index of the next one to show; showGashaInfo advances the index
		/// across dialog callbacks.
		/// </summary>
		private int GashaInfoNum;
		private int GashaInfoShowNum;

		IEnumerator IPreLoadAssetSettingEvent.OnPreLoadAssetSetting()
		{
			getNewCardLoopUi.Init();
			yield break;
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		IEnumerator SceneInitializer.Initialize()
		{
			//データ取得
			backKeyStart = false;
			// Cleared before the requests start; Complete, passed as the pack's callback, sets it
			// and ends the wait loop below.
			isComplete = false;
			
			RequestQueuePack pack = Api.CreateReqeustQueuePack(Complete);
			AllGashaManager.RequestShowGasha(pack);//ガシャ情報取得
			PlayerManager.LoadUserInfo(pack);
			PlayerManager.LoadUserItem(pack);
			// The three loaders only add requests to the pack, and the requests run once the pack
			// is started here.
			Api.StartReqeustQueuePack(pack);

			while(!this.isComplete)
			{
				yield return new WaitForEndOfFrame();
			}
			getNewCardLoopUi.EffectOjectOff();

			//各種アセットの取得
			//読み込むアセットリストの作成
			var pathList = new List<string>();

			//戦隊エンブレム
			var galmezaNum = TextManager.GetExternalConstxtText("GalmezaCount", 40);
			// Inclusive bound: with the fallback count of 40 this queues emblem paths for indices
			// 0 through 40, 41 in all.
			for (var i = 0; i <= galmezaNum; i++)
			{
				pathList.Add(GalmezaLogoManager.GetGalmezaEmblemAssetPath(i));
			}

			yield return StartCoroutine(ResourceManager.LoadAssets(pathList.ToArray()));//アセット取得

            // 取得データからページ初期化
            yield return StartCoroutine(this.ui.Initialize());

			SceneChangeManager.PlayBgm(BgmID.BGM_08_48);

			AtomSoundManager.LoadSe(SeCueSheet.Common, true);

			//ガシャ表示テスト
			if (AllGashaManager.gashaInfoViewList != null)
			{
                // Info images are loaded and shown only when this server flag is true; otherwise
                // listGashaView stays empty and showGashaInfo is not called from here.
                if (ServerData.Get("Tutorial_Limitbreak", false))
                {
					GashaInfoNum = AllGashaManager.gashaInfoViewList.Count;
					GashaInfoShowNum = 0;
					var viewImage = new List<string>();
					for (var i = 0; i < GashaInfoNum; i++)
					{
						var gashaView = AllGashaManager.gashaInfoViewList[i];
						viewImage.Add(AssetBundleUtility.GetAssetBundlePath(AssetBundleType.gashaview, gashaView.fileName));
					}
					yield return StartCoroutine(ResourceManager.LoadAssets(viewImage.ToArray()));//アセット取得
					
					// Shares the list reference with AllGashaManager rather than copying it.
					listGashaView = AllGashaManager.gashaInfoViewList;
					showGashaInfo();
				}
			}
		}


        IEnumerator SceneInitializer.OnStart()
		{
			this.backKeyStart = true;

			yield break;
		}

		/// <summary>
		/// アセット取得完了時のコールバック
		/// </summary>
		private void Complete()
		{
			this.isComplete = true;
		}

		/// <summary>
		/// このコンポーネントが有効になった際に呼ばれます
		/// </summary>
		private void OnEnable()
		{
			// Every subscription here has a matching removal in OnDisable; add or remove them in
			// pairs so handlers are not doubled when the object is re-enabled.
			if (ui != null)
			{
				this.ui.OnClickCloseEvent += this.OnClickClose;
				this.ui.OnClickSingleGashaEvent += this.OnClickGasha;
				this.ui.OnClickMultipleGashaEvent += this.OnClickGasha;
				this.ui.OnClickScreenEvent += this.getNewCardLoopUi.OnClickScreen;
				this.ui.OnClickDescriptionEvent += OnClickDescription;
				this.getNewCardLoopUi.GetNewCardUiRootEnableEvent += this.ui.SetGashaMode;
				this.getNewCardLoopUi.DisplayTapNaviEvent += this.ui.SetEnableTapNavi;
				this.getNewCardLoopUi.GetCardFinishScreenOnClickEvent += ui.finishGasha;
			}

			if (dialogUi)
			{
				this.dialogUi.OnclickGashaStartEvent += OnClickGashaStart;
			}

			//ガチャ一覧からのカード画像選択
			this.cardIconManager.OnClickLineupCardEvent += this.ui.OnClickLineupCard;
			
			// The result dialog's draw-again buttons use the same handler as the page buttons, so
			// both open the confirm dialog.
			this.resultUi.OnClickSingleGashaEvent += this.OnClickGasha;
			this.resultUi.OnClickMultipleGashaEvent += this.OnClickGasha;
		}

		/// <summary>
		/// このコンポーネントが無効になった際に呼ばれます
		/// </summary>
		private void OnDisable()
		{
			if (ui != null)
			{
				this.ui.OnClickCloseEvent -= this.OnClickClose;
				this.ui.OnClickSingleGashaEvent -= this.OnClickGasha;
				this.ui.OnClickMultipleGashaEvent -= this.OnClickGasha;
				this.ui.OnClickScreenEvent -= this.getNewCardLoopUi.OnClickScreen;
				this.ui.OnClickDescriptionEvent -= OnClickDescription;
				this.getNewCardLoopUi.GetNewCardUiRootEnableEvent -= this.ui.SetGashaMode;
				this.getNewCardLoopUi.DisplayTapNaviEvent -= this.ui.SetEnableTapNavi;
				this.getNewCardLoopUi.GetCardFinishScreenOnClickEvent -= ui.finishGasha;
			}

			if (dialogUi)
			{
				this.dialogUi.OnclickGashaStartEvent -= OnClickGashaStart;
			}

			//ガチャ一覧からのカード画像選択
			this.cardIconManager.OnClickLineupCardEvent -= this.ui.OnClickLineupCard;


			this.resultUi.OnClickSingleGashaEvent -= this.OnClickGasha;
			this.resultUi.OnClickMultipleGashaEvent -= this.OnClickGasha;
		}

		/// <summary>
		/// フレームの最初に呼ばれます
		/// </summary>
		void Start()
		{
			MsgPackData<MasterDataCard, MCard>.CreateInstance(EMasterIndex.CARD);
			MsgPackData<MasterDataSkill, MSkill>.CreateInstance(EMasterIndex.SKILL);
			MsgPackData<MasterDataCharacter, MCharacter>.CreateInstance(EMasterIndex.CHARACTER);
		}

		/// <summary>
		/// フレームでUpdateが呼ばれる度に、後ろにUpdateを持つすべてのスクリプトを呼び出します
		/// </summary>
		void Update()
		{
			BackKeyInput();
		}

		private void BackKeyInput()
		{
			if (!this.backKeyStart)
			{
				return;
			}

			// These guards ignore Escape while a system dialog, the shop introduction dialog or
			// the draw production is showing.
			if(SystemDialog.IsOpen)
			{
				return;
			}

		    if ( ShopIntroductionDialog.IsOpen )
		    {
		        return;
		    }

			if(ui.IsGashaProduction)
			{
				return;
			}

			if (Input.GetKey(KeyCode.Escape))
			{
				if (!this.isPushBackKey)
				{
					this.OnClickClose();

					this.isPushBackKey = true;
				}
			}
			else
			{
				this.isPushBackKey = false;
			}
		}

		/// <summary>
		/// 戻るボタン
		/// </summary>
		private void OnClickClose()
		{
			// Back closes the innermost layer first: an open web view, then the confirm dialog.
			// Only with neither open does it reset gashaSeriesID to 0 and change scene to Home.
			if (WebViewManager.Instance.IsOpen)
			{
				WebViewManager.Instance.OnClickWebViewClose();
			}
			else if (dialogUi.IsOpen)
			{
				dialogUi.OnClickCloseDialog();
			}
			else
			{
				AtomSoundManager.PlaySe(SeCue.button_cancel);
				SceneChangeManager.gashaSeriesID = 0;
				SceneChangeManager.SceneChange(SceneID.Gasha, SceneID.Home);
			}
		}

		private	void OnClickDescription(){}

		public void OnClickGasha()
		{
			// ui.gashaDraw must already hold the chosen draw option; the result dialog sets it
			// before raising its events.
			dialogUi.Initialize(ui.gashaDraw, ui.showPreviewGashaInfo.name);
            dialogUi.OpenDialog();
		}

		public void OnClickGashaStart ()
		{
			getNewCardLoopUi.callThunder();
			StartCoroutine (ui.RequestGashaResult ());
		    // On a draw started from the result dialog, that dialog is still active and is closed
		    // here after the request coroutine starts.
		    if ( this.resultUi.gameObject.activeSelf )
		    {
		        this.resultUi.RetryGasha();
		    }
		}

		public	IEnumerator showGashaResult(List<DrawnCardDto> drawnList)
		{
			IEnumerator gashaCoroutine = null;
			// Reads the first entry, so the list must hold at least one drawn card.
			Debug.Log(drawnList[0].afterUserCardDto.tUserCard.cid.ToString());
			for(int i = 0; i < drawnList.Count; i++)
			{
				if(gashaCoroutine == null)
				{
					// A reference comparison with the first element marks the opening card.
					// nextCard is false only for the last card: with 10 cards, index 9 gets false.
					var firstCard = drawnList[i] == drawnList[0];

					var nextCard = (i + 1) < drawnList.Count;

					gashaCoroutine = getNewCardLoopUi.GetNewCardLoop(drawnList[i],firstCard,nextCard);
					// Waiting here plays the card animations strictly one after another.
					yield return StartCoroutine(gashaCoroutine);
					gashaCoroutine = null;
				}
				// Every drawn card is added to the recent list in its after-draw state.
				PartyManager.AddRecentlyCardList(drawnList[i].afterUserCardDto);
			}

			// Opened only after all card reveals have finished.
			resultUi.OpenDialog();
			resultUi.Initialise(drawnList, ui.showPreviewGashaInfo);
			ui.finishGasha();

			yield return null;
		}

		public void showGashaInfo()
		{
			//flagで見せるかどうか判定
			//flagで見せるかどうか記録取る

			if (listGashaView != null)
			{
				// Guards the index read; the index is still advanced below even when it is past
				// the end.
				if (GashaInfoShowNum < GashaInfoNum)
				{

					var gashaView = listGashaView[GashaInfoShowNum];
					var viewPath = new string[] { AssetBundleUtility.GetAssetBundlePath(AssetBundleType.gashaview, gashaView.fileName) };
					switch (gashaView.viewFlag)
					{
						case 1:
							// viewFlag 1 shows only while this per-file server key is unset, then
							// sets it, so it shows once; any other flag always shows.
							if (!ServerData.Get("GashaView_" + gashaView.fileName, false))
							{
								ServerData.RequestAddData("GashaView_" + gashaView.fileName, true, null);
								previewGashaInfo(gashaView);
							}

							break;
						default:

							previewGashaInfo(gashaView);
							break;
					}
				}

				//順次動作させる
				GashaInfoShowNum++;
				// Moves on at once only when no dialog was opened, for example for a viewFlag 1
				// entry already seen. With three entries where the first is skipped, this shows
				// the second and leaves the third. When a dialog did open, showGashaInfo was
				// handed to it as its callback in previewGashaInfo.
				if (GashaInfoShowNum < GashaInfoNum && !infoViewUi.IsOpen)
				{
					showGashaInfo();
				}
			}
		}

		/// <summary>
		/// ガシャ画像を表示する
		/// </summary>
		private	void previewGashaInfo(GashaViewDto gashaView)
		{
            // Passes showGashaInfo as the dialog's callback, which is how the next entry in the
            // sequence can be reached after this one.
            infoViewUi.Initialize(gashaView,showGashaInfo);
            infoViewUi.OpenDialog();
		}
    }
}
