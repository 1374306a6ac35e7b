/*
 * Runs the legendia check scene. Initialize preloads the tutorial and emblem assets, builds the
 * tabs and icon list, and reopens the status dialog when SceneChangeManager.SelectLegendiaId is
 * set; OnStart then lets the back key act. Clicks from the UI, the icon list and the dialog reach
 * the handlers below through subscriptions made in OnEnable and dropped in OnDisable. The selected
 * id is kept in SceneChangeManager so equipping, and reopening after a scene change, can find the
 * same legendia.
 */
using Galmeza.Serialize;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Galmeza
{
	public class LegendiaCheckManager : SingletonMonoBehaviour<LegendiaCheckManager>, SceneInitializer
	{
		[SerializeField]
		private LegendiaCheckUI ui;

		[SerializeField]
		private LegendiaCheckBrowse diaCheckBrowse;

		[SerializeField]
		private LegendiaStatusDialog legendiaStatusDialog;

		private UserLgdDto selectMLegendia;

		private bool backKeyStart;

		private bool isPushBackKey;

		IEnumerator SceneInitializer.Initialize()
		{
			// 遷移先のシーンで使用するアセットを事前に読み込んでおく
			List<string> pathList = new List<string>();
			pathList.Add( AssetBundleUtility.GetAssetBundlePath( AssetBundleType.tutorial, "tutorial_19" ) );
			pathList.Add( AssetBundleUtility.GetAssetBundlePath( AssetBundleType.tutorial, "tutorial_20" ) );
			var galmezaNum = TextManager.GetExternalConstxtText("GalmezaCount", 40);
			// The loop is inclusive, so with the default count of 40 it queues 41 emblem paths,
			// indexes 0 to 40.
			for ( var i = 0; i <= galmezaNum; ++i )
			{
				pathList.Add( GalmezaLogoManager.GetGalmezaEmblemAssetPath( i ) );
			}
			yield return StartCoroutine( ResourceManager.LoadAssets( pathList.ToArray() ) );


			//ボタン押下の禁止
			backKeyStart = false;

			//リストの生成など
			ui.Initialize();
			diaCheckBrowse.Load();

			//詳細情報が存在する場合のみ
			if ( SceneChangeManager.SelectLegendiaId != 0 )
			{
				//表示情報の格納
				UserLgdDto dia = DeckManager.GetLegendia( SceneChangeManager.SelectLegendiaId );
				legendiaStatusDialog.Initialize( dia );

				//演出開始
				legendiaStatusDialog.OpenDialog();
			}

			AtomSoundManager.LoadSe( SeCueSheet.Common, true );
			yield break;
		}


		/// <summary>
		/// 演出スキップ用
		/// </summary>
		/// <returns></returns>
		IEnumerator SceneInitializer.OnStart()
		{
			//ボタン押下を許可
			backKeyStart = true;

			yield break;
		}

		// Update is called once per frame
		void Update()
		{
			BackKeyInput();
		}

		/// <summary>
		/// 戻るボタン
		/// </summary>
		private void BackKeyInput()
		{
			if ( false == backKeyStart )
			{
				return;
			}

			//Dialog 表示中は実行しない
			if ( true == SystemDialog.IsOpen )
			{
				return;
			}

			//Andoroid 用に戻るを実装
			if ( Input.GetKey( KeyCode.Escape ) )
			{
				// One press of Escape acts once; holding it does nothing more until it is
				// released.
				if ( false == isPushBackKey )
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





		void OnEnable()
		{
			ui.OnClickBackEvent += OnClickBack;
			ui.OnClickTabEvent += OnClickTab;
			legendiaStatusDialog.OnClickCloseEvent += OnClickBack;
			legendiaStatusDialog.OnClickEquipEvent += OnClickEquip;

			diaCheckBrowse.OnClicLegendiaIconEvent += OnClickDiaStatus;
		}

		void OnDisable()
		{
			ui.OnClickBackEvent -= OnClickBack;
			ui.OnClickTabEvent -= OnClickTab;
			legendiaStatusDialog.OnClickCloseEvent -= OnClickBack;
			legendiaStatusDialog.OnClickEquipEvent -= OnClickEquip;

			diaCheckBrowse.OnClicLegendiaIconEvent -= OnClickDiaStatus;
		}

		void OnClickBack()
		{
			// Back first closes an open status dialog and leaves the scene only when none is open.
			if ( legendiaStatusDialog.IsOpen )
			{
				legendiaStatusDialog.CloseDialog();
			}
			else
			{
				SceneChangeManager.SceneChange( SceneID.LegendiaCheck, SceneChangeManager.LegendiaCheckReturnScene );
			}

			// SE再生
			AtomSoundManager.PlaySe( SeCue.button_cancel );
		}

		void OnClickTab( int type )
		{
			AtomSoundManager.PlaySe( SeCue.button_touch );

			//登録タイプ変更処理
			SceneChangeManager.LegendiaCheckSceneType = type;

			ui.Initialize();
			diaCheckBrowse.Load();
		}

		void OnClickDiaStatus( UserLgdDto lgd )
		{
			AtomSoundManager.PlaySe( SeCue.button_touch );

			// シーン間受け渡し用に、選択した怪人キャラのユニークID記憶
			SceneChangeManager.SelectLegendiaId = lgd.tUserLegendia.lgdId;

			//表示情報の格納
			legendiaStatusDialog.Initialize( lgd );

			//演出開始
			legendiaStatusDialog.OpenDialog();
		}

		void OnClickEquip()
		{
			AtomSoundManager.PlaySe( SeCue.button_touch );

			// シーン間受け渡し用に記憶されたキャラのユニークID、リストから怪人情報をユニークIDで検索して取得
			UserLgdDto dia = DeckManager.GetLegendia( SceneChangeManager.SelectLegendiaId );
			// Nothing happens when the stored id no longer matches a legendia.
			if ( dia == null )
			{
				return;
			}

			// 装備中になっていなかったら
			if ( !DeckManager.IsEquipDia( dia ) )
			{
				DeckManager.SetLegendia( dia, null, EquipComplate );
			}
			// 装備中だったら
			else
			{
				DeckManager.SetLegendia( null, dia, EquipComplate );
			}
		}

		void OnClickDeEquip()
		{
			AtomSoundManager.PlaySe( SeCue.button_touch );

			// シーン間受け渡し用に記憶されたキャラのユニークID、リストから怪人情報をユニークIDで検索して取得
			UserLgdDto dia = DeckManager.GetLegendia( SceneChangeManager.SelectLegendiaId );
			if ( dia == null )
			{
				return;
			}
			// 装備中だったら
			if ( DeckManager.IsEquipDia( dia ) )
			{
				DeckManager.SetLegendia( null, dia, EquipComplate );
			}
		}

		public void EquipComplate()
		{
			// 一覧再読み込み
			diaCheckBrowse.Load();
			// After the list reloads the dialog is closed; if it still reports open it is closed
			// again, otherwise the scene returns to LegendiaCheckReturnScene.
			legendiaStatusDialog.CloseDialog();

			if ( legendiaStatusDialog.IsOpen )
			{
				legendiaStatusDialog.CloseDialog();
			}
			else
			{
				SceneChangeManager.SceneChange( SceneID.LegendiaCheck, SceneChangeManager.LegendiaCheckReturnScene );
			}

			UserLgdDto dia = DeckManager.GetLegendia( SceneChangeManager.SelectLegendiaId );
			if ( dia == null )
			{
				return;
			}
		}
	}
}
