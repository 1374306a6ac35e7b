/*
 * Walks the shop from the Home scene: the server's shops and tabs, product dialogs opened by short
 * drags, buying goods for gems, and the store purchase behind birthday and parental consent. Most
 * checks go through text commands and the dump. Drag calls the pointer and drag handlers directly.
 * The purchase tests read gems, items, stock and the stored birthday back from the server state.
 */
using System;
using System.Linq;
using Example;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Galmeza.Tests
{
	/// <summary>The shop screen, buying goods, the store purchase behind birthday and consent, back.</summary>
	public class ShopTests
	{
		/// <summary>
		/// Path of the product clones; one test appends "#3" and then reads the stock of goods
		/// index 2.
		/// </summary>
		const string Item = "Shop/ShopUi/ShopBG/ScrollView/ShopArea/ShopItem(Clone)";

		static Game OpenShop()
		{
			var game = Game.Start("Home");
			game.Run("tap Home/HomeUi/ShopButton");
			return game;
		}

		[Fact]
		public void OpensFromHomeWithTheServersShops()
		{
			using var game = OpenShop();
			string screen = game.Run("show");
			// Tab0 is the selected tab with a sale mark, and Tab1 appears as a disabled button.
			Assert.Matches("Tab0\\s+Enable\\s+Name: \"アイテム\"\\s+SaleIcon\\s+Tab1\\s+Disable: \\[button\\]\\s+Name: \"ジェム\"", screen);
			Assert.Matches("FukidashiIcon: sprite shop/shop_fuki_101\\s+Message: \"お得！\"[^#]+\"ガシャチケット\"\\s+PurchaseText: \"100\"\\s+IconImage: sprite itemicon/item_3_l\\s+ValueIconImage: sprite itemicon/gem_s", screen);
			Assert.True(screen.IndexOf("スタミナドリンク") < screen.IndexOf("スキルの書5冊"));
			Assert.Contains("LimitedIcon: sprite shop/shop_gentei_201", screen);
			Assert.Matches("ValueIcon: sprite itemicon/item_6_s\\s+ValueText: \"30\"", screen);

			game.Run("tap Shop/ShopUi/Header/Tab2/Disable");
			game.Run("wait 0.1");
			screen = game.Run("show");
			Assert.Matches("EmblemImage: sprite emblem/emblem_1\\s+ProductNameText: \"紅炎戦隊エンブレム\"", screen);
			Assert.Matches("\"青葉ソウタ\"[^#]+CardModel\\s+CardImage: sprite cards/02ao_01", screen);
			Assert.Matches("LegendiaIcon\\s+EmblemModel\\s+EmblemImage: sprite emblem/emblem_2\\s+LegendiaImage\\s+NameText: \"氷狼フェンリル\"", screen);
		}

		[Fact]
		public void TabsSwitchTheProducts()
		{
			using var game = OpenShop();
			game.Run("tap Shop/ShopUi/Header/Tab1/Disable");
			Assert.Matches("\"Vジェム 120個\"\\s+PurchaseText: \"￥120\"", game.Run("show"));
			game.Run("tap Shop/ShopUi/Header/Tab3/Disable");
			// Tab 3 has no store products and shows its none text; tab 4 has no goods at all, so
			// no product clones are dumped.
			Assert.Contains("NoneBillingText: \"現在購入できる商品はありません\"", game.Run("show"));
			game.Run("tap Shop/ShopUi/Header/Tab4/Disable");
			string screen = game.Run("show");
			Assert.Contains("NonePossession: \"商品がありません\"", screen);
			Assert.DoesNotContain("ShopItem(Clone)", screen);
		}

		[Fact]
		public void ShortDragOnAProductOpensItsDialogLongDragDoesNot()
		{
			using var game = OpenShop();
			GameObject item = Host.Resolve(Item);
			// A 40-unit drag opens nothing, while a 20-unit drag on the same item opens its
			// dialog, so the cutoff lies between the two.
			Drag(item, 40);
			Assert.DoesNotContain("ProductDialog", game.Run("show"));
			Drag(item, 20);
			Assert.Matches("ProductName: \"ガシャチケット\"[\\s\\S]+InfoText: \"【Vジェム】を100個消費して購入します\"\\s+UsePriceText: \"所持数：\\d+\"", game.Run("show"));
		}

		/// <summary>
		/// Replays a press, drag and release by calling the handlers in pointer order: down, begin
		/// drag, move up by distance, end drag, up. The item is added to hovered before the
		/// release, and Settle lets the resulting work finish.
		/// </summary>
		static void Drag(GameObject item, float distance)
		{
			var scroll = Host.Resolve("Shop/ShopUi/ShopBG/ScrollView").GetComponent<ShopScrollRect>();
			var data = new PointerEventData(null) { position = new Vector2(100, 100) };
			item.GetComponent<ShopItemData>().OnPointerDown(data);
			scroll.OnBeginDrag(data);
			data.position = new Vector2(100, 100 + distance);
			data.hovered.Add(item);
			scroll.OnEndDrag(data);
			item.GetComponent<ShopItemData>().OnPointerUp(data);
			Host.Settle();
		}

		[Fact]
		public void BuyingGoodsTakesThePriceAndGivesTheGoods()
		{
			using var game = OpenShop();
			JToken player = game.Server.State["player"];
			// Read before buying so the 100-gem price can be checked against it.
			int gems = (int)player["gemQuantity"];
			game.Run("tap " + Item);
			game.Run("tap Shop/ProductDialog/PurchaseButton");
			Assert.Contains("MessageText: \"「ガシャチケット」を1個購入しました\"", game.Run("show"));
			game.Run("tap Boot/SystemDialog/OkButton");

			Assert.Equal(gems - 100, (int)player["gemQuantity"]);
			Assert.Equal(3, (int)player["items"].First(i => (int)i["iid"] == 3)["quantity"]);
			Assert.Contains("GemText: \"" + (gems - 100) + "\"", game.Run("show"));
		}

		[Fact]
		public void GoodsThePlayerCannotPayForAreRefused()
		{
			using var game = OpenShop();
			game.Run("tap " + Item + "#3");
			game.Run("tap Shop/ProductDialog/PurchaseButton");
			Assert.Contains("所持数が足りません", game.Run("show"));
			Assert.Equal(3, (int)game.Server.State["shop"]["shops"][0]["goods"][2]["remainingGoods"]);
		}

		[Fact]
		public void StorePurchaseAsksBirthdayAndConsentThenTheStoreCancels()
		{
			using var game = OpenShop();
			game.Run("tap Shop/ShopUi/Header/Tab1/Disable");
			game.Run("tap " + Item);
			game.Run("tap Shop/ProductDialog/PurchaseButton");
			// A birthday on 1 January fifteen years back makes the player fifteen on any day of
			// this year, which leads on to the parental consent dialog.
			int year = DateTime.Today.Year - 15;
			foreach (string input in new[] { "Year " + year, "Month 1", "Day 1" }) {
				// "Month 1" becomes "MonthInput set_text 1", so each call sets one field of the
				// birthday dialog.
				game.Run("call Shop/BirthdayDialog/" + input.Replace(" ", "Input set_text "));
			}
			game.Run("tap Shop/BirthdayDialog/OkButton");
			Assert.Contains("DateText: \"" + year + "年1月1日\"", game.Run("show"));
			// No goes back to the birthday dialog; OK and Yes then store the date without zero
			// padding.
			game.Run("tap Shop/BirthdayConfirmationDialog/NoButton");
			Assert.Contains("BirthdayDialog", game.Run("show"));
			game.Run("tap Shop/BirthdayDialog/OkButton");
			game.Run("tap Shop/BirthdayConfirmationDialog/YesButton");

			Assert.Equal(year + "/1/1", (string)game.Server.State["player"]["birthday"]);
			game.Run("tap Shop/ParentalConsentDialog/ConsentButton");
			string screen = game.Run("show");
			Assert.Contains("商品の購入をキャンセルしました", screen);
			// The store's cancel is reported while the connecting view is still up; the view goes
			// after OK.
			Assert.Contains("ConnectingView", screen);
			game.Run("tap Boot/SystemDialog/OkButton");
			Assert.DoesNotContain("ConnectingView", game.Run("show"));
		}

		[Fact]
		public void MinorOverTheMonthsLimitIsStopped()
		{
			using var game = OpenShop();
			// Sets a birthday exactly fifteen years ago, adds a 4950 charge dated today and hands
			// the birthday to the client. The purchase then goes straight to consent and stops on
			// the monthly limit without connecting.
			game.Server.State["player"]["birthday"] = DateTime.Today.AddYears(-15).ToString("yyyy/M/d");
			((JArray)game.Server.State["shop"]["charges"]).Add(new JObject { ["date"] = DateTime.Today.ToString("yyyy-MM-dd"), ["price"] = 4950 });
			ServerData.RequestAddData("Birthday", (string)game.Server.State["player"]["birthday"], () => { });
			game.Run("tap Shop/ShopUi/Header/Tab1/Disable");
			game.Run("tap " + Item);
			game.Run("tap Shop/ProductDialog/PurchaseButton");
			game.Run("tap Shop/ParentalConsentDialog/ConsentButton");
			string screen = game.Run("show");
			Assert.Contains("今月はこれ以上課金できません", screen);
			Assert.DoesNotContain("ConnectingView", screen);
		}

		[Fact]
		public void EventModeShowsTheEventShopAndBackReturns()
		{
			using var game = Game.Start("Home");
			// The query sets the event shop mode, event 201 and WarsTop as the return page, each
			// as its enum's integer.
			game.Run("jump Shop?SetShopMode=" + (int)SceneChangeManager.ShopMode.Event + "&ShopEventId=201&ShopReturnPage=" + (int)SceneID.WarsTop);
			string screen = game.Run("show");
			Assert.Matches("Tab0\\s+Enable\\s+Name: \"ロボショップ\"", screen);
			Assert.DoesNotContain("\"アイテム\"", screen);
			Assert.Contains("ProductNameText: \"スキルの書\"", screen);
			game.Run("tap Shop/ShopUi/BackButton");
			Assert.Contains("scene: WarsTop", game.Run("show"));
		}

		[Fact]
		public void BackKeyClosesWebViewThenDialogsInOrderThenLeaves()
		{
			using var game = OpenShop();
			game.Run("tap " + Item);
			game.Run("tap Shop/ShopUi/TosButton");
			game.Run("wait 2");
			foreach (string dialog in new[] { "BirthdayDialog", "BirthdayConfirmationDialog", "ParentalConsentDialog" }) {
				game.Run("call Shop/" + dialog + " OpenDialog");
			}
			Assert.Contains("web/Tos.html", game.Run("show"));
			game.Run("key escape");
			game.Run("wait 3");
			Assert.Contains("(hidden)", game.Run("show"));
			// After the web view is hidden, each escape closes the most recently opened dialog
			// still shown; each string lists the dialogs still active, in fixed order.
			foreach (string open in new[] { "Product,Birthday,BirthdayConfirmation", "Product,Birthday", "Product", "" }) {
				game.Run("key escape");
				Assert.Equal(open, string.Join(",", new[] { "Product", "Birthday", "BirthdayConfirmation", "ParentalConsent" }
					.Where(d => Host.Resolve("Shop/" + d + "Dialog").activeSelf)));
			}
			game.Run("key escape");
			Assert.Contains("scene: Home", game.Run("show"));
		}
	}
}
