using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// The boot scene's camera and the screen-space overlay root canvas (with its CanvasScaler).
	/// </summary>
	public class UIManager : SingletonMonoBehaviour<UIManager>
	{
		[SerializeField]
		private Camera defaultRenderCamera;
		[SerializeField]
		private GameObject uiSsOverlayRootCanvas;

		public static Camera DefaultRenderCamera {
			get { return Instance.defaultRenderCamera; }
		}

		public static GameObject UiSsOverlayRootCanvas {
			get { return Instance.uiSsOverlayRootCanvas; }
		}
	}
}
