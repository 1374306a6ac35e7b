/*
 * Writes a message to the Unity console with a "[log] " prefix.
 */
using UnityEngine;

namespace Galmeza
{
	public static class LogManager
	{
		public static void saveLog(string message)
		{
			Debug.Log("[log] " + message);
		}
	}
}
