/*
 * A purchase dialog that opens with the pack option shown and the single and confirmation panels
 * hidden, and forwards purchase taps to subscribers.
 */
using UnityEngine;
using System;

namespace Galmeza
{
	public class PurchaseDialogUi : BaseDialogUi {

		public event System.Action OnClickPurchaseEvent;

		[SerializeField] GameObject ProductPack;
		[SerializeField] GameObject ProductSingle;
		[SerializeField] GameObject AskToBuy;

		public void Initialize()
		{
			//購入選択肢表示
			ProductPack.SetActive(true);
			ProductSingle.SetActive(false);
			AskToBuy.SetActive(false);
		}

		public void OnClickPurchase()
		{
			if (OnClickPurchaseEvent != null) {
				OnClickPurchaseEvent();
			}
		}

		public void OnClickClose()
		{
			// Closing plays no sound here.
			this.CloseDialog();
		}
	}
}
