// Stand-in for the game server's card endpoints: the player's cards, deck, party, favorites and legendia.
// Reads the master tables and changes data.json's "cards" while the server runs.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		JObject Cards { get { return (JObject)State["cards"]; } }

		JObject UserCardRow(int cid)
		{
			return Cards["userCards"].Cast<JObject>().FirstOrDefault(row => (int)row["cid"] == cid);
		}

		/// <summary>A card as the client reads it (UserCardDto); tUserCard.uid is 0 when the player does not own it.</summary>
		public JObject CardDto(int cid)
		{
			var card = MasterRow("card", "cid", cid);
			var row = UserCardRow(cid);
			var tUserCard = row == null ? new JObject { ["id"] = 0, ["uid"] = 0, ["cid"] = cid, ["favoriteFlag"] = 0 } : (JObject)row.DeepClone();
			if (row != null)
			{
				tUserCard["uid"] = Player["uid"];
			}
			return new JObject
			{
				["tUserCard"] = tUserCard,
				["mCard"] = card,
				["mCharacter"] = MasterRow("character", "chid", card["chid"]),
				["mGalmeza"] = Cards["galmeza"].Cast<JObject>().FirstOrDefault(g => JToken.DeepEquals(g["sid"], card["sid"])),
			};
		}

		/// <summary>Gives the player the card unless owned (as a draw or a purchase does); returns its row.</summary>
		public JObject AddCard(long cid)
		{
			var row = UserCardRow((int)cid);
			if (row == null)
			{
				var rows = (JArray)Cards["userCards"];
				row = new JObject { ["id"] = NextId(rows), ["cid"] = cid, ["favoriteFlag"] = 0 };
				rows.Add(row);
			}
			return row;
		}

		/// <summary>Gives the player the legendia unless owned.</summary>
		public void AddLegendia(long lgdId)
		{
			var rows = (JArray)Cards["userLegendia"];
			if (!rows.Any(row => (long)row["lgdId"] == lgdId))
			{
				rows.Add(new JObject { ["id"] = NextId(rows), ["lgdId"] = lgdId });
			}
		}

		static long NextId(JArray rows)
		{
			return rows.Select(r => (long)r["id"]).DefaultIfEmpty(0).Max() + 1;
		}

		bool OwnsAllCards(JToken ids)
		{
			return ids.All(id => Cards["userCards"].Any(row => (long)row["id"] == (long)id));
		}

		[Route("card/list")]
		JToken CardList(JObject request)
		{
			return new JObject
			{
				["listUserCardDto"] = new JArray(State["master"]["card"].Select(card => CardDto((int)card["cid"]))),
				["listDeckId"] = Cards["deck"],
				["listPartyId"] = Cards["party"],
				["listUserLgdDto"] = new JArray(Cards["userLegendia"].Select(row => new JObject
				{
					["tUserLegendia"] = row,
					["mLegendia"] = MasterRow("legendia", "lgdId", row["lgdId"]),
				})),
				["listEquipLgdId"] = Cards["equipLegendia"],
			};
		}

		/// <summary>Takes listRemoveId out of the deck and puts listAddId in (user card ids).</summary>
		[Route("deck/swap")]
		JToken DeckSwap(JObject request)
		{
			var add = request["listAddId"] ?? new JArray();
			var remove = request["listRemoveId"] ?? new JArray();
			if (!OwnsAllCards(add))
			{
				return Error(301, "所持していないカードです");
			}
			var deck = Cards["deck"].Select(id => (long)id).Except(remove.Select(id => (long)id)).ToList();
			deck.AddRange(add.Select(id => (long)id).Where(id => !deck.Contains(id)));
			Cards["deck"] = new JArray(deck);
			return new JObject { ["listDeckId"] = Cards["deck"] };
		}

		[Route("card/favorite")]
		JToken CardFavorite(JObject request)
		{
			var row = UserCardRow((int)request["cid"]);
			if (row == null)
			{
				return Error(301, "所持していないカードです");
			}
			row["favoriteFlag"] = (int)request["favoriteFlag"] == 0 ? 0 : 1;
			return new JObject { ["listUserCardDto"] = new JArray(CardDto((int)row["cid"])) };
		}

		[Route("party/update")]
		JToken PartyUpdate(JObject request)
		{
			if (!OwnsAllCards(request["listId"]))
			{
				return Error(301, "所持していないカードです");
			}
			Cards["party"] = request["listId"];
			return new JObject { ["listPartyId"] = Cards["party"] };
		}

		/// <summary>Unequips removeLgdId and equips equipLgdId (0 = none).</summary>
		[Route("legendia/equip")]
		JToken LegendiaEquip(JObject request)
		{
			int equip = (int?)request["equipLgdId"] ?? 0, remove = (int?)request["removeLgdId"] ?? 0;
			if (equip != 0 && !Cards["userLegendia"].Any(row => (int)row["lgdId"] == equip))
			{
				return Error(302, "所持していないレジェンディアです");
			}
			var equipped = Cards["equipLegendia"].Select(id => (int)id).Where(id => id != remove && id != equip).ToList();
			if (equip != 0)
			{
				equipped.Add(equip);
			}
			Cards["equipLegendia"] = new JArray(equipped);
			return new JObject { ["listEquipLgdId"] = Cards["equipLegendia"] };
		}
	}
}
