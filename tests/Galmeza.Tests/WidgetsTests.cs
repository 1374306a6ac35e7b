/*
 * Runs the "widgets" command for one part at a time in a fresh game and looks for its report lines
 * and dumped controls, including an empty case built from an altered server state. The last test
 * sends a store purchase while the server does not answer. It then points the client back at the
 * server and runs the purchase check twice, expecting the gems and the purchase record to appear
 * once.
 */
using System;
using Example;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Galmeza.Tests
{
	/// <summary>The `widgets` controls and the check that resumes an interrupted store purchase.</summary>
	public class WidgetsTests
	{
		static string Widgets(string part)
		{
			// The game is disposed when the method returns, after the command's output has been
			// taken.
			using var game = Game.Start();
			return game.Run("widgets " + part);
		}

		[Fact]
		public void ChapterSelect()
		{
			string screen = Widgets("chapters");
			Assert.Contains("report: 2 chapters 101/deck 1,102/deck 0, no data 0", screen);
			Assert.Contains("sprite warsbanner/s/banner_small_102", screen);
			Assert.Contains("CloseTime: \"残り期間3日5時間\"", screen);
			Assert.Contains("report: tapped chapter 101 deck 1, CommonSeCueSheet/button_scroll", screen);
		}

		[Fact]
		public void StageAndMovieButtons()
		{
			string screen = Widgets("stages");
			// Stage 10101 has its clear time shown in white and 10102 in grey; 10103 has no clear
			// icon and shows the dashed time.
			Assert.Contains("report: StageButton_10101 time white\nreport: StageButton_10102 time grey", screen);
			Assert.Contains("    StageButton_10101\n      StageTitleText: \"1-1 はじまりの街\"\n      ClearIconObject\n      NewIconObject\n      RewardButton: [button]\n      ClearText: \"\"\n      ClearTime: \"1:02:05\"\n      Energy: \"5\"", screen);
			Assert.Contains("    StageButton_10103\n      StageTitleText: \"1-3 炎竜の巣\"\n      RewardButton: [button]\n      ClearText: \"\"\n      ClearTime: \"--:--:--\"", screen);
			Assert.Contains("    MovieButton_10101\n      StageTitleText: \"1-1 はじまりの街\"\n      NewIconObject\n      ClearIconObject\n", screen);
			Assert.Contains("    MovieButton_10103\n      StageTitleText: \"1-3 炎竜の巣\"\n", screen);
			Assert.Contains("report: reward of stage 10101", screen);
		}

		[Fact]
		public void LegendiaBrowse()
		{
			string screen = Widgets("legendia");
			// Splitting on the clone name gives one more piece than there are matches, so three
			// icons are listed.
			Assert.Equal(3, screen.Split("LegendiaIcon(Clone)").Length - 1);
			Assert.Contains("NameText: \"氷狼フェンリル\"", screen);
			Assert.Contains("report: tapped 炎竜イグニス", screen);
		}

		[Fact]
		public void WithoutEventsOrLegendiaTheControlsStayEmpty()
		{
			// The callback edits the server state before boot, emptying events and both legendia
			// lists, so each part prints only its heading.
			using var game = Game.Start("Debug", state => { state["wars"]["events"] = new JArray(); state["cards"]["userLegendia"] = new JArray(); state["cards"]["equipLegendia"] = new JArray(); });
			string screen = game.Run("widgets chapters stages legendia");
			Assert.EndsWith("  Stages\n  Legendia\nreport: 0 chapters , no data 0", screen);
		}

		[Fact]
		public void PassiveEffects()
		{
			string screen = Widgets("passive");
			Assert.Contains("report: PLAYER 111 hp 1680: NODAMAGE_EXCEPT_COMBO=[] CRITICAL_ELEMENT=[101] DAMAGE_ELEMENT=[]", screen);
			Assert.Contains("report: ENEMY 104 hp 0: NODAMAGE_EXCEPT_COMBO=[1]", screen);
			Assert.Contains("report: ENEMY side: NODAMAGE_EXCEPT_COMBO=[1] CRITICAL_ELEMENT=[101,101] DAMAGE_ELEMENT=[]", screen);
		}

		[Fact]
		public void SceneEffect()
		{
			string screen = Widgets("effect");
			Assert.Contains("report: tints Unit1_Female=RGBA(1.000, 0.000, 0.000, 1.000) add_Unit2=RGBA(1.000, 1.000, 1.000, 1.000)", screen);
			Assert.Contains("report: Effect plays effect_clip, held at 0.501 speed 0", screen);
			Assert.Contains("report: shaders Unit1_Female=Unlit/Texture add_Unit2=Galmeza/Effect/Add", screen);
			Assert.DoesNotContain("materials", screen);
			Assert.Contains("report: base animation male", screen);
		}

		[Fact]
		public void PushManager()
		{
			string screen = Widgets("push");
			Assert.Contains("report: push at start started True token DEVELOPMENT badge clears 1 events [Launch,CreateAccount] tags [Device=", screen);
			Assert.Contains("report: push stopped started False token DEVELOPMENT badge clears 1 events [Launch,CreateAccount,Launch]", screen);
		}

		[Fact]
		public void IllustPurchaseDialogAndBackgroundTap()
		{
			string screen = Widgets("misc");
			Assert.Contains("report: illust own material True\nreport: purchase dialog shows ProductPack\nreport: purchase event\nreport: purchase dialog open False", screen);
			Assert.Contains("report: background tap keeps button_fail, SE played 0\nreport: illust after disable removed", screen);
		}

		[Fact]
		public void APaidPurchaseWithoutAnswerIsCheckedAgainAndGivenOnce()
		{
			using var game = Game.Start();
			// Paid gems are read first so the 610 added by the recovered purchase can be checked.
			int gems = (int)game.Server.State["player"]["payGemQuantity"];
			string error = null, items = null;
			Action<string> onError = message => error = message;
			Action<string, string> onSucceeded = (transaction, given) => items = given;
			// Handlers on the static events record the error and the given items; they are removed
			// before any assert, so a failure leaves none attached.
			BillingManager.ErrorEvent += onError;
			BillingManager.PurchaseSucceededEvent += onSucceeded;
			AppStore.ApproveNextPurchaseForTest();
			// Pointing the API at a host that does not answer makes the purchase result fail to
			// reach the server, so the purchase stays marked as interrupted.
			Api.SetHost("http://127.0.0.1:9/");
			BillingManager.PurchaseProduct("com.example.cardgame.gem610");
			Host.Settle();
			bool interrupted = BillingManager.IsResponseInterruption();
			Api.SetHost(game.Server.BaseUrl);
			// The check runs twice; the second run must not grant the purchase again, so the
			// server keeps one purchase and one 610 increase.
			BillingCheckManager.StartCheck();
			Host.Settle();
			BillingCheckManager.StartCheck();
			Host.Settle();
			BillingManager.ErrorEvent -= onError;
			BillingManager.PurchaseSucceededEvent -= onSucceeded;
			Assert.True(error != null && interrupted);
			Assert.False(BillingManager.IsResponseInterruption());
			Assert.Equal(gems + 610, (int)game.Server.State["player"]["payGemQuantity"]);
			Assert.Single(game.Server.State["purchases"]);
			// The succeeded event carries the granted items as JSON text.
			Assert.Equal("[{\"type\":\"PGEM\",\"id\":0,\"quantity\":610}]", items);
		}
	}
}
