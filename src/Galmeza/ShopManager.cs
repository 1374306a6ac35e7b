/*
 * Runs the shop scene. On load it fetches billing items, loads all emblem assets and initializes
 * the shop UI, and it turns on back-key handling only when the scene starts. UI dialog events and
 * BillingManager callbacks are wired in OnEnable and unwired in OnDisable. A billing purchase goes
 * through OnClickPurchase, a birthday check that asks for and registers a birthday when none is
 * stored, a remaining-charge request, parental consent for users under 20, and finally Purchase,
 * which starts the store purchase; goods are bought with one server request instead.
 * ConnectingStart marks each store purchase as in progress, and every BillingManager outcome
 * handler except receipt success calls ConnectingEnd, some only after the user closes a dialog.
 */
namespace Galmeza
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;

	public class ShopManager : SingletonMonoBehaviour<ShopManager>, SceneInitializer
	{
		[SerializeField]
		private ShopUi ui;

		[SerializeField]
		private ProductDialogUi productDialogUi;

		[SerializeField]
		private BirthdayDialog birthdayDialog;

		[SerializeField]
		private BirthdayConfirmationDialog birthdayConfirmationDialog;

		[SerializeField]
		private ParentalConsentDialog parentalConsentDialog;

		/// <summary>
		/// ウインドウのトゥイーン.
		/// </summary>
		[SerializeField]
		private WindowTweenUi windowTweenUi;


		/// <summary>
		/// Holds the birthday, either as stored or as just entered; OnClickBirthdayYes builds it
		/// and MasterUpdate saves it once the server has accepted it.
		/// </summary>
		private string birthdayString;
		/// <summary>
		/// Result of the remaining-charge request; Purchase reads it, so Purchase must run after
		/// OpenParentalConsentComplate.
		/// </summary>
		private RemainingChargeDto remainingChargeDto;

		/// <summary>
		/// Set when a store purchase starts. billing is cleared once its receipt success is
		/// reported, so a repeated success event is not reported twice.
		/// </summary>
		private BillingDto billing;
		private MBilling billingOld;

		/// <summary>
		/// backKeyStart stays false until OnStart, so the back key is ignored while the scene
		/// loads; isPushBackKey makes a held key act only once.
		/// </summary>
		private bool backKeyStart = false;
		private bool isPushBackKey = false;

		/// <summary>
		/// 実際に購入したフォーム
		/// </summary>
		private ShopForm buyGoodsForm;


		/// <summary>
		/// Shared across scenes as a stack: setting the property pushes and reading it pops, so
		/// each read uses up one entry and reading an empty stack throws InvalidOperationException.
		/// </summary>
		static private Stack<SceneID> backSceneId = new Stack<SceneID>();

		public static SceneID BackSceneId
		{
			get
			{
				return backSceneId.Pop();
			}
			set
			{
				backSceneId.Push(value);
			}
		}

		//==================================================
		//シーンの初期化.
		IEnumerator SceneInitializer.Initialize()
		{
			backKeyStart = false;

			// 課金データ取得.
			ShopItemManager.LoadBillingItems();

			// 読み込みパス作成.
			List<string> pathList = new List<string>();

			// 戦隊エンブレム.
			int galmezaNum = TextManager.GetExternalConstxtText("GalmezaCount", 40);
			// Inclusive bound, so GalmezaCount 40 loads 41 emblems, index 0 being the all-badge
			// emblem used by ShopItemData.
			for (int i = 0; i <= galmezaNum; ++i)
			{
				pathList.Add(GalmezaLogoManager.GetGalmezaEmblemAssetPath(i));
			}

			// Async load.
			yield return StartCoroutine(ResourceManager.LoadAssets(pathList.ToArray(), null));

			// Initialize UI.
			yield return ui.Initialize();

			// SE読み込みassets
			AtomSoundManager.LoadSe(SeCueSheet.Common, true);

			// When BillingManager reports an interrupted response, the billing check also starts
			// on scene load, not only in ConnectingStart.
			if(BillingManager.IsResponseInterruption())
			{
				BillingCheckManager.StartCheck();
			}
		}

		//==================================================
		//シーンの更新処理が始まる前の初期化.
		IEnumerator SceneInitializer.OnStart()
		{
			// Back-key handling begins only now, after Initialize has finished.
			backKeyStart = true;
			windowTweenUi.WindowTween();

			yield break;
		}

		private void Start()
		{

		}

		private void Update()
		{
			BackKeyInput();
		}

		private void BackKeyInput()
		{
			if (!backKeyStart)
			{
				return;
			}

			// While a SystemDialog or ShopIntroductionDialog is open the key is ignored, and
			// isPushBackKey keeps its value.
			if (SystemDialog.IsOpen)
			{
				return;
			}

			if (ShopIntroductionDialog.IsOpen)
			{
				return;
			}

			// Edge-triggered: OnClickBack runs on the first frame the key is down, and not again
			// until a frame with the key up resets isPushBackKey.
			if (Input.GetKey(KeyCode.Escape))
			{
				if (!isPushBackKey)
				{
					OnClickBack();
					isPushBackKey = true;
				}
			}
			else
			{
				isPushBackKey = false;
			}
		}

		/// <summary>
		/// Each += here has a matching -= in OnDisable. BillingManager events are reached through
		/// the type, so without that removal they would keep calling this manager after it is
		/// disabled.
		/// </summary>
		private void OnEnable()
		{
			// ショップのＵＩイベント登録.
			ui.OnClickTabEvent += OnClickTab;
			ui.OnClickBackEvent += OnClickBack;
			ui.OnClickNodeEvent += OnClickNode;

			// 商品ダイアログのＵＩイベント登録.
			productDialogUi.OnClickPurchaseEvent += OnClickPurchase;

			// 誕生日ダイアログのＵＩイベント登録.
			birthdayDialog.OnClickOkEvent += OnClickBirthdayOk;
			birthdayDialog.OnClickCancelEvent += OnClickBirthdayCancel;

			// 誕生日確認ダイアログのＵＩイベント登録.
			birthdayConfirmationDialog.OnClickYesEvent += OnClickBirthdayYes;
			birthdayConfirmationDialog.OnClickNoEvent += OnClickBirthdayNo;

			// 親権者同意ダイアログのＵＩイベント登録.
			parentalConsentDialog.OnClickConsentEvent += OnClickConsent;
			parentalConsentDialog.OnClickDoNotBuyEvent += OnClickDoNotBuy;

			// レシート検証、購入成功.
			BillingManager.PurchaseReceiptSucceededEvent += OnPurchaseReceiptSucceeded;

			// レシート検証、購入失敗.
			BillingManager.PurchaseReceiptFailedEvent += OnPurchaseReceiptFailed;

			// レシート検証なし、購入成功.
			BillingManager.PurchaseSucceededEvent += OnPurchaseSucceeded;

			// 購入キャンセル.
			BillingManager.PurchaseCancelEvent += OnPurchaseCancel;

			// レシート取得失敗、レシート取得成功が帰ってこなかった.
			BillingManager.ReceiptEvaluationNoneSucceededEvent += OnReceiptEvaluationNoneSucceeded;

			// サーバークエリパラメータエラー、サーバー側購入エラー.
			BillingManager.ErrorEvent += OnErrorFunc;

			// AppleStore側エラー.
			BillingManager.ApplePurchaseFailedEvent += OnApplePurchaseFailed;

			// AppleStore側の後払い.
			BillingManager.AskToBuyEvent += OnAskToBuy;
		}

		private void OnDisable()
		{
			// ショップのＵＩイベント削除.
			ui.OnClickTabEvent -= OnClickTab;
			ui.OnClickBackEvent -= OnClickBack;
			ui.OnClickNodeEvent -= OnClickNode;

			// 商品ダイアログのＵＩイベント削除.
			productDialogUi.OnClickPurchaseEvent -= OnClickPurchase;

			// 誕生日ダイアログのＵＩイベント削除.
			birthdayDialog.OnClickOkEvent -= OnClickBirthdayOk;
			birthdayDialog.OnClickCancelEvent -= OnClickBirthdayCancel;

			// 誕生日確認ダイアログのＵＩイベント削除.
			birthdayConfirmationDialog.OnClickYesEvent -= OnClickBirthdayYes;
			birthdayConfirmationDialog.OnClickNoEvent -= OnClickBirthdayNo;

			// 親権者同意ダイアログのＵＩイベント削除.
			parentalConsentDialog.OnClickConsentEvent -= OnClickConsent;
			parentalConsentDialog.OnClickDoNotBuyEvent -= OnClickDoNotBuy;

			// レシート検証、購入成功.
			BillingManager.PurchaseReceiptSucceededEvent -= OnPurchaseReceiptSucceeded;

			// レシート検証、購入失敗.
			BillingManager.PurchaseReceiptFailedEvent -= OnPurchaseReceiptFailed;

			// レシート検証なし、購入成功.
			BillingManager.PurchaseSucceededEvent -= OnPurchaseSucceeded;

			// 購入キャンセル.
			BillingManager.PurchaseCancelEvent -= OnPurchaseCancel;

			// レシート取得失敗、レシート取得成功が帰ってこなかった.
			BillingManager.ReceiptEvaluationNoneSucceededEvent -= OnReceiptEvaluationNoneSucceeded;

			// サーバークエリパラメータエラー、サーバー側購入エラー.
			BillingManager.ErrorEvent -= OnErrorFunc;

			// AppleStore側エラー.
			BillingManager.ApplePurchaseFailedEvent -= OnApplePurchaseFailed;

			// 後払いの件
			BillingManager.AskToBuyEvent -= OnAskToBuy;
		}

		//==================================================
		//ショップのタブ切り替え.
		public static void ChangeTab(int index)
		{
			// Static, so other code can switch tabs through the singleton. The open product dialog
			// is closed before the header and the product list are rebuilt for the new index.
			SingletonMonoBehaviour<ShopManager>.Instance.productDialogUi.CloseDialog();
			SingletonMonoBehaviour<ShopManager>.Instance.ui.EnableHeader(index);
			SingletonMonoBehaviour<ShopManager>.Instance.ui.StartCoroutine(SingletonMonoBehaviour<ShopManager>.Instance.ui.CreateShopProduct(index));
		}

		//==================================================
		//ショップのタブ切り替え.
		private void OnClickTab(int index)
		{
			ChangeTab(index);
		}

		//==================================================
		//ショップ商品を選択した.
		private void OnClickNode(ShopItemData data)
		{
			// 商品ダイアログに情報があったので、商品ダイアログを初期化.
			productDialogUi.Initialize(data);
			productDialogUi.OpenDialog();
		}

		//==================================================
		//購入ボタン.
		private void OnClickPurchase()
		{
			// 商品データ.
			ShopItemData data = productDialogUi.ItemData;

			// GEMのみである
			if (data.IsBilling())
			{
				// Store billing items go through the birthday and consent checks. Goods are bought
				// directly with quantity 1, with ShopPurchaseDialog and BuyGoodsComplate as
				// callbacks.
				LogManager.saveLog("課金購入ボタンクリック");
				OnRequestBirthdayComplate();
			}
			// ゴールドかGEM＋ゴールドのようである
			else if (data.IsGoods())
			{
				ShopItemManager.ReqeustBuyGoods(data.Goods.shopId, 1, ShopPurchaseDialog, BuyGoodsComplate);
			}
		}

		private void BuyGoodsComplate(ShopForm shopForm)
		{
			buyGoodsForm = shopForm;
		}

		private void ShopPurchaseDialog()
		{
			ShopItemData data = productDialogUi.ItemData;

			string titleStr = TextManager.GetExternalConstxtText("ShopPurchaseDialogTitle", "購入完了");
			// Shows the message of the form BuyGoodsComplate stored. Closing the dialog closes the
			// product dialog and reinitializes the shop UI.
			SystemDialog.OpenDialogOneButton(titleStr, buyGoodsForm.message, ShopPurchaseDialogComplate, 0.0f);
		}

		private void ShopPurchaseDialogComplate()
		{
			SystemDialog.CloseDialog();
			productDialogUi.CloseDialog();
			LoadUserInfoComplate();
		}

		//==================================================
		//誕生日リクエスト完了.
		private void OnRequestBirthdayComplate()
		{
			// An empty stored birthday means none was registered, so the user is asked for one;
			// otherwise the flow goes straight to the remaining-charge request.
			birthdayString = ServerData.Get<string>("Birthday", string.Empty);
			if (birthdayString == string.Empty)
			{
				birthdayDialog.OpenDialog();
			}
			else
			{
				OpenParentalConsent();
			}
		}

		//==================================================
		//誕生日ｏｋ.
		private void OnClickBirthdayOk()
		{
			birthdayDialog.CloseDialog();
			// The entered values are shown for confirmation before anything is sent; answering No
			// reopens this dialog through OnClickBirthdayNo.
			birthdayConfirmationDialog.Initialize(birthdayDialog.YearValue, birthdayDialog.MonthValue, birthdayDialog.DayValue);
			birthdayConfirmationDialog.OpenDialog();
		}

		//==================================================
		//誕生日キャンセル.
		private void OnClickBirthdayCancel()
		{
			birthdayDialog.CloseDialog();
		}

		//==================================================
		//誕生日Ｙｅｓ.
		private void OnClickBirthdayYes()
		{
			birthdayConfirmationDialog.CloseDialog();

			// サーバーに誕生日を送る形.
			birthdayString = birthdayDialog.YearValue.ToString() + "/" + birthdayDialog.MonthValue.ToString() + "/" + birthdayDialog.DayValue;
			RequestBirthDay(birthdayString);
		}

		//==================================================
		//誕生日Ｎｏ.
		private void OnClickBirthdayNo()
		{
			birthdayConfirmationDialog.CloseDialog();
			birthdayDialog.OpenDialog();
		}

		//==================================================
		//誕生日を送るリクエスト.
		public void RequestBirthDay(string birthday)
		{
			// リクエスト開始
			RequestQueuePack requestQueue = Api.CreateReqeustQueuePack(()=> { }, null);

			// 誕生日をサーバーに送る.
			RegistBirthdayDto registBirthdayDto = new RegistBirthdayDto();
			registBirthdayDto.birthday = birthday;
			// MasterUpdate is the callback for this request; the pack's own completion callback is
			// empty.
			Api.AddReqeustQueueData<UserForm>(requestQueue, registBirthdayDto, MasterUpdate);

			// リクエストスタート.
			Api.StartReqeustQueuePack(requestQueue);
		}

		//==================================================
		//誕生日を保存して、マスターの更新.
		private void MasterUpdate(UserForm userForm)
		{
			// Saves under the same Birthday key that OnRequestBirthdayComplate reads, then
			// continues to OpenParentalConsent.
			ServerData.RequestAddData("Birthday", birthdayString, OpenParentalConsent);
		}

		//==================================================
		//誕生日情報をもとに親権者同意に移行するか決めるリクエスト.
		private void OpenParentalConsent()
		{
			// リクエスト開始
			RequestQueuePack requestQueue = Api.CreateReqeustQueuePack(()=> { }, null);

			// 購入可能金額.
			ShowRemainingChargeDto showRemainingChargeDto = new ShowRemainingChargeDto();
			Api.AddReqeustQueueData<ShopForm>(requestQueue, showRemainingChargeDto, OpenParentalConsentComplate);

			// リクエスト開始.
			Api.StartReqeustQueuePack(requestQueue);
		}

		private void OpenParentalConsentComplate(ShopForm shopForm)
		{
			remainingChargeDto = shopForm.remainingChargeDto;

			// Ages below 20 need consent. For example, userAge 17 opens the consent dialog, while
			// 20 goes straight to Purchase.
			if (remainingChargeDto.userAge < 20)
			{
				parentalConsentDialog.OpenDialog();
			}
			else
			{
				Purchase(productDialogUi.ItemData);
			}
		}

		//==================================================
		//親権者同意.
		private void OnClickConsent()
		{
			LogManager.saveLog("親権者同意ボタンクリック");
			parentalConsentDialog.CloseDialog();
			Purchase(productDialogUi.ItemData);
		}

		//==================================================
		//アイテムを買わない.
		private void OnClickDoNotBuy()
		{
			LogManager.saveLog("購入しないボタンをクリック");
			parentalConsentDialog.CloseDialog();
		}

		//==================================================
		//バックボタン.
		private void OnClickBack()
		{
			// Back closes the topmost open item in this fixed order: web view, consent dialog
			// (handled as Do Not Buy), birthday confirmation (which returns to the birthday
			// dialog), birthday dialog, product dialog. Only when none of these is open does it
			// leave the shop.
			if (SingletonMonoBehaviour<WebViewManager>.Instance.IsOpen)
			{
				SingletonMonoBehaviour<WebViewManager>.Instance.OnClickWebViewClose();
			}
			else if (parentalConsentDialog.IsOpen)
			{
				OnClickDoNotBuy();
			}
			else if (birthdayConfirmationDialog.IsOpen)
			{
				OnClickBirthdayNo();
			}
			else if (birthdayDialog.IsOpen)
			{
				birthdayDialog.CloseDialog();
			}
			else if (productDialogUi.IsOpen)
			{
				productDialogUi.CloseDialog();
			}
			else
			{
				SceneID backPage = SceneID.Home;
				// The return scene is Home unless a non-default shop mode recorded another page;
				// the product list is deleted after the scene change is requested.
				if (SceneChangeManager.SetShopMode != SceneChangeManager.ShopMode.Default)
				{
					backPage = SceneChangeManager.ShopReturnPage;
				}

				SceneChangeManager.SceneChange(SceneID.Shop, backPage);
				ui.DeleteShopProduct();
			}
		}

		//==================================================
		//商品を買う.
		private void Purchase(ShopItemData data)
		{
			// 購入者の残りのGEM支払い額.
			int remainingCharge = remainingChargeDto.remainingCharge;

			// 今回購入する額.
			int PurchasePrice = productDialogUi.ItemData.Price;

			// The limit applies only under 20. For example, remainingCharge 1000 with a price of
			// 1200 shows the limit dialog and returns before ConnectingStart, so no ConnectingEnd
			// is owed; a price of 1000 passes, because the test is strict. The price read here
			// comes from productDialogUi.ItemData, the same object both callers pass as data.
			if (remainingChargeDto.userAge < 20 && remainingCharge < PurchasePrice)
			{
				string limitedTitle = TextManager.GetExternalConstxtText("BillingLimitTitle", "課金可能額上限");
				string limitedMassage = TextManager.GetExternalConstxtText("BillingLimitMessage", "今月はこれ以上課金できません");

				SystemDialog.OpenDialogOneButton(limitedTitle, limitedMassage, OnClickRemainingPrice, 0.0f);
				return;
			}
			
			// From here one ConnectingEnd is expected from a BillingManager outcome handler; the
			// chosen record is kept so that receipt success can report it.
			ConnectingStart();
			if (data.IsBilling())
			{
				billing = data.Billing;
				BillingManager.PurchaseProduct(data.Billing.platformProductId);
			}
			else if (data.IsBillingOld())
			{
				billingOld = data.BillingOld;
				BillingManager.PurchaseProduct(data.BillingOld.platformProductId);
			}
		}

		//==================================================
		//ダイアログを閉じて、何もしない.
		private void OnClickRemainingPrice()
		{
			SystemDialog.CloseDialog();
		}

		//==================================================
		//レシート検証成功.
		private void OnPurchaseReceiptSucceeded(string transactionId, string receipt)
		{
			if (billing != null)
			{
				// Only BillingDto purchases go to AdjustManager, with the server price in JPY;
				// clearing billing stops a second success event from reporting again.
				AdjustManager.AddBillingEvent(billing.adjustToken, billing.price, "JPY", transactionId);
				billing = null;
			}
		}

		//==================================================
		//レシート検証失敗.
		private void OnPurchaseReceiptFailed(string error)
		{
			// The connection ends only when the user closes this dialog, so the billing state
			// stays on until then.
			SystemDialog.OpenDialogOneButton("購入処理中", error, () =>
			{
				productDialogUi.CloseDialog();
				ConnectingEnd("課金通信終了：レシート登録エラー");
			}, 0.0f);
		}

		//==================================================
		//レシート検証する前に、購入成功.
		private void OnPurchaseSucceeded(string transactionId, string message)
		{
			ShopItemManager.ItemJson[] result = JsonUtility.DeserializeJson<ShopItemManager.ItemJson[]>(message);

			// Closes the product dialog and starts reloading user info and items before the
			// connection ends.
			PurchaseComplate();

			ConnectingEnd("課金通信終了：購入成功");
		}

		//==================================================
		//購入キャンセル.
		private void OnPurchaseCancel(string msg)
		{
			string cancelTitle = TextManager.GetExternalConstxtText("BillingCancelTitle", "購入キャンセル");
			string cancelMessage = TextManager.GetExternalConstxtText("BillingCancelMessage", "商品の購入をキャンセルしました");
			SystemDialog.OpenDialogOneButton(cancelTitle, cancelMessage, () =>
			{
				SystemDialog.CloseDialog();
				ConnectingEnd("課金通信終了：購入キャンセル");
			}, 0.0f);
		}

		//==================================================
		//サーバー側の購入失敗.
		private void OnPurchaseFailed(string msg)
		{
			productDialogUi.CloseDialog();
			ConnectingEnd("課金通信終了：サーバーから購入失敗レスポンス");
		}

		//==================================================
		//レシート検証成功が帰ってこない. Api.BillingOld Api.BillingOldNew(押してから無反応).
		private void OnReceiptEvaluationNoneSucceeded()
		{
			ConnectingEnd("課金通信終了：サーバーからレシート問い合わせ成功が帰ってこない");
		}

		//==================================================
		//エラー.
		private void OnErrorFunc(string error)
		{
			ConnectingEnd("購入エラー：" + error);
		}

		//==================================================
		//AppleStore側の購入失敗 .
		private void OnApplePurchaseFailed(string error)
		{
			ConnectingEnd("AppleStore：購入失敗");
		}

		//==================================================
		//AppleStore側の保護者による購入の承認待機.
		private void OnAskToBuy()
		{
			ConnectingEnd("AskToBuy");
		}

		//==================================================
		//購入完了.
		private void PurchaseComplate()
		{
			productDialogUi.CloseDialog();
			// User info and items load in one queued pack, and LoadUserInfoComplate, the pack's
			// completion callback, reinitializes the UI.
			RequestQueuePack pack = Api.CreateReqeustQueuePack(LoadUserInfoComplate, null);
			PlayerManager.LoadUserInfo(pack);
			PlayerManager.LoadUserItem(pack);
			Api.StartReqeustQueuePack(pack);
		}

		//==================================================
		//更新情報リクエスト.
		private void LoadUserInfoComplate()
		{
			StartCoroutine(ui.Initialize());
		}

		//==================================================
		//接続スタート.
		private void ConnectingStart()
		{
			// Increments the shared connect count. ConnectingEnd decrements it, so each start
			// needs exactly one end or the count stays raised.
			BillingCheckManager.StartCheck();
			ui.EnableBillingBack(true);
			ProgressManager.IncConnectCount();
		}

		//==================================================
		//接続終了.
		private void ConnectingEnd(string msg)
		{
			ui.EnableBillingBack(false);
			ProgressManager.DecConnectCount();
		}
	}
}
