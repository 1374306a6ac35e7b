// Stand-in for the game server's player, home and notice endpoints: a new account, the player's info,
// gems, items, hero power and V stars, the daily login bonus, the present box, friend requests and
// missions as home counts them, the home banners and the notices. Reads data.json's "player", "home"
// and "information" and changes them while the server runs (the login gives the day's bonus once a day).
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		JObject Home { get { return (JObject)State["home"]; } }

		JObject UserInfoJson()
		{
			return new JObject
			{
				["uid"] = Player["uid"],
				["uuid"] = Player["uuid"],
				["name"] = Player["name"],
				["level"] = Player["level"],
				["gemQuantity"] = Player["gemQuantity"],
			};
		}

		JObject UserGemJson()
		{
			return new JObject { ["gemQuantity"] = Player["gemQuantity"], ["payGemQuantity"] = Player["payGemQuantity"] };
		}

		/// <summary>A new account: the starting player under the next uid and a new uuid. One player at a time, so the state starts over.</summary>
		[Route("noauth/user_create")]
		JToken NoauthUserCreate(JObject request)
		{
			State = (JObject)start.DeepClone();
			Player["uid"] = ++lastUid;
			Player["uuid"] = Guid.NewGuid().ToString();
			return new JObject { ["userInfo"] = UserInfoJson() };
		}

		[Route("user/load")]
		JToken UserLoad(JObject request)
		{
			return new JObject { ["userInfo"] = UserInfoJson(), ["userGem"] = UserGemJson() };
		}

		[Route("item/get")]
		JToken ItemGet(JObject request)
		{
			return new JObject { ["listUserItem"] = Player["items"].DeepClone() };
		}

		/// <summary>The strength of the deck: the sum of its cards' hp and atk (kept in player.heroPower).</summary>
		[Route("player/heropower")]
		JToken PlayerHeroPower(JObject request)
		{
			Player["heroPower"] = Cards["deck"]
				.Select(id => Cards["userCards"].First(row => (long)row["id"] == (long)id))
				.Select(row => MasterRow("card", "cid", row["cid"]))
				.Sum(card => (int)card["hp"] + (int)card["atk"]);
			return new JObject { ["heroPower"] = Player["heroPower"] };
		}

		[Route("player/vstar")]
		JToken PlayerVStar(JObject request)
		{
			return new JObject { ["vStar"] = Player["vStar"] };
		}

		/// <summary>
		/// The first login of a day counts one more login day and gives every bonus of that day
		/// (the table repeats after its last day); later logins that day give nothing.
		/// </summary>
		[Route("noauth/login")]
		JToken NoauthLogin(JObject request)
		{
			JObject login = (JObject)Home["login"];
			string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			var given = new JArray();
			if ((string)login["lastLoginDate"] != today)
			{
				login["lastLoginDate"] = today;
				int count = (int)login["loginCount"] + 1;
				login["loginCount"] = count;
				JArray table = (JArray)Home["loginBonus"];
				int days = table.Count == 0 ? 1 : table.Max(b => (int)b["day"]);
				int day = (count - 1) % days + 1;
				foreach (JObject bonus in table.Where(b => (int)b["day"] == day))
				{
					Give((string)bonus["valueType"], (long)bonus["valueId"], (int)bonus["quantity"]);
					given.Add(bonus.DeepClone());
				}
			}
			return new JObject
			{
				["listLoginBonus"] = given,
				["userInfo"] = UserInfoJson(),
				["userGem"] = UserGemJson(),
				["listUserItem"] = Player["items"].DeepClone(),
			};
		}

		/// <summary>Presents in the box not received yet.</summary>
		[Route("rewardbox/get")]
		JToken RewardBoxGet(JObject request)
		{
			return new JObject { ["presentCount"] = Home["presents"].Count(p => !((bool?)p["received"] ?? false)) };
		}

		[Route("friend/get/requestlist")]
		JToken FriendGetRequestList(JObject request)
		{
			return new JObject { ["friendRequestCount"] = Home["friendRequests"].Count() };
		}

		/// <summary>Missions cleared whose reward is not received yet.</summary>
		[Route("mission/show")]
		JToken MissionShow(JObject request)
		{
			return new JObject
			{
				["clearCount"] = Home["missions"].Count(m => (int)m["progress"] >= (int)m["goal"] && !((bool?)m["received"] ?? false))
			};
		}

		/// <summary>The banners open now, in listOrder.</summary>
		[Route("home/banner")]
		JToken HomeBanner(JObject request)
		{
			var banners = Home["banners"].Where(IsOpenNow).OrderBy(b => (int)b["listOrder"])
				.Select(b => new JObject { ["bannerId"] = b["bannerId"], ["imgFile"] = b["imgFile"], ["link"] = b["link"] });
			return new JObject { ["listHomeBannerDto"] = new JArray(banners) };
		}

		/// <summary>
		/// The notices open now, newest first. "{base}" in a page URL stands for this server's base URL.
		/// </summary>
		[Route("information")]
		JToken Information(JObject request)
		{
			var notices = new JArray(State["information"].Where(IsOpenNow)
				.OrderByDescending(n => DateTime.Parse((string)n["startTime"], CultureInfo.InvariantCulture))
				.Select(n => new JObject
				{
					["id"] = n["id"],
					["category"] = n["category"],
					["title"] = n["title"],
					["message"] = n["message"],
					["messageFlag"] = n["messageFlag"] ?? 0,
					["startTime"] = n["startTime"],
				}));
			ReplaceBase(notices);
			return new JObject { ["listTInformation"] = notices };
		}
	}
}
