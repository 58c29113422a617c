// Scene "AddOns": the store's panel (Purchaser, AddOnDialog and the five ExpansionNPanel scripts on one object),
// a tab and a panel per expansion (price, buy, preview), the zoom panel the previews fill from the card dictionary,
// restore purchases and the way back to the menu.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	public static void AddOns()
	{
		(int first, int last)[] cards = { (151, 180), (136, 150), (181, 195), (196, 210), (121, 135) };
		Action On(MonoBehaviour script, string method) => (Action)Delegate.CreateDelegate(typeof(Action), script, method);
		GameObject addOnsPanel = Make("addOnsPanel", null, typeof(Purchaser), typeof(AddOnDialog),
			typeof(Expansion1Panel), typeof(Expansion2Panel), typeof(Expansion3Panel), typeof(Expansion4Panel), typeof(Expansion5Panel));
		var dialog = addOnsPanel.GetComponent<AddOnDialog>();
		addOnsPanel.GetComponent<Purchaser>().addOnDialog = addOnsPanel;
		Label("headerPanelText", Make("headerPanel", addOnsPanel), "Add-Ons");
		Button("returnToMainButton", addOnsPanel, "Main Menu", dialog.ReturnToMainScreenClicked);
		Button<RestorePurchasesButton>("restorePurchasesButton", addOnsPanel, "Restore Purchases", b => b.ButtonPressed);
		Action[] tabs = { dialog.AddOn1ButtonPushed, dialog.AddOn2ButtonPushed, dialog.AddOn3ButtonPushed, dialog.AddOn4ButtonPushed, dialog.AddOn5ButtonPushed };
		for (int n = 1; n <= 5; n++)
		{
			Button($"expansion{n}SelectionButton", addOnsPanel, "Expansion " + n, tabs[n - 1]);
			// Each panel script's own objects live in its panel, under the names of its fields.
			var script = (MonoBehaviour)addOnsPanel.GetComponent($"Expansion{n}Panel");
			GameObject panel = Make($"expansion{n}Panel", addOnsPanel);
			Label("expansionPriceText", panel);
			Label("expansionPurchasedText", panel);
			Button("expansionBuyButton", panel, "Buy", On(script, "OnPurchaseClicked"));
			Button("previewCardsButton", panel, "Preview Cards", On(script, "AddOnViewCardsClicked"));
			Make("samplePhotoPanel", panel, typeof(Image));
			Label("oneLineDescText", Make("oneLineDescPanel", panel), $"Expansion {n}: {cards[n - 1].last - cards[n - 1].first + 1} new free agents");
			Label("mainDescText", Make("mainDescPanel", panel), $"Adds cards {cards[n - 1].first}-{cards[n - 1].last} to the free agents.");
			foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && panel.transform.Find(f.Name) != null))
				field.SetValue(script, panel.transform.Find(field.Name).gameObject);
		}

		GameObject cardDictionary = Make("cardDictionary", null, typeof(CardDictionaryController));
		CardList.Load(cardDictionary);
		GameObject cardViewer = Hidden("cardViewer", null, typeof(ZoomPanel));
		var zoom = cardViewer.GetComponent<ZoomPanel>();
		Label("cardCountTxt", cardViewer);
		Button("leftButton", cardViewer, "Previous", () => zoom.Shift(1));
		Button("rightButton", cardViewer, "Next", () => zoom.Shift(-1));
		Button("closeButton", cardViewer, "Close", zoom.ExitButtonPressed);
		zoom.cards = Enumerable.Range(0, cards.Max(c => c.last - c.first + 1))
			.Select(i => Hidden("card" + i, cardViewer, typeof(RawImage), typeof(ZoomCardController))).ToArray();
		// What the zoom panel shows in the middle (slot 0): the card's id, name, type and threats.
		Commands.Board = () =>
		{
			if (SceneManager.GetActiveScene().name != "AddOns" || !cardViewer.activeInHierarchy || zoom.cardCount == 0) return Enumerable.Empty<string>();
			var c = cardDictionary.transform.Find("Card " + zoom.cards[0].GetComponent<ZoomCardController>().cardId).GetComponent<CardController>();
			return new[] { $"zoomed card: Card {c.cardId} {c.playerName} ({c.playerType}; {string.Join(" ", c.threats)})" };
		};
		LinkByName();
	}
}
