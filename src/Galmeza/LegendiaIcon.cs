/*
 * Displays one legendia as an icon and reports clicks. The first Initialize takes an owned
 * legendia with a click callback and also sets the equipped label. The second takes only master
 * data, clears the owned record and leaves the callback as it was, so a later click passes null.
 * OnClick hands the stored record to the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	public class LegendiaIcon : CustomMonoBehaviour
	{
		/// <summary>
		/// 怪人アイコン用イメージ画像
		/// </summary>
		[SerializeField]
		private Image legendiaImage = null;

		/// <summary>
		/// 怪人名用テキスト
		/// </summary>
		[SerializeField]
		private Text nameText = null;

		/// <summary>
		/// 怪人装備中テキスト
		/// </summary>
		[SerializeField]
		private GameObject equipText = null;

		[SerializeField]
		private EmblemModel emblemModel = null;

		[SerializeField]
		private LegendiaModel legendiaModel = null;

		// プレイヤー所持情報
		UserLgdDto legendia;
		public UserLgdDto Legendia{ get { return legendia; } }

		// クリック時に呼び出す処理
		private Action<UserLgdDto> selectCallback;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="lgd">プレイヤーの所持怪人情報</param>
		public void Initialize( UserLgdDto lgd, Action<UserLgdDto> selectCallback )
		{
			this.legendia = lgd;

			// With a null record nothing is drawn and only the callback is replaced.
			if ( legendia != null )
			{
				// 怪人名変更
				if ( nameText != null )
				{
					nameText.text = legendia.mLegendia.name;
				}

				// 怪人情報から顔画像取得
				if ( legendiaModel != null )
				{
					legendiaModel.SetLegendia( lgd.mLegendia );
					legendiaImage.enabled = false;
				}
				else if ( legendiaImage != null )
				{
					legendiaImage.sprite = LegendiaSpritManager.GetSprite( legendia.mLegendia.lgdId );
				}

				// 怪人情報から名称背景画像取得
				if ( emblemModel != null )
				{
					// The emblem always uses the red colour with the legendia's sid.
					emblemModel.SetEmblem( Character.Color.RED, lgd.mLegendia.sid );
				}

				// 怪人情報から装備中テキスト取得
				if ( SceneChangeManager.AddDeckFlag )
				{
					if ( equipText != null )
					{
						bool enable = DeckManager.IsEquipDia( lgd );
						equipText.SetActive( enable );
					}
				}
				else
				{
					equipText.SetActive( false );
				}
			}

			// クリック時のコールバック設定
			this.selectCallback = selectCallback;
		}

		/// <summary>
		/// 十二星座会議モード時用怪人リスト初期化
		/// </summary>
		public void Initialize( MLegendia lgd )
		{
			this.legendia = null;

			// 怪人名変更
			if ( nameText != null )
			{
				nameText.text = lgd.name;
			}

			if ( legendiaModel != null )
			{
				legendiaModel.SetLegendia( lgd );
				legendiaImage.enabled = false;
			}
			else if ( legendiaImage != null )
			{
				legendiaImage.sprite = LegendiaSpritManager.GetSprite( lgd.lgdId );
			}

			if ( emblemModel != null )
			{
				// 怪人情報から名称背景画像取得
				emblemModel.SetEmblem( Character.Color.RED, lgd.sid );
			}
		}

		public void DispName( bool enable )
		{
			nameText.gameObject.SetActive( enable );
		}

		/// <summary>
		/// クリック（Button.OnClick)
		/// </summary>
		public void OnClick()
		{
			// 登録された処ｒを実行
			if ( null != selectCallback )
			{
				selectCallback( legendia );
			}
		}
	}
}
