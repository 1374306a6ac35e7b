/*
 * Sets up the two legendia check tabs and turns tab clicks into mode numbers through indexToType,
 * where tab 0 is type 2 and tab 1 is type 1.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MiniJSON;
using Galmeza.Serialize;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

namespace Galmeza
{
	public class LegendiaCheckUI : CustomMonoBehaviour
	{
		#region Serialize Fields
		[SerializeField]
		private ScrollRect scrollRect;

		[SerializeField]
		private List<GameObject> enableTab;

		[SerializeField]
		private List<GameObject> disableTab;
		#endregion Serialize Fields

		public event Action OnClickBackEvent;
		public event Action<int> OnClickTabEvent;

		private List<string> tabText = new List<string>();

		// タブ番号からシーンタイプ（バトル、通常）への変換
		private int[] indexToType = new int[]
		{
			2,
			1
		};

		#region PublicMethod
		public void Initialize()
		{
			// The list scrolls back to its top each time the tabs are rebuilt.
			scrollRect.verticalNormalizedPosition = 1;

			// テキスト内容決定
			tabText.Clear();
			// 登録画面のバトルレジェンダリアでは通常レジェンダリアタブが表示されない
			if ( SceneChangeManager.AddDeckFlag == true )
			{
				tabText.Add( TextManager.GetExternalConstxtText( "LegendiaCheckModeBattle", "バトル" ) );
			}
			else
			{
				tabText.Add( TextManager.GetExternalConstxtText( "LegendiaCheckModeBattle", "バトル" ) );
				tabText.Add( TextManager.GetExternalConstxtText( "LegendiaCheckModeNormal", "通常" ) );
			}

			// タブ差し替え処理
			var typeIndex = 0;
			// typeIndex is the tab whose type equals the current mode, and stays 0 when no entry
			// matches; for mode 1 it becomes 1.
			for ( var i = 0; i < indexToType.Length; ++i )
			{
				if ( indexToType[i] == SceneChangeManager.LegendiaCheckSceneType )
				{
					typeIndex = i;
					break;
				}
			}

			// 有効タブのテキスト、表示状態決定
			for ( var i = 0; i < enableTab.Count; ++i )
			{
				var activeTab = ( typeIndex == i );
				enableTab[i].SetActive( activeTab );
				if ( i < tabText.Count )
				{
					Text text = enableTab[i].GetComponentInChildren<Text>( true );
					text.text = tabText[i];
				}
			}

			// 無効タブのテキスト、表示状態決定
			for ( var i = 0; i < disableTab.Count; ++i )
			{
				// An inactive tab button shows only for an unselected tab that has a label.
				var activeTab = typeIndex != i && tabText.Count > i;
				disableTab[i].SetActive( activeTab );
				if ( i < tabText.Count )
				{
					Text text = disableTab[i].GetComponentInChildren<Text>( true );
					text.text = tabText[i];
				}
			}

			// 各タブの初回表示時にチュートリアルを表示
			switch ( typeIndex )
			{
				case 0:
					// Each tab's tutorial shows once: the flag is sent to ServerData with an empty
					// callback and the tutorial starts straight away.
					if ( !ServerData.Get<bool>( "Tutorial_BattleLegendia", false ) )
					{
						ServerData.RequestAddData( "Tutorial_BattleLegendia", true, () =>
						{
						} );
						TutorialManager.SetTutorial( TutorialManager.TutorialType.TutorialBattleLegendia );
					}
					break;
				case 1:
					if ( !ServerData.Get<bool>( "Tutorial_EquipLegendia", false ) )
					{
						ServerData.RequestAddData( "Tutorial_EquipLegendia", true, () =>
						{
						} );
						TutorialManager.SetTutorial( TutorialManager.TutorialType.TutorialNormalLegendia );
					}
					break;
			}
		}

		public void OnClickBack()
		{
			if ( null != this.OnClickBackEvent )
			{
				OnClickBackEvent();
			}
		}

		public void OnClickTab( int index )
		{
			if ( null != OnClickTabEvent )
			{
				// index must be 0 or 1, within the length of indexToType.
				OnClickTabEvent( indexToType[index] );
			}
		}

		#endregion PublicMethod
	}
}
