// Stand-in for the game server's shop endpoints: the shops and their goods, buying goods, the birthday and
// the month's remaining charge. Reads and changes data.json's "shop" and "player" while the server runs.
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>Monthly charge limits for minors (yen): under 16, and 16 to 19. Adults have none (-1).</summary>
		const int ChargeLimitUnder16 = 5000;
		const int ChargeLimitUnder20 = 10000;

		JObject Shop { get { return (JObject)State["shop"]; } }

		/// <summary>The normal shops, or with eventId the one event shop.</summary>
		[Route("shop/get")]
		JToken ShopGet(JObject request)
		{
			int eventId = (int?)request["eventId"] ?? 0;
			var shops = Shop["shops"].Cast<JObject>()
				.Where(shop => eventId != 0 ? (int)shop["eventId"] == eventId : !((bool?)shop["event"] ?? false))
				.Select(ToShopDto);
			return new JObject { ["listShopDto"] = new JArray(shops) };
		}

		JObject ToShopDto(JObject shop)
		{
			var dto = new JObject
			{
				["eventId"] = shop["eventId"],
				["name"] = shop["name"],
				["salesShopFlag"] = shop["salesShopFlag"] ?? 0,
			};
			if (shop["goods"] != null)
			{
				dto["listGoodsDto"] = new JArray(shop["goods"].Select(goods => new JObject
				{
					["shopId"] = goods["shopId"],
					["name"] = goods["name"],
					["description"] = goods["description"],
					["listOrder"] = goods["listOrder"],
					["goodsInfo"] = goods["goods"].ToString(Formatting.None),
					["valueInfo"] = goods["value"].ToString(Formatting.None),
					["limitedInfo"] = goods["limited"] != null ? goods["limited"].ToString(Formatting.None) : "",
					["remainingGoods"] = goods["remainingGoods"] ?? 0,
					["salesGoodsFlag"] = goods["salesGoodsFlag"] ?? 0,
					["salesGoodsMsg"] = goods["salesGoodsMsg"] ?? "",
				}));
			}
			if (shop["billing"] != null)
			{
				dto["listBillingDto"] = shop["billing"].DeepClone();
			}
			return dto;
		}

		/// <summary>Takes the goods' price (times quantity) and gives its contents.</summary>
		[Route("item/buy")]
		JToken ItemBuy(JObject request)
		{
			int shopId = (int?)request["shopId"] ?? 0;
			int quantity = Math.Max(1, (int?)request["quantity"] ?? 1);
			JObject goods = Shop["shops"].SelectMany(shop => shop["goods"] ?? new JArray()).Cast<JObject>()
				.FirstOrDefault(g => (int)g["shopId"] == shopId);
			if (goods == null)
			{
				return Error(501, "商品が見つかりません");
			}
			if (goods["limited"] != null && (int)goods["remainingGoods"] < quantity)
			{
				return Error(502, "売り切れました");
			}
			JToken value = goods["value"];
			string valueType = (string)value["type"];
			int price = (int)value["quantity"] * quantity;
			if (Owned(valueType, (long)value["id"]) < price)
			{
				return Error(503, "所持数が足りません");
			}
			Give(valueType, (long)value["id"], -price);
			foreach (JToken item in goods["goods"])
			{
				Give((string)item["type"], (long)item["id"], (int)item["quantity"] * quantity);
			}
			if (goods["limited"] != null)
			{
				goods["remainingGoods"] = (int)goods["remainingGoods"] - quantity;
			}
			return new JObject { ["message"] = "「" + goods["name"] + "」を" + quantity + "個購入しました" };
		}

		/// <summary>Stores the birthday ("yyyy/M/d").</summary>
		[Route("user/regist_birthday")]
		JToken UserRegistBirthday(JObject request)
		{
			DateTime birthday;
			if (!TryParseBirthday((string)request["birthday"], out birthday) || birthday > DateTime.Today)
			{
				return Error(504, "生年月日が正しくありません");
			}
			Player["birthday"] = birthday.ToString("yyyy/M/d", CultureInfo.InvariantCulture);
			return new JObject { ["birthday"] = Player["birthday"] };
		}

		/// <summary>The age from the stored birthday and what a minor may still charge this month.</summary>
		[Route("shop/remaining_charge")]
		JToken ShopRemainingCharge(JObject request)
		{
			DateTime birthday;
			if (!TryParseBirthday((string)Player["birthday"], out birthday))
			{
				return Error(505, "生年月日が登録されていません");
			}
			DateTime today = DateTime.Today;
			int age = today.Year - birthday.Year - (today < birthday.AddYears(today.Year - birthday.Year) ? 1 : 0);
			string month = today.ToString("yyyy-MM", CultureInfo.InvariantCulture);
			int charged = (Shop["charges"] ?? new JArray())
				.Where(c => ((string)c["date"]).StartsWith(month, StringComparison.Ordinal)).Sum(c => (int)c["price"]);
			int limit = age < 16 ? ChargeLimitUnder16 : age < 20 ? ChargeLimitUnder20 : -1;
			int remaining = limit < 0 ? -1 : Math.Max(0, limit - charged);
			return new JObject { ["remainingChargeDto"] = new JObject { ["userAge"] = age, ["remainingCharge"] = remaining } };
		}

		static bool TryParseBirthday(string text, out DateTime birthday)
		{
			return DateTime.TryParseExact(text ?? "", "yyyy/M/d", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthday);
		}
	}
}
