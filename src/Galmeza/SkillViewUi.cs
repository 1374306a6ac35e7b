/*
 * Looks up the card master's six skill ids and writes the names of the skills that are found into
 * one text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// The status dialog's skills: the names of the card's skills, one a line.
    /// </summary>
    public class SkillViewUi : CustomMonoBehaviour
    {
        [SerializeField]
        private Text skillText;

        public void Initialize(UserCardDto card)
        {
            var names = new List<string>();
            // The four bsid slots come first, then the two ssid slots. An id the skill lookup
            // answers with null is skipped, so a card with no known skills gives an empty text.
            foreach (var sid in new[] { card.mCard.bsid1, card.mCard.bsid2, card.mCard.bsid3, card.mCard.bsid4, card.mCard.ssid1, card.mCard.ssid2 })
            {
                var skill = MasterDataSkill.GetSKillData(sid);
                if (skill != null)
                {
                    names.Add(skill.name);
                }
            }
            skillText.text = string.Join("\n", names);
        }
    }
}
