using System;
using System.IO;
using Example;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galmeza.Tests
{
	/// <summary>
	/// A started game: `using var game = Game.Start("Home");` copies the server's data file to a temporary
	/// folder, starts the server stand-in there on a free port (editState may change its state first), points
	/// Api at it, keeps PlayerPrefs in the folder, boots and runs until that scene is open.
	/// </summary>
	public sealed class Game : IDisposable
	{
		public GameServer.Server Server { get; private set; }
		public string Folder { get; private set; }

		public static Game Start(string firstScene = "Debug", Action<JObject> editState = null)
		{
			var game = new Game { Folder = Path.Combine(Path.GetTempPath(), "galmeza-test-" + Guid.NewGuid().ToString("N")) };
			Directory.CreateDirectory(game.Folder);
			string dataFile = Path.Combine(game.Folder, "data.json");
			File.Copy(Path.Combine(AppContext.BaseDirectory, "data.json"), dataFile);
			game.Server = new GameServer.Server(dataFile);
			editState?.Invoke(game.Server.State);
			Api.SetHost("http://127.0.0.1:" + game.Server.Start(0) + "/");
			game.Restart(firstScene);
			return game;
		}

		/// <summary>Starts the program again (same server and PlayerPrefs) and runs until that scene is open.</summary>
		public void Restart(string firstScene = "Debug")
		{
			EngineHost.Reset();
			CriAtom.Reset();
			AppStore.Reset();
			com.adjust.sdk.Adjust.TrackedEvents.Clear();
			Growthbeat.GetInstance().Reset();
			GrowthPush.GetInstance().Reset();
			BattleManager.ClearBattleUnits();
			TutorialManager.ResetFlags();
			PlayerPrefs.SetFolder(Path.Combine(Folder, "prefs"));
			string result = Host.Boot((SceneID)Enum.Parse(typeof(SceneID), firstScene));
			if (!result.StartsWith("ok")) {
				string screen = Run("show");
				Dispose();
				throw new InvalidOperationException(result + "\n" + screen);
			}
		}

		public string Run(string command)
		{
			return Host.Execute(command);
		}

		public void Dispose()
		{
			EngineHost.Reset();
			Server.Stop();
			Api.SetHost(null);
			try {
				Directory.Delete(Folder, true);
			}
			catch (IOException) {
			}
		}
	}
}
