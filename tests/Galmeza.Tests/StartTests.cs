/*
 * Checks boot and scene changes. The boot loads master and player data, SceneChange keeps the old
 * root inactive and runs the new scene's initializer around the loading state, and jump applies
 * query values or opens an external link. BGM, the quit dialog and battle loading are covered too.
 * Probe, added to a registered Quiz scene, records the loading flag at each call in a static list
 * its test clears first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Galmeza.Tests
{
	public class StartTests
	{
		[Fact]
		public void BootLoadsMasterAndPlayerAndOpensTheFirstScene()
		{
			using var game = Game.Start("Debug");
			Assert.StartsWith("scene: Debug\nDebug\n  DebugManager", game.Run("show"));
			Assert.NotNull(MasterDataCard.GetCardData(101));
			// The stored master version must match the server's; 0 is the default when none is
			// stored.
			Assert.Equal((int)game.Server.State["masterVersion"], Data.Load(Data.Key.MASTER_VERSION, 0));
			Assert.Equal((string)game.Server.State["player"]["name"], PlayerManager.UserInfo.name);
			Assert.Equal(game.Server.State["cards"]["userCards"].Count(), DeckManager.GetAllUserCard().Count);
		}

		class Probe : MonoBehaviour, SceneInitializer
		{
			public static readonly List<string> Calls = new List<string>();
			public IEnumerator Initialize() { Calls.Add("Initialize loading=" + ProgressManager.IsLoading); yield break; }
			public IEnumerator OnStart() { Calls.Add("OnStart loading=" + ProgressManager.IsLoading); yield break; }
		}

		[Fact]
		public void SceneChangeKeepsTheFirstInitializesTheSecondAndDropsARepeatedRequest()
		{
			using var game = Game.Start("Debug");
			Probe.Calls.Clear();
			UnityEngine.SceneManagement.SceneManager.RegisterBuilder("Quiz", () => {
				var root = new GameObject("Quiz");
				root.AddComponent<SceneRoot>().SceneInitalizerObject = root;
				root.AddComponent<Probe>();
			});
			GameObject debug = Host.Resolve("Debug");
			// The same change is requested twice in a row; only one Quiz root exists afterwards,
			// and Probe sees one Initialize and one OnStart.
			SceneChangeManager.SceneChange(SceneID.Debug, SceneID.Quiz);
			SceneChangeManager.SceneChange(SceneID.Debug, SceneID.Quiz);
			Host.Settle();

			Assert.StartsWith("scene: Quiz", game.Run("show"));
			// Initialize runs while loading is still set, and OnStart runs after it has cleared.
			Assert.Equal(new[] { "Initialize loading=True", "OnStart loading=False" }, Probe.Calls);
			// The Debug root is deactivated, not destroyed, and jumping back reactivates the same
			// object.
			Assert.False(debug.activeSelf);
			Assert.Single(EngineHost.RootObjects, go => go != null && go.name == "Quiz");

			game.Run("jump Debug");
			Assert.Same(debug, Host.Resolve("Debug"));
			Assert.True(debug.activeSelf);
		}

		[Fact]
		public void JumpSetsPropertiesAndChangesSceneOrOpensAnExternalLink()
		{
			using var game = Game.Start("Debug");
			// Each query key names a SceneChangeManager property that receives the value.
			game.Run("jump LayerTest?gashaSeriesID=5&InformationDefaultDetailID=2");
			Assert.StartsWith("scene: LayerTest", game.Run("show"));
			Assert.Equal(5, SceneChangeManager.gashaSeriesID);
			Assert.Equal(2, SceneChangeManager.InformationDefaultDetailID);

			// This key opens a URL ending in web/Support.html and leaves the scene as it was.
			game.Run("jump サポートURL_AND");
			Assert.StartsWith("scene: LayerTest", game.Run("show"));
			Assert.EndsWith("web/Support.html", Application.OpenedUrls.Single());
		}

		[Fact]
		public void PlayBgmDoesNotRestartTheSameBgmAndResumePlaysItAgain()
		{
			using var game = Game.Start("Debug");
			game.Run("call Boot/SceneChangeManager PlayBgm Home");
			// The second request for the same cue does not play it again; resume plays the last
			// cue once more, so the third entry repeats the second.
			game.Run("call Boot/SceneChangeManager PlayBgm Home");
			Assert.Contains("bgm BGM_17_48/BGM_17_48", game.Run("show"));
			game.Run("call Boot/SceneChangeManager PlayBgm BattleWin");
			game.Run("call Boot/SceneChangeManager ResumeBgm");
			Assert.Equal(new[] { "BGM_17_48/BGM_17_48", "JIN_13_48/JIN_13_48", "JIN_13_48/JIN_13_48" }, CriAtom.PlayedBgm);
		}

		[Fact]
		public void ApplicationQuitAsksFirstThenQuitsOnOk()
		{
			using var game = Game.Start("Debug");
			game.Run("call Boot/SceneChangeManager ApplicationQuit");
			Assert.True(SceneChangeManager.IsApplicationQuitDialog);
			Assert.Contains("MessageText: \"アプリを終了してもよろしいですか？\"", game.Run("show"));
			game.Run("tap Boot/SystemDialog/CancelButton");
			// Cancel clears the quit flag and the dialog without quitting.
			Assert.False(SceneChangeManager.IsApplicationQuitDialog || SystemDialog.IsOpen || Application.QuitRequested);

			game.Run("call Boot/SceneChangeManager ApplicationQuit");
			game.Run("tap Boot/SystemDialog/OkButton");
			Assert.False(SceneChangeManager.IsApplicationQuitDialog);
			Assert.True(Host.QuitRequested);
		}

		[Fact]
		public void LayerTestBackGoesToTermsOfServiceAndBattleHoldsItsSceneRoot()
		{
			using var game = Game.Start("LayerTest");
			game.Run("tap LayerTest/LayerTest/BackButton");
			Assert.StartsWith("scene: TermsOfService", game.Run("show"));
			SceneChangeManager.SceneChange(SceneID.TermsOfService, SceneID.Battle);
			string loading = "";
			// Runs up to 30 frames until the loading view shows the help panel with a card
			// illustration.
			for (int i = 0; i < 30 && !loading.Contains("HelpView"); i++) {
				EngineHost.RunFrame();
				loading = game.Run("show");
			}
			Assert.Matches("HelpView\n +CardIllustPrefab\\(Clone\\)\n +CardIllust: sprite", loading);
			Host.Settle();
			Assert.StartsWith("scene: Battle", game.Run("show"));
			// Reads Battle's private sceneRoot field by reflection and expects the SceneRoot on
			// the Battle root.
			object sceneRoot = typeof(Battle).GetField("sceneRoot", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Host.Resolve("Battle/Battle").GetComponent<Battle>());
			Assert.Same(Host.Resolve("Battle").GetComponent<SceneRoot>(), sceneRoot);
		}
	}
}
