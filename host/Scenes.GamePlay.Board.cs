// The board's lines for "show" in the game: the game state and whose turn, the scores, each zone's cards
// (slot name, id, name, what they threaten) and the pawns, all read from the scripts' own state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Players = GameControlScript.Players;

public static partial class Scenes
{
	/// <summary>
	/// Gives "show" the board's lines from the scene's GameControlScript: none when there is no
	/// game, and when describing throws, the lines already gathered are kept and the exception's
	/// message is added as a final "[board]" line.
	/// </summary>
	static IEnumerable<string> BoardLines()
	{
		var game = UnityEngine.Object.FindObjectOfType<GameControlScript>();
		var lines = new List<string>();
		if (game == null) return lines;
		try { Describe(game, lines); }
		catch (Exception e) { lines.Add("[board] " + e.Message); }
		return lines;
	}

	/// <summary>
	/// Writes the game line and the view first, then the score, each player's board in turn, and
	/// the free agents last. When the tutorial's course list is shown, it stops after the view.
	/// </summary>
	static void Describe(GameControlScript game, List<string> lines)
	{
		var dict = game.cardDictionary.GetComponent<CardDictionaryController>();
		var camera = game.mainCamera.GetComponent<CameraController>();
		var score = game.scoreboard1.GetComponent<Scoreboard>();
		var series = game.seriesScoreboard1.GetComponent<SeriesScoreboard>();
		string Team(Players p) => CardController.GetTeamDescription((p == Players.Player1 ? game.player1TeamDeck : game.player2TeamDeck).GetComponent<DeckController>().team);
		// In a one-player game Player1 is "you" and Player2 is "computer". Otherwise the enum name
		// is shown.
		string Who(Players p) => game.numPlayers == 1 ? (p == Players.Player1 ? "you" : "computer") : p.ToString();
		// A face-down card is only "face down". Otherwise the line gives the card's id, name, type
		// and speed, and "pinch hitter" when that applies. Its threats follow, or "nothing" when
		// the list is empty. The immediate action text is added only when it is non-empty.
		string Card(int id, bool face) => !face ? "face down" :
			$"#{id} {dict.GetPlayerName(id)} ({dict.GetPlayerType(id)}, {dict.GetSpeed(id)}{(dict.IsPinchHitter(id) ? ", pinch hitter" : "")})" +
			$" threatens {(dict.GetThreats(id).Count == 0 ? "nothing" : string.Join(", ", dict.GetThreats(id).Cast<object>()))}" +
			(game.ImmediateActionToString(id) is string action && action.Length > 0 ? "; " + action : "");
		// A pile gives only its count, plus its last card when that card is face up. Other zones
		// get one line per card. With prices, face-up cards also show their cost and value. An
		// active child named "<slot>.action" adds the useful-action mark.
		void Show(string label, GameObject zone, bool pile = false, bool prices = false)
		{
			var cards = Cards(zone).ToList();
			if (pile) { lines.Add($"  {label} {zone.name}: {cards.Count} card(s){(cards.Count > 0 && cards[^1].face ? ", top " + Card(cards[^1].id, true) : "")}"); return; }
			lines.Add($"  {label} {zone.name}: {(cards.Count == 0 ? "empty" : cards.Count + " card(s)")}");
			foreach (var (slot, id, face) in cards)
				lines.Add($"    {slot.name}: {Card(id, face)}{(face && prices ? $"; cost {dict.GetCost(id)}, value {dict.GetValue(id)}" : "")}" +
					(slot.transform.Find(slot.name + ".action") is Transform mark && mark.gameObject.activeSelf ? "  [action useful now]" : ""));
		}
		// A pawn that is not active in the hierarchy is shown as "-".
		string Pawn(GameObject pawn) => pawn.activeInHierarchy ? $"{pawn.GetComponent<PawnController>().playerSpeed} runner ({pawn.GetComponent<PawnController>().hitType})" : "-";

		lines.Add($"game: {game.gameState}, {game.activeTeam}'s turn ({Who(game.activeTeam)}, {Team(game.activeTeam)}); visitor {game.visitingTeam} {Team(game.visitingTeam)}, home {game.homeTeam} {Team(game.homeTeam)}; {game.gameType}, {game.numPlayers} player(s)");
		Vector3 at = camera.transform.position;
		// Finds the rulebook page the camera is over. On both x and z, twice the distance from the
		// page's centre must be under its scale. For example, a page at x 10 with scale 4 and the
		// camera at x 11.5 gives 3 < 4, so the camera counts as over it.
		var page = UnityEngine.Object.FindObjectOfType<UserManualControllerScript>()?.pages.FirstOrDefault(g => g.activeInHierarchy
			&& Math.Abs(g.transform.position.x - at.x) * 2 < g.transform.localScale.x && Math.Abs(g.transform.position.z - at.z) * 2 < g.transform.localScale.z);
		lines.Add($"view: {(page != null ? "rulebook, " + page.name : camera.displayShown == CameraController.Display.Player ? camera.playerShown + "'s board" : camera.displayShown.ToString())}");
		if (camera.displayShown == CameraController.Display.TutorialStart) return;	// the tutorial's course list, not a board
		string Shown(GameObject text) => text.GetComponent<TMPro.TextMeshProUGUI>().text;
		lines.Add($"score: {Shown(score.visitingTeamText)} {score.visitorScore} - {Shown(score.homeTeamText)} {score.homeScore}; {(game.preseason ? "season" : "World Series")} " +
			$"{Team(Players.Player1)} {series.GetGamesWon(Players.Player1)} - {Team(Players.Player2)} {series.GetGamesWon(Players.Player2)}");
		foreach (Players p in new[] { Players.Player1, Players.Player2 })
		{
			string n = p == Players.Player1 ? "player1" : "player2";
			lines.Add($"{n} board ({Team(p)}, {Who(p)}, {(p == game.visitingTeam ? "visitor" : "home")}):");
			// The indicator's texture name is shown, or "blank" when it has none.
			if (UnityEngine.Object.FindObjectsOfType<HomeVisIndicatorScript>().FirstOrDefault(h => h.player == p) is HomeVisIndicatorScript sign)
				lines.Add($"  home/visitor indicator {sign.name}: {sign.GetComponent<Renderer>().material.mainTexture?.name ?? "blank"}");
			Show("hand", game.GetComponent<LayoutManager>().GetHand(p));
			Show("on deck", p == Players.Player1 ? game.player1OnDeckCard : game.player2OnDeckCard);
			Show("deck", p == Players.Player1 ? game.player1TeamDeck : game.player2TeamDeck, pile: true);
			Show("discards", p == Players.Player1 ? game.player1TeamDiscards : game.player2TeamDiscards);
			Show("dugout", p == Players.Player1 ? game.player1Dugout : game.player2Dugout, pile: true);
			// These two zones are listed only when they hold a shown card.
			foreach (var (label, zone) in new[] { ("replace/gamble", p == Players.Player1 ? game.player1ReplaceGamble : game.player2ReplaceGamble), ("clone", p == Players.Player1 ? game.player1Clone : game.player2Clone) })
				if (Cards(zone).Any()) Show(label, zone);
			lines.Add($"  minors {(p == Players.Player1 ? game.player1Minors : game.player2Minors).name}: {string.Join(", ", Cards(p == Players.Player1 ? game.player1Minors : game.player2Minors).Select(c => $"#{c.id} {dict.GetPlayerName(c.id)}").DefaultIfEmpty("empty"))}");
			var home = (p == Players.Player1 ? game.player1TeamHomePlatePawns : game.player2TeamHomePlatePawns).GetComponent<HomePlatePawnController>();
			// Only the first pawnCount home-plate pawns are read, and of those only the active
			// ones are listed.
			lines.Add($"  pawns: home plate [{string.Join(", ", home.pawns.Take(home.pawnCount).Where(g => g.activeInHierarchy).Select(Pawn))}]" +
				$", 1st {Pawn(p == Players.Player1 ? game.player1TeamFirstBasePawn : game.player2TeamFirstBasePawn)}" +
				$", 2nd {Pawn(p == Players.Player1 ? game.player1TeamSecondBasePawn : game.player2TeamSecondBasePawn)}" +
				$", 3rd {Pawn(p == Players.Player1 ? game.player1TeamThirdBasePawn : game.player2TeamThirdBasePawn)}");
		}
		var layout = game.GetComponent<LayoutManager>();
		var buy = layout.GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>();
		// Counts as buying for every game state from FreeAgentBuy1 through ProcessingFreeAgentBuys
		// in enum order. The buy turn is shown starting from 1.
		bool buying = game.gameState >= GameControlScript.GameStates.FreeAgentBuy1 && game.gameState <= GameControlScript.GameStates.ProcessingFreeAgentBuys;
		lines.Add("free agents: " + (buying ? $"buy turn {game.numBuyRounds + 1} of {game.maxBuyRounds}, {game.GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend} buy point(s) to spend; " : "") +
			$"free-agent deck {game.freeAgentDeck.GetComponent<FreeAgentDeckController>().cardCount} card(s)");
		Show("hand", layout.GetFreeAgentHand(), prices: true);
		// The buy deck is shown in parts of six, and (cardCount + 5) / 6 rounds up. For example,
		// 13 cards give 18 / 6 = 3 parts, and 0 cards give 0.
		Show($"buy deck (showing part {buy.segmentShown} of {(buy.cardCount + 5) / 6})", buy.gameObject, prices: true);
		Show("purchased", game.purchasedPlayerDeck);
		Show("sent to minors", game.sentToMinorsDeck);
		// GameObject.Find returns only active objects, so each panel is listed only while it is
		// open.
		foreach (string panel in new[] { "zoom", "selectionDialog" })
			if (GameObject.Find(panel) is GameObject open)
				lines.Add($"{panel}: {string.Join(" | ", Cards(open).Select(c => Card(c.id, c.face)))}");
	}

	/// <summary>The cards a zone shows, in slot order: its controller's slots that are active, drawn and hold a card.</summary>
	static IEnumerable<(GameObject slot, int id, bool face)> Cards(GameObject zone)
	{
		// The zone's controller is the first script with a field named "cards". First throws when
		// no script has one, and BoardLines turns that into its error line.
		var controller = zone.GetComponents<MonoBehaviour>().First(b => b.GetType().GetField("cards") != null);
		foreach (GameObject slot in (GameObject[])controller.GetType().GetField("cards").GetValue(controller))
		{
			// Slots that are inactive, or whose renderer is disabled, are skipped.
			if (!slot.activeInHierarchy || slot.GetComponent<Renderer>() is Renderer r && !r.enabled) continue;
			var card = slot.GetComponents<MonoBehaviour>().First(b => b.GetType().GetField("cardId") != null);
			int id = (int)card.GetType().GetField("cardId").GetValue(card);
			// A card's facing comes from its "display" field, or from "isFaceUp" when there is no
			// display. It counts as face up when neither field exists, when display reads "Face",
			// or when isFaceUp is true. Slots whose id is 0 or below are not yielded.
			object display = card.GetType().GetField("display")?.GetValue(card) ?? card.GetType().GetField("isFaceUp")?.GetValue(card);
			if (id > 0) yield return (slot, id, display == null || display.ToString() == "Face" || display is true);
		}
	}
}
