// Stand-in for the game server's wars endpoint: the chapters open now (with the end of their period and the deck chosen
// for each) and the player's stage clears. Reads data.json's "wars".
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>When this server started: the open chapters' periods count from here (data.json gives minutes left).</summary>
		readonly long startedAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

		JObject Wars { get { return (JObject)State["wars"]; } }

		[Route("event/show")]
		JToken EventShow(JObject request)
		{
			var events = Wars["events"].Select(e => new JObject
			{
				["chapterId"] = e["chapterId"],
				// 0: no end.
				["endTime"] = (long?)e["endsInMinutes"] is long minutes ? startedAt + minutes * 60000 : 0,
				["deckId"] = e["deckId"] ?? 0,
				["mChapter"] = new JObject { ["chapterId"] = e["chapterId"], ["name"] = e["name"] },
			});
			return new JObject
			{
				["listEventDto"] = new JArray(events),
				["listStageClearDto"] = Wars["clears"].DeepClone(),
			};
		}
	}
}
