/*
 * Drives the notice dialog through the game's text commands and checks the "show" dump, the server
 * state and engine settings after each step. Each test starts its own game, taps or calls into the
 * InformationUi path and waits for transitions. It then checks row order, tab contents, the detail
 * text or web page, the read flag on the server and the scene it returns to. Rows reduces a dump
 * to its row numbers, so order is compared as one string.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

namespace Galmeza.Tests
{
	/// <summary>The notices, their tabs, the detail view with web pages, the back key.</summary>
	public class InformationTests
	{
		const string Ui = "Information/InformationDialog/InformationUi";

		/// <summary>
		/// Collects the digits after each "Information" in dump order, so a dump with Information2,
		/// Information1 and Information3 gives "2,1,3". Names such as InformationDialog have no
		/// digits and are skipped, and a dump with no rows gives an empty string.
		/// </summary>
		static string Rows(string screen)
		{
			return string.Join(",", Regex.Matches(screen, "Information(\\d+)\\b").Select(m => m.Groups[1].Value));
		}

		[Fact]
		public void NoticesLoadNewestFirstIntoTheOpenDialog()
		{
			using var game = Game.Start("Information");
			string screen = game.Run("show");
			Assert.Contains("InformationDialog", screen);
			Assert.Equal("2,1,3", Rows(screen));
			Assert.Contains("Information2:", screen);
			// A ScrollRect vertical position of 1 means the list opens scrolled to the top.
			Assert.Equal(1f, Host.Resolve(Ui + "/ScrollView").GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition);
		}

		[Fact]
		public void TabsShowTheirCategoryAndEventModeHidesTheTabs()
		{
			using var game = Game.Start("Information");
			// Indexed by tab minus one; tab 3 has no rows, and only that tab shows NonePossession.
			string[] expected = { "1,3", "2", "" };
			for (int tab = 1; tab <= 3; tab++) {
				game.Run("call " + Ui + " OnClickTab " + tab);
				game.Run("wait 1");
				string screen = game.Run("show");
				Assert.Equal(expected[tab - 1], Rows(screen));
				Assert.Equal(tab == 3, screen.Contains("NonePossession"));
			}
			SceneChangeManager.SetInformationMode = SceneChangeManager.InformationMode.Event;
			game.Run("call " + Ui + " OnClickTab 0");
			Assert.Equal("1,3", Rows(game.Run("show")));
			Assert.DoesNotContain("Tab0", game.Run("show"));
		}

		[Fact]
		public void DetailShowsTextOrThePageAndCloseErasesTheNewMark()
		{
			using var game = Game.Start("Information");
			game.Run("tap " + Ui + "/ScrollView/Content/Information1");
			game.Run("wait 1");
			Assert.Contains("MainText: \"紅炎戦隊のイベントを開催します。\"", game.Run("show"));
			game.Run("tap " + Ui + "/CloseButton");
			game.Run("wait 1");
			// Closing the detail removes the new mark from row 1 and stores information_read_1 on
			// the server.
			Assert.DoesNotContain("NewMark", Host.ShowTree(Host.Resolve(Ui + "/ScrollView/Content/Information1")));
			Assert.True((bool)game.Server.State["serverData"]["information_read_1"]);

			// Kept so the test can see the rate come back once the web page closes; while the page
			// is shown the rate is 10.
			int frameRate = Application.targetFrameRate;
			game.Run("tap " + Ui + "/ScrollView/Content/Information2");
			game.Run("wait 3");
			Assert.Matches("web page: http://127.0.0.1:\\d+/web/info_gasha.html\\?uid=2&uuid=" + game.Server.State["player"]["uuid"] + " \\(visible\\)", game.Run("show"));
			Assert.Equal(10, Application.targetFrameRate);
			game.Run("tap " + Ui + "/CloseButton");
			game.Run("wait 3");
			Assert.Equal(frameRate, Application.targetFrameRate);
			Assert.Contains("(hidden)", game.Run("show"));
			game.Run("call " + Ui + "/Detail/WebView SendMessageFromPage Gasha");
			Assert.StartsWith("scene: Gasha", game.Run("show"));
		}

		[Fact]
		public void ABannerLinkOpensItsNoticeAtOnce()
		{
			using var game = Game.Start("Home");
			game.Run("tap Home/HomeUi/BannerArea/Banner2");
			game.Run("wait 3");
			string screen = game.Run("show");
			Assert.StartsWith("scene: Information", screen);
			Assert.Contains("/web/info_gasha.html", screen);
		}

		[Fact]
		public void CloseOrTheBackKeyOnTheListGoesBackToTheReturnPage()
		{
			using var game = Game.Start("Home");
			game.Run("tap Home/HomeUi/BannerArea/Banner2");
			game.Run("wait 3");
			game.Run("tap " + Ui + "/CloseButton");
			game.Run("wait 3");
			Assert.StartsWith("scene: Information", game.Run("show"));
			game.Run("tap " + Ui + "/CloseButton");
			Assert.StartsWith("scene: Home", game.Run("show"));
			// Once the dialog is gone, tapping its close button reports that it is not shown.
			Assert.EndsWith("is not shown", game.Run("tap " + Ui + "/CloseButton"));
			game.Run("tap Home/HomeUi/BannerArea/Banner2");
			game.Run("wait 3");
			Assert.Matches("/web/info_gasha.html\\S* \\(visible\\)", game.Run("show"));
			game.Run("tap " + Ui + "/CloseButton");
			game.Run("wait 3");
			game.Run("tap " + Ui + "/CloseButton");
			game.Run("jump Information?InformationDefaultDetailID=0");
			game.Run("key escape");
			Assert.StartsWith("scene: Home", game.Run("show"));
		}
	}
}
