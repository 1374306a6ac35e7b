using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    public class GashaPlayButtonData : CustomMonoBehaviour
    {
        /// <summary>
        /// Cost Resource Image
        /// </summary>
		[SerializeField]
		private Image costImage;

        /// <summary>
        /// Cost Resource Value
        /// </summary>
		[SerializeField]
		private Text costCount;

        /// <summary>
        /// Can Play ? Value
        /// </summary>
		[SerializeField]
		private Text playableNum;


        /// <summary>
        /// Invoke for init button components
        /// </summary>
        /// <param name="drawInfo">GashaDrawInfoDto</param>
        public void Initialize(GashaDrawInfoDto drawInfo) {
			// Hides the icon when no sprite resolves for the cost type and id, instead of showing
			// an empty image.
			this.costImage.sprite = IconManager.GetItemIcon(IconManager.largeIconTextureAssetPath(drawInfo.valueType, drawInfo.valueId)); // Drop Resource Load (SB / ITEM) 
            this.costImage.gameObject.SetActive (this.costImage.sprite != null);
            this.costCount.text = drawInfo.valueQuantity.ToString ();
            // Button label reads as "<n> draws", e.g. 10 gives "10回引く".
            this.playableNum.text = drawInfo.drawableQuantity.ToString() + "回引く";
        }
    }
}
