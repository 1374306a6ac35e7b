using System;

namespace Galmeza
{
	/// <summary>The player's clear of a stage: its best clear time in ms.</summary>
	[Serializable]
	public class StageClearDto
	{
		public int stageId;
		public long clearTime;
	}
}
