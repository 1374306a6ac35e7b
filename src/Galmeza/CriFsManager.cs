using System.IO;
using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// The CRI file system packs (CPK files) downloaded into the game's local cache folder.
	/// </summary>
	public static class CriFsManager
	{
		/// <summary>Where downloaded CPK files are kept.</summary>
		public static string CacheFolder
		{
			get { return Path.Combine(Application.persistentDataPath, "cpk"); }
		}

		/// <summary>Deletes every downloaded CPK file; other files stay.</summary>
		public static void DeleteAll()
		{
			if (!Directory.Exists(CacheFolder))
			{
				return;
			}
			foreach (string file in Directory.GetFiles(CacheFolder, "*.cpk", SearchOption.AllDirectories))
			{
				File.Delete(file);
			}
			Debug.Log("CPK delete: " + CacheFolder);
		}
	}
}
