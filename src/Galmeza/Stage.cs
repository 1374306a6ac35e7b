namespace Galmeza
{
	public static class Stage
	{
		/// <summary>The stage-select flow: NONE (0) is no flow chosen.</summary>
		public enum Type
		{
			NONE,
		}
	}
}
