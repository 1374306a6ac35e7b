/*
 * Drives the card list screen through text commands on the running game: it taps UI paths, then
 * reads results from the "show" dump and from the server's JSON state. Open resets the static
 * SceneChangeManager and tutorial flags before jumping into CardListSelect, because those statics
 * carry over from scene to scene. Cards, Checked and Deck read back the listed ids, check marks
 * and deck contents. The tests cover browsing and sorting, the strengthening entry, the status
 * dialog, pick mode, a filtered list, closing and the back key, and the deck-edit tutorial steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Galmeza.Tests
{
	/// <summary>The card list screen.</summary>
	public class CardListTests
	{
		/// <summary>
		/// Prefix of a card button's path; appending a card id gives one card, e.g. List + "109".
		/// </summary>
		const string List = "CardListSelect/CardListSelectUi/ScrollRect/Content/Card_";
		/// <summary>
		/// Prefix of the buttons inside the status dialog that a card tap opens in browse mode.
		/// </summary>
		const string Status = "CardListSelect/CardStatusDialog/";

		/// <summary>Opens the card list from Debug, to browse or to pick (AddDeckFlag).</summary>
		static Game Open(bool addDeck)
		{
			// Booting into Debug first lets the static flags below be set before the jump enters
			// CardListSelect.
			var game = Game.Start("Debug");
			// True gives the mode with check marks and AddDeckButton used by the pick tests; false
			// gives the mode where a tap opens the status dialog.
			SceneChangeManager.AddDeckFlag = addDeck;
			// Null means no filter, so all owned cards are listed, which is seven in the browse
			// test.
			SceneChangeManager.FilterUserCard = null;
			SceneChangeManager.CardListReturnScene = SceneID.None;
			TutorialManager.ResetFlags();
			game.Run("jump CardListSelect");
			return game;
		}

		static string[] Cards(Game game)
		{
			// Collects the digits after every "Card_" in the dump, in screen order, as strings;
			// "Card_101 ... Card_102" gives {"101","102"}.
			return Regex.Matches(game.Run("show"), @"Card_(\d+)").Select(m => m.Groups[1].Value).ToArray();
		}

		static bool Checked(Game game, int cid)
		{
			// [^C]+ spans only characters other than 'C', so the first 'C' after this card's
			// button line must begin "CheckMark". A later card's line starts with 'C', so that
			// card's mark can't match here.
			return Regex.IsMatch(game.Run("show"), @"Card_" + cid + @": \[button\][^C]+CheckMark");
		}

		static long[] Deck(Game game)
		{
			// These are the server's deck entries (user card ids, not card ids) read as long,
			// which is why the asserts compare long arrays.
			return game.Server.State["cards"]["deck"].Select(id => (long)id).ToArray();
		}

		[Fact]
		public void BrowseListsOwnedCardsInTheChosenSortOrNone()
		{
			using var game = Open(false);
			// The first dump is in ascending id order; set_value 1 picks the second sort option,
			// which gives the order asserted next.
			Assert.Equal(new[] { "101", "102", "103", "105", "107", "109", "111" }, Cards(game));
			game.Run("call CardListSelect/CardListSelectUi/SortDropdown set_value 1");
			Assert.Equal(new[] { "111", "109", "102", "103", "107", "101", "105" }, Cards(game));

			// Emptying userCards changes only the server. A restart is needed for the client to
			// load it, and AddDeckFlag is set again before the jump.
			game.Server.State["cards"]["userCards"].Replace(new Newtonsoft.Json.Linq.JArray());
			game.Restart("Debug");
			SceneChangeManager.AddDeckFlag = false;
			game.Run("jump CardListSelect");
			Assert.Empty(Cards(game));
			// With nothing owned, no Card_ entries exist and the NonePossession text is shown
			// instead.
			Assert.Contains("NonePossession: \"カードを所持していません\"", game.Run("show"));
		}

		[Fact]
		public void StrengtheningListsRecentCardsAndFilterGoesToGalmezaSelect()
		{
			using var game = Game.Start("Home");
			// 109 is added before 103, and the list shows 103 first, so the most recent card
			// leads.
			PartyManager.AddRecentlyCardList(DeckManager.GetUserCardDataFromId(109));
			PartyManager.AddRecentlyCardList(DeckManager.GetUserCardDataFromId(103));
			game.Run("tap Home/HomeUi/StrengtheningButton");
			Assert.Equal(new[] { "103", "109" }, Cards(game));
			game.Run("tap CardListSelect/CardListSelectUi/FilterButton");
			Assert.StartsWith("scene: MyCardGalmezaSelect", game.Run("show"));
		}

		[Fact]
		public void StatusDialogTogglesFavoriteAndDeckButtonChangesTheDeck()
		{
			using var game = Open(false);
			// In browse mode a tap opens the status dialog, whose deck button reads as asserted
			// next.
			game.Run("tap " + List + "109");
			Assert.Contains("Text: \"編成する\"", game.Run("show"));
			game.Run("tap " + Status + "FavoriteButton");
			// The check relies on row 5 of userCards being card 109's row.
			Assert.Equal(1, (int)game.Server.State["cards"]["userCards"][5]["favoriteFlag"]);
			Assert.Matches(@"Card_109: \[button\][^C]+FavoriteMark[\s\S]+FavoriteOn", game.Run("show"));
			game.Run("tap " + Status + "DeckButton");
			Assert.StartsWith("scene: DeckBrowse", game.Run("show"));
			// 109 was not in the deck, so its user card id 6 is appended to {1,2,3}.
			Assert.Equal(new long[] { 1, 2, 3, 6 }, Deck(game));

			game.Run("jump CardListSelect");
			game.Run("tap " + List + "103");
			game.Run("tap " + Status + "DeckButton");
			// 103 is already in the deck as id 2, so the same button removes it.
			Assert.Equal(new long[] { 1, 3, 6 }, Deck(game));

			// With SwapIndex 0 the deck button puts card 111 (id 7) into party slot 0 instead of
			// adding it.
			PartyManager.SwapIndex = 0;
			game.Run("jump CardListSelect");
			game.Run("tap " + List + "111");
			game.Run("tap " + Status + "DeckButton");
			Assert.Equal(7, (long)game.Server.State["cards"]["party"][0]);
		}

		[Fact]
		public void PickModeSelectsSwitchesOneCharacterAndSwaps()
		{
			using var game = Open(true);
			// 105 starts checked because its id 3 is in the deck; tapping it unchecks it.
			Assert.True(Checked(game, 105));
			game.Run("tap " + List + "105");
			Assert.False(Checked(game, 105));
			game.Run("tap " + List + "109");
			// 111 shares a character with the selected 109, so a system dialog asks first. OK
			// moves the check from 109 to 111.
			game.Run("tap " + List + "111");
			game.Run("tap Boot/SystemDialog/OkButton");
			Assert.False(Checked(game, 109));
			Assert.True(Checked(game, 111));
			// A long press opens the card's detail dialog with its name; escape closes it again.
			game.Run("call " + List + "107 OnLongPress");
			Assert.Contains("NameText: \"桃井モモ\"", game.Run("show"));
			game.Run("key escape");
			game.Run("tap CardListSelect/CardListSelectUi/AddDeckButton");
			Assert.StartsWith("scene: DeckBrowse", game.Run("show"));
			// {1,2,3} minus 105's id 3, plus 111's id 7.
			Assert.Equal(new long[] { 1, 2, 7 }, Deck(game));
		}

		[Fact]
		public void AddWithNoShownCardSelectedAsksAndCancelStaysThenSwitchesWithTheUnshownCard()
		{
			using var game = Open(true);
			game.Run("jump Debug");
			// The filter is set while still in Debug, so the list shows only card 102.
			SceneChangeManager.FilterUserCard = new List<UserCardDto> { DeckManager.GetUserCardDataFromId(102) };
			game.Run("jump CardListSelect");
			game.Run("tap CardListSelect/CardListSelectUi/AddDeckButton");
			Assert.Contains("カードが選択されていませんがよろしいですか？", game.Run("show"));
			game.Run("tap Boot/SystemDialog/CancelButton");
			Assert.StartsWith("scene: CardListSelect", game.Run("show"));
			// Cancel keeps the scene and the deck's three entries untouched.
			Assert.Equal(3, Deck(game).Length);

			// 101, in the deck but not shown, is the same character as 102.
			game.Run("tap " + List + "102");
			game.Run("tap Boot/SystemDialog/OkButton");
			Assert.True(Checked(game, 102));
			game.Run("tap CardListSelect/CardListSelectUi/AddDeckButton");
			// 101's id 1 is replaced by 102's id 4. The result is sorted because the order isn't
			// checked.
			Assert.Equal(new long[] { 2, 3, 4 }, Deck(game).OrderBy(id => id));
		}

		[Fact]
		public void CloseAndBackKeyCloseTheDialogThenReturn()
		{
			using var game = Open(false);
			// The return scene is Quiz: the first escape closes the dialog and the second leaves
			// to Quiz.
			SceneChangeManager.CardListReturnScene = SceneID.Quiz;
			game.Run("tap " + List + "101");
			game.Run("key escape");
			Assert.DoesNotContain("CardStatusDialog", game.Run("show"));
			game.Run("key escape");
			Assert.StartsWith("scene: Quiz", game.Run("show"));
			game.Run("jump CardListSelect");
			// After the jump back, the close button and the dialog's home button both lead to
			// Home.
			game.Run("tap CardListSelect/CardListSelectUi/CloseButton");
			Assert.StartsWith("scene: Home", game.Run("show"));
			game.Run("jump CardListSelect");
			game.Run("tap " + List + "101");
			game.Run("tap " + Status + "HomeButton");
			Assert.StartsWith("scene: Home", game.Run("show"));
		}

		[Fact]
		public void DeckEditTutorialAdvancesAsWritten()
		{
			using var game = Game.Start("Debug");
			TutorialManager.ResetFlags();
			// The flag marks the tutorial as at step 2, so entering the list shows step 3. A tap
			// on 102, then OK in the same-character dialog, then add moves it through steps 4, 6
			// and 7.
			TutorialManager.flags.Add(TutorialManager.TutorialType.TutorialDeckEdit2);
			game.Run("jump CardListSelect");
			Assert.Contains("StepText: \"TutorialDeckEdit3\"", game.Run("show"));
			game.Run("tap " + List + "102");
			Assert.Contains("StepText: \"TutorialDeckEdit4\"", game.Run("show"));
			game.Run("tap Boot/SystemDialog/OkButton");
			Assert.Contains("StepText: \"TutorialDeckEdit6\"", game.Run("show"));
			game.Run("tap CardListSelect/CardListSelectUi/AddDeckButton");
			Assert.Contains(TutorialManager.TutorialType.TutorialDeckEdit7, TutorialManager.flags);

			TutorialManager.ResetFlags();
			TutorialManager.flags.Add(TutorialManager.TutorialType.TutorialDeckEdit2);
			game.Run("jump CardListSelect");
			game.Run("tap " + List + "107");
			// Card 107 brings up no dialog, and the tutorial goes straight to step 6.
			Assert.Contains("StepText: \"TutorialDeckEdit6\"", game.Run("show"));
			// Tutorial flags are static, so they are cleared to keep them from reaching later
			// tests.
			TutorialManager.ResetFlags();
		}
	}
}
