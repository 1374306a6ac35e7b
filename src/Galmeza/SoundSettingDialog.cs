/*
 * Each slider handler reloads the saved config, replaces one volume, then saves it, applies it and
 * redraws it. The other three volumes keep their saved values. Open draws the saved values before
 * the dialog is shown.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
    /// <summary>
    /// Option dialog for the master, BGM, SE and voice volumes (0 to 1): each change is saved in
    /// ConfigData and applied to AtomSoundManager at once.
    /// </summary>
    public class SoundSettingDialog : BaseDialogUi
    {
        [SerializeField] private Text masterVolumeText;
        [SerializeField] private Text bgmVolumeText;
        [SerializeField] private Text seVolumeText;
        [SerializeField] private Text voiceVolumeText;

        /// <summary>The saved config; full volumes when nothing is saved yet.</summary>
        public static ConfigData LoadConfig()
        {
            // This default is used when nothing is stored under CONFIG: every volume is 1, shown
            // as 100%.
            return Data.Load(Data.Key.CONFIG, new ConfigData { masterVolume = 1f, bgmVolume = 1f, seVolume = 1f, voiceVolume = 1f });
        }

        public static void Apply(ConfigData c)
        {
            AtomSoundManager.SetVolume(c.masterVolume, c.bgmVolume, c.seVolume, c.voiceVolume);
        }

        public IEnumerator Open()
        {
            Refresh(LoadConfig());
            OpenDialog();
            yield break;
        }

        /// <summary>
        /// The config is read again on each call rather than kept, so the value saved by an earlier
        /// handler is the base for this change.
        /// </summary>
        public void OnChangeMasterVolume(float value) { var c = LoadConfig(); c.masterVolume = Clamp(value); Change(c); }
        public void OnChangeBgmVolume(float value) { var c = LoadConfig(); c.bgmVolume = Clamp(value); Change(c); }
        public void OnChangeSeVolume(float value) { var c = LoadConfig(); c.seVolume = Clamp(value); Change(c); }
        public void OnChangeVoiceVolume(float value) { var c = LoadConfig(); c.voiceVolume = Clamp(value); Change(c); }

        static float Clamp(float value)
        {
            // Slider values outside 0..1 are pinned: 1.3 becomes 1 and -0.2 becomes 0.
            return Math.Min(1f, Math.Max(0f, value));
        }

        void Change(ConfigData c)
        {
            // Save, apply and redraw all use the same object, so the stored volumes, the heard
            // volumes and the shown volumes match.
            Data.Save(Data.Key.CONFIG, c);
            Apply(c);
            Refresh(c);
        }

        void Refresh(ConfigData c)
        {
            masterVolumeText.text = Percent(c.masterVolume);
            bgmVolumeText.text = Percent(c.bgmVolume);
            seVolumeText.text = Percent(c.seVolume);
            voiceVolumeText.text = Percent(c.voiceVolume);
        }

        static string Percent(float volume)
        {
            // Math.Round sends halves to the even number: 0.456 gives 45.6, which becomes 46%,
            // while 0.125 gives 12.5, which becomes 12%.
            return (int)Math.Round(volume * 100) + "%";
        }
    }
}
