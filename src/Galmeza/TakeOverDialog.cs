using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// Option dialog showing the account's UUID, to carry the account to another device.
    /// </summary>
    public class TakeOverDialog : BaseDialogUi
    {
        [SerializeField] private Text uuidText;

        public IEnumerator Open()
        {
            uuidText.text = PlayerManager.UserInfo.uuid;
            OpenDialog();
            yield break;
        }
    }
}
