/*
 * Opens the legendia screen from the Debug scene by setting SceneChangeManager's static fields and
 * jumping. The tests check the listed names, tabs and tutorials, the equip list stored on the
 * server and where back leads. Names and Equipped turn the dump and the server state into arrays,
 * so each check compares whole lists in order.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Galmeza.Tests
{
	/// <summary>The legendia screen.</summary>
	public class LegendiaTests
	{
		/// <summary>
		/// Both prefixes end in a slash, so a child name can be appended directly.
		/// </summary>
		const string Ui = "LegendiaCheck/LegendiaCheckUI/";
		const string Dialog = "LegendiaCheck/LegendiaStatusDialog/";

		/// <summary>Opens it from Debug on the tab of type (2 battle, 1 normal); it returns to Quiz.</summary>
		static Game Open(bool addDeck, int type, long selectId = 0)
		{
			var game = Game.Start("Debug");
			// These are set after the game starts and before the jump; the first test changes
			// AddDeckFlag between jumps and gets a different screen.
			SceneChangeManager.AddDeckFlag = addDeck;
			SceneChangeManager.LegendiaCheckSceneType = type;
			SceneChangeManager.SelectLegendiaId = selectId;
			SceneChangeManager.LegendiaCheckReturnScene = SceneID.Quiz;
			game.Run("jump LegendiaCheck");
			return game;
		}

		static string[] Names(string screen)
		{
			// Takes each NameText that follows a LegendiaImage line, in dump order.
			return Regex.Matches(screen, @"LegendiaImage\s+NameText: ""([^""]*)""").Select(m => m.Groups[1].Value).ToArray();
		}

		static int[] Equipped(Game game)
		{
			return game.Server.State["cards"]["equipLegendia"].Select(id => (int)id).ToArray();
		}

		[Fact]
		public void TabsListTheOwnedLegendiaOfTheTypeWithTheEquippedMarkInAddDeckMode()
		{
			using var game = Open(false, 2);
			string screen = game.Run("show");
			Assert.Contains("EnableTab0: \"バトル\"", screen);
			Assert.Contains("DisableTab1: [button] \"通常\"", screen);
			Assert.Equal(new[] { "氷狼フェンリル", "雷鳥ケラウノス" }, Names(screen));
			Assert.Contains("FaceImage: sprite unit/legendia_2", screen);

			game.Run("jump Debug");
			SceneChangeManager.AddDeckFlag = true;
			game.Run("jump LegendiaCheck");
			screen = game.Run("show");
			// With AddDeckFlag set, the normal tab is no longer a disabled button, the first entry
			// shows EquipText and the second shows an emblem instead.
			Assert.DoesNotContain("DisableTab1", screen);
			Assert.Matches(@"フェンリル""\s+EquipText", screen);
			Assert.Matches(@"ケラウノス""\s+EmblemModel", screen);

			// Emptying the owned list and restarting makes the screen show its none-owned text.
			game.Server.State["cards"]["userLegendia"].Replace(new Newtonsoft.Json.Linq.JArray());
			game.Restart("Debug");
			SceneChangeManager.AddDeckFlag = false;
			game.Run("jump LegendiaCheck");
			Assert.Contains("NonePossessionText: \"レジェンディアを所持していません\"", game.Run("show"));
		}

		[Fact]
		public void EachTabsTutorialShowsOnceAndATabTapStoresTheType()
		{
			using var game = Open(false, 2);
			Assert.Contains("StepText: \"TutorialBattleLegendia\"", game.Run("show"));
			// Showing the battle tutorial stores its flag on the server.
			Assert.True((bool)game.Server.State["serverData"]["Tutorial_BattleLegendia"]);
			game.Run("tap " + Ui + "DisableTab1");
			string screen = game.Run("show");
			Assert.Contains("StepText: \"TutorialNormalLegendia\"", screen);
			Assert.Equal(1, SceneChangeManager.LegendiaCheckSceneType);
			Assert.Equal(new[] { "炎竜イグニス", "雷鳥ケラウノス" }, Names(screen));
			game.Run("tap Boot/TutorialUi/Window");
			Assert.DoesNotContain("StepText", game.Run("show"));
			Assert.Null(TutorialManager.Current);
			// Even after ResetFlags, tapping the battle tab again starts no tutorial.
			TutorialManager.ResetFlags();
			game.Run("tap " + Ui + "DisableTab0");
			Assert.Null(TutorialManager.Current);
		}

		[Fact]
		public void EquipAndUnequipAreStoredAndTheScreenReturns()
		{
			using var game = Open(false, 1);
			game.Run("tap LegendiaCheck/LegendiaCheckBrowse/List/LegendiaIcon(Clone)");
			Assert.Contains("Text: \"装備する\"", game.Run("show"));
			game.Run("tap " + Dialog + "EquipButton");
			// Equipping leaves ids 2 then 1 on the server and returns to Quiz, the return scene
			// Open sets.
			Assert.Equal(new[] { 2, 1 }, Equipped(game));
			Assert.StartsWith("scene: Quiz", game.Run("show"));

			// With SelectLegendiaId set, the screen opens with the dialog on that legendia and an
			// unequip label, and tapping it leaves only id 1.
			SceneChangeManager.SelectLegendiaId = 2;
			game.Run("jump LegendiaCheck");
			Assert.Matches(@"LegendiaStatusDialog[\s\S]*外す[\s\S]*NameText: ""氷狼フェンリル""", game.Run("show"));
			game.Run("tap " + Dialog + "EquipButton");
			Assert.Equal(new[] { 1 }, Equipped(game));
		}

		[Fact]
		public void BackAndTheBackKeyCloseTheDialogElseLeave()
		{
			using var game = Open(false, 2, 3);
			game.Run("tap " + Dialog + "CloseButton");
			Assert.DoesNotContain("LegendiaStatusDialog", game.Run("show"));
			game.Run("tap " + Ui + "BackButton");
			Assert.StartsWith("scene: Quiz", game.Run("show"));
			game.Run("jump LegendiaCheck");
			// Escape follows the same order as the buttons: first the open dialog closes, then the
			// screen leaves.
			game.Run("key escape");
			Assert.DoesNotContain("LegendiaStatusDialog", game.Run("show"));
			game.Run("key escape");
			Assert.StartsWith("scene: Quiz", game.Run("show"));
		}
	}
}
