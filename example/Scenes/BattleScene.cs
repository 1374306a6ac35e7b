/*
 * Builds the Battle scene: one Battle component on a child named Battle.
 */
using Galmeza;
using UnityEngine;

namespace Example
{
	public static class BattleScene
	{
		[SceneBuilder(SceneID.Battle)]
		public static void Build(GameObject root)
		{
			Wiring.Add<Galmeza.Battle>(root, "Battle");
		}
	}
}
