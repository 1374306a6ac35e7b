/*
 * Fills one row of the skill list with the skill's name, its weapon attribute in brackets, its
 * description and its charge time. It also keeps the card, skill and slot index, which are exposed
 * through read-only properties.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    public class GashaSkillVewDataUi : CustomMonoBehaviour
    {
		[SerializeField]
		private Text nameText;
		[SerializeField]
		private Text chargeTimeText;
		[SerializeField]
		private Text descriptionText;
		[SerializeField]
		private Text emblemCountText;

		/// <summary>このスキル情報を持っているカードデータ</summary>
		private UserCardDto	selectCard;
		///<summary>このスキルの元となるデータ</summary>
		private MSkill			skillData;
		///<summary>このスキルが何番目に設定されているスキルか</summary>
		private int			skillIndex;

		public UserCardDto	SelectCard { get { return selectCard; } }
		public MSkill			SkillData { get { return skillData; } }
		public int			SkillIndex { get { return skillIndex; } }

		/// <summary>
		/// UIの初期化
		/// </summary>
		/// <param name="card">スキルを持っているカードデータ</param>
		/// <param name="skill">何のスキルか</param>
		/// <param name="index">何番目に設定されているスキルか</param>
		public void Initialize( UserCardDto card, MSkill skill, int index )
		{
			this.selectCard = card;
			this.skillData = skill;
			this.skillIndex = index;

			// Slot order matches the skill array built by GashaSkillViewUi: indices 0 to 3 are the
			// bsw attributes, 4 and 5 the ssw ones.
			int[] attributes = new int[]{card.mCard.bswAttribute1,card.mCard.bswAttribute2,card.mCard.bswAttribute3,card.mCard.bswAttribute4,card.mCard.sswAttribute1,card.mCard.sswAttribute2};

			this.nameText.text = skillData.name + Weapon.getAttributeName((Weapon.Attribute)attributes[index],"【","】");
			this.descriptionText.text = skillData.description;
			if(chargeTimeText != null)
			{
				// Pads to two digits: ct 5 shows 05, and 12 stays 12.
				this.chargeTimeText.text = skill.ct.ToString().PadLeft(2,'0');
			}
		}
    }
}
