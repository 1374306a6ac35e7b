/*
 * Server answer listing open chapters (EventDto) together with StageClearDto entries.
 */
using System;
using System.Collections.Generic;

namespace Galmeza
{
	[Serializable]
	public class EventForm
	{
		public List<EventDto> listEventDto;
		public List<StageClearDto> listStageClearDto;
	}
}
