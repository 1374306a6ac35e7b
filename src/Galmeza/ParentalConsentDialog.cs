using System;

namespace Galmeza
{
	/// <summary>
	/// Asks a minor to confirm a parent's consent before buying.
	/// </summary>
	public class ParentalConsentDialog : BaseDialogUi
	{
		public event Action OnClickConsentEvent;
		public event Action OnClickDoNotBuyEvent;

		public void OnClickConsent()
		{
			if (OnClickConsentEvent != null)
			{
				OnClickConsentEvent();
			}
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		public void OnClickDoNotBuy()
		{
			if (OnClickDoNotBuyEvent != null)
			{
				OnClickDoNotBuyEvent();
			}
			AtomSoundManager.PlaySe(SeCue.button_cancel);
		}
	}
}
