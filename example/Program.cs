using System;
using System.IO;
using Galmeza;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Starts the game against the server stand-in and reads typed commands (see Host) from
	/// standard input. Arguments, in any order: the first scene (SceneID, default Debug), the
	/// server's port on this machine (default: the settings').
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			SceneID firstScene = SceneID.Debug;
			foreach (string arg in args) {
				int port;
				if (int.TryParse(arg, out port)) {
					Api.SetHost("http://127.0.0.1:" + port + "/");
				}
				else {
					firstScene = (SceneID)Enum.Parse(typeof(SceneID), arg, true);
				}
			}
			string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
			PlayerPrefs.SetFolder(Path.Combine(appData.Length > 0 ? appData : Path.GetTempPath(), "Galmeza"));

			Console.WriteLine(Host.Boot(firstScene));
			Console.WriteLine(Host.Execute("show"));
			string line;
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
				Console.WriteLine(Host.Execute(line));
			}
			return 0;
		}
	}
}
