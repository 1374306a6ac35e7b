using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// The tutorial overlay of the boot scene. SetEnd(isEnd, hide) with hide takes the overlay
	/// and the shown tutorial away, as every scene change does.
	/// </summary>
	public class TutorialUi : SingletonMonoBehaviour<TutorialUi>
	{
		[SerializeField]
		private GameObject window;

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
