using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// The screen size in pixels.
	/// </summary>
	public static class ScreenManager
	{
		public static int width {
			get { return Screen.width; }
		}

		public static int height {
			get { return Screen.height; }
		}
	}
}
