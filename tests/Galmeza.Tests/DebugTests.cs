/*
 * Checks the Debug screen: the server, account, ad id, version and screen size texts it shows, and
 * what each of its buttons does to the account, saved Data, caches, the cpk folder and analytics
 * events. Results are read from the "show" dump, from Data and from the event lists that
 * GrowthPush and Adjust keep. Every test boots straight into Debug.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Galmeza.Tests
{
	public class DebugTests
	{
		/// <summary>
		/// Prefix of the Debug screen's buttons.
		/// </summary>
		const string Screen = "Debug/DebugManager/";

		[Fact]
		public void ShowsServerAccountAdIdVersionsAndScreenSizes()
		{
			using var game = Game.Start("Debug");
			string screen = game.Run("show");
			// The first boot creates account uid 2, and the uuid shown is the server's player
			// uuid.
			Assert.Contains("ServerText: \"LocalNetwork\"\n    UidText: \"2\"\n    UuidText: \"" + game.Server.State["player"]["uuid"] + "\"", screen);
			Assert.Matches("IdfaText: \"[0-9a-f-]{36}\"", screen);
			Assert.Contains("AppVersionText: \"" + UniVersionManager.GetVersion() + "\"\n    ResourceTypeText: \"Version(1.0.0)\"", screen);
			Assert.Contains("gui: canvas : width:1136 height:640", screen);
		}

		[Fact]
		public void TheStartCreatesTheAccountOnceAndAgainAfterTheAccountReset()
		{
			using var game = Game.Start("Debug");
			// Creating the account tracks CreateAccount once and tags the UID. A restart reuses
			// the saved account and tracks no new CreateAccount.
			Assert.Single(GrowthPush.GetInstance().TrackedEvents, "CreateAccount");
			Assert.Equal("2", GrowthPush.GetInstance().Tags["UID"]);
			game.Restart("Debug");
			Assert.DoesNotContain("CreateAccount", GrowthPush.GetInstance().TrackedEvents);
			Assert.Contains("UidText: \"2\"", game.Run("show"));
			Assert.Equal(2, PlayerManager.UserInfo.uid);

			PlayerManager.IsFirstInformation = true;
			// The account reset clears uid to -1, uuid to empty and IsFirstInformation. The next
			// start then creates account 3.
			game.Run("tap " + Screen + "AccountResetButton");
			Assert.Contains("UidText: \"-1\"\n    UuidText: \"\"", game.Run("show"));
			Assert.False(PlayerManager.IsFirstInformation);
			game.Restart("Debug");
			Assert.Contains("UidText: \"3\"", game.Run("show"));
		}

		[Fact]
		public void ServerButtonSelectsTheServerResetsTheAccountAndReloadsMasterNextStart()
		{
			using var game = Game.Start("Debug");
			// Choosing Development also resets the account, sets the saved master version to 0 so
			// the next start loads master, and leaves the restart state at NONE.
			game.Run("tap " + Screen + "Server3Button");
			Assert.Contains("ServerText: \"Development\"\n    UidText: \"-1\"", game.Run("show"));
			Assert.Equal(0, Data.Load(Data.Key.MASTER_VERSION, -1));
			Assert.Equal(Restart.State.NONE, Data.Load<Restart>(Data.Key.RESTART_STATE, null).state);

			game.Restart("Debug");
			Assert.Contains("ServerText: \"Development\"", game.Run("show"));
			Assert.Equal((int)game.Server.State["masterVersion"], Data.Load(Data.Key.MASTER_VERSION, 0));
			// The server choice is still Development after DataDeleteButton and a restart.
			game.Run("tap " + Screen + "DataDeleteButton");
			game.Restart("Debug");
			Assert.Contains("ServerText: \"Development\"", game.Run("show"));
		}

		[Fact]
		public void AssetBundleCpkAndDataDeleteButtons()
		{
			using var game = Game.Start("Debug");
			// ResourceVersionButton shows the saved resource version, and AssetBundleUpdateButton
			// clears it without cleaning the cache. Only AssetBundleDeleteButton raises the clean
			// count.
			Data.Save(Data.Key.RESOURCE_VERSION, "42");
			game.Run("tap " + Screen + "ResourceVersionButton");
			Assert.Contains("ResourceVersionText: \"42\"", game.Run("show"));
			game.Run("tap " + Screen + "AssetBundleUpdateButton");
			Assert.Contains("ResourceVersionText: \"\"", game.Run("show"));
			Assert.Equal(0, UnityEngine.Caching.CleanCount);
			game.Run("tap " + Screen + "AssetBundleDeleteButton");
			Assert.Equal(1, UnityEngine.Caching.CleanCount);

			string cpk = Path.Combine(CriFsManager.CacheFolder, "sound.cpk");
			Directory.CreateDirectory(CriFsManager.CacheFolder);
			File.WriteAllText(cpk, "x");
			File.WriteAllText(Path.Combine(CriFsManager.CacheFolder, "list.txt"), "x");
			// Only the .cpk file is deleted; list.txt stays in the cache folder.
			game.Run("tap " + Screen + "CpkDeleteButton");
			Assert.Equal(new[] { "list.txt" }, Directory.GetFiles(CriFsManager.CacheFolder).Select(Path.GetFileName));

			game.Run("tap " + Screen + "DataDeleteButton");
			// After data delete, no UID is saved, so the default -1 comes back.
			Assert.Equal(-1, Data.Load(Data.Key.UID, -1));
		}

		[Fact]
		public void GameStartGoesToTermsOfService()
		{
			using var game = Game.Start("Debug");
			game.Run("tap " + Screen + "GameStartButton");
			Assert.StartsWith("scene: TermsOfService", game.Run("show"));
		}

		[Fact]
		public void AdjustTestButtonsSendOnlyTheEventWithAToken()
		{
			using var game = Game.Start("Debug");
			// Test buttons 1 and 2 send no event. Button 3 sends exactly one, with the token,
			// amount and currency shown.
			game.Run("tap " + Screen + "AdjustTest1Button");
			game.Run("tap " + Screen + "AdjustTest2Button");
			Assert.DoesNotContain("ad event", game.Run("show"));
			game.Run("tap " + Screen + "AdjustTest3Button");
			Assert.Single(Regex.Matches(game.Run("show"), "ad event: ATRKEY_PLACEHOLDER 100 JPY"));
		}
	}
}
