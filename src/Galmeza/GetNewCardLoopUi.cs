using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// The draw reveal: shows one drawn card at a time and waits for a tap on the screen (OnClickScreen) before going on.
	/// </summary>
	public class GetNewCardLoopUi : CustomMonoBehaviour
	{
		[SerializeField] GameObject cardRoot;
		[SerializeField] GameObject thunderEffect;
		[SerializeField] GameObject newCardIcon;
		[SerializeField] Text cardNameText;
		[SerializeField] Text rarityText;

		bool isTapped;

		/// <summary>演出ルートの表示切替 (true at the first card, false after the last)</summary>
		public event Action<bool> GetNewCardUiRootEnableEvent;
		/// <summary>タップ案内の表示切替</summary>
		public event Action<bool> DisplayTapNaviEvent;
		/// <summary>終了画面のタップ (the reveal itself is finished by GashaManager.showGashaResult)</summary>
		public event Action GetCardFinishScreenOnClickEvent;

		public void Init()
		{
			isTapped = false;
			cardRoot.SetActive(false);
			EffectOjectOff();
		}

		public void EffectOjectOff()
		{
			thunderEffect.SetActive(false);
		}

		/// <summary>ガシャ開始の演出</summary>
		public void callThunder()
		{
			thunderEffect.SetActive(true);
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		public void OnClickScreen()
		{
			isTapped = true;
		}

		/// <summary>
		/// One drawn card: opens the reveal on the first, shows the card, waits for a tap, closes the reveal after the last.
		/// </summary>
		public IEnumerator GetNewCardLoop(DrawnCardDto drawn, bool firstCard, bool nextCard)
		{
			if (firstCard && GetNewCardUiRootEnableEvent != null) { GetNewCardUiRootEnableEvent(true); }
			EffectOjectOff();

			UserCardDto card = drawn.afterUserCardDto;
			cardRoot.SetActive(true);
			cardNameText.text = card.mCard.name;
			rarityText.text = new string('★', card.mCard.rarity);
			newCardIcon.SetActive(drawn.beforeUserCardDto == null);

			isTapped = false;
			if (DisplayTapNaviEvent != null) { DisplayTapNaviEvent(true); }
			while (!isTapped) { yield return null; }
			if (DisplayTapNaviEvent != null) { DisplayTapNaviEvent(false); }

			cardRoot.SetActive(false);
			if (!nextCard && GetNewCardUiRootEnableEvent != null) { GetNewCardUiRootEnableEvent(false); }
		}
	}
}
