using System;
using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// The wars (chapter and stage select) state from the server: the chapters open now and the player's stage clears.
	/// </summary>
	public static class WarsManager
	{
		static List<EventDto> eventList = new List<EventDto>();
		static Dictionary<int, long> clearTimes = new Dictionary<int, long>();

		/// <summary>The chapters open now, as last loaded.</summary>
		public static List<EventDto> EventList { get { return eventList; } }

		/// <summary>Loads the open chapters and the clears, then calls onComplete.</summary>
		public static void RequestShowEvent(Action onComplete)
		{
			RequestQueuePack pack = Api.CreateReqeustQueuePack(onComplete);
			Api.AddReqeustQueueData<EventForm>(pack, new ShowEventDto(), (form) =>
			{
				eventList = form.listEventDto ?? new List<EventDto>();
				clearTimes = new Dictionary<int, long>();
				foreach (StageClearDto clear in form.listStageClearDto ?? new List<StageClearDto>())
				{
					clearTimes[clear.stageId] = clear.clearTime;
				}
			});
			Api.StartReqeustQueuePack(pack);
		}

		/// <summary>The deck chosen for a chapter; 0 when none or the chapter is not open.</summary>
		public static int GetChapterDeckId(int chapterId)
		{
			EventDto dto = eventList.Find(e => e.chapterId == chapterId);
			return dto != null ? dto.deckId : 0;
		}

		public static bool IsClear(int stageId)
		{
			return clearTimes.ContainsKey(stageId);
		}

		/// <summary>The best clear time in ms; 0 when not cleared.</summary>
		public static long ClearTime(int stageId)
		{
			long time;
			return clearTimes.TryGetValue(stageId, out time) ? time : 0;
		}
	}
}
