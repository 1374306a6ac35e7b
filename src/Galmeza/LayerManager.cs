using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// Holds one layer object per scene (a child named after the scene's label) and shows or
	/// hides it with its scene.
	/// </summary>
	public class LayerManager : SingletonMonoBehaviour<LayerManager>
	{
		public static void SetActive(string sceneName, bool active)
		{
			LayerManager manager = SingletonMonoBehaviour<LayerManager>.Instance;
			if (manager == null || string.IsNullOrEmpty(sceneName)) {
				return;
			}
			Transform layer = manager.transform.Find(sceneName);
			if (layer != null) {
				layer.gameObject.SetActive(active);
			}
		}
	}
}
