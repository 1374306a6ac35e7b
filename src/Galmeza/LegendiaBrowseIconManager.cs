/*
 * Shows one icon per user legendia from DeckManager, each cloned from a hidden template. Load
 * destroys the previous clones and builds new ones; Initialize only re-binds the existing icons in
 * place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	public class LegendiaBrowseIconManager : CustomMonoBehaviour
	{
		[SerializeField]
		private GameObject legendiaIconObject;

		public Action<UserLgdDto> OnClickLegendiaIconEvent;

		private List<UserLgdDto> LegendiaList;
		private List<LegendiaIcon> legendiaIconList = new List<LegendiaIcon>();

		public void Load()
		{
			LegendiaList = DeckManager.GetAllUserLegendia();

			// 怪人アイコンプレファブ無効
			legendiaIconObject.SetActive( false );
			// 表示済みの怪人リスト初期化
			for (  var i = legendiaIconList.Count;
					0 < i;
					--i )
			{
				Destroy( legendiaIconList[i - 1].gameObject );
			}
			legendiaIconList.Clear();
			for (  var i = 0;
					LegendiaList.Count > i;
					 ++i )
			{
				// 怪人アイコンプレファブ複製（ボタンに設定されたイベントを残すためComponentでコピー、lyoutSortなどのScript利用も実行させるためSetActive(true)）
				var clone = Instantiate( legendiaIconObject );
				// Passing false keeps the clone's local layout under the template's parent instead
				// of its world position.
				clone.transform.SetParent( legendiaIconObject.transform.parent, false );
				clone.SetActive( true );

				// 怪人アイコンをCommonAssetsイベント設定
				LegendiaIcon legendiaIcon = clone.GetComponentInChildren<LegendiaIcon>();
				legendiaIcon.Initialize( LegendiaList[i], OnClickLegendiaIconEvent );

				// 表示した怪人リストに追加
				legendiaIconList.Add( legendiaIcon );
			}
		}

		public void Initialize()
		{
			List<UserLgdDto> LegendiaList = DeckManager.GetAllUserLegendia();
			for ( int i = 0; legendiaIconList.Count > i; i++ )
			{
				// Entries are matched by index, so the list from DeckManager must hold at least as
				// many items as there are icons.
				legendiaIconList[i].Initialize( LegendiaList[i], OnClickLegendiaIconEvent );
			}
		}
	}
}
