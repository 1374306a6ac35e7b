// Stand-in for the game server's app store purchase endpoint: it checks a store receipt (the app store stand-in's
// receipt: base64 JSON of productId and transactionId), gives the product's paid gems once per transaction and keeps
// the transactions it has seen in data.json's "purchases". A receipt sent again gets the same answer and nothing more.
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		[Route("item/purchase")]
		JToken ItemPurchase(JObject request)
		{
			string productId = (string)request["platformProductId"];
			string transactionId = (string)request["transactionId"];
			JObject receipt;
			try
			{
				receipt = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)request["receipt"] ?? "")));
			}
			catch (Exception e) when (e is FormatException || e is JsonException)
			{
				return Error(601, "レシートが読めません");
			}
			if ((string)receipt["productId"] != productId || (string)receipt["transactionId"] != transactionId || string.IsNullOrEmpty(transactionId))
			{
				return Error(602, "レシートが購入と合いません");
			}
			if (State["purchases"] == null)
			{
				State["purchases"] = new JArray();
			}
			JObject seen = State["purchases"].Cast<JObject>().FirstOrDefault(p => (string)p["transactionId"] == transactionId);
			if (seen != null)
			{
				return new JObject { ["listItem"] = seen["listItem"].DeepClone() };
			}
			JObject product = MasterRow("billing", "platformProductId", productId);
			if (product == null)
			{
				return Error(603, "商品が見つかりません");
			}
			int gem = (int?)product["gem"] ?? 0;
			Give("PGEM", 0, gem);
			var items = new JArray(new JObject { ["type"] = "PGEM", ["id"] = 0, ["quantity"] = gem });
			((JArray)State["purchases"]).Add(new JObject
			{
				["transactionId"] = transactionId,
				["platformProductId"] = productId,
				["price"] = product["price"],
				["listItem"] = items,
			});
			// The month's charge, which the shop's remaining charge counts.
			if (State["shop"] != null)
			{
				if (State["shop"]["charges"] == null)
				{
					State["shop"]["charges"] = new JArray();
				}
				((JArray)State["shop"]["charges"]).Add(new JObject { ["date"] = DateTime.Now.ToString("yyyy-MM-dd"), ["price"] = product["price"] });
			}
			return new JObject { ["listItem"] = items.DeepClone() };
		}
	}
}
