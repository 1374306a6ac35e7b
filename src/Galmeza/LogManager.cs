using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// The game's operation log.
	/// </summary>
	public static class LogManager
	{
		public static void saveLog(string message)
		{
			Debug.Log("[log] " + message);
		}
	}
}
