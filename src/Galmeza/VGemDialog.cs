using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// Option dialog showing the player's V gems as the server has them now: paid and free.
    /// </summary>
    public class VGemDialog : BaseDialogUi
    {
        [SerializeField] private Text payGemText;
        [SerializeField] private Text freeGemText;

        public IEnumerator Open()
        {
            var isLoading = true;
            var pack = Api.CreateReqeustQueuePack(() => { isLoading = false; }, () => { isLoading = false; });
            PlayerManager.LoadUserInfo(pack);
            Api.StartReqeustQueuePack(pack);
            while (isLoading)
            {
                yield return null;
            }
            var gem = PlayerManager.UserGem;
            payGemText.text = gem.payGemQuantity.ToString();
            freeGemText.text = (gem.gemQuantity - gem.payGemQuantity).ToString();
            OpenDialog();
        }
    }
}
