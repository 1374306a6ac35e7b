/*
 * Tests the gacha scene by booting straight into it, optionally after editing the server's
 * key/values. Draw goes through confirm and reveal, and InOrder checks that text fragments appear
 * in a given order in the dump. The tests cover the series buttons, lineup and costs, switching
 * series, single and ten-card draws and their gem costs, server errors, retry from the result, the
 * review dialog, view banners, a lineup card's skills, the web pages, the back key, and the
 * tutorial-only series. Results are checked in the dump and in the server's state.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Galmeza.Tests
{
	/// <summary>The gacha screen, its draws with reveal and result, banners, review, pages and back key.</summary>
	public class GashaTests
	{
		/// <summary>
		/// Prefix of the gacha screen's main UI.
		/// </summary>
		const string Ui = "Gasha/GashaUi/BaseUiRoot/";

		/// <summary>Opens the Gasha scene, with the server's key/values changed first when asked.</summary>
		static Game Open(Action<JObject> editServerData = null)
		{
			// The callback gets the whole state, but only its serverData object is passed on; with
			// no callback the state is left as it is.
			return Game.Start("Gasha", state => editServerData?.Invoke((JObject)state["serverData"]));
		}

		/// <summary>Draws with the button at path, OK in the confirm dialog, then taps through the reveal.</summary>
		static string Draw(Game game, string button, int cards)
		{
			// After OK in the confirm dialog, each revealed card must still show the reveal screen
			// before a screen tap moves on. cards must match the draw size, or the assert fails or
			// the reveal is left open.
			game.Run("tap " + button);
			game.Run("tap Gasha/ConfirmDialog/OkButton");
			for (int i = 0; i < cards; i++) {
				Assert.Contains("GetNewCardLoopUi", game.Run("show"));
				game.Run("tap Gasha/GashaUi/GashaUiRoot/ScreenButton");
			}
			return game.Run("show");
		}

		static void InOrder(string screen, params string[] parts)
		{
			// Positions are the first occurrence of each part, -1 when it's missing; the parts are
			// in order when sorting the positions leaves them unchanged. For positions {10,40,25}
			// the check fails. A repeated fragment counts only at its first place.
			int[] at = parts.Select(p => screen.IndexOf(p, StringComparison.Ordinal)).ToArray();
			Assert.DoesNotContain(-1, at);
			Assert.Equal(at.OrderBy(i => i), at);
		}

		[Fact]
		public void OpenSeriesShowAsButtonsWithTheFirstSelectedItsLineupAndCosts()
		{
			using var game = Open();
			string screen = game.Run("show");
			// The first open series is selected and shows as a disabled button. Series that aren't
			// open don't appear at all.
			InOrder(screen, "紅炎蒼雷ガシャ: [button disabled]", "黒翼ガシャ: [button]");
			Assert.DoesNotContain("蒼雷復刻ガシャ", screen);
			Assert.DoesNotContain("チュートリアルガシャ", screen);
			Assert.Matches("黒翼ガシャ: \\[button\\]\\s+NameText: \"黒翼ガシャ\"\\s+GashaIcon: sprite gashabutton/gasha_button_1003001\\s+NewIcon", screen);
			Assert.Contains("BannerIllust: sprite gashabanner/gasha_banner_1001001", screen);
			Assert.Contains("BannerSale: sprite gashastamp/stamp_sale", screen);
			InOrder(screen, "Card_106", "Card_104", "Card_102", "Card_108", "Card_103", "Card_107", "Card_101", "Card_105");
			// One draw costs 50 and ten cost 450, from the 500 held.
			InOrder(screen, "SingleGashaButton", "CostImage: sprite itemicon/gem_l", "CostCount: \"50\"", "PlayableNum: \"1回引く\"",
				"MultiGashaButton", "CostCount: \"450\"", "PlayableNum: \"10回引く\"", "CostNum: \"所持数:500\"");

			foreach (JObject series in game.Server.State["gacha"]["series"]) {
				// Every series gets an end time in the past, so after the restart none is open and
				// only the attention text is shown.
				series["endTime"] = "2020-01-01 00:00:00";
			}
			game.Restart("Gasha");
			Assert.Contains("Attention: \"開催中のガシャはありません\"", game.Run("show"));
		}

		[Fact]
		public void AnotherSeriesButtonSwitchesTheLineupPlaysTheBgmAndIsTheOneLocked()
		{
			using var game = Open();
			// The tapped series becomes the disabled one with its own lineup, a step-up icon, no
			// multi button and a count of 2. Its BGM plays, its NewIcon goes away, and the server
			// stores its id under "gasha_gsid_1003001".
			game.Run("tap " + Ui + "GashaSeriesField/黒翼ガシャ");
			string screen = game.Run("show");
			Assert.Contains("黒翼ガシャ: [button disabled]", screen);
			Assert.Contains("紅炎蒼雷ガシャ: [button]", screen);
			Assert.Contains("Card_112", screen);
			Assert.DoesNotContain("Card_106", screen);
			Assert.DoesNotContain("MultiGashaButton", screen);
			Assert.Contains("StepUpIcon: sprite stepupgasha/stepup_1", screen);
			Assert.Contains("CostNum: \"所持数:2\"", screen);
			Assert.Equal("BGM_29/BGM_29", CriAtom.CurrentBgm);
			Assert.DoesNotMatch("黒翼ガシャ: \\[button disabled\\]\\s+NameText: \"黒翼ガシャ\"\\s+GashaIcon: \\S+\\s+NewIcon", screen);
			Assert.Equal(1003001, (int)game.Server.State["serverData"]["gasha_gsid_1003001"]);
		}

		[Fact]
		public void SingleAndMultiDrawsRevealEachCardListThemAndReloadTheSeries()
		{
			using var game = Open();
			game.Run("tap " + Ui + "SingleGashaButton");
			string confirm = game.Run("show");
			InOrder(confirm, "NameText: \"紅炎蒼雷ガシャ\"", "MessageText: \"Vジェムを50消費して1回引きますか？\"");
			game.Run("tap Gasha/ConfirmDialog/CancelButton");

			// 500 − 50 = 450 after the single draw, and the result lists one item; the ten-card
			// draw then spends the remaining 450.
			string screen = Draw(game, Ui + "SingleGashaButton", 1);
			Assert.Single(Regex.Matches(screen, "ItemBase\\(Clone\\)"));
			Assert.Contains("CostNum: \"所持数:450\"", screen);
			Assert.Contains("紅炎蒼雷ガシャ: [button disabled]", screen);

			screen = Draw(game, Ui + "MultipleGasha/MultiGashaButton", 10);
			Assert.Equal(10, Regex.Matches(screen, "ItemBase\\(Clone\\)").Count);
			Assert.Contains("CostNum: \"所持数:0\"", screen);
			Assert.Equal(0, (int)game.Server.State["player"]["gemQuantity"]);
			var drawn = Host.Resolve("Gasha/GashaUi").GetComponent<GashaUi>().showDropCardList;
			Assert.Equal(10, drawn.Count);
			// Each of the ten drawn cards is in the server's userCards, has a uid locally and is
			// in the recent list, which is read up to 100 entries.
			var recent = PartyManager.GetRecentlyCardList(100).Select(c => c.tUserCard.cid).ToList();
			foreach (DrawnCardDto card in drawn) {
				int cid = card.afterUserCardDto.tUserCard.cid;
				Assert.Contains(game.Server.State["cards"]["userCards"], row => (int)row["cid"] == cid);
				Assert.NotEqual(0, DeckManager.GetUserCardDataFromId(cid).tUserCard.uid);
				Assert.Contains(cid, recent);
			}
		}

		[Fact]
		public void DrawWithoutEnoughGemsShowsTheServersError()
		{
			using var game = Open();
			// 40 is below the single cost of 50. The server's refusal is shown in a dialog and no
			// gems are taken.
			game.Server.State["player"]["gemQuantity"] = 40;
			game.Run("tap " + Ui + "SingleGashaButton");
			game.Run("tap Gasha/ConfirmDialog/OkButton");
			string screen = game.Run("show");
			Assert.Contains("MessageText: \"Vジェムが足りません\"", screen);
			Assert.Contains("dialog open", screen);
			Assert.Equal(40, (int)game.Server.State["player"]["gemQuantity"]);
		}

		[Fact]
		public void RetryFromTheResultDialogDrawsAgainAndClosesIt()
		{
			using var game = Open();
			Draw(game, Ui + "SingleGashaButton", 1);
			// Retrying from the result dialog closes it and starts a new reveal; 450 − 50 = 400.
			game.Run("tap Gasha/ResultDialog/SingleGashaButton");
			game.Run("tap Gasha/ConfirmDialog/OkButton");
			string screen = game.Run("show");
			Assert.DoesNotContain("ResultDialog", screen);
			Assert.Contains("GetNewCardLoopUi", screen);
			Assert.Equal(400, (int)game.Server.State["player"]["gemQuantity"]);
		}

		[Fact]
		public void FirstLegendCardOpensTheReviewDialogWhichConsentAndRefusalClose()
		{
			using var game = Open();
			// With 106 as the only lineup card the draw's result is fixed. The review dialog opens
			// on this first draw, consent opens the review page URL, and the next draw doesn't
			// open it again.
			game.Server.State["gacha"]["series"][0]["listCid"] = new JArray(106);
			string screen = Draw(game, Ui + "SingleGashaButton", 1);
			Assert.Contains("ReviewDialog", screen);
			game.Run("tap Gasha/ReviewDialog/ConsentButton");
			Assert.DoesNotContain("ReviewDialog", game.Run("show"));
			Assert.Matches("http://127.0.0.1:\\d+/web/Review.html", Application.OpenedUrls.Last());

			game.Run("tap Gasha/ResultDialog/CloseButton");
			Assert.DoesNotContain("ReviewDialog", Draw(game, Ui + "SingleGashaButton", 1));
			game.Run("call Gasha/ReviewDialog OpenDialog");
			game.Run("tap Gasha/ReviewDialog/RefusalButton");
			Assert.DoesNotContain("ReviewDialog", game.Run("show"));
		}

		[Fact]
		public void ViewBannersOpenOneAfterAnotherAndAFlagOneBannerOnlyOnce()
		{
			// With Tutorial_Limitbreak set, two view banners open one after the other, and the
			// campaign one stores a flag. After a restart only one banner opens and the campaign
			// banner does not come back.
			using var game = Open(data => data["Tutorial_Limitbreak"] = true);
			Assert.Contains("ViewImage: sprite gashaview/view_newseries", game.Run("show"));
			game.Run("tap Gasha/InfoDialog/CloseButton");
			Assert.Contains("ViewImage: sprite gashaview/view_campaign", game.Run("show"));
			Assert.True((bool)game.Server.State["serverData"]["GashaView_view_campaign"]);
			game.Run("tap Gasha/InfoDialog/CloseButton");
			Assert.DoesNotContain("InfoDialog", game.Run("show"));

			game.Restart("Gasha");
			game.Run("tap Gasha/InfoDialog/CloseButton");
			Assert.DoesNotContain("InfoDialog", game.Run("show"));
		}

		[Fact]
		public void LineupCardOpensItsStatusWithOneRowPerSkill()
		{
			using var game = Open();
			game.Run("tap " + Ui + "Lineup/CardLineup/CardLineupField/Card_106");
			string screen = game.Run("show");
			Assert.Contains("NameText: \"黄瀬ヒカリ【閃光】\"", screen);
			// One SkillRow per skill, six here, with the level texts coming between the skill
			// names in the order asserted.
			Assert.Equal(6, Regex.Matches(screen, "SkillRow\\(Clone\\)").Count);
			InOrder(screen, "\"ライトニングアロー【弓】\"", "\"03\"", "\"サンダーレイン【拳】\"", "\"09\"", "\"ファイアスラッシュ【剣】\"", "\"百花繚乱【拳】\"", "\"15\"");
		}

		[Fact]
		public void PagesOpenInTheWebViewAndCloseOrTheBackKeyStepsBack()
		{
			using var game = Open();
			// Each entry is "button page". The web view needs "wait 2" to show or hide, and its
			// URL carries uid=2. The rate page closes with escape, the others with CloseButton.
			string[] pages = { "DescriptionButton gasha_1001001.html", "CardListButton gasha_rate_1001001.html", "TransactionButton Transaction.html" };
			foreach (string page in pages) {
				string[] parts = page.Split(' ');
				game.Run("tap " + Ui + parts[0]);
				game.Run("wait 2");
				Assert.Matches("web page: http://127.0.0.1:\\d+/web/" + parts[1] + "\\?uid=2.* \\(visible\\)", game.Run("show"));
				game.Run(parts[0] == "CardListButton" ? "key escape" : "tap " + Ui + "CloseButton");
				game.Run("wait 2");
				Assert.Contains("(hidden)", game.Run("show"));
			}
			game.Run("tap " + Ui + "SingleGashaButton");
			// Escape closes the confirm dialog. During a reveal it does nothing; with the result
			// closed it goes Home and resets gashaSeriesID to 0.
			game.Run("key escape");
			Assert.DoesNotContain("ConfirmDialog", game.Run("show"));

			game.Run("tap " + Ui + "SingleGashaButton");
			game.Run("tap Gasha/ConfirmDialog/OkButton");
			game.Run("key escape");
			Assert.Contains("GetNewCardLoopUi", game.Run("show"));
			game.Run("tap Gasha/GashaUi/GashaUiRoot/ScreenButton");
			game.Run("tap Gasha/ResultDialog/CloseButton");
			game.Run("key escape");
			Assert.StartsWith("scene: Home", game.Run("show"));
			Assert.Equal(0, SceneChangeManager.gashaSeriesID);
		}

		[Fact]
		public void BeforeTheGashaTutorialOnlyTheTutorialSeriesShows()
		{
			// With both flags false only the tutorial series shows, without lineup or description,
			// but still with close and multi buttons.
			using var game = Open(data => { data["TutorialGasha"] = false; data["TutorialStage1_1"] = false; });
			string screen = game.Run("show");
			Assert.Contains("BannerIllust: sprite gashabanner/gasha_banner_1004001", screen);
			Assert.DoesNotContain("紅炎蒼雷ガシャ", screen);
			Assert.DoesNotContain("Lineup", screen);
			Assert.DoesNotContain("DescriptionButton", screen);
			Assert.Contains("CloseButton", screen);
			Assert.Contains("MultiGashaButton", screen);

			// Once TutorialStage1_1 is true, close and multi are hidden and the tutorial step
			// shows. The draw costs 0 and sets TutorialGasha, after which retrying gets the
			// closed-series error.
			game.Server.State["serverData"]["TutorialStage1_1"] = true;
			game.Restart("Gasha");
			screen = game.Run("show");
			Assert.DoesNotContain("CloseButton", screen);
			Assert.DoesNotContain("MultiGashaButton", screen);
			Assert.Contains("StepText: \"TutorialGashaStart\"", screen);
			Assert.Contains("CostCount: \"0\"", Draw(game, Ui + "SingleGashaButton", 1));
			Assert.True((bool)game.Server.State["serverData"]["TutorialGasha"]);
			game.Run("tap Gasha/ResultDialog/SingleGashaButton");
			game.Run("tap Gasha/ConfirmDialog/OkButton");
			Assert.Contains("このガシャは開催されていません", game.Run("show"));
		}
	}
}
