using System.Collections.Generic;
using Galmeza;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The LegendiaCheck scene: LegendiaCheckManager, the tabs and back button (LegendiaCheckUI), the
	/// owned list with its icon template (LegendiaCheckBrowse) and the status dialog.
	/// </summary>
	public static class LegendiaCheckScene
	{
		[SceneBuilder(SceneID.LegendiaCheck)]
		public static void Build(GameObject root)
		{
			var manager = Wiring.Child(root, "LegendiaCheckManager").AddComponent<LegendiaCheckManager>();
			root.GetComponent<SceneRoot>().SceneInitalizerObject = manager.gameObject;
			var ui = Wiring.Child(root, "LegendiaCheckUI").AddComponent<LegendiaCheckUI>();
			var browse = Wiring.Child(root, "LegendiaCheckBrowse").AddComponent<LegendiaCheckBrowse>();
			var dialog = Wiring.Child(root, "LegendiaStatusDialog").AddComponent<LegendiaStatusDialog>();

			// two tabs, each labelled by its own Text: the selected one shown as enableTab[i], the other as the button disableTab[i]
			var enableTab = new List<GameObject>();
			var disableTab = new List<GameObject>();
			for (int i = 0; i < 2; i++) {
				int index = i;
				enableTab.Add(Wiring.Add<Text>(ui.gameObject, "EnableTab" + i).gameObject);
				Button off = Wiring.Add<Button>(ui.gameObject, "DisableTab" + i);
				off.gameObject.AddComponent<Text>();
				off.onClick.AddListener(() => ui.OnClickTab(index));
				disableTab.Add(off.gameObject);
			}
			Wiring.Set(ui, "enableTab", enableTab);
			Wiring.Set(ui, "disableTab", disableTab);
			Wiring.Fill(ui);
			Wiring.Buttons(ui, "Back");

			// the list: icons cloned from the template
			GameObject list = Wiring.Child(browse.gameObject, "List");
			LegendiaIcon icon = Wiring.Add<LegendiaIcon>(list, "LegendiaIcon");
			icon.gameObject.AddComponent<Button>().onClick.AddListener(icon.OnClick);
			Wiring.Set(browse, "legendiaIconObject", icon.gameObject);
			Wiring.Fill(browse);
			browse.transform.Find("NonePossessionText").gameObject.AddComponent<Text>().text = "レジェンディアを所持していません";

			Button equip = Wiring.Add<Button>(dialog.gameObject, "EquipButton");
			equip.onClick.AddListener(dialog.OnClickEquip);
			Wiring.Set(dialog, "equipButtonText", Wiring.Add<Text>(equip.gameObject, "Text"));
			Wiring.Set(dialog, "legendiaModel", Wiring.Add<LegendiaModel>(dialog.gameObject, "LegendiaModel"));
			Wiring.Fill(dialog);
			Wiring.Buttons(dialog, "Close");
			Wiring.Fill(manager);
		}
	}
}
