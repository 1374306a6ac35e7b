using Galmeza;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The Battle scene: Battle, holding the scene's root.
	/// </summary>
	public static class BattleScene
	{
		[SceneBuilder(SceneID.Battle)]
		public static void Build(GameObject root)
		{
			Wiring.Add<Galmeza.Battle>(root, "Battle");
		}
	}
}
