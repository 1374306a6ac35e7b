/*
 * Drives the shop screen: Initialize requests the goods for the current shop mode, polls until the
 * request callback fires, loads in one batch every icon and sale-label asset the goods need, sets
 * up header tabs for the shop IDs in eventIds, then builds product buttons for the current tab
 * through CreateShopProduct. Tab, back and product taps are passed on through events; OnClickTab
 * itself switches nothing, and EnableHeader and CreateShopProduct are what change the shown tab.
 * Product buttons are kept in addItemList and destroyed before each rebuild, and the back event
 * fires only once a build has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

namespace Galmeza
{
	public class ShopUi : CustomMonoBehaviour
	{
		/// <summary>
		/// 背景用Image
		/// </summary>
		[SerializeField]
		private Image bgImage = null;

		/// <summary>
		/// 戻るボタン
		/// </summary>
		[SerializeField]
		private Button backButton = null;

		/// <summary>
		/// 商品エリアの背景
		/// </summary>
		[SerializeField]
		private GameObject shopBG = null;

		/// <summary>
		/// 商品を表示するエリア
		/// </summary>
		[SerializeField]
		private GameObject shopArea = null;

		/// <summary>
		/// 商品表示用のプレハブ
		/// </summary>
		[SerializeField]
		private GameObject shopPrefab = null;

		/// <summary>
		/// ユーザー情報表示
		/// </summary>
		[SerializeField]
		private UserInfoDispUi userInfoDispUi;

		/// <summary>
		/// 所持未所持の指定があった際に、商品種別が無い際のテキスト
		/// </summary>
		[SerializeField]
		private Text nonePossession = null;

		/// <summary>
		/// 商品が存在しない際の表示テキスト
		/// </summary>
		[SerializeField]
		private Text noneBillingText = null;

		/// <summary>
		/// 様々な画面の商品表示用情報DTO
		/// </summary>
		[SerializeField]
		private List<GoodsDto> goods;

		/// <summary>
		/// 課金限定商品情報
		/// </summary>
		[SerializeField]
		private List<BillingDto> billing;

		/// <summary>
		/// 課金ロジックが古い時用の購入商品情報
		/// </summary>
		private List<MBilling> billingOld;

		/// <summary>
		/// 課金モードの商品表示エリアの背景用UI
		/// </summary>
		[SerializeField]
		private GameObject billingBack = null;

		/// <summary>
		/// Selected-look object for each tab, indexed by tab number, so this list, disableTabList,
		/// both name lists and saleIcons each need at least headerCount entries.
		/// </summary>
		[SerializeField]
		private List<GameObject> enableTabList = new List<GameObject>();

		/// <summary>
		/// Unselected-look object for each tab; EnableHeader keeps exactly one of the two looks
		/// active for every used tab.
		/// </summary>
		[SerializeField]
		private List<GameObject> disableTabList = new List<GameObject>();

		[SerializeField]
		private List<Text> headerTabNameList = new List<Text>();

		[SerializeField]
		private List<Text> headerEnableTabNameList = new List<Text>();

		/// <summary>
		/// Sale badge for each tab, shown when that tab's shop has a nonzero salesShopFlag.
		/// </summary>
		[SerializeField]
		private List<GameObject> saleIcons;

		/// <summary>
		/// リストの追加順に生成したオブジェクトが入る
		/// </summary>
		private List<ShopItemData> addItemList = new List<ShopItemData>();

		/// <summary>
		/// ヘッダーに何個のタブを使うか（ショップデータが存在する数で決まる）
		/// </summary>
		private int headerCount = 1;

		/// <summary>
		/// Index into eventIds of the shown tab; Default mode keeps it between Initialize calls,
		/// and it falls back to 0 when it is not below headerCount.
		/// </summary>
		private int currentTab = 0;

		/// <summary>
		/// 指定のショップのIDリストを保持する
		/// </summary>
		private List<int> eventIds;

		/// <summary>
		/// すべての商品を生成し終わったら生成し終わったかを判断するために使う
		/// </summary>
		private bool isCreateProductEnd = false;

		/// <summary>
		/// 値段を表示する親オブジェクト
		/// </summary>
		[SerializeField]
		private GameObject valueRoot = null;

		/// <summary>
		/// 値段欄の、購入に使うアイテムのアイコン
		/// </summary>
		[SerializeField]
		private Image valueIcons = null;

		/// <summary>
		/// 値段欄の購入に必要な金額
		/// </summary>
		[SerializeField]
		private Text valueText = null;

		/// <summary>
		/// 購入に使うアイテムIDを保存（アイコン取得用）
		/// </summary>
		private long valueItemId = -1;

		/// <summary>
		/// ヘッダーボタンを押したタイミングで呼ばれるイベント
		/// </summary>
		public event Action<int> OnClickTabEvent;

		/// <summary>
		/// 戻るボタン押した時に呼ばれるイベント
		/// </summary>
		public event Action OnClickBackEvent;

		/// <summary>
		/// 商品ボタンが押されたタイミングで呼ばれるイベント
		/// </summary>
		public event Action<ShopItemData> OnClickNodeEvent;

		/// <summary>
		/// Hiding the template keeps it from showing as a product; AddShopObject activates each
		/// clone.
		/// </summary>
		private void Start()
		{
			//Prefabは操作させないようにする
			shopPrefab.SetActive(false);
		}

		/// <summary>
		/// ショップ初期化
		/// </summary>
		public IEnumerator Initialize()
		{
			//商品生成するために各プレハブが必要なのでロードしておく
			//GEMアイコンは絶対に使う
			bool isLoading = true;

			// Event mode requests only the chosen event's goods, and every other mode requests the
			// general goods. Both callbacks clear isLoading, which the loop below checks once per
			// frame.
			if(SceneChangeManager.SetShopMode == SceneChangeManager.ShopMode.Event)
			{
				ShopItemManager.ReqeustShowEventGoods(() => { isLoading = false; }, SceneChangeManager.ShopEventId);
			}
			else
			{
				ShopItemManager.ReqeustShowGoods(() => { isLoading = false; });
			}
			
			while (isLoading)
			{
				yield return 0;
			}

			// Paths are gathered first so all needed icons load in one batch before any product
			// button is created.
			List<string> pathList = new List<string>();
			pathList.Add(IconManager.smallIconTextureAssetPath("GEM", 0));

			//新GEMアイコンをロードリストに入れる
			pathList.Add(IconManager.largeIconTextureAssetPath("GEM", 0));

			//特別なアイテムアイコンをロードリストに入れる
			List<long> itemList = ShopItemManager.GetItemIdList();
			for (int i = 0; i < itemList.Count; ++i)
			{
				pathList.Add(IconManager.smallIconTextureAssetPath("ITEM", itemList[i]));
			}
			//ゴールドは特別な形で表示される
			itemList = ShopItemManager.GetGoodsItemIdList();
			for (int i = 0; i < itemList.Count; ++i)
			{
                pathList.Add(IconManager.largeIconTextureAssetPath("ITEM", itemList[i]));
			}


			//商品購入時に必要なアイテムアイコンを生成リストに追加
			List<long> valueList = ShopItemManager.GetValueItemIdList();
			// The first value item ID that is neither 0 nor 3 becomes the currency for the price
			// area; if none qualifies, valueItemId keeps its earlier value, which is -1 on the
			// first run.
			for(int i =0; i < valueList.Count; ++i)
			{
				//今のところ購入に使うアイテムの中で「0」「3」は除外したものは入りこむ想定
				if(valueList[i] !=0 && valueList[i] != 3)
				{
					valueItemId = valueList[i];
					break;
				}
			}
			pathList.Add(IconManager.smallIconTextureAssetPath("ITEM", valueItemId));

			List<ShopDto> shopList = ShopItemManager.ShopDtoList;
			int max = shopList.Count;
			for (int i = 0; i < max; ++i)
			{
				if ( shopList[i].listGoodsDto == null)
				{
					continue;
				}
				List<GoodsDto> goodsList = shopList[i].listGoodsDto;
				int goodsMax = goodsList.Count;
				for (int j = 0; j < goodsMax; ++j)
				{
					// A salesGoodsFlag from 100 to 199 picks a shop_fuki_ asset and 200 or more a
					// shop_gentei_ asset, named by the flag, e.g. 150 gives shop_fuki_150; the
					// Contains check keeps a path shared by several goods from being added twice.
					if (goodsList[j].salesGoodsFlag >= 100 && goodsList[j].salesGoodsFlag < 200)
					{
						string path = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.shop, "shop_fuki_" + goodsList[j].salesGoodsFlag);
						if (!pathList.Contains(path))
						{
							pathList.Add(path);
						}
					}
					else if(goodsList[j].salesGoodsFlag >= 200)
					{
						string path = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.shop, "shop_gentei_" + goodsList[j].salesGoodsFlag);
						if (!pathList.Contains(path))
						{
							pathList.Add(path);
						}
					}
				}
			}
			//必要な素材のロード開始
			yield return StartCoroutine(ResourceManager.LoadAssets(pathList.ToArray(), null));

			//ユーザ情報の更新を行う
			userInfoDispUi.UpdateUserInfo();

			/// ショップに使うデータを改めて取得する
			if (SceneChangeManager.SetShopMode == SceneChangeManager.ShopMode.Default)
			{
				// Default mode shows one tab per shop ShopItemManager knows; the other modes show
				// a single tab for one shop ID, and any other mode leaves headerCount and eventIds
				// as they were.
				headerCount = ShopItemManager.GetShopCount();
				eventIds = ShopItemManager.GetEventIdList();
			}
			else if(SceneChangeManager.SetShopMode == SceneChangeManager.ShopMode.Survival)
			{
				headerCount = 1;
				currentTab = 0;
				eventIds = new List<int>() { 2 };
			}
			else if (SceneChangeManager.SetShopMode == SceneChangeManager.ShopMode.Billing)
			{
				headerCount = 1;
				currentTab = 0;
				eventIds = new List<int>() { 2 };
			}
			else if(SceneChangeManager.SetShopMode == SceneChangeManager.ShopMode.Event)
			{
				headerCount = 1;
				currentTab = 0;
				eventIds = new List<int>() { SceneChangeManager.ShopEventId };
			}

			//使用するタブを無効化する
			for (int i = 0; i < enableTabList.Count; i++)
			{
				enableTabList[i].SetActive(false);
			}
			//使用するタブを無効化する
			for (int i = 0; i < disableTabList.Count; i++)
			{
				disableTabList[i].gameObject.SetActive(false);
			}

			//使用するタブのみ表示
			for (int i = 0; i < headerTabNameList.Count; i++)
			{
				// Name labels from headerCount on are hidden; with 5 labels and headerCount 2,
				// only labels 0 and 1 stay visible.
				bool enableTab = i < headerCount;
				headerTabNameList[i].gameObject.SetActive(enableTab);
			}

			//切り替えタブの文字を設定する
			for (int i = 0; i < headerCount; i++)
			{
				headerTabNameList[i].text = ShopItemManager.GetShopNameFromEventId(eventIds[i]);
				headerEnableTabNameList[i].text = ShopItemManager.GetShopNameFromEventId(eventIds[i]);
			}

			//初期状態では使わない
			for (int i = 0; i < saleIcons.Count; i++)
			{
				saleIcons[i].SetActive(false);
			}

			//セールのアイコン情報を差し込む
			for (int i = 0; i < headerCount; i++)
			{
				// A shop ID with no data leaves its sale badge hidden.
				ShopDto shopData = ShopItemManager.GetGoodsListFromEventId(eventIds[i]);
				if(shopData == null)
				{
					continue;
				}
				if (shopData.salesShopFlag != 0)
				{
					saleIcons[i].SetActive(true);
				}
			}

			//最大タブ数を超えた場合補正を行う
			//stackでの戻り表示に使う
			if(headerCount < currentTab + 1)
			{
				// currentTab may come from an earlier visit; with headerCount 2 and a stored tab
				// of 2, the test 2 < 3 resets it to 0.
				currentTab = 0;
			}

			//タブの選択状態を設定する
			EnableHeader(currentTab);

			//商品物の生成
			yield return CreateShopProduct(currentTab);

			//値段表示部分を初期化
			valueRoot.SetActive(false);
			// -1 means no value item was chosen, so the price area stays hidden; otherwise it
			// shows that item's small icon and how many of it the player holds.
			if (valueItemId != -1)
			{
				valueRoot.SetActive(true);
				valueIcons.sprite = ShopItemManager.GetCreateSprite(IconManager.smallIconTextureAssetPath("ITEM", valueItemId));
				valueText.text = PlayerManager.GetItemCount(valueItemId).ToString();
			}
		}

		/// <summary>
		/// 引数に指定したタブのボタンが押された際の実処理
		/// </summary>
		public void OnClickTab(int index)
		{
			// This only notifies subscribers and plays a sound; the shown tab is not changed here.
			if (OnClickTabEvent != null)
			{
				OnClickTabEvent(index);
			}
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		/// <summary>
		/// 戻るボタンが押された時の実処理
		/// </summary>
		public void OnClickClose()
		{
			// Back is ignored while products are being built, because isCreateProductEnd stays
			// false until CreateShopProduct ends; the cancel sound plays either way.
			if (isCreateProductEnd && OnClickBackEvent != null)
			{
				OnClickBackEvent();
			}
			AtomSoundManager.PlaySe(SeCue.button_cancel);
		}

		/// <summary>
		/// 商品ボタンを押された時の処理
		/// </summary>
		public void OnClickProduct(ShopItemData data)
		{
			if (OnClickNodeEvent != null)
			{
				OnClickNodeEvent(data);
			}
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		/// <summary>
		/// 利用規約ボタンが押された処理
		/// </summary>
		public void OnClickTos()
		{
			// The value of a named constant is passed to OpenWebView together with the page name,
			// as in the two legal-notice handlers below.
			MExternalConst strConst = MasterDataExternalConst.GetExternalConstData("利用規約_AND");
			WebViewManager.OpenWebView("Tos.html", strConst.value);
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		/// <summary>
		/// 資金決済法に基づく表記ボタンが押された処理
		/// </summary>
		public void OnClickSettlement()
		{
			MExternalConst strConst = MasterDataExternalConst.GetExternalConstData("資金決済法_AND");
			WebViewManager.OpenWebView("Settlement.html", strConst.value);
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		/// <summary>
		/// 特定商取引法に基づく表記ボタンが押された処理
		/// </summary>
		public void OnClickTransaction()
		{
			MExternalConst strConst = MasterDataExternalConst.GetExternalConstData("特定取引法_AND");
			WebViewManager.OpenWebView("Transaction.html", strConst.value);
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		/// <summary>
		/// 引数に指定したDTOの情報を持つ商品オブジェクトを
		/// 商品表示エリアに追加する
		/// </summary>
		public void AddShopObject(GoodsDto goodsDto, ShopDto shopDto)
		{
			//オブジェクトを生成しデータを流し込んでから商品表示エリア配下に移動する
			GameObject productObject = GameObject.Instantiate(shopPrefab);
			// Passing false keeps the prefab's local transform values under shopArea; the two
			// other overloads call SetParent without this flag.
			productObject.transform.SetParent(shopArea.transform, false);
			//localScaleを消すと描画上のズレが生じやすいので必ず書くこと
			productObject.transform.localScale = Vector3.one;
			// Only z is reset, so the item sits on the area's plane while x and y keep what
			// parenting gave them.
			Vector3 localPosition = productObject.transform.localPosition;
			localPosition.z = 0;
			productObject.transform.localPosition = localPosition;

			//表示OKなので表示
			productObject.SetActive(true);

			ShopItemData data = productObject.GetComponent<ShopItemData>();

			data.Initialize(goodsDto, shopDto);
			// This assignment replaces any earlier handler on the item; the item is added to
			// addItemList so DeleteShopProduct can destroy it later.
			data.OnPointerUpEvent = OnClickProduct;

			addItemList.Add(data);
		}

		/// <summary>
		/// 課金限定商品用
		/// </summary>
		public void AddShopObject(BillingDto billing)
		{
			GameObject productObject = GameObject.Instantiate(shopPrefab);
			// Unlike the GoodsDto overload, this one calls SetParent without the
			// worldPositionStays flag.
			productObject.transform.SetParent(shopArea.transform);
			//localScaleを消すと描画上のズレが生じやすいので必ず書くこと
			productObject.transform.localScale = Vector3.one;
			Vector3 localPosition = productObject.transform.localPosition;
			localPosition.z = 0;
			productObject.transform.localPosition = localPosition;

			//表示OKなので表示
			productObject.SetActive(true);

			ShopItemData data = productObject.GetComponent<ShopItemData>();
			data.Initialize(billing);
			data.OnPointerUpEvent = OnClickProduct;

			addItemList.Add(data);
		}
		/// <summary>
		/// 課金限定商品の初期化バージョンで、課金ロジックが古い時の商品生成処理
		/// </summary>
		public void AddShopObject(MBilling billing)
		{
			GameObject productObject = GameObject.Instantiate(shopPrefab);
			productObject.transform.SetParent(shopArea.transform);
			//localScaleを消すと描画上のズレが生じやすいので必ず書くこと
			productObject.transform.localScale = Vector3.one;
			Vector3 localPosition = productObject.transform.localPosition;
			localPosition.z = 0;
			productObject.transform.localPosition = localPosition;

			//表示OKなので表示
			productObject.SetActive(true);

			ShopItemData data = productObject.GetComponent<ShopItemData>();
			data.Initialize(billing);
			data.OnPointerUpEvent = OnClickProduct;

			addItemList.Add(data);
		}

		/// <summary>
		/// ヘッダーの表示流し込み、タブを切り替える
		/// </summary>
		public void EnableHeader(int index)
		{
			currentTab = index;

			// Resetting the scroll position to 0 brings the product list back to its start each
			// time a tab is selected.
			ShopScrollRect scroll = shopBG.GetComponentInChildren<ShopScrollRect>();
			scroll.horizontalNormalizedPosition = 0;

			//一覧に表示しているタブと、指定しているタブを描画制御する
			for (int i = 0; i < headerCount; ++i)
			{
				// For each used tab exactly one of its two looks is active; tabs from headerCount
				// on are not touched here, as Initialize already hid them.
				if (i == index)
				{
					disableTabList[i].gameObject.SetActive(false);
					enableTabList[i].SetActive(true);
				}
				else
				{
					disableTabList[i].gameObject.SetActive(true);
					enableTabList[i].SetActive(false);
				}
			}
		}

		/// <summary>
		/// 商品ボタン色パターン一覧と、指定タブ番号を受け取り
		/// 指定の商品管理のパターン番号の商品を生成する
		/// </summary>
		public IEnumerator CreateShopProduct(int index)
		{
			// Clearing the flag first blocks the back button until this rebuild ends; old items
			// are destroyed and all three lists are reset so only one product kind is built.
			isCreateProductEnd = false;
			DeleteShopProduct();

			goods = null;
			billing = null;
			billingOld = null;

			// index picks the shop ID, so it must be below eventIds.Count.
			ShopDto dto = ShopItemManager.GetGoodsListFromEventId(eventIds[index]);

			//指定する商品管理のIDに合った商品リストを取得する
			if (dto != null)
			{
				// A shop gives one product kind, checked in this order: goods, billing items, then
				// product IDs matched against ShopItemManager.BillingList. With no dto, or none of
				// these set, nothing is built and the empty-state texts keep their earlier state.
				if (dto.listGoodsDto != null)
				{
					goods = dto.listGoodsDto;
				}
				else if(dto.listBillingDto != null)
				{
					//課金対象の商品
					billing = dto.listBillingDto;
				}
				else if (dto.listProductId != null)
				{
					//課金が古い場合
					billingOld = new List<MBilling>();
					//すべての商品から、表示対象の商品リストを検索し、あればそれを生成するリストへと転記する
					List<MBilling> bList = ShopItemManager.BillingList;
					int max = bList.Count;
					// Keeps BillingList order and adds each billing entry once, at its first
					// matching product ID; product IDs with no billing entry are skipped.
					for (int i = 0; i < max; ++i)
					{
						List<string> productList = dto.listProductId;
						int productMax = productList.Count;
						for (int j = 0; j < productMax; ++j)
						{
							if (string.Equals(bList[i].platformProductId, productList[j]))
							{
								billingOld.Add(bList[i]);
								break;
							}
						}
					}
				}
			}

			//取り扱っていないモードの場合のメッセージ
			// When this text exists, an empty billing list shows it in place of the generic "none"
			// text.
			MExternalConst strConst = MasterDataExternalConst.GetExternalConstData("BILLING_DISABLE_AND");

			//ショップパターンごと商品生成
			int productCount = 0;
			
			if (billing != null)
			{
				productCount = billing.Count;
				for (var i = 0; i < productCount; ++i)
				{
					AddShopObject(billing[i]);
				}
			}
			else if(billingOld != null)
			{
				productCount = billingOld.Count;
				for (var i = 0; i < productCount; ++i)
				{
					AddShopObject(billingOld[i]);
				}
			}
			else if (goods != null)
			{
				//フラグが無い値がわかりにくいので出来る限りsort
				goods.Sort((GoodsDto data1, GoodsDto data2) => data1.listOrder - data2.listOrder );

				// The sort above orders goods by ascending listOrder, e.g. orders 3, 1, 2 are
				// built as 1, 2, 3; it sorts the dto's own list in place.
				productCount = goods.Count;

				for (var i = 0; i < productCount; ++i)
				{
					AddShopObject(goods[i] , dto );
				}
			}
			// isNone chooses the empty-state text: for billing-type shops the BILLING_DISABLE_AND
			// text replaces the general one when that constant exists, while goods shops always
			// use nonePossession.
			bool isNone = productCount == 0;
			if (billing != null)
			{
				if (strConst != null)
				{
					noneBillingText.text = strConst.value;
					noneBillingText.gameObject.SetActive(isNone);

					nonePossession.gameObject.SetActive(false);
				}
				else
				{
					nonePossession.gameObject.SetActive(isNone);
				}
			}
			else if (billingOld != null)
			{
				if (strConst != null)
				{
					noneBillingText.text = strConst.value;
					noneBillingText.gameObject.SetActive(isNone);
					nonePossession.gameObject.SetActive(false);
				}
				else
				{
					nonePossession.gameObject.SetActive(isNone);
				}
			}
			else if (goods != null)
			{
				nonePossession.gameObject.SetActive(isNone);
				noneBillingText.gameObject.SetActive(false);
			}

			// The body runs only when the enumerator is iterated, for example by Initialize's
			// yield return, and it then ends without waiting a frame.
			isCreateProductEnd = true;
			yield break;
		}

		/// <summary>
		/// 商品のボタンを削除する
		/// </summary>
		public void DeleteShopProduct()
		{
			int max = addItemList.Count;
			for (int i = 0; i < max; ++i)
			{
				// Destroy takes effect at the end of the frame, but the list is cleared at once so
				// the next build starts empty.
				GameObject.Destroy(addItemList[i].gameObject);
			}

			addItemList.Clear();
		}

		public void EnableBillingBack(bool enable)
		{
			billingBack.SetActive(enable);
		}
	}
}
