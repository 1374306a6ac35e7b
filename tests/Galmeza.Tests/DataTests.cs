/*
 * Calls Api's request queue packs, ServerData and master data loading directly against the local
 * server that Game.Start runs. A pack sends its requests one at a time, gives each callback the
 * server's reply, and ends in the complete or the error callback; Host.Settle lets the queued
 * requests finish before anything is checked. The tests also check that a server error stops a
 * pack, that saved key/values survive a restart, and that master data is reloaded only after the
 * server's master version changes.
 */
using System.Collections.Generic;
using Example;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Galmeza.Tests
{
	/// <summary>The network and data layer: Api packs and errors, ServerData, master data loads.</summary>
	public class DataTests
	{
		/// <summary>
		/// Builds the SaveDto that asks the server to store one key/value pair.
		/// </summary>
		static ServerData.SaveDto Save(string key, int value)
		{
			return new ServerData.SaveDto { key = key, value = value };
		}

		[Fact]
		public void PackRunsInOrderThenCompletes()
		{
			using var game = Game.Start();
			var calls = new List<string>();
			// Nothing is sent until StartReqeustQueuePack. Each Add call pairs a request with the
			// callback that gets its parsed reply.
			var pack = Api.CreateReqeustQueuePack(() => calls.Add("complete"), () => calls.Add("error"));
			Api.AddReqeustQueueData<ServerData.ServerDataForm>(pack, Save("n", 1), f => calls.Add("save " + f.serverData["n"]));
			Api.AddReqeustQueueData<ServerData.ServerDataForm>(pack, Save("n", 2), f => calls.Add("save " + f.serverData["n"]));
			// The load after the two saves reads 2, so each request is sent only after the one
			// before it has completed.
			Api.AddReqeustQueueData<ServerData.ServerDataForm>(pack, new ServerData.LoadDto(), f => calls.Add("load " + f.serverData["n"]));
			Api.StartReqeustQueuePack(pack);
			Host.Settle();

			Assert.Equal(new[] { "save 1", "save 2", "load 2", "complete" }, calls);
		}

		[Fact]
		public void ServerErrorCodeShowsDialogAndStopsThePack()
		{
			using var game = Game.Start();
			var calls = new List<string>();
			var pack = Api.CreateReqeustQueuePack(() => calls.Add("complete"), () => calls.Add("error"));
			// The server refuses this draw with an error code. Only the error callback runs, the
			// dialog shows the server's message, and the later save is never sent, so key "m"
			// stays absent.
			Api.AddReqeustQueueData<GashaForm>(pack, new DrawGashaDto { gdid = 21 }, f => calls.Add("draw"));
			Api.AddReqeustQueueData<ServerData.ServerDataForm>(pack, Save("m", 1), f => calls.Add("save"));
			Api.StartReqeustQueuePack(pack);
			Host.Settle();

			Assert.Equal(new[] { "error" }, calls);
			Assert.True(SystemDialog.IsOpen);
			Assert.Contains("このガシャは開催されていません", game.Run("show"));
			Assert.Null(game.Server.State["serverData"]["m"]);
		}

		[Fact]
		public void ServerDataRoundTrip()
		{
			using var game = Game.Start();
			bool saved = false;
			// The local value changes at once, as Get returns it before Settle. The server copy
			// and the callback come when the request completes.
			ServerData.RequestAddData("stageid_10101", 10101, () => saved = true);
			Assert.Equal(10101, ServerData.Get("stageid_10101", -1));
			Host.Settle();

			Assert.True(saved);
			Assert.Equal(10101, (int)game.Server.State["serverData"]["stageid_10101"]);
			game.Restart();
			Assert.Equal(10101, ServerData.Get("stageid_10101", -1));
			// After the restart, the values come from the server; "TutorialGasha" is already true
			// in its data, and a missing key gives the default.
			Assert.True(ServerData.Get("TutorialGasha", false));
			Assert.Equal("none", ServerData.Get("Birthday", "none"));
		}

		[Fact]
		public void MasterIsLoadedAgainOnlyWhenTheServerVersionChanges()
		{
			using var game = Game.Start();
			// Returns the master value in the default's type, or the default when the key doesn't
			// exist.
			Assert.Equal(3, TextManager.GetExternalConstxtText("GalmezaCount", 40));
			Assert.Equal("既定", TextManager.GetExternalConstxtText("NoSuchKey", "既定"));
			Assert.Equal(game.Server.BaseUrl + "web/Tos.html", MasterDataExternalConst.GetExternalConstData("利用規約_AND").value);

			var card = (JObject)game.Server.State["master"]["card"][0];
			// The rename changes only the server's master. With the same masterVersion the restart
			// keeps the locally held master, so the old name stays.
			card["name"] = "改名";
			game.Restart();
			Assert.NotEqual("改名", MasterDataCard.GetCardData(101).name);

			// Raising masterVersion makes the next boot load master again and save version 2
			// locally.
			game.Server.State["masterVersion"] = 2;
			game.Restart();
			Assert.Equal("改名", MasterDataCard.GetCardData(101).name);
			Assert.Equal(2, Data.Load(Data.Key.MASTER_VERSION, 0));
		}
	}
}
