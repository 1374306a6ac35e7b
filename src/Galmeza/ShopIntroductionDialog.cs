using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// The shop's introduction window: open while any of its objects is shown (the back key waits for it).
	/// </summary>
	public class ShopIntroductionDialog : MonoBehaviour
	{
		private static int openCount;

		public static bool IsOpen { get { return openCount > 0; } }

		private void OnEnable()
		{
			++openCount;
		}

		private void OnDisable()
		{
			--openCount;
		}
	}
}
