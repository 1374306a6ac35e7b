using System;

namespace Galmeza
{
	/// <summary>A chapter of the wars (stage select).</summary>
	[Serializable]
	public class MChapter
	{
		public int chapterId;
	}
}
