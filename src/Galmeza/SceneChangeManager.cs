/*
 * Keeps navigation state on the one singleton instance, where one scene sets it and the next reads
 * it through static properties. This state covers deck, stage, difficulty, shop mode, filters and
 * return pages; a few return-scene values sit in static fields instead. SceneChange records the
 * target and starts SceneChangeRoutine. The routine reports loading progress, unloads assets, and
 * either replaces scenes or toggles additively loaded ones. It then runs the new scene's
 * Initialize and OnStart hooks before clearing the pending target. jump turns a message into
 * either an external URL or a scene change with property assignments. The class also remembers the
 * current BGM cue sheet so the same track is not restarted, and flags when the quit confirmation
 * is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Galmeza
{
	/// <summary>
	/// シーン遷移マネージャ.
	/// 基本的に全てのシーンは監視対象.
	/// </summary>
	public class SceneChangeManager : SingletonMonoBehaviour<SceneChangeManager>
	{

		public enum InformationMode {
			Default = 0,
			Event
		}

		/// <summary>
		/// SetShopMode stores one of these values for the shop scene to read. Default is 0, which
		/// is also the field's initial value.
		/// </summary>
		public enum ShopMode {
			Default = 0,
			Survival, //ガチャポイント交換、スペシャルコイン交換
			Billing, //課金アイテム
			Event, //イベントアイテム
		}

		public const int GALMEZA_ALL = 100;
		public const int RECENTLY = 101; // 最近遊んだゲー厶
		public const int REGIST	  = 102; // 登録ページ
		public const int FAVORITE = 103; // お気に入りページ

		/// <summary>
		/// Private constructor: the object is reached only through
		/// SingletonMonoBehaviour&lt;SceneChangeManager&gt;.Instance, and every instance-backed
		/// static property below goes through it.
		/// </summary>
		private SceneChangeManager() {
		}

		/// <summary>
		/// 使用中デッキインデックス
		/// </summary>
		int currentDeckIndex = 1;

		/// <summary>
		/// 使用中デッキインデックス
		/// </summary>
		public static int CurrentDeckIndex {
			// Each of these static properties forwards straight to a field on the singleton
			// instance with no checks. A value set in one scene is therefore read back from the
			// same instance in the next.
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.currentDeckIndex; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.currentDeckIndex = value; }
		}

		/// <summary>
		/// 使用中デッキデータ格納
		/// </summary>
		MDeckLevelUp currentDeckData;

		/// <summary>
		/// 使用中デッキデータ格納
		/// </summary>
		public static MDeckLevelUp CurrentDeckData {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.currentDeckData; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.currentDeckData = value; }
		}

		/// <summary>
		/// ステージ進行ステート使用中インデックス
		/// </summary>
		int currentStageIndex;
		/// <summary>
		/// ステージ進行ステート使用中インデックス
		/// </summary>
		public static int CurrentStageIndex {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.currentStageIndex; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.currentStageIndex = value; }
		}

		/// <summary>
		/// バトル後に次のステートに進めるかどうか
		/// </summary>
		bool tryNextStage;
		/// <summary>
		/// バトル後に次のステートに進めるかどうか
		/// </summary>
		public static bool TryNextStage {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.tryNextStage; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.tryNextStage = value; }
		}

		/// <summary>
		/// バトルのフラグを適切に立てているかどうか
		/// </summary>
		public static bool PrepareBattle {
			// Derived rather than stored. It is true only when CurrentStageIndex has been set
			// above 0, so the default of 0 or a negative index reads as false.
			get { return 0 < SingletonMonoBehaviour<SceneChangeManager>.Instance.currentStageIndex; }
		}

		/// <summary>
		/// ステージ選択画面のフラグを適切に立てているかどうか
		/// </summary>
		public static bool PrepareStageSelect {
			// Also derived: warsPattern is cast to int, and only values above 0 count. The field's
			// default value of 0 therefore reads as not prepared.
			get { return 0 < (int)SingletonMonoBehaviour<SceneChangeManager>.Instance.warsPattern; }
		}

		/// <summary>
		/// ドージョーモードであるかどうか
		/// </summary>
		bool isDojoMode;

		/// <summary>
		/// ドージョーモードであるかどうか
		/// </summary>
		public static bool IsDojoMode {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.isDojoMode; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.isDojoMode = value; }
		}

		/// <summary>
		/// 戦隊ページのめくるモードが外見になっているか内容になっているか
		/// </summary>
		InformationMode informationMode;
		/// <summary>
		/// 戦隊ページのめくるモードが外見になっているか内容になっているか
		/// </summary>
		public static InformationMode SetInformationMode {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.informationMode; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.informationMode = value; }
		}

		/// <summary>
		/// 戦隊ページから戻る時にどのページに戻るか
		/// </summary>
		SceneID informationReturnPage = SceneID.Home;

		/// <summary>
		/// 戦隊ページから戻る時にどのページに戻るか
		/// </summary>
		public static SceneID InformationReturnPage {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.informationReturnPage; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.informationReturnPage = value; }
		}

		/// <summary>
		/// 戦隊ページを開いた時のデフォルトで表示される戦隊pageインデックス
		/// </summary>
		int informationDefaultDetailID;

		/// <summary>
		/// 戦隊ページを開いた時のデフォルトで表示される戦隊pageインデックス
		/// </summary>
		public static int InformationDefaultDetailID {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.informationDefaultDetailID; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.informationDefaultDetailID = value; }
		}

		/// <summary>
		/// ガシャを開いた時のデフォルトで表示される戦隊ID
		/// </summary>
		int seriesId;

		/// <summary>
		/// ガシャを開いた時のデフォルトで表示される戦隊ID
		/// </summary>
		public static int gashaSeriesID {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.seriesId; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.seriesId = value; }
		}

		/// <summary>
		/// イベント所属ミッションを参照する時に開いてほしいイベント(タブ)のID
		/// </summary>
		int missionEventId;

		/// <summary>
		/// イベント所属ミッションを参照する時に開いてほしいイベント(タブ)のID
		/// </summary>
		public static int selectMissionEventId {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.missionEventId; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.missionEventId = value; }
		}

		/// <summary>
		/// ミッションページのスタートページ(ヘッダーの有無)の設定をするフラグ
		/// このフラグをOnにするとページ遷移に影響をあたえるので、適切なタイミングで戻す必要がある
		/// </summary>
		bool createMissonHeader;

		/// <summary>
		/// ミッションページのスタートページ(ヘッダーの有無)の設定をするフラグ
		/// このフラグをOnにするとページ遷移に影響をあたえるので、適切なタイミングで戻す必要がある
		/// </summary>
		public static bool isCreateMissionHeader {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.createMissonHeader; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.createMissonHeader = value; }
		}

		/// <summary>
		/// 最近遊んだ戦隊ICON初期表示Index
		/// </summary>
		int friendSortType;

		/// <summary>
		/// 最近遊んだ戦隊ICON初期表示Index
		/// </summary>
		public static int FriendSortType {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.friendSortType; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.friendSortType = value; }
		}

		/// <summary>
		/// ステージ進行の選択ダンジョンを遷移し戦う
		/// フローに応じたメインクエストかワールドダンジョンかを代入
		/// </summary>
		Stage.Type warsPattern;

		/// <summary>
		/// ステージ進行の選択ダンジョンを遷移し戦う
		/// フローに応じたメインクエストかワールドダンジョンかを返す
		/// </summary>
		public static Stage.Type selectWarsPattern {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.warsPattern; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.warsPattern = value; }
		}

		/// <summary>
		/// ステージ・ダンジョンの難易度(NORMAL, HARD..)
		/// </summary>
		Wars.StageDifficulty selectDifficulty = Wars.StageDifficulty.NORMAL;

		/// <summary>
		/// ステージ・ダンジョンの難易度(NORMAL, HARD..)
		/// </summary>
		public static Wars.StageDifficulty SelectDifficulty {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.selectDifficulty; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.selectDifficulty = value; }
		}

		/// <summary>
		/// ステージ進行・ダンジョン進行の進行中の章Idを判断する。
		/// </summary>
		int chapterId = -1;

		/// <summary>
		/// ステージ進行・ダンジョン進行の進行中の章Idを判断する。
		/// </summary>
		public static int selectChapterId {
			// chapterId starts at -1 until a chapter is assigned.
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.chapterId; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.chapterId = value; }
		}

		/// <summary>
		/// ショップシーンでどのモードから呼ばれたのかの判別
		/// </summary>
		ShopMode shopMode;

		/// <summary>
		/// ショップシーンでどのモードから呼ばれたのかの判別
		/// </summary>
		public static ShopMode SetShopMode {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.shopMode; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.shopMode = value; }
		}

		/// <summary>
		/// イベントショップでの初期表示タブを判別するためのEventId
		/// </summary>
		int shopEventId = -1;

		/// <summary>
		/// イベントショップでの初期表示タブを判別するためのEventId
		/// </summary>
		public static int ShopEventId {
			// shopEventId starts at -1 until a caller assigns an event.
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.shopEventId; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.shopEventId = value; }
		}

		/// <summary>
		/// ショップシーンを抜けた後戻るシーン
		/// </summary>
		SceneID shopReturnPage = SceneID.Home;

		/// <summary>
		/// ショップシーンを抜けた後戻るシーン
		/// </summary>
		public static SceneID ShopReturnPage {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.shopReturnPage; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.shopReturnPage = value; }
		}

		/// <summary>
		/// ストーリー進行を監視するデッキフラグ（バランス調整用）
		/// </summary>
		bool addDeckFlag = true;

		/// <summary>
		/// ストーリー進行を監視するデッキフラグのゲッター/セッター
		/// </summary>
		public static bool AddDeckFlag {
			// Starts as true, unlike the other flags, which start as false.
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.addDeckFlag;  }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.addDeckFlag = value; }
		}

		/// <summary>
		/// ホームからデッキ編成画面へ遷移したかのフラグ（戦隊符号アシスト画面に遷移するかどうか判断）
		/// </summary>
		bool fromHomeFlag;

		/// <summary>
		/// ホームからデッキ編成画面へ遷移したかのフラグのゲッター/セッター
		/// </summary>
		public static bool FromHomeDeckFlag {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.fromHomeFlag; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.fromHomeFlag = value; }
		}

		/// <summary>
		/// マスターカードのフィルター画面から抜けるシーン
		/// </summary>
		public static SceneID filterReturnScene = SceneID.None;
		/// <summary>
		/// From here the return-scene and legendia values are public static fields, not fields on
		/// the singleton instance. Each property simply reads or writes its field, and the fields
		/// can also be used directly.
		/// </summary>
		public static SceneID FilterReturnScene {
			get { return filterReturnScene; }
			set {
				SceneChangeManager.filterReturnScene = value;
			}
		}

		/// <summary>
		/// カード詳細画面で所持カードのタブor図鑑のタブを判断
		/// </summary>
		public static SceneID cardListReturnScene = SceneID.None;
		public static SceneID CardListReturnScene {
			get { return cardListReturnScene; }
			set {
				SceneChangeManager.cardListReturnScene = value;
			}
		}

		/// <summary>
		/// レジェンディア詳細画面で所持レジェンドリストの中から遷移したか図鑑の中から遷移したかを判断
		/// </summary>
		public static SceneID legendiaCheckReturnScene = SceneID.None;
		public static SceneID LegendiaCheckReturnScene {
			get { return legendiaCheckReturnScene; }
			set {
				SceneChangeManager.legendiaCheckReturnScene = value;
			}
		}

		/// <summary>
		/// レジェンディア詳細画面で所持レジェンドリストの中から遷移したか図鑑の中から遷移したかを判断
		/// </summary>
		public static int legendiaCheckSceneType = 1;
		public static int LegendiaCheckSceneType {
			get { return legendiaCheckSceneType; }
			set {
				SceneChangeManager.legendiaCheckSceneType = value;
			}
		}

		/// <summary>
		/// レジェンディア詳細画面へ遷移した時、図鑑の中から選択されたどのレジェンディアか判断
		/// </summary>
		public static long selectLegendiaId = 1;
		public static long SelectLegendiaId {
			get { return selectLegendiaId; }
			set {
				SceneChangeManager.selectLegendiaId = value;
			}
		}


		/// <summary>
		/// フィルター画面で選択された戦隊ID
		/// </summary>
		public static int FilterGalmezaId {
			get {
				// A null or empty filter list yields 0, the same result as a mixed selection.
				if (SingletonMonoBehaviour<SceneChangeManager>.Instance.filterUserCard == null || SingletonMonoBehaviour<SceneChangeManager>.Instance.filterUserCard.Count == 0) {
					return 0;
				}

				// Returns a galmeza id only when every filtered card shares it; any mix yields 0.
				int galmezaId = SingletonMonoBehaviour<SceneChangeManager>.Instance.filterUserCard[0].mGalmeza.sid;
				// Example: cards with sids 5, 5, 5 return 5, while sids 5, 7 return 0 at the
				// second card. The loop starts at index 0, so the first card is compared with
				// itself and always passes.
				for (int i = 0, size = SingletonMonoBehaviour<SceneChangeManager>.Instance.filterUserCard.Count; i < size; i++) {
					if (galmezaId != SingletonMonoBehaviour<SceneChangeManager>.Instance.filterUserCard[i].mGalmeza.sid) {
						return 0;
					}
				}

				return galmezaId;
			}
		}

		/// <summary>
		/// フィルターで選択されたカード
		/// </summary>
		List<UserCardDto> filterUserCard;

		/// <summary>
		/// フィルターで選択されたカード
		/// </summary>
		public static List<UserCardDto> FilterUserCard {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.filterUserCard; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.filterUserCard = value; }
		}

		/// <summary>
		/// 選択された戦隊
		/// </summary>
		int selectGalmeza;

		/// <summary>
		/// 選択された戦隊
		/// </summary>
		public static int SelectGalmeza {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.selectGalmeza; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.selectGalmeza = value; }
		}

		//卒業説明画面の背景差し替え
		/// <summary>
		/// バックグラウンド画像ファイル名
		/// </summary>
		string bgName = "haikei01_a";

		/// <summary>
		/// バックグラウンド画像ファイル名
		/// </summary>
		public static string BGName {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.bgName; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.bgName = value; }
		}

		/// <summary>
		/// 遷移中のシーン
		/// </summary>
		SceneID nextScene;

		/// <summary>
		/// _Scenesフォルダ内のシーンかどうか
		/// </summary>
		static List<SceneID> sceneIds = new List<SceneID>() {
			SceneID.Battle,
			SceneID.CutSceneEvent,
			SceneID.Title,
			SceneID.TermsOfService,
			SceneID.Load
		};

		/// <summary>
		/// シーンが遷移する時の経路。
		/// </summary>
		/// <param name="currentScene">今いるシーン</param>
		/// <param name="nextScene">遷移先のシーン</param>
		public static void SceneChange(SceneID currentScene, SceneID nextScene) {
			// A request for the scene already in flight is dropped, so repeated taps start only
			// one transition; nextScene is cleared back to None only at the very end of
			// SceneChangeRoutine.
			if (SingletonMonoBehaviour<SceneChangeManager>.Instance.nextScene == nextScene) {
				return;
			}
			SingletonMonoBehaviour<SceneChangeManager>.Instance.nextScene = nextScene;
			// The coroutine runs on the singleton instance, so it keeps running across the scene
			// switch it performs for as long as that instance exists.
			SingletonMonoBehaviour<SceneChangeManager>.Instance.StartCoroutine(SceneChangeRoutine(currentScene, nextScene));

			// The coroutine has already run up to its first delay when these lines run. Every
			// request resets the tutorial UI, and a move to TermsOfService also clears the
			// tutorial flags.
			TutorialUi.SetEnd(false, true);
			if (nextScene == SceneID.TermsOfService) {
				TutorialManager.ResetFlags();
			}
		}

		/// <summary>
		/// Raises the load count on entry and lowers it once near the end. Progress is reported in
		/// fixed steps: 0 at the start, 0.1 after pending asynchronous loads finish, 0.9 once the
		/// scene is in place, and 1 after its initializer has run.
		/// </summary>
		static IEnumerator SceneChangeRoutine(SceneID currentScene, SceneID nextScene) {
			ProgressManager.IncLoadCount();
			ProgressManager.UpdateLoadingProgress(0f);

			// A short delay, then a wait frame by frame so that the asset unload below runs only
			// once no asynchronous resource load is pending.
			yield return new WaitForSeconds(0.1f);
			while (ResourceManager.isLoadingAsync) {
				yield return 0;
			}

			ProgressManager.UpdateLoadingProgress(0.1f);
			LogManager.saveLog(currentScene.ToString() + "から" + nextScene.ToString() + "へ移動");
			bool isLoading = true;
			ResourceManager.UnloadAssets();
			//バトルシーンヘ移動する場合、ローディングアイコンを表示。
			if (nextScene == SceneID.Battle || nextScene == SceneID.Load) {
				//ローディングの間読み込み関連のチュートリアル文章を表示
				AssetBundleData assetData = MasterDataAssetList.GetRandomCardAssetData();
				// For Battle and Load, one random card asset bundle is picked and its asset names
				// are loaded in lower case. The routine waits for that load to finish, then shows
				// the help display built from those assets.
				var pathList = new List<string>();
				int max = assetData.includeAssets.Count;
				for (int i = 0; i < max; i++) {
					pathList.Add(assetData.includeAssets[i].assetName.ToLower());
				}

				yield return SingletonMonoBehaviour<SceneChangeManager>.Instance.StartCoroutine(ResourceManager.LoadAssets(pathList.ToArray()));

				ProgressManager.SetHelp(true, assetData.includeAssets);
			}


			// If either scene is in sceneIds (Battle, CutSceneEvent, Title, TermsOfService, Load),
			// the scene is replaced through ChangeScene. Otherwise scenes stay loaded and are
			// switched by toggling the scene and its layer. Example: Home to Shop takes the
			// toggling branch, and Home to Battle the replacing one.
			if (sceneIds.Exists(x => { return x == currentScene || x == nextScene; })) {
				SceneManager.ChangeScene(nextScene, true, () => {
					isLoading = false;
				});
			}
			else {
				// The current scene and its layer, found by the scene's label, are hidden rather
				// than unloaded, so a later return to it can take the already-loaded path below.
				SceneManager.SetActive(currentScene, false);
				string sceneName = LabelAttribute.GetLabel(currentScene);
				LayerManager.SetActive(sceneName, false);

				// A next scene that is already loaded is simply shown again, and the wait ends at
				// once. Otherwise the callback of the additive load ends it.
				if (SceneManager.IsLoadedScene(nextScene)) {
					sceneName = LabelAttribute.GetLabel(nextScene);
					LayerManager.SetActive(sceneName, true);

					SceneManager.SetActive(nextScene, true);
					isLoading = false;
				}
				else {
					SceneManager.LoadAdditive(nextScene, () => {
						isLoading = false;
					});
				}
			}

			// isLoading is cleared only by the ChangeScene or LoadAdditive callbacks or by the
			// re-show path above, so the routine stays here until the new scene is available.
			while (isLoading) {
				yield return 0;
			}

			ProgressManager.UpdateLoadingProgress(0.9f);
			// The scene root object is looked up by the next scene's label. If the root, its
			// SceneRoot, the initializer object or the SceneInitializer is missing, initialization
			// is skipped, and the same chain decides whether OnStart runs further down.
			GameObject go = SceneManager.FindSceneObject(LabelAttribute.GetLabel(nextScene));
			if (go != null) {
				var sr = go.GetComponent<SceneRoot>();
				if (sr != null)
					if (sr.SceneInitalizerObject != null) {
						var si = sr.SceneInitalizerObject.GetComponent<SceneInitializer>();
						if (si != null) {
							yield return si.Initialize();
						}
					}
			}
			// The shared UI camera is orthographic only for the six listed scenes; any other
			// target sets it back to perspective.
			UIManager.DefaultRenderCamera.orthographic = (nextScene == SceneID.CardListSelect || nextScene == SceneID.MyCardGalmezaSelect || nextScene == SceneID.DeckBrowse || nextScene == SceneID.Gasha || nextScene == SceneID.Shop || nextScene == SceneID.LegendiaCheck);

			ProgressManager.UpdateLoadingProgress(1f);

			// After progress reaches 1 and a brief pause, the Battle and Load help display is
			// hidden and the load count is lowered. Both happen before OnStart runs.
			yield return new WaitForSeconds(0.05f);
			if (nextScene == SceneID.Battle || nextScene == SceneID.Load) {
				ProgressManager.SetHelp(false, null);
			}
			ProgressManager.DecLoadCount();

			//OnStart
			if (go != null) {
				// OnStart repeats the component lookup on the root object found above, and it is
				// waited on before the pending target is cleared.
				var sr = go.GetComponent<SceneRoot>();
				if (sr != null)
					if (sr.SceneInitalizerObject != null) {
						var si = sr.SceneInitalizerObject.GetComponent<SceneInitializer>();
						if (si != null) {
							yield return si.OnStart();
						}
					}
			}
			// Because the target is cleared only here, a SceneChange call for the same scene is
			// ignored until Initialize and OnStart have both finished. A call for a different
			// scene is accepted and starts a second routine.
			SingletonMonoBehaviour<SceneChangeManager>.Instance.nextScene = SceneID.None;
		}

		/// <summary>
		/// msg is first looked up as a key in the external constants, and a match opens its value
		/// as a URL. Otherwise msg is read as SceneName?key=value&amp;key=value. Example:
		/// Shop?ShopEventId=3 sets ShopEventId to 3 and then changes to Shop. A null or empty msg
		/// does nothing.
		/// </summary>
		public static void jump(string msg){
			if (!string.IsNullOrEmpty (msg)) {
				MExternalConst url = MasterDataExternalConst.GetExternalConstData (msg);
				if(url != null){
					//外部リンク
					Application.OpenURL(url.value);
				} else {
					string[] sceneAndQuery = msg.Split(new char[]{ '?' });
					string targetScene = sceneAndQuery[0];
					// Without a '?', param stays empty and only the scene change happens. A pair
					// without '=' is skipped.
					List<string> param = 1 < sceneAndQuery.Length ? new List<string>(sceneAndQuery[1].Split(new char[]{ '&' })) : new List<string>();

					// The scene part must match a SceneID member name exactly, because Enum.Parse
					// is called here without ignoring case.
					SceneID targetSceneId = (SceneID)Enum.Parse(typeof(SceneID), targetScene);
					for (int i = 0, size = param.Count; i < size; i ++) {
						string[] keyValue = param[i].Split(new char[]{ '=' });
						if (1 < keyValue.Length) {
							// The key must name a public property of this class, and the value is
							// parsed as an int, so only int properties can be set this way. The
							// instance passed in is ignored by reflection for the static
							// properties here.
							PropertyInfo property = typeof(SceneChangeManager).GetProperty(keyValue[0]);
							property.SetValue(SingletonMonoBehaviour<SceneChangeManager>.Instance, int.Parse(keyValue[1]), null);
						}
					}

					// The current scene is read now, when jump is called. The change itself is
					// deferred through NextScene.
					SingletonMonoBehaviour<SceneChangeManager>.Instance.StartCoroutine(SingletonMonoBehaviour<SceneChangeManager>.Instance.NextScene(SceneManager.CurrentSceneId, targetSceneId));
				}
			}
		}

		IEnumerator NextScene(SceneID currentSceneId, SceneID nextSceneId){
			// Polls each frame until SceneManager stops reporting a scene change, then goes
			// through SceneChange with its duplicate-target check.
			while(SceneManager.ChangingScene){
				yield return 0;
			}
			SceneChange(currentSceneId, nextSceneId);
		}

		/// <summary>
		/// BGM再生
		/// </summary>
		/// <param name="id">BGMID</param>
		public static void PlayBgm(BgmID id) {
			string cueSheetName = LabelAttribute.GetLabel(id);
			// The cue sheet name comes from the enum's label. Playback starts only if that name
			// differs from the last recorded one, so asking again for the track already playing
			// does not restart it.
			if (SingletonMonoBehaviour<SceneChangeManager>.Instance.playBGM != cueSheetName) {
                AtomSoundManager.PlayBgm(cueSheetName);
				SingletonMonoBehaviour<SceneChangeManager>.Instance.playBGM = cueSheetName;
			}
		}

		/// <summary>
		/// BGM再生
		/// </summary>
		/// <param name="id">BGMID</param>
		public static void PlayBgm(BgmCue id) {
			string cueSheetName = LabelAttribute.GetLabel(id);
			// Same check as the BgmID overload. Both overloads share the recorded name, so two
			// enum values with the same label count as one track.
			if (SingletonMonoBehaviour<SceneChangeManager>.Instance.playBGM != cueSheetName) {
                AtomSoundManager.PlayBgm(cueSheetName);
				SingletonMonoBehaviour<SceneChangeManager>.Instance.playBGM = cueSheetName;
			}
		}

		public static void ResumeBgm(){
			// Replays the last recorded cue sheet every time, without the same-track check used by
			// PlayBgm.
			AtomSoundManager.PlayBgm (SingletonMonoBehaviour<SceneChangeManager>.Instance.playBGM);
		}

		/// <summary>
		/// 再生中bgm
		/// </summary>
		string playBGM;

		bool isApplicationQuitDialog;

		/// <summary>
		/// True from the moment the quit confirmation opens until either of its buttons is pressed.
		/// It is read-only because only this class changes it.
		/// </summary>
		public static bool IsApplicationQuitDialog{
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.isApplicationQuitDialog; }
		}

		public static void ApplicationQuit() {
			// The flag is set once the dialog has been opened. Both button handlers clear it
			// before closing the dialog, and OK then quits the application.
			SystemDialog.OpenDialogTwoButtons ("アプリ終了確認", "アプリを終了してもよろしいですか？", OnApplicationQuitOk, OnApplicationQuitCancel);
			SingletonMonoBehaviour<SceneChangeManager>.Instance.isApplicationQuitDialog = true;
		}

		static void OnApplicationQuitOk(){
			SingletonMonoBehaviour<SceneChangeManager>.Instance.isApplicationQuitDialog = false;
			SystemDialog.CloseDialog ();
			Application.Quit ();
		}

		static void OnApplicationQuitCancel(){
			SingletonMonoBehaviour<SceneChangeManager>.Instance.isApplicationQuitDialog = false;
			SystemDialog.CloseDialog ();
		}

		/// <summary>
		/// バトルで使用したVエナジーを保管庫画面が開かれたタイミングで戻すかどうか
		/// </summary>
		bool recoverVEnergyToBoxScene;

		/// <summary>
		/// バトルで使用したVエナジーを保管庫画面が開かれたタイミングで戻すかどうかのプロパティ
		/// </summary>
		public static bool RecoverVEnergyToBoxScene {
			get { return SingletonMonoBehaviour<SceneChangeManager>.Instance.recoverVEnergyToBoxScene; }
			set { SingletonMonoBehaviour<SceneChangeManager>.Instance.recoverVEnergyToBoxScene = value; }
		}
	}
}
