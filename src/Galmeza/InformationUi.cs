/*
 * Fetches the notice list from the server and builds one cloned row per notice for the chosen tab.
 * It switches between that scrolling list and a detail view of one notice. Load sends the request
 * and polls each frame until the MasterUpdate callback has stored the data and built the All tab.
 * A notice whose id equals SceneChangeManager.InformationDefaultDetailID is then opened at once.
 * isInputEnable blocks tab, row and close clicks while the detail opens or closes, and for half a
 * second after.
 */
using DG.Tweening;
using MiniJSON;
using Galmeza.Serialize;
using Galmeza.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Galmeza
{
	public class InformationUi : CustomMonoBehaviour, IPreLoadAssetSettingEvent
	{
		public enum Tabs
		{
			AllInformation,

			EventInformation,

			Gasha,

			Other,

			Max,
		}

		[SerializeField]
		private Image bgImage;

		[SerializeField]
		private Button closeButton;

		[SerializeField]
		private GameObject informationArea;

		[SerializeField]
		private GameObject informationPrefab;

		[SerializeField]
		private Text mainTabText;

		[SerializeField]
		private InformationData informationDetailData;

		[SerializeField]
		private InformationWebView informationWebView;

		[SerializeField]
		private Text informationMainText;

		[SerializeField]
		private ScrollRect scrollRect;

		[SerializeField]
		private GameObject[] windowBG;

		[SerializeField]
		private GameObject[] tabObject;

		private List<TInformation> dispDataList = new List<TInformation>();

		private List<GameObject> createObjectList = new List<GameObject>();

		[SerializeField]
		private List<TInformation> informationDataList;

		[SerializeField]
		private GameObject nonePossessionText;

		public event Action OnClickCloseEvent;
		public event Action OnClickAllInfomartionEvent;
		public event Action OnClickEventInfomartionEvent;
		public event Action<InformationData> OnClickInformationDispEvent;
		public event Action OnClickGashaEvent;
		public event Action OnClickOtherEvent;
		public event Action OnFinishEvent;

		private InformationData currentDispInformation;

		private bool isInputEnable = true;

		private bool isLoad;

		public IEnumerator OnPreLoadAssetSetting()
		{
			yield break;
		}

		public IEnumerator Load()
		{
			Debug.Log( "お知らせ画面ロード開始" );

			RequestMasterUpdate();

			// isLoad is set only in MasterUpdate, so Load ends only after the server response has
			// arrived and the list is built.
			while ( !isLoad )
			{
				yield return 0;
			}
		}

		public void RequestMasterUpdate()
		{
			RequestQueuePack pack = Api.CreateReqeustQueuePack( () =>
			{
			} );

			ShowInformationDto informationData = new ShowInformationDto();

			Api.AddReqeustQueueData<InformationForm>( pack, informationData, this.MasterUpdate );

			Api.StartReqeustQueuePack( pack );
		}

		/// <summary>
		/// マスター情報更新処理.
		/// </summary>
		/// <param name="masterForm">Master form.</param>
		void MasterUpdate( InformationForm masterForm )
		{
			Debug.Log( "お知らせ情報更新" );
			informationDataList = masterForm.listTInformation;

			Initialize();
			isLoad = true;
		}

		public void Initialize()
		{
			// EnableTab builds the rows before the search below, so createObjectList already holds
			// this list's clones.
			EnableTab( Tabs.AllInformation );

			// Prefabは非アクティブにしておく
			informationPrefab.SetActive( false );

			// 詳細情報を検索する場合
			InformationData openData = null;
			for ( int i = 0; i < createObjectList.Count; i++ )
			{
				// Unity objects destroyed earlier compare equal to null, so such entries are
				// passed over.
				if ( createObjectList[i] == null )
				{
					continue;
				}

				// お知らせ情報コンポーネントの取得
				InformationData infomationData = createObjectList[i].GetComponent<InformationData>();
				if ( infomationData == null )
				{
					continue;
				}

				// 同じIDだったら詳細情報を開く
				if ( SceneChangeManager.InformationDefaultDetailID == infomationData.InfoData.id )
				{
					openData = infomationData;
					break;
				}
			}

			if ( openData != null )
			{
				StartCoroutine( OpenDispInformation( openData ) );
			}
		}

		public void ScrollInit()
		{
			scrollRect.verticalNormalizedPosition = 1f;
		}

		public void CreateInformationObject( TInformation data )
		{
			if ( null == informationArea )
			{
				return;
			}

			if ( null == informationPrefab )
			{
				return;
			}

			GameObject clone = GameObject.Instantiate( informationPrefab );
			// SetParent keeps the world transform by default, so the scale is reset to one
			// afterwards to keep the row at prefab size.
			clone.transform.SetParent( informationArea.transform );
			clone.transform.localScale = Vector3.one;
			clone.SetActive( true );

			InformationData informationData = clone.GetComponent<InformationData>();
			informationData.Initialize( data );

			// リストに追加
			createObjectList.Add( clone );
		}

		public void EnableTab( Tabs tab )
		{
			int requestedTabIndex = (int)tab;
			// イベント情報表示の場合　特別な処理を通す
			if (SceneChangeManager.SetInformationMode == SceneChangeManager.InformationMode.Event)
			{
				// テキストをイベントのものに変える
				mainTabText.text = tabObject[(int)Tabs.EventInformation].GetComponentInChildren<Text>().text;
				
				// タブ表示をすべて落とす
				for (int tabIndex = 0; tabIndex < tabObject.Length; tabIndex++)
				{
					tabObject[tabIndex].SetActive(false);
				}
				tab = Tabs.EventInformation;
			}
			else
			{
				// 指定のタブ以外は表示設定
				for (int tabIndex = 0; tabIndex < tabObject.Length; tabIndex++)
				{
					tabObject[tabIndex].SetActive(requestedTabIndex != tabIndex);
				}
			}

			//指定のタブ以外ウインドBGは非表示
			for ( int index = 0; index < windowBG.Length; index++ )
			{
				windowBG[index].SetActive( requestedTabIndex == index );
			}

			switch ( tab )
			{
				case Tabs.AllInformation:
					CreateDispObject( InformationData.Category.All );
					break;
				case Tabs.EventInformation:
					CreateDispObject( InformationData.Category.Event );
					break;
				case Tabs.Gasha:
					CreateDispObject( InformationData.Category.Gasha );
					break;
				case Tabs.Other:
					CreateDispObject( InformationData.Category.Other );
					break;
				default:
					break;
			}
		}

		private bool CheckInformationType( TInformation info, InformationData.Category type )
		{
			//全お知らせの場合は比較しない
			if ( InformationData.Category.All == type )
			{
				return true;
			}

			//一致するものを表示
			if ( type == (InformationData.Category)info.category )
			{
				return true;
			}

			return false;
		}

		public void CreateDispObject( InformationData.Category type )
		{
			//各タブのデータ全消去
			CleanListView();

			//t_informationから表示するタブデータをDispListに入れる
			for ( int index = 0; index < informationDataList.Count; index++ )
			{
				if ( CheckInformationType( informationDataList[index], type ) )
				{
					dispDataList.Add( informationDataList[index] );
				}
			}

			//createObjectを消去
			createObjectList.Clear();

			//タブのオブジェクト生成
			for ( int index = 0; index < dispDataList.Count; index++ )
			{
				CreateInformationObject( dispDataList[index] );
			}

			//タブ内に何も表示しない場合
			if ( null != nonePossessionText )
			{
				nonePossessionText.SetActive( dispDataList.Count <= 0 );
			}
		}

		public void CleanListView()
		{
			//すべてのデータを消す
			for ( int index = 0; index < createObjectList.Count; index++ )
			{
				// Destroy takes effect at the end of the frame; CreateDispObject clears
				// createObjectList only after this loop, since clearing first would leave the old
				// rows on screen with no reference to them.
				Destroy( createObjectList[index] );
			}

			//タブデータクリア
			dispDataList.Clear();
		}

		public IEnumerator OpenDispInformation( InformationData data )
		{
			isInputEnable = false;
			// The list is hidden while the detail is shown; IsDispInformation reads the detail's
			// active state to decide what closing does.
			scrollRect.gameObject.SetActive( false );
			informationDetailData.gameObject.SetActive( true );
			informationDetailData.Initialize( data.InfoData );
			// With messageFlag 1 the message is treated as a URL and opened in the web view, and
			// the text area is emptied; other values show the message as text.
			if ( data.InfoData.messageFlag == 1 )
			{
				informationMainText.text = string.Empty;
				yield return informationWebView.Open( data.InfoData.message );
			}	
			else
			{
				informationMainText.text = data.InfoData.message;
			}
			currentDispInformation = data;

			// Input stays blocked for half a second after the detail appears, so a quick second
			// tap cannot open or close another.
			yield return new WaitForSeconds( 0.5f );
			isInputEnable = true;
		}

		private IEnumerator CloseDispInformation()
		{
			isInputEnable = false;
			// EraseNew is called on the notice being closed, and the web view is closed only when
			// that notice used it.
			if ( currentDispInformation != null )
			{
				currentDispInformation.EraseNew();

				if ( currentDispInformation.InfoData != null &&
					currentDispInformation.InfoData.messageFlag == 1 )
				{
					yield return StartCoroutine (informationWebView.Close());
				}
			}
			scrollRect.gameObject.SetActive( true );
			informationDetailData.gameObject.SetActive( false );
			yield return new WaitForSeconds( 0.5f );

			isInputEnable = true;
		}

		public bool IsDispInformation()
		{
			return informationDetailData.gameObject.activeInHierarchy;
		}

		public void OnClickTab( int tab )
		{
			if ( !isInputEnable )
			{
				return;
			}
			AtomSoundManager.PlaySe( SeCue.button_touch );
			EnableTab( (Tabs)tab );
			// The list for the new tab is built first, then any open detail is closed and the list
			// is made visible.
			StartCoroutine( CloseDispInformation() );
		}

		public void OnClickInformationDisp( InformationData data )
		{
			if ( !isInputEnable )
			{
				return;
			}
			AtomSoundManager.PlaySe( SeCue.button_touch );
			StartCoroutine( OpenDispInformation( data ) );
		}


		public void OnClickClose()
		{
			if ( !isInputEnable )
			{
				return;
			}
			AtomSoundManager.PlaySe( SeCue.button_cancel );
			// With a detail open, close returns to the list; otherwise the finish handler runs
			// once and is removed, so further presses do nothing more.
			if ( IsDispInformation() )
			{
				StartCoroutine( CloseDispInformation() );
			}
			else if ( null != OnFinishEvent )
			{
				OnFinishEvent();
				OnFinishEvent = null;
			}
		}
	}
}
