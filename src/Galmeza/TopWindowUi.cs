/*
 * Load copies the name, level and gem count from PlayerManager into the texts once. The bar
 * changes only when Load runs again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// The player's info bar: name, level and gems.
    /// </summary>
    public class TopWindowUi : CustomMonoBehaviour
    {
        [SerializeField]
        private Text nameText;
        [SerializeField]
        private Text levelText;
        [SerializeField]
        private Text gemText;

        public void Load()
        {
            var info = PlayerManager.UserInfo;
            nameText.text = info.name;
            // A level of 12 is shown as "Lv.12".
            levelText.text = "Lv." + info.level;
            gemText.text = PlayerManager.UserGem.gemQuantity.ToString();
        }
    }
}
