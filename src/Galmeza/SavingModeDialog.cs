using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// Option dialog turning power saving on or off: saved, and the frame rate lowered while it is on.
    /// The button of the current state is not interactable.
    /// </summary>
    public class SavingModeDialog : BaseDialogUi
    {
        [SerializeField] private Button onButton;
        [SerializeField] private Button offButton;

        public static bool IsSavingMode()
        {
            return Data.Load(Data.Key.SAVING_MODE, false);
        }

        public static void Apply(bool on)
        {
            Application.targetFrameRate = on ? 30 : 60;
        }

        public IEnumerator Open()
        {
            Refresh(IsSavingMode());
            OpenDialog();
            yield break;
        }

        public void OnClickOn() { Set(true); }
        public void OnClickOff() { Set(false); }

        void Set(bool on)
        {
            Data.Save(Data.Key.SAVING_MODE, on);
            Apply(on);
            Refresh(on);
        }

        void Refresh(bool on)
        {
            onButton.interactable = !on;
            offButton.interactable = on;
        }
    }
}
