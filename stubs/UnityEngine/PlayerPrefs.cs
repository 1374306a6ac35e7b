// Stands in for the Unity engine's PlayerPrefs: the keys persist to a JSON file in the folder the host sets
// (without one they live in memory only). Every change is written through.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Keys;
		internal static string Folder { get; private set; }
		static string PrefsFile { get { return Path.Combine(Folder, "PlayerPrefs.json"); } }

		public static void SetFolder(string folder) { Directory.CreateDirectory(folder); Folder = folder; s_Keys = null; }
		internal static void Reload() { s_Keys = null; }

		static Dictionary<string, string> Keys
		{
			get
			{
				if (s_Keys == null)
					s_Keys = Folder != null && File.Exists(PrefsFile) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PrefsFile)) : new Dictionary<string, string>();
				return s_Keys;
			}
		}

		public static void SetString(string key, string value) { Keys[key] = value ?? ""; Save(); }
		public static string GetString(string key, string defaultValue = "") { return Keys.TryGetValue(key, out var v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Keys.ContainsKey(key); }
		public static void DeleteKey(string key) { Keys.Remove(key); Save(); }
		public static void DeleteAll() { s_Keys = new Dictionary<string, string>(); Save(); }
		public static void Save() { if (Folder != null && s_Keys != null) File.WriteAllText(PrefsFile, JsonSerializer.Serialize(s_Keys)); }
	}
}
