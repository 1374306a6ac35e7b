/*
 * Rebuilds the legendia icon list for the current check mode. It destroys earlier clones of the
 * hidden template and clones it once per owned legendia that passes the filter, then shows the
 * empty text when none did.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	public class LegendiaCheckBrowse : CustomMonoBehaviour
	{
		[SerializeField]
		private GameObject legendiaIconObject;

		[SerializeField]
		private GameObject nonePossessionText;

		public Action<UserLgdDto> OnClicLegendiaIconEvent;

		private List<LegendiaIcon> addLegendiaList = new List<LegendiaIcon>();

		public void Load()
		{
			legendiaIconObject.SetActive( false );

			// 表示済みのレジェンダリアリスト初期化
			var cnt = addLegendiaList.Count;
			for ( int index = 0; index < cnt; index++ )
			{
				Destroy( addLegendiaList[index].gameObject );
			}
			addLegendiaList.Clear();

			//レジェンダリアアイコン生成
			List<UserLgdDto> legendiaList = DeckManager.GetAllUserLegendia();
			cnt = legendiaList.Count;
			for ( int i = 0; i < cnt; i++ )
			{
				// Entries missing either the user record or its master data are skipped.
				if ( null == legendiaList[i] )
				{
					continue;
				}

				//noneでない場合はタイプ確認
				if ( null == legendiaList[i].mLegendia )
				{
					continue;
				}

				//No.0でない場合はタイプ確認
				if ( 0 != legendiaList[i].mLegendia.lgdType )
				{
					//バトルかノーマルか独自レジェンダリアの切り替え
					if ( SceneChangeManager.LegendiaCheckSceneType != legendiaList[i].mLegendia.lgdType )
					{
						continue;
					}
				}

				//怪人アイコンプレファブ複製（ボタンに設定されたイベントを残すためComponentでコピー、layoutSortなどのScript利用も実行させるためSetActive(true)）
				GameObject clone = Instantiate( legendiaIconObject );
				clone.transform.SetParent( legendiaIconObject.transform.parent, false );
				clone.SetActive( true );

				// 怪人アイコンを設定
				var icon = clone.GetComponent<LegendiaIcon>();
				icon.Initialize( legendiaList[i], OnClicLegendiaIconEvent );

				// 表示した怪人リストに追加
				addLegendiaList.Add( icon );
			}

			// レジェンダリア何もない場合、
			if ( null != nonePossessionText )
			{
				nonePossessionText.SetActive( 0 == addLegendiaList.Count );
			}
		}
	}
}
