using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// A line-up card's details: name, rarity and one row per skill (GashaSkillViewUi).
	/// </summary>
	public class GashaCardStatusDialogUi : BaseDialogUi
	{
		[SerializeField] Text nameText;
		[SerializeField] Text rarityText;
		[SerializeField] GashaSkillViewUi skillViewUi;

		public void Initialize(UserCardDto card)
		{
			nameText.text = card.mCard.name;
			rarityText.text = new string('★', card.mCard.rarity);
			skillViewUi.Initialize(card);
		}

		public void OnClickClose()
		{
			AtomSoundManager.PlaySe(SeCue.button_cancel);
			CloseDialog();
		}
	}
}
