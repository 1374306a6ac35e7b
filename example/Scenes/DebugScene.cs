using Galmeza;
using UnityEngine;

namespace Example
{
	public static class DebugScene
	{
		/// <summary>DebugManager with its texts, and a button for each of its OnClick handlers (OnClickServer1Button: "Server1Button").</summary>
		[SceneBuilder(SceneID.Debug)]
		public static void Build(GameObject root)
		{
			DebugManager debug = Wiring.Add<DebugManager>(root, "DebugManager");
			Wiring.Buttons(debug, "Server1Button", "Server2Button", "Server3Button", "Server4Button", "Server5Button", "ResourceMaster", "ResourceTrunk",
				"ResourceVersion", "AccountResetButton", "AssetBundleUpdateButton", "AssetBundleDeleteButton", "CpkDeleteButton", "DataDeleteButton", "GameStartButton",
				"AdjustTest1Button", "AdjustTest2Button", "AdjustTest3Button");
		}
	}
}
