using UnityEngine;
using UnityEngine.Events;

namespace Galmeza
{
	public class GashaReviewDialogUi : BaseDialogUi
	{
		/// <summary>Buttom Instance Event : On Consent Click</summary>
		public void OnClickConsent()
		{
			// Opens the store page from external config, using the built-in URL when none is
			// configured.
			Application.OpenURL(TextManager.GetExternalConstxtText("GOOGLE_PLAY_URL", "market://details?id=com.example.cardgame"));
			CloseDialog();
		}

		/// <summary>Buttom Instance Event : On Refusal Click</summary>
		public void OnClickRefusal()
		{
			CloseDialog();
		}
	}
}
