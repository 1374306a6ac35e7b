/*
 * Holds the wars stage difficulty enum, whose only value is NORMAL.
 */
namespace Galmeza
{
	public static class Wars
	{
		public enum StageDifficulty
		{
			NORMAL,
		}
	}
}
