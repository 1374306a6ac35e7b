using System;
using Galmeza;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
	public static class DebugScene
	{
		/// <summary>DebugManager with its texts, and a button for each of its OnClick handlers (OnClickServer1Button: "Server1Button").</summary>
		[SceneBuilder(SceneID.Debug)]
		public static void Build(GameObject root)
		{
			DebugManager debug = Wiring.Add<DebugManager>(root, "DebugManager");
			foreach (string handler in new[] { "Server1Button", "Server2Button", "Server3Button", "Server4Button", "Server5Button", "ResourceMaster", "ResourceTrunk",
				"ResourceVersion", "AccountResetButton", "AssetBundleUpdateButton", "AssetBundleDeleteButton", "CpkDeleteButton", "DataDeleteButton", "GameStartButton",
				"AdjustTest1Button", "AdjustTest2Button", "AdjustTest3Button" }) {
				Button button = Wiring.Add<Button>(debug.gameObject, handler.EndsWith("Button") ? handler : handler + "Button");
				button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), debug, "OnClick" + handler));
			}
		}
	}
}
