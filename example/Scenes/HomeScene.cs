/*
 * Builds the Home scene. HomeManager is the scene's initializer. HomeUi has an inactive banner
 * template, a login bonus dialog and the home buttons. A banner dialog goes to the manager. The
 * option menu gets its item buttons and a close button on each option dialog under it. The
 * quality, push and saving-mode dialogs get their choice buttons. The manager is filled last.
 */
using Galmeza;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The Home scene: HomeManager, HomeUi (player info, badges, banner area with the banner prefab,
	/// the home buttons, the login bonus dialog), the banner dialog, and the option menu with its
	/// items and seven option dialogs.
	/// </summary>
	public static class HomeScene
	{
		[SceneBuilder(SceneID.Home)]
		public static void Build(GameObject root)
		{
			HomeManager manager = Wiring.Child(root, "HomeManager").AddComponent<HomeManager>();
			root.GetComponent<SceneRoot>().SceneInitalizerObject = manager.gameObject;

			HomeUi ui = Wiring.Child(root, "HomeUi").AddComponent<HomeUi>();
			GameObject prefabs = Wiring.Child(root, "Prefabs");
			// Prefabs is inactive, so the banner template is not shown.
			prefabs.SetActive(false);
			GameObject banner = Wiring.Child(prefabs, "Banner");
			banner.AddComponent<Image>();
			banner.AddComponent<Button>();
			Wiring.Set(ui, "bannerPrefab", banner);
			// The login bonus dialog sits at the root, beside HomeUi rather than under it, and its
			// close button calls CloseDialog.
			BaseDialogUi loginBonus = Wiring.Add<BaseDialogUi>(root, "LoginBonusDialog");
			Wiring.Set(ui, "loginBonusDialog", loginBonus);
			Wiring.Set(ui, "loginBonusText", Wiring.Add<Text>(loginBonus.gameObject, "Message"));
			Wiring.Add<Button>(loginBonus.gameObject, "CloseButton").onClick.AddListener(loginBonus.CloseDialog);
			Wiring.Fill(ui);
			Wiring.Buttons(ui, "Box", "Quiz", "Mission", "Strengthening", "Gasha", "Shop", "Friend", "Wars", "MyCollection", "Option");

			BaseDialogUi bannerDialog = Wiring.Add<BaseDialogUi>(root, "BannerDialog");
			Wiring.Add<Button>(bannerDialog.gameObject, "CloseButton").onClick.AddListener(bannerDialog.CloseDialog);
			// The banner dialog is stored in the manager's informationDialog field.
			Wiring.Set(manager, "informationDialog", bannerDialog);

			OptionMenu menu = Wiring.Add<OptionMenu>(root, "OptionMenu");
			Wiring.Buttons(menu, "Tos", "Settlement", "Transaction", "DeviceChange", "Reference", "Copyright", "Title", "VGem", "Takeover", "Help",
				"ImageQuality", "SoundSetting", "Push", "SavingMode", "Close");
			// Inactive dialogs are included. Every dialog under the menu except the menu itself
			// gets a CloseButton that calls its CloseDialog.
			foreach (BaseDialogUi dialog in menu.GetComponentsInChildren<BaseDialogUi>(true)) {
				if (dialog != menu) {
					Wiring.Add<Button>(dialog.gameObject, "CloseButton").onClick.AddListener(dialog.CloseDialog);
				}
			}
			var quality = menu.GetComponentInChildren<ImageQualityDialog>(true);
			// The low, middle and high buttons pass quality levels 0, 1 and 2.
			Wiring.OnClick(quality, "lowButton", () => quality.OnClickQuality(0));
			Wiring.OnClick(quality, "middleButton", () => quality.OnClickQuality(1));
			Wiring.OnClick(quality, "highButton", () => quality.OnClickQuality(2));
			var push = menu.GetComponentInChildren<PushDialog>(true);
			Wiring.OnClick(push, "onButton", push.OnClickOn);
			Wiring.OnClick(push, "offButton", push.OnClickOff);
			var saving = menu.GetComponentInChildren<SavingModeDialog>(true);
			Wiring.OnClick(saving, "onButton", saving.OnClickOn);
			Wiring.OnClick(saving, "offButton", saving.OnClickOff);

			// The manager is filled after all of the UI it may reference exists.
			Wiring.Fill(manager);
		}
	}
}
