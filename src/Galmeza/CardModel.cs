using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// A card's picture, with the signboard (kanban) frame when the player owns the card. A picture
    /// not loaded yet is loaded while the model is shown.
    /// </summary>
    public class CardModel : CustomMonoBehaviour
    {
        [SerializeField]
        private Image cardImage;
        [SerializeField]
        private GameObject kanban;

        private string path;

        public void SetCard(MCard card, bool activeKanban)
        {
            kanban.SetActive(activeKanban);
            path = AssetBundleUtility.GetAssetBundlePath(AssetBundleType.cards, card.strCid);
            Show();
        }

        void OnEnable()
        {
            Show();
        }

        void Show()
        {
            if (path == null)
            {
                return;
            }
            cardImage.sprite = ResourceManager.GetAsset<Sprite>(path);
            if (cardImage.sprite == null && gameObject.activeInHierarchy)
            {
                StartCoroutine(ResourceManager.LoadAssets(new[] { path }, Show));
            }
        }
    }
}
