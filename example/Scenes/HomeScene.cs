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
			prefabs.SetActive(false);
			GameObject banner = Wiring.Child(prefabs, "Banner");
			banner.AddComponent<Image>();
			banner.AddComponent<Button>();
			Wiring.Set(ui, "bannerPrefab", banner);
			BaseDialogUi loginBonus = Wiring.Add<BaseDialogUi>(root, "LoginBonusDialog");
			Wiring.Set(ui, "loginBonusDialog", loginBonus);
			Wiring.Set(ui, "loginBonusText", Wiring.Add<Text>(loginBonus.gameObject, "Message"));
			Wiring.Add<Button>(loginBonus.gameObject, "CloseButton").onClick.AddListener(loginBonus.CloseDialog);
			Wiring.Fill(ui);
			Wiring.Add<Button>(ui.gameObject, "BoxButton").onClick.AddListener(ui.OnClickBox);
			Wiring.Add<Button>(ui.gameObject, "QuizButton").onClick.AddListener(ui.OnClickQuiz);
			Wiring.Add<Button>(ui.gameObject, "MissionButton").onClick.AddListener(ui.OnClickMission);
			Wiring.Add<Button>(ui.gameObject, "StrengtheningButton").onClick.AddListener(ui.OnClickStrengthening);
			Wiring.Add<Button>(ui.gameObject, "GashaButton").onClick.AddListener(ui.OnClickGasha);
			Wiring.Add<Button>(ui.gameObject, "ShopButton").onClick.AddListener(ui.OnClickShop);
			Wiring.Add<Button>(ui.gameObject, "FriendButton").onClick.AddListener(ui.OnClickFriend);
			Wiring.Add<Button>(ui.gameObject, "WarsButton").onClick.AddListener(ui.OnClickWars);
			Wiring.Add<Button>(ui.gameObject, "MyCollectionButton").onClick.AddListener(ui.OnClickMyCollection);
			Wiring.Add<Button>(ui.gameObject, "OptionButton").onClick.AddListener(ui.OnClickOption);

			BaseDialogUi bannerDialog = Wiring.Add<BaseDialogUi>(root, "BannerDialog");
			Wiring.Add<Button>(bannerDialog.gameObject, "CloseButton").onClick.AddListener(bannerDialog.CloseDialog);
			Wiring.Set(manager, "informationDialog", bannerDialog);

			OptionMenu menu = Wiring.Add<OptionMenu>(root, "OptionMenu");
			Wiring.Add<Button>(menu.gameObject, "TosButton").onClick.AddListener(menu.OnClickTos);
			Wiring.Add<Button>(menu.gameObject, "SettlementButton").onClick.AddListener(menu.OnClickSettlement);
			Wiring.Add<Button>(menu.gameObject, "TransactionButton").onClick.AddListener(menu.OnClickTransaction);
			Wiring.Add<Button>(menu.gameObject, "DeviceChangeButton").onClick.AddListener(menu.OnClickDeviceChange);
			Wiring.Add<Button>(menu.gameObject, "ReferenceButton").onClick.AddListener(menu.OnClickReference);
			Wiring.Add<Button>(menu.gameObject, "CopyrightButton").onClick.AddListener(menu.OnClickCopyright);
			Wiring.Add<Button>(menu.gameObject, "TitleButton").onClick.AddListener(menu.OnClickTitle);
			Wiring.Add<Button>(menu.gameObject, "VGemButton").onClick.AddListener(menu.OnClickVGem);
			Wiring.Add<Button>(menu.gameObject, "TakeoverButton").onClick.AddListener(menu.OnClickTakeover);
			Wiring.Add<Button>(menu.gameObject, "HelpButton").onClick.AddListener(menu.OnClickHelp);
			Wiring.Add<Button>(menu.gameObject, "ImageQualityButton").onClick.AddListener(menu.OnClickImageQuality);
			Wiring.Add<Button>(menu.gameObject, "SoundSettingButton").onClick.AddListener(menu.OnClickSoundSetting);
			Wiring.Add<Button>(menu.gameObject, "PushButton").onClick.AddListener(menu.OnClickPush);
			Wiring.Add<Button>(menu.gameObject, "SavingModeButton").onClick.AddListener(menu.OnClickSavingMode);
			Wiring.Add<Button>(menu.gameObject, "CloseButton").onClick.AddListener(menu.OnClickClose);
			foreach (BaseDialogUi dialog in menu.GetComponentsInChildren<BaseDialogUi>(true)) {
				if (dialog != menu) {
					Wiring.Add<Button>(dialog.gameObject, "CloseButton").onClick.AddListener(dialog.CloseDialog);
				}
			}
			var quality = menu.GetComponentInChildren<ImageQualityDialog>(true);
			Wiring.OnClick(quality, "lowButton", () => quality.OnClickQuality(0));
			Wiring.OnClick(quality, "middleButton", () => quality.OnClickQuality(1));
			Wiring.OnClick(quality, "highButton", () => quality.OnClickQuality(2));
			var push = menu.GetComponentInChildren<PushDialog>(true);
			Wiring.OnClick(push, "onButton", push.OnClickOn);
			Wiring.OnClick(push, "offButton", push.OnClickOff);
			var saving = menu.GetComponentInChildren<SavingModeDialog>(true);
			Wiring.OnClick(saving, "onButton", saving.OnClickOn);
			Wiring.OnClick(saving, "offButton", saving.OnClickOff);

			Wiring.Fill(manager);
		}
	}
}
