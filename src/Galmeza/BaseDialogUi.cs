using UnityEngine;
using System;

namespace Galmeza
{
	/// <summary>
	/// A dialog shown by activating its object. It starts closed: Awake hides it unless it was
	/// opened already.
	/// </summary>
	public class BaseDialogUi : CustomMonoBehaviour
	{
		bool isOpen;

		public bool IsOpen {
			get { return isOpen; }
		}

		/// <summary>Called each time the dialog has opened.</summary>
		public Action OnDialogOpenComplateEvent;

		protected virtual void Awake()
		{
			if (!isOpen) {
				gameObject.SetActive(false);
			}
		}

		public virtual void OpenDialog()
		{
			isOpen = true;
			gameObject.SetActive(true);
			if (OnDialogOpenComplateEvent != null) {
				OnDialogOpenComplateEvent();
			}
		}

		public virtual void CloseDialog()
		{
			isOpen = false;
			gameObject.SetActive(false);
		}
	}
}
