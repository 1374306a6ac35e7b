using System;

namespace Galmeza
{
	/// <summary>A chapter of the wars (stage select): its id and title.</summary>
	[Serializable]
	public class MChapter
	{
		public int chapterId;
		public string name;
	}
}
