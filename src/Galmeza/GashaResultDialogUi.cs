/*
 * Shows the cards from a finished draw and offers to draw again. Initialise fills the grid with
 * one cloned item per card. It then chooses between single-only and single-plus-multiple buttons
 * from the gacha's draw options, and shows the first option's cost icon with the player's held
 * quantity. The draw-again handlers store the chosen draw option in the page's gashaDraw before
 * raising their events, and GashaManager answers those events by opening the confirm dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
namespace Galmeza
{
	public class GashaResultDialogUi : BaseDialogUi
	{
		[SerializeField] private GashaUi ui;
		[SerializeField]
		private GameObject singleGasha;
		[SerializeField]
		private GameObject multipleGasha;	
		[SerializeField]
		private Button singleGashaButton;

		[SerializeField]
		private Button multiGashaButton;

		[SerializeField]
		private Image costIcon;

		[SerializeField]
		private Text costNum;

		[SerializeField]
		public RectTransform m_ItemBase;
		
		[SerializeField]
		public RectTransform ResultBase;
        
        private GashaInfoDto gashaInfo;

		/// <summary>
		/// Optional; called only by OnclickClose, after the dialog closes.
		/// </summary>
		private Action callback;

		private static Dictionary<string,int> crj;

        public event Action OnClickSingleGashaEvent;
        public event Action OnClickMultipleGashaEvent;

	    public void Initialise(List<DrawnCardDto> getCards ,GashaInfoDto gashaInfo, Action callback = null )
	    {
	        this.gashaInfo = gashaInfo;
	        this.callback = callback;
	        // ガチャ結果の一覧
            if ( ResultBase == null ) return;
            // Hides every existing child except one named Cards, so clones left from an earlier
            // result are hidden rather than destroyed.
            foreach (Transform child in ResultBase.transform) {
                if( !(child.gameObject.name == "Cards") )child.gameObject.SetActive (false);
			}
			var cards = new List<UserCardDto>();
			// Uses the card's after-draw state when present and falls back to the before state, so
			// the list keeps one entry per drawn card, in order.
			for(int j = 0; j< getCards.Count; j++)
			{
				if(getCards[j].afterUserCardDto != null)
				{
					cards.Add(getCards[j].afterUserCardDto);
				}
				else
				{
					cards.Add(getCards[j].beforeUserCardDto);
				}
			}
			// The template is hidden first so only the clones below appear; each clone is shown
			// and given its index into cards.
			m_ItemBase.gameObject.SetActive(false);
			for(int i = 0; i < getCards.Count; i++)
			{
				RectTransform itemRect = Instantiate(m_ItemBase);
				itemRect.transform.SetParent(ResultBase.transform, false);
				itemRect.transform.localScale = UnityEngine.Vector3.one;
				itemRect.gameObject.SetActive(true);
				Item item = itemRect.GetComponentInChildren<Item>();
						item.cardIconManager = this.GetComponent <CardIconManager>();
				item.UpdateItem(i, cards);				
			}

			var isOneTime = false;
	        // With two or more options, the multiple button is shown unless the second option can
	        // be drawn just once. For example, a second option with drawableQuantity 1 gives the
	        // single button only.
	        if ( gashaInfo.listGashaDrawInfoDto.Count > 1 )	isOneTime = gashaInfo.listGashaDrawInfoDto[1].drawableQuantity == 1;

			if ( gashaInfo.listGashaDrawInfoDto.Count < 2 || isOneTime ) {
				this.multipleGasha.SetActive(false);
				this.singleGashaButton.gameObject.SetActive(true);
				singleGashaButton.GetComponent<GashaPlayButtonData>().Initialize(gashaInfo.listGashaDrawInfoDto[0]);
			} else {
				this.multipleGasha.SetActive(true);
				this.singleGashaButton.gameObject.SetActive(true);
				singleGashaButton.GetComponent<GashaPlayButtonData>().Initialize(gashaInfo.listGashaDrawInfoDto[0]);
                this.multiGashaButton.gameObject.SetActive(true);
                multiGashaButton.GetComponent<GashaPlayButtonData>().Initialize(gashaInfo.listGashaDrawInfoDto[1]);
			}

			// ドロップリソース画像読み込み(SB/ITEM)
			this.costIcon.sprite = IconManager.GetItemIcon(
				IconManager.largeIconTextureAssetPath (gashaInfo.listGashaDrawInfoDto[0].valueType, gashaInfo.listGashaDrawInfoDto[0].valueId)
				);
			this.costIcon.gameObject.SetActive (this.costIcon.sprite != null);

			// GEM shows the gem total and ITEM shows the owned count, 0 if none; any other type
			// leaves the previous text.
			switch(gashaInfo.listGashaDrawInfoDto[0].valueType)
			{
				case "GEM":
					costNum.text = "所持数:" + PlayerManager.UserInfo.gemQuantity.ToString();
					break;
				case "ITEM":
					var quantity = 0;
					if(PlayerManager.IsItem(gashaInfo.listGashaDrawInfoDto[0].valueId))
					{
						quantity = PlayerManager.GetItemCount(gashaInfo.listGashaDrawInfoDto[0].valueId);
					}
					costNum.text = "所持数:" + quantity;
					break;
			}
		}

		public void OnclickClose()
		{
			AtomSoundManager.PlaySe(SeCue.button_cancel);
			CloseDialog ();
			if (callback != null)
				callback ();
        }

		public void RetryGasha()
		{
            CloseDialog();
		}

		// シングルガシャ実施 
		public void OnClickSingleGasha() {
			
			if (this.OnClickSingleGashaEvent != null) {
				// Set before raising the event because the handler reads ui.gashaDraw to fill the
				// confirm dialog. Nothing is stored when no handler is subscribed, though the
				// sound still plays.
				ui.gashaDraw = gashaInfo.listGashaDrawInfoDto[0];
				this.OnClickSingleGashaEvent ();
			}
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		// マルチガシャ実施 
		public void OnClickMultipleGasha() {
			if (this.OnClickMultipleGashaEvent != null) {
				ui.gashaDraw = gashaInfo.listGashaDrawInfoDto[1];
				this.OnClickMultipleGashaEvent ();
			}
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}
	}
}
