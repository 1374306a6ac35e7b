/*
 * Uses one shared instance; the static calls go through Instance, and when no instance exists they
 * only log the title and message. Opening stores the callbacks and texts, then shows the controls
 * at once or after a delay. Closing hides the controls but leaves the object active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

namespace Galmeza
{
	/// <summary>
	/// The overlay message dialog with one (OK) or two (OK, Cancel) buttons. A button closes the
	/// dialog and then calls its callback.
	/// </summary>
	public class SystemDialog : SingletonMonoBehaviour<SystemDialog>
	{
		[SerializeField]
		private Text titleText;
		[SerializeField]
		private Text messageText;
		[SerializeField]
		private Button okButton;
		[SerializeField]
		private Button cancelButton;

		/// <summary>
		/// This is set from the moment Open is called, so IsOpen is already true while a delayed
		/// dialog is still hidden.
		/// </summary>
		bool isOpen;
		Action onOk;
		Action onCancel;

		public static bool IsOpen {
			get { return Instance != null && Instance.isOpen; }
		}

		/// <summary>
		/// SingletonMonoBehaviour.Awake calls this by reflection. It wires both buttons and starts
		/// with every control hidden.
		/// </summary>
		void AwakeSingleton()
		{
			okButton.onClick.AddListener(OnClickOk);
			cancelButton.onClick.AddListener(OnClickCancel);
			Show(false, false);
		}

		public static void OpenDialogOneButton(string title, string message, Action onOk, float delay = 0f)
		{
			Open(title, message, onOk, null, false, delay);
		}

		public static void OpenDialogTwoButtons(string title, string message, Action onOk, Action onCancel, float delay = 0f)
		{
			Open(title, message, onOk, onCancel, true, delay);
		}

		public static void CloseDialog()
		{
			if (Instance != null) {
				Instance.isOpen = false;
				Instance.Show(false, false);
			}
		}

		static void Open(string title, string message, Action onOk, Action onCancel, bool twoButtons, float delay)
		{
			SystemDialog dialog = Instance;
			if (dialog == null) {
				Debug.Log("SystemDialog: " + title + " " + message);
				return;
			}
			dialog.isOpen = true;
			dialog.onOk = onOk;
			dialog.onCancel = onCancel;
			dialog.titleText.text = title;
			dialog.messageText.text = message;
			// With a delay of 0.5, the controls stay hidden and a coroutine shows them half a
			// second later.
			if (0f < delay) {
				dialog.Show(false, false);
				dialog.StartCoroutine(dialog.ShowAfter(delay, twoButtons));
			}
			else {
				dialog.Show(true, twoButtons);
			}
		}

		IEnumerator ShowAfter(float delay, bool twoButtons)
		{
			yield return new WaitForSeconds(delay);
			// A CloseDialog during the wait clears isOpen, so the late show is dropped.
			if (isOpen) {
				Show(true, twoButtons);
			}
		}

		void Show(bool open, bool twoButtons)
		{
			titleText.gameObject.SetActive(open);
			messageText.gameObject.SetActive(open);
			okButton.gameObject.SetActive(open);
			cancelButton.gameObject.SetActive(open && twoButtons);
		}

		void OnClickOk()
		{
			// The dialog closes before the callback runs, so a dialog the callback opens is not
			// hidden by this close. The callback was read before closing.
			Action callback = onOk;
			CloseDialog();
			if (callback != null) {
				callback();
			}
		}

		void OnClickCancel()
		{
			Action callback = onCancel;
			CloseDialog();
			if (callback != null) {
				callback();
			}
		}
	}
}
