// Stand-in for the game server's gacha endpoints: the open series with their line-ups, draw entries and
// view banners, and the draw, which takes the cost and gives cards picked at random from the series'
// line-up. Reads data.json's "gacha" and changes the player's gems, items and cards while the server runs.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		readonly Random gachaRandom = new Random();

		JObject Gacha { get { return (JObject)State["gacha"]; } }

		/// <summary>The open series; a "tutorial" series is offered only until the player's gacha tutorial is done.</summary>
		IEnumerable<JToken> OfferedSeries()
		{
			bool tutorialDone = (bool?)ServerDataState["TutorialGasha"] ?? false;
			return Gacha["series"].Where(s => IsOpenNow(s) && !((bool?)s["tutorial"] == true && tutorialDone));
		}

		[Route("gacha/get/list")]
		JToken GachaGetList(JObject request)
		{
			return new JObject
			{
				["listGashaInfoDto"] = new JArray(OfferedSeries().Select(s => s.DeepClone())),
				["listGashaViewDto"] = Gacha["views"].DeepClone(),
			};
		}

		/// <summary>Draws the entry gdid of an offered series: takes its cost and gives drawableQuantity random line-up cards.</summary>
		[Route("gacha/rotate")]
		JToken GachaRotate(JObject request)
		{
			int gdid = (int?)request["gdid"] ?? 0;
			JToken series = OfferedSeries().FirstOrDefault(s => s["listGashaDrawInfoDto"].Any(d => (int)d["gdid"] == gdid));
			if (series == null)
			{
				return Error(401, "このガシャは開催されていません");
			}
			JToken draw = series["listGashaDrawInfoDto"].First(d => (int)d["gdid"] == gdid);
			string valueType = (string)draw["valueType"];
			long valueId = (long)draw["valueId"];
			int cost = (int)draw["valueQuantity"];
			if (Owned(valueType, valueId) < cost)
			{
				return Error(402, (valueType == "GEM" ? "Vジェム" : (string)MasterRow("item", "iid", valueId)["name"]) + "が足りません");
			}
			Give(valueType, valueId, -cost);
			JArray lineup = (JArray)series["listCid"];
			var drawn = new JArray();
			for (int i = 0; i < (int)draw["drawableQuantity"]; i++)
			{
				int cid = (int)lineup[gachaRandom.Next(lineup.Count)];
				JObject before = UserCardRow(cid) != null ? CardDto(cid) : null;
				AddCard(cid);
				drawn.Add(new JObject { ["beforeUserCardDto"] = before, ["afterUserCardDto"] = CardDto(cid) });
			}
			return new JObject { ["listDrawnCardDto"] = drawn };
		}
	}
}
