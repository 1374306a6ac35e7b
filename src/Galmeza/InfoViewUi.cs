/*
 * Fills three labels from a UserCardDto: the card's name, its mGalmeza name and one star per
 * rarity point.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// The status dialog's card info: name, squad and rarity.
    /// </summary>
    public class InfoViewUi : CustomMonoBehaviour
    {
        [SerializeField]
        private Text nameText;
        [SerializeField]
        private Text galmezaText;
        [SerializeField]
        private Text rarityText;

        public void Initialize(UserCardDto card)
        {
            nameText.text = card.mCard.name;
            galmezaText.text = card.mGalmeza.name;
            // Rarity 3 gives "★★★"; rarity 0 gives an empty label.
            rarityText.text = new string('★', card.mCard.rarity);
        }
    }
}
