using Galmeza;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The LayerTest scene: a back button.
	/// </summary>
	public static class LayerTestScene
	{
		[SceneBuilder(SceneID.LayerTest)]
		public static void Build(GameObject root)
		{
			LayterTest test = Wiring.Add<LayterTest>(root, "LayerTest");
			Wiring.Buttons(test, "Back");
		}
	}
}
