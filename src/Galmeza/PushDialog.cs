using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// Option dialog turning push notifications on or off: saved, and sent as the notification tag.
    /// The button of the current state is not interactable.
    /// </summary>
    public class PushDialog : BaseDialogUi
    {
        [SerializeField] private Button onButton;
        [SerializeField] private Button offButton;

        public IEnumerator Open()
        {
            Refresh(Data.Load(Data.Key.PUSH_NOTIFICATION, true));
            OpenDialog();
            yield break;
        }

        public void OnClickOn() { Set(true); }
        public void OnClickOff() { Set(false); }

        void Set(bool on)
        {
            Data.Save(Data.Key.PUSH_NOTIFICATION, on);
            PushManager.SendNotificationTag(on);
            Refresh(on);
        }

        void Refresh(bool on)
        {
            onButton.interactable = !on;
            offButton.interactable = on;
        }
    }
}
