using System;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// Asks the birthday (year, month and day inputs) before the first store purchase.
	/// </summary>
	public class BirthdayDialog : BaseDialogUi
	{
		[SerializeField] private InputField yearInput;
		[SerializeField] private InputField monthInput;
		[SerializeField] private InputField dayInput;

		public event Action OnClickOkEvent;
		public event Action OnClickCancelEvent;

		public int YearValue { get { return ParseInput(yearInput); } }
		public int MonthValue { get { return ParseInput(monthInput); } }
		public int DayValue { get { return ParseInput(dayInput); } }

		private static int ParseInput(InputField input)
		{
			int value;
			return int.TryParse(input.text, out value) ? value : 0;
		}

		/// <summary>OK goes on only with a real date that is not in the future.</summary>
		public void OnClickOk()
		{
			DateTime date;
			bool valid = DateTime.TryParse(YearValue + "/" + MonthValue + "/" + DayValue, System.Globalization.CultureInfo.InvariantCulture,
				System.Globalization.DateTimeStyles.None, out date) && YearValue >= 1900 && date <= DateTime.Today;
			if (!valid)
			{
				AtomSoundManager.PlaySe(SeCue.button_fail);
				return;
			}
			if (OnClickOkEvent != null)
			{
				OnClickOkEvent();
			}
			AtomSoundManager.PlaySe(SeCue.button_touch);
		}

		public void OnClickCancel()
		{
			if (OnClickCancelEvent != null)
			{
				OnClickCancelEvent();
			}
			AtomSoundManager.PlaySe(SeCue.button_cancel);
		}
	}
}
