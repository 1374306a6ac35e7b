/*
 * A yes/no dialog for a birthday: Initialize writes the date as year年month月day日, and each button
 * raises its event first, then plays its sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// Shows the birthday entered and asks whether it is right.
	/// </summary>
	public class BirthdayConfirmationDialog : BaseDialogUi
	{
		[SerializeField] private Text dateText;

		public event Action OnClickYesEvent;
		public event Action OnClickNoEvent;

		public void Initialize(int year, int month, int day)
		{
			// No check is made here, so values show as given; for example 2000, 1, 5 shows
			// 2000年1月5日.
			dateText.text = year + "年" + month + "月" + day + "日";
		}

		public void OnClickYes()
		{
			if (OnClickYesEvent != null)
			{
				OnClickYesEvent();
			}
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		public void OnClickNo()
		{
			if (OnClickNoEvent != null)
			{
				OnClickNoEvent();
			}
			AtomSoundManager.PlaySe(SeCue.button_cancel);
		}
	}
}
