using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// Option dialog choosing the graphic quality (0 low, 1 middle, 2 high), saved in ConfigData.
    /// The button of the chosen quality is not interactable.
    /// </summary>
    public class ImageQualityDialog : BaseDialogUi
    {
        [SerializeField] private Button lowButton;
        [SerializeField] private Button middleButton;
        [SerializeField] private Button highButton;

        public IEnumerator Open()
        {
            Refresh(SoundSettingDialog.LoadConfig().graphicQuality);
            OpenDialog();
            yield break;
        }

        public void OnClickQuality(int quality)
        {
            var config = SoundSettingDialog.LoadConfig();
            config.graphicQuality = Math.Min(2, Math.Max(0, quality));
            Data.Save(Data.Key.CONFIG, config);
            Refresh(config.graphicQuality);
        }

        void Refresh(int quality)
        {
            lowButton.interactable = quality != 0;
            middleButton.interactable = quality != 1;
            highButton.interactable = quality != 2;
        }
    }
}
