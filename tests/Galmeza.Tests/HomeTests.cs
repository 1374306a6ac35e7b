/*
 * Tests the Home scene: its player info, badges, banners and once-a-day login bonus, which scene
 * each button opens, the option menu with its web pages and dialogs, settings kept across a
 * restart, and the order in which the back key closes things. Results are read from the "show"
 * dump, the server's state, SceneChangeManager's statics and the GrowthPush tags and events. Every
 * test boots straight into Home.
 */
using UnityEngine;
using Xunit;

namespace Galmeza.Tests
{
	/// <summary>Home, its buttons, the option menu and its dialogs, the back key.</summary>
	public class HomeTests
	{
		[Fact]
		public void HomeShowsPlayerBadgesBannersAndTheLoginBonusOnceADay()
		{
			// The login bonus is granted once. The second boot the same day shows no bonus dialog
			// and the server's gem count stays at 550.
			using var game = Game.Start("Home");
			string screen = game.Run("show");
			Assert.Contains("NameText: \"ゲスト\"", screen);
			Assert.Contains("GemText: \"550\"", screen);
			Assert.Contains("スタミナドリンク ×2\n", screen);
			Assert.Contains("PresentCountText: \"2\"", screen);
			Assert.Contains("FriendRequestCountText: \"1\"", screen);
			Assert.Contains("MissionCountText: \"1\"", screen);
			Assert.Contains("Banner1: sprite", screen);
			Assert.DoesNotContain("Banner3", screen);
			Assert.Contains("Message: \"1日目 Vジェム ×50\"", screen);
			Assert.Contains("Login", GrowthPush.GetInstance().TrackedEvents);
			Assert.Equal(PlayerManager.HeroPower.ToString(), GrowthPush.GetInstance().Tags["HeroPower"]);
			game.Restart("Home");
			Assert.DoesNotContain("LoginBonusDialog", game.Run("show"));
			Assert.Equal(550, (int)game.Server.State["player"]["gemQuantity"]);
		}

		[Fact]
		public void EachHomeButtonChangesScene()
		{
			using var game = Game.Start("Home");
			// Each entry is "button scene"; a jump back to Home after each tap makes every tap
			// start from Home. The static SceneChangeManager values checked after the loop are
			// what these navigations left.
			string[] taps = { "BoxButton Present", "QuizButton Quiz", "MissionButton Mission", "GashaButton Gasha", "FriendButton Friend",
				"MyCollectionButton MyCollection", "StrengtheningButton CardListSelect", "WarsButton WarsTop", "BannerArea/Banner1 Gasha", "ShopButton Shop" };
			foreach (string tap in taps) {
				string[] parts = tap.Split(' ');
				game.Run("tap Home/HomeUi/" + parts[0]);
				Assert.StartsWith("scene: " + parts[1], game.Run("show"));
				game.Run("jump Home");
			}
			Assert.Equal(SceneChangeManager.ShopMode.Default, SceneChangeManager.SetShopMode);
			Assert.Equal(SceneID.Home, SceneChangeManager.ShopReturnPage);
			Assert.False(SceneChangeManager.AddDeckFlag);
			Assert.Equal(SceneChangeManager.RECENTLY, SceneChangeManager.SelectGalmeza);
			Assert.NotNull(SceneChangeManager.FilterUserCard);
			Assert.Equal(SceneID.Home, SceneChangeManager.CardListReturnScene);
		}

		[Fact]
		public void OptionMenuOpensPagesAndGoesToTitle()
		{
			using var game = Game.Start("Home");
			game.Run("tap Home/HomeUi/OptionButton");
			Assert.Contains("OptionMenu", game.Run("show"));
			game.Run("tap Home/OptionMenu/TosButton");
			// The terms page needs "wait 3" to show, and its URL carries the uid and the player's
			// uuid. Escape hides it before the next page opens.
			game.Run("wait 3");
			Assert.Matches("web page: http://127.0.0.1:\\d+/web/Tos.html\\?uid=2&uuid=" + game.Server.State["player"]["uuid"] + " \\(visible\\)", game.Run("show"));
			game.Run("key escape");
			game.Run("wait 3");
			game.Run("tap Home/OptionMenu/ReferenceButton");
			Assert.Contains("/web/Support.html", game.Run("show"));
			game.Run("tap Home/OptionMenu/CloseButton");
			Assert.DoesNotContain("OptionMenu", game.Run("show"));
			game.Run("tap Home/HomeUi/OptionButton");
			game.Run("tap Home/OptionMenu/TitleButton");
			Assert.StartsWith("scene: TermsOfService", game.Run("show"));
		}

