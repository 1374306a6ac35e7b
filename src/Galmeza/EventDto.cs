using System;

namespace Galmeza
{
	/// <summary>
	/// A chapter open now: its chapter, the end of its period (unix ms, 0 = none) and the deck the player fights it with
	/// (0 = none chosen).
	/// </summary>
	[Serializable]
	public class EventDto
	{
		public int chapterId;
		public long endTime;
		public int deckId;
		public MChapter mChapter;
	}
}
