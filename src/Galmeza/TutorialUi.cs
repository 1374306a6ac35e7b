using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// The tutorial overlay of the boot scene: its window shows the step's name (the project has no
	/// tutorial text) until a tap on it. SetEnd(isEnd, hide) with hide takes the overlay and the shown
	/// tutorial away, as every scene change does.
	/// </summary>
	public class TutorialUi : SingletonMonoBehaviour<TutorialUi>
	{
		[SerializeField]
		private GameObject window;

		[SerializeField]
		private Text stepText;

		public static void Show(TutorialManager.TutorialType type)
		{
			if (Instance == null) {
				return;
			}
			Instance.stepText.text = type.ToString();
			Instance.window.SetActive(true);
		}

		/// <summary>The tap on the window.</summary>
		public void OnClickWindow()
		{
			SetEnd(true, true);
		}

		public static void SetEnd(bool isEnd, bool hide)
		{
			if (Instance == null) {
				return;
			}
			if (hide) {
				Instance.window.SetActive(false);
				TutorialManager.Current = null;
			}
		}
	}
}