		[Fact]
		public void OptionDialogsShowAndSaveWhatTheySetAcrossARestart()
		{
			using var game = Game.Start("Home");
			game.Run("tap Home/HomeUi/OptionButton");
			// Opens each option dialog in turn and then sets values inside them. Quality high, BGM
			// 0.5, push off and saving mode on are stored and show after a restart: saving mode as
			// frame rate 30, and the current choice as the disabled button.
			foreach (string item in new[] { "VGem", "Takeover", "ImageQuality", "SoundSetting", "Push", "SavingMode", "Help" }) {
				game.Run("tap Home/OptionMenu/" + item + "Button");
			}
			game.Run("tap Home/OptionMenu/ImageQualityDialog/HighButton");
			game.Run("call Home/OptionMenu/SoundSettingDialog OnChangeBgmVolume 0.5");
			game.Run("tap Home/OptionMenu/PushDialog/OffButton");
			game.Run("tap Home/OptionMenu/SavingModeDialog/OnButton");
			game.Run("wait 3");
			string screen = game.Run("show");
			Assert.Contains("PayGemText: \"0\"", screen);
			Assert.Contains("FreeGemText: \"550\"", screen);
			Assert.Contains("UuidText: \"" + game.Server.State["player"]["uuid"] + "\"", screen);
			Assert.Contains("BgmVolumeText: \"50%\"", screen);
			Assert.Contains("/web/Help.html", screen);
			Assert.Equal("OFF", GrowthPush.GetInstance().Tags["PushNotification"]);

			game.Restart("Gasha");
			screen = game.Run("show");
			Assert.Contains("volumes [Master=1, BGM=0.5,", screen);
			Assert.Contains("frame rate: 30", screen);
			game.Run("jump Home");
			game.Run("tap Home/HomeUi/OptionButton");
			game.Run("tap Home/OptionMenu/ImageQualityButton");
			game.Run("tap Home/OptionMenu/PushButton");
			screen = game.Run("show");
			Assert.Contains("HighButton: [button disabled]", screen);
			Assert.Contains("OffButton: [button disabled]", screen);
		}

		[Fact]
		public void BackKeyClosesOneThingAtATime()
		{
			using var game = Game.Start("Home");
			game.Run("tap Home/LoginBonusDialog/CloseButton");
			game.Run("tap Home/HomeUi/OptionButton");
			game.Run("call Home/BannerDialog OpenDialog");
			game.Run("tap Home/OptionMenu/HelpButton");
			game.Run("wait 3");
			// Escape first hides the help web view. With the quit dialog open, escape leaves the
			// banner dialog up; after cancel, each escape closes the banner dialog, then the
			// option menu, then with nothing left it opens the quit dialog.
			game.Run("key escape");
			game.Run("wait 3");
			Assert.Contains("(hidden)", game.Run("show"));
			game.Run("call Boot/SceneChangeManager ApplicationQuit");
			game.Run("key escape");
			Assert.True(SceneChangeManager.IsApplicationQuitDialog);
			Assert.Contains("BannerDialog", game.Run("show"));
			game.Run("tap Boot/SystemDialog/CancelButton");
			game.Run("key escape");
			Assert.DoesNotContain("BannerDialog", game.Run("show"));
			game.Run("key escape");
			Assert.DoesNotContain("OptionMenu", game.Run("show"));
			game.Run("key escape");
			Assert.True(SceneChangeManager.IsApplicationQuitDialog);
			Assert.Contains("dialog open", game.Run("show"));
		}
	}
}
