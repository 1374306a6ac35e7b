/*
 * Backs the home option menu. Each button handler raises its own event, and the subscriber decides
 * what follows, for example running one of the Open coroutines that show a dialog held in a
 * serialized field. CloseOptionDialog serves the back key: it closes the first open option dialog
 * in a fixed order and closes the menu only when none of them is open. ApplySavedSettings
 * reapplies the stored sound and power saving settings without using any instance field, so it can
 * run before the menu exists.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Galmeza
{
    /// <summary>
    /// The option menu of home: one event per item for HomeManager to route, and the coroutines
    /// that open the option dialogs over the menu.
    /// </summary>
    public class OptionMenu : BaseDialogUi
    {
        /// <summary>
        /// Dialogs shown over the menu, assigned in the scene; each Open, and CloseOptionDialog for
        /// the six it checks, dereferences these fields directly, so an unassigned one throws
        /// there.
        /// </summary>
        [SerializeField] private VGemDialog gemDialog;
        [SerializeField] private TakeOverDialog takeOverDialog;
        [SerializeField] private ImageQualityDialog imageQualityDialog;
        [SerializeField] private SoundSettingDialog soundSettingDialog;
        [SerializeField] private PushDialog pushDialog;
        [SerializeField] private SavingModeDialog savingModeDialog;
        [SerializeField] private HelpDialog helpDialog;

        /// <summary>
        /// Each event is raised only by the OnClick method of the same name below.
        /// </summary>
        public event Action OnClickTosEvent;
        public event Action OnClickSettlementEvent;
        public event Action OnClickTransactionEvent;
        public event Action OnClickDeviceChangeEvent;
        public event Action OnClickReferenceEvent;
        public event Action OnClickCopyrightEvent;
        public event Action OnClickTitleEvent;
        public event Action OnClickVGemEvent;
        public event Action OnClickTakeoverEvent;
        public event Action OnClickHelpEvent;
        public event Action OnClickImageQualityEvent;
        public event Action OnClickSoundSettingEvent;
        public event Action OnClickPushEvent;
        public event Action OnClickSavingModeEvent;
        public event Action OnClickCloseEvent;

        /// <summary>Applies the saved volumes and power saving (the start does it once).</summary>
        public static void ApplySavedSettings()
        {
            // The saved volume configuration is loaded and applied first, then the saved power
            // saving flag; both are static calls, so no dialog has to be open.
            SoundSettingDialog.Apply(SoundSettingDialog.LoadConfig());
            SavingModeDialog.Apply(SavingModeDialog.IsSavingMode());
        }

        /// <summary>
        /// These return the dialog's coroutine without running it; the caller has to iterate it,
        /// for example with StartCoroutine, or nothing in the dialog's Open body happens.
        /// </summary>
        public IEnumerator OpenGemDialog() => gemDialog.Open();
        public IEnumerator OpenTakeOverDialog() => takeOverDialog.Open();
        public IEnumerator OpenImageQualityDialog() => imageQualityDialog.Open();
        public IEnumerator OpenSoundSettingDialog() => soundSettingDialog.Open();
        public IEnumerator OpenPushDialog() => pushDialog.Open();
        public IEnumerator OpenSavingModeDialog() => savingModeDialog.Open();
        public IEnumerator OpenHelpDialog() => helpDialog.Open();

        /// <summary>Back key: closes the option dialog open over the menu, or else the menu.</summary>
        public void CloseOptionDialog()
        {
            // Checked in this order; only the first open dialog is closed before the method
            // returns, so each back press peels off one layer.
            BaseDialogUi[] dialogs = { gemDialog, takeOverDialog, imageQualityDialog, soundSettingDialog, pushDialog, savingModeDialog };
            foreach (var dialog in dialogs)
            {
                if (dialog.IsOpen)
                {
                    dialog.CloseDialog();
                    return;
                }
            }
            // No option dialog was open, so the back key closes the menu itself.
            CloseDialog();
        }

        /// <summary>
        /// Button handlers; the null-conditional call makes a click with no subscriber a no-op.
        /// </summary>
        public void OnClickTos() { OnClickTosEvent?.Invoke(); }
        public void OnClickSettlement() { OnClickSettlementEvent?.Invoke(); }
        public void OnClickTransaction() { OnClickTransactionEvent?.Invoke(); }
        public void OnClickDeviceChange() { OnClickDeviceChangeEvent?.Invoke(); }
        public void OnClickReference() { OnClickReferenceEvent?.Invoke(); }
        public void OnClickCopyright() { OnClickCopyrightEvent?.Invoke(); }
        public void OnClickTitle() { OnClickTitleEvent?.Invoke(); }
        public void OnClickVGem() { OnClickVGemEvent?.Invoke(); }
        public void OnClickTakeover() { OnClickTakeoverEvent?.Invoke(); }
        public void OnClickHelp() { OnClickHelpEvent?.Invoke(); }
        public void OnClickImageQuality() { OnClickImageQualityEvent?.Invoke(); }
        public void OnClickSoundSetting() { OnClickSoundSettingEvent?.Invoke(); }
        public void OnClickPush() { OnClickPushEvent?.Invoke(); }
        public void OnClickSavingMode() { OnClickSavingModeEvent?.Invoke(); }
        public void OnClickClose() { OnClickCloseEvent?.Invoke(); }
    }
}
