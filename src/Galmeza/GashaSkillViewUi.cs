/*
 * Lists a card's skills. Initialize looks up the card's six skill ids in order, builds one row
 * from the hidden row template for each skill found, and scrolls back to the top. Rows from the
 * previous call are destroyed first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
namespace Galmeza
{
    public class GashaSkillViewUi : CustomMonoBehaviour
    {
		[SerializeField]
		private GameObject dispArea;
		[SerializeField]
		private GameObject chargeTimePrefab;
		[SerializeField]
		private GameObject emblemPrefab;
		[SerializeField]
		private ScrollRect scrollRect;

        /// <summary>選択されているカード</summary>
        private UserCardDto selectCard;

        ///<summary>カードに設定されているスキル</summary>
        [SerializeField]private MSkill[] skill;

        /// <summary>Save Skill Info</summary>
        private List<GameObject> addSkillInfo = new List<GameObject>();

		public void Initialize( UserCardDto card)
		{
			this.selectCard = card;
			//prefabを消しておく。
			chargeTimePrefab.SetActive(false);
			emblemPrefab.SetActive(false);

			// This order fixes each row's slot index, which GashaSkillVewDataUi uses to pick the
			// matching attribute.
			this.skill = new MSkill[]{
				MasterDataSkill.GetSKillData(card.mCard.bsid1),
				MasterDataSkill.GetSKillData(card.mCard.bsid2),
				MasterDataSkill.GetSKillData(card.mCard.bsid3),
				MasterDataSkill.GetSKillData(card.mCard.bsid4),
				MasterDataSkill.GetSKillData(card.mCard.ssid1),
				MasterDataSkill.GetSKillData(card.mCard.ssid2),
				};

            using (List<GameObject>.Enumerator enumerator = this.addSkillInfo.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    Destroy(enumerator.Current);
                }
            }

			for(int i = 0; i < this.skill.Length; i++)
			{
				// Slots with no skill data get no row, but later rows keep their original index: a
				// missing third skill leaves rows for indices 0, 1, 3, 4 and 5.
				if(this.skill[i] != null)
				{
					var dispInfo = GameObject.Instantiate(chargeTimePrefab);
					dispInfo.transform.SetParent(dispArea.transform);
					dispInfo.transform.localScale = Vector3.one;
					dispInfo.SetActive(true);
					var dispInfoUi = dispInfo.GetComponent<GashaSkillVewDataUi>();
					dispInfoUi.Initialize(card, this.skill[i], i);
					addSkillInfo.Add(dispInfo);
				}
			}
			InitScroll();
		}


		/// <summary>
		/// スクロールビューの位置を初期化する
		/// </summary>
		public void InitScroll()
		{
			// 1 is the top position of a vertical ScrollRect.
			this.scrollRect.verticalNormalizedPosition = 1f;
		}
    }
}
