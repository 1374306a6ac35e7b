/*
 * Builds the CardListSelect scene. It creates the manager, the list UI, and the card status and
 * skill level-up dialogs, then fills in the list: a scroll view whose content holds one ItemBase
 * cell template. The explicit Set calls on each component come before its Wiring.Fill. The manager
 * is filled last, once every other object exists.
 */
using System.Linq;
using Galmeza;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The CardListSelect scene: CardListSelectManager, the list (CardListSelectUi with its buttons, sort
	/// dropdown and card cells), the info bar, the card status and skill level-up dialogs.
	/// </summary>
	public static class CardListSelectScene
	{
		[SceneBuilder(SceneID.CardListSelect)]
		public static void Build(GameObject root)
		{
			var manager = Wiring.Child(root, "CardListSelectManager").AddComponent<CardListSelectManager>();
			// The scene root is pointed at the manager's object as its initializer.
			root.GetComponent<SceneRoot>().SceneInitalizerObject = manager.gameObject;
			var ui = Wiring.Child(root, "CardListSelectUi").AddComponent<CardListSelectUi>();
			var status = Wiring.Child(root, "CardStatusDialog").AddComponent<CardStatusDialogUi>();
			var skillLevelUp = Wiring.Child(root, "SkillLevelUpDialog").AddComponent<SkillLevelUpDialog>();

			// the list: cells cloned from ItemBase under the scroll view's content
			ScrollRect scroll = Wiring.Add<ScrollRect>(ui.gameObject, "ScrollRect");
			GameObject content = Wiring.Child(scroll.gameObject, "Content");
			content.AddComponent<CardIconManager>();
			ItemControllerLimited cells = content.AddComponent<ItemControllerLimited>();
			GameObject cell = Wiring.Child(content, "ItemBase");
			CardData card = Wiring.Fill(cell.AddComponent<CardData>());
			// Tapping a cell through its Button runs CardData.OnClick, so "tap" reaches a card.
			cell.AddComponent<Button>().onClick.AddListener(card.OnClick);
			Wiring.Fill(cell.AddComponent<Item>());
			Wiring.Fill(cells);
			Wiring.Set(ui, "scrollRect", scroll);
			Wiring.Fill(ui);
			Wiring.OnClick(ui, "closeButton", ui.OnClickClose);
			Wiring.OnClick(ui, "cancelButton", ui.OnClickClose);
			Wiring.OnClick(ui, "addDeckButton", ui.OnClickAddDeck);
			Wiring.OnClick(ui, "filterButton", ui.OnClickFilter);
			Dropdown sort = Wiring.Add<Dropdown>(ui.gameObject, "SortDropdown");
			sort.options = new[] { "戦隊順", "レア度順", "お気に入り順", "入手順", "戦隊順（降順）" }.Select(o => new Dropdown.OptionData(o)).ToList();
			// The listener ignores the value and passes the dropdown itself to ChangeDropdown.
			sort.onValueChanged.AddListener(value => ui.ChangeDropdown(sort));
			// By this point ui must have children named NonePossession and AddDeckDescription.
			// Transform.Find returns null otherwise, and this line throws.
			ui.transform.Find("NonePossession").gameObject.AddComponent<Text>().text = "カードを所持していません";
			ui.transform.Find("AddDeckDescription").gameObject.AddComponent<Text>().text = "表示しているカードを書き換えます";

			// the status dialog
			Button deck = Wiring.Add<Button>(status.gameObject, "DeckButton");
			deck.onClick.AddListener(status.OnClickDeck);
			Wiring.Set(status, "deckButton", deck);
			Wiring.Set(status, "deckButtonText", Wiring.Add<Text>(deck.gameObject, "Text"));
			Button favorite = Wiring.Add<Button>(status.gameObject, "FavoriteButton");
			favorite.onClick.AddListener(status.OnClickFavorite);
			Wiring.Set(status, "favoriteButtonImage", favorite.gameObject.AddComponent<Image>());
			Wiring.Set(status, "favoriteOnMark", Wiring.Child(favorite.gameObject, "FavoriteOn"));
			Wiring.Fill(status);
			// The status dialog gets Close and Home buttons and the skill dialog a Close button;
			// the status dialog's own deck and favorite buttons are wired by hand above.
			Wiring.Buttons(status, "Close", "Home");
			Wiring.Buttons(skillLevelUp, "Close");

			Wiring.Fill(manager);
		}
	}
}
