/*
 * Scripted tutorial steps for Immediate Actions, pinch hitting, the On Deck area and the Visitor
 * Save, run one after another on the same board. Setup steps clear the pawns and discards, rebuild
 * both decks, and move chosen card ids into the hand, discards, On Deck area or deck. Interactive
 * steps set a tutorial game state and poll every frame until the camera shows Player1's board and
 * the chosen card's playedDuringTutorial flag is set. They then clear that flag, move the card by
 * id, set gameState back to Tutorial and start Advance. Follow-up steps switch to NormalPlay and
 * run the real play coroutines, and they re-enable nextButton only after those finish. Later steps
 * read cards that earlier steps placed, so the steps must run in their scripted order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TutorialControl : MonoBehaviour {

	/// <summary>
	/// Waits for the player to play card 100 from Player1's hand, then moves it to the discards and
	/// starts Advance. The card itself is played for real in DoImmAction12_2, not here.
	/// </summary>
	IEnumerator DoImmAction12_1() {
		// Next stays disabled for this whole step. DoImmAction12_2 turns it back on only after its
		// play finishes, so the player can't skip the card move.
		nextButton.GetComponent<Button>().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1,  null));
		if (!MainMenu.isTablet()) {
			tutorialPanel.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
		}
		tutorialText.GetComponentInChildren<Text>().text = "You see an opportunity to score an easy run. Play your BIG MO card to take advantage of his Immediate Action.";
		tutorialPanel.SetActive(true);
		// The game stays in TutorialCardMove for the whole wait loop. It goes back to Tutorial
		// only after the card is played, near the end of this method.
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		
		HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
		// GetCard is called with a fixed id, so Player1's hand must already hold card 100 when
		// this step runs.
		int cardId = 100;
		HandCardController card = handController.GetCard(cardId);
		// The flag is set only for the wait and cleared again right after the loop ends.
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
		// All three conditions must hold at once: the view is on a board, it is Player1's, and the
		// card has been played. If the player plays the card while the view is elsewhere or on the
		// other side, the loop keeps waiting.
		while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) {
			yield return null; // wait for card to be played
		}
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
		
		// The flag is reset because it is the loop's exit condition. If it stayed true, a later
		// wait on the same card object would finish at once.
		card.playedDuringTutorial = false;
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		discardsController.AddCard(cardId, true);
		
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		// Advance is started, not yielded, so this coroutine ends while Advance keeps running on
		// its own.
		StartCoroutine(Advance());		
	}
	
	
	/// <summary>
	/// Plays card 100 through the normal game logic after the player's move in DoImmAction12_1 was
	/// caught.
	/// </summary>
	IEnumerator DoImmAction12_2() {
		nextButton.GetComponent<Button>().interactable = false;
		if (!MainMenu.isTablet()) {
			tutorialPanel.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text>().text = "The Quick Eye Home Run scores a run, after which his two threatened singles are placed. There is no defense against a Quick Eye hit.";
		tutorialPanel.SetActive(true);
		// gameState leaves Tutorial before PlayCard and stays NormalPlay after this step returns.
		// Steps that poll for a move set their own state again.
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(100, GameControlScript.Players.Player1, true, false));
		
		// Next is enabled only once PlayCard has run to completion.
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// Resets the board for the Stolen Base example. Player1 gets a six-card hand, the bases loaded
	/// with Average runners and an empty home plate. Player2 gets five cards in hand and one in its
	/// discards.
	/// </summary>
	IEnumerator DoImmAction13() {
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Stolen Base: Advances all of your Fast and Average speed baserunners if they are not blocked by Slow runners. A runner on 3rd base will score.";
		
		// Clear the table and initialize all the pawns to the given positions
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();
		player2FirstBasePawn.GetComponent<PawnController>().Hide();
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player2SecondBasePawn.GetComponent<PawnController>().Hide();
		player2ThirdBasePawn.GetComponent<PawnController>().Hide();
		
		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController>().BuildDeck();
		// Five of the six removed ids go to the hand. Id 16 is taken out of the deck without being
		// placed anywhere, and 100 goes into the hand without being removed from the deck.
		player1Deck.GetComponent<DeckController>().RemoveCards(new int[]{16, 18, 21, 26, 27, 30});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[]{18, 21, 27, 30, 26, 100});
		
		player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController>().BuildDeck();
		// All six ids removed here end up somewhere: five go to Player2's hand and 2 goes to
		// Player2's discards.
		player2Deck.GetComponent<DeckController>().RemoveCards(new int[]{1, 2, 3, 4, 8, 14});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[]{1, 4, 3, 8, 14});
		player2Discards.GetComponent<DiscardsController>().AddCard(2, true);
		
		// Three Average runners on 1st, 2nd and 3rd. DoImmAction13_2 plays card 30 against them,
		// and per its text every runner advances and the one on 3rd scores.
		player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		player1ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		
		// The HUD is adjusted before the camera animation in this step, but after it in the later
		// Visitor Save steps.
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
		
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// Same wait-and-discard pattern as DoImmAction12_1, this time for card 30, which DoImmAction13
	/// put into the hand. The real play happens in DoImmAction13_2.
	/// </summary>
	IEnumerator DoImmAction13_1() {
		nextButton.GetComponent<Button>().interactable = false;
		if (!MainMenu.isTablet()) {
			tutorialPanel.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
		}
		tutorialText.GetComponentInChildren<Text>().text = "Play your VETERAN Robot with the Stolen Base Immediate Action.";
		tutorialPanel.SetActive(true);
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		
		HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
		int cardId = 30;
		HandCardController card = handController.GetCard(cardId);
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
		while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) {
			yield return null; // wait for card to be played
		}
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
		
		card.playedDuringTutorial = false;
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		discardsController.AddCard(cardId, true);
		
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine(Advance());		
	}
	
	/// <summary>
	/// Plays card 30 through the normal game logic against the loaded bases set up in
	/// DoImmAction13.
	/// </summary>
	IEnumerator DoImmAction13_2() {
		nextButton.GetComponent<Button>().interactable = false;
		if (!MainMenu.isTablet()) {
			tutorialPanel.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text>().text = "All the base runners advance and one run scores. It is worth noting that if the runner on 3rd base was Slow, with a white pawn, then none of the stolen bases would have happened since he would have blocked everyone else.";
		tutorialPanel.SetActive(true);
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(30, GameControlScript.Players.Player1, true, false));
		
		nextButton.GetComponent<Button>().interactable = true;
	}	
	
	/// <summary>
	/// Builds the pinch-hit example. Player1 holds a single card, 20, and its deck holds 100 for a
	/// later draw. Player2 holds card 9. Both scoreboards are set one run apart, and the camera
	/// zooms onto the lone hand card.
	/// </summary>
	public IEnumerator DoPinchHit1() {
		nextButton.GetComponent<Button>().interactable = false;
		
		if (MainMenu.isTablet()) {
			SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);				
		}
		else {
			SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);				
		}
		tutorialText.GetComponentInChildren<Text>().text = "The next section covers pinch-hitting. Some players can be removed during a game to be replaced by a new player. This is called pinch hitting and players which allow this have a PH indicator at the bottom of their cards.";

		// Clear the table and initialize all the pawns to the given positions
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		// Unlike DoImmAction13, this setup also empties both On Deck areas.
		player1OnDeck.GetComponent<OnDeckController>().DeleteAllCards();
		player2OnDeck.GetComponent<OnDeckController>().DeleteAllCards();
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();
		player2FirstBasePawn.GetComponent<PawnController>().Hide();
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player2SecondBasePawn.GetComponent<PawnController>().Hide();
		player2ThirdBasePawn.GetComponent<PawnController>().Hide();
		
		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController>().BuildDeck();
		// Id 20 is the only removed card that goes to the hand. The others, 30, 27, 21, 18 and 26,
		// are just taken out of the rebuilt deck.
		player1Deck.GetComponent<DeckController>().RemoveCards(new int[]{30, 27, 21, 18, 26, 20});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[]{20});
		// DoPinchHit1_4 plays the deck's top card. Which card comes out depends on where AddCards
		// puts 100 in the rebuilt deck.
		player1Deck.GetComponent<DeckController>().AddCards(new int[]{100}); // Add BIG MO card in deck
		
		player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController>().BuildDeck();
		// Of the six removed ids, 9 goes to the hand and 2 to the discards. Ids 1, 3, 8 and 14 are
		// only removed.
		player2Deck.GetComponent<DeckController>().RemoveCards(new int[]{1, 2, 3, 8, 9, 14});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[]{9});
		player2Discards.GetComponent<DiscardsController>().AddCard(2, true);

		// Both scoreboards get the same pair, 0 and 1, which matches the text's one-run deficit.
		player1Scoreboard.GetComponent<Scoreboard>().SetScores(0, 1);
		player2Scoreboard.GetComponent<Scoreboard>().SetScores(0, 1);
		
		// This highlighter stays on until DoPinchHit1_2 turns it off.
		GetComponent<LayoutManager>().GetPlayer1Card1PinchHitterHighlighter().SetActive(true);
		
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1,  null));
		
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		
		// Zoom in on the last card
		Vector3 zoomTarget = new Vector3(GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().cards[0].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().cards[0].transform.position.z);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));

		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Undoes the zoom from DoPinchHit1 and removes its highlight. nextButton is not touched, so it
	/// stays enabled as DoPinchHit1 left it.
	/// </summary>
	IEnumerator DoPinchHit1_2() {
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		GetComponent<LayoutManager>().GetPlayer1Card1PinchHitterHighlighter().SetActive(false);
		tutorialText.GetComponentInChildren<Text>().text = "You are losing the game by 1 run and only have one card left to play and it is not enough to score. You know that your deck has some cards left in it with home runs, so you decide to play a pinch hitter here.";
		if (!MainMenu.isTablet()) {
			SetTutorialPanelPosition(TutorialPanelPosition.Center);
		}
	}
	
	/// <summary>
	/// Waits for the player to drop the lone hand card into the Dugout, then records it there by
	/// id. The panel is centred by setting its anchors to 0.5, 0.5 with a zero offset, not through
	/// SetTutorialPanelPosition.
	/// </summary>
	IEnumerator DoPinchHit1_3() {
		nextButton.GetComponent<Button>().interactable = false;
		
		tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
		tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
		tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		tutorialText.GetComponentInChildren<Text>().text = "Your last card has a PH symbol, so you can drop it into the Dugout to play a new card instead. Do that now.";
		// This step uses the pinch-hitter move state. Unlike the other card waits, it does not set
		// tutorialStepTarget on the card.
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMovePinchHitter;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		
		HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
		HandCardController card = handController.cards[0].GetComponent<HandCardController>();
		// The id is read before the wait, so the card is added to the Dugout under the id it had
		// when the step began.
		int cardId = card.cardId;			
		while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) {
			yield return null; // wait for card to be played
		}			
		card.playedDuringTutorial = false;
		
		DugoutController dugoutController = player1Dugout.GetComponent<DugoutController>();
		dugoutController.AddCard(cardId);
		
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine(Advance());
	}
	
	/// <summary>
	/// Draws and plays the deck's top card in NormalPlay as the pinch hitter, after hiding the hand
	/// card that went to the Dugout.
	/// </summary>
	IEnumerator DoPinchHit1_4() {
		nextButton.GetComponent<Button>().interactable = false;
		
		// Set the tutorial panel's anchor on the right-bottom corner.
		tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
		tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
		// The offset moves the panel in from the bottom-right anchor by half its size plus 5. For
		// example, a 400 by 200 panel gets (-205, 105), which leaves a 5-unit margin from both
		// edges if the pivot is centred.
		tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-((tutorialPanel.GetComponent<RectTransform>().rect.width / 2) + 5), (tutorialPanel.GetComponent<RectTransform>().rect.height / 2) + 5);
		
		if (MainMenu.isTablet()) {
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);				
		}
		else {
			SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);				
		}
		tutorialText.GetComponentInChildren<Text>().text = "BIG MO gets drawn and the last card played by the Home team happened to be a Cyborg. A Quick Eye Home Run ties the game! You can never be sure which card will be drawn when you play a pinch hitter this way.";
		
		HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
		HandCardController card = handController.cards[0].GetComponent<HandCardController>();
		// The old hand card is hidden before the draw, so it is no longer treated as card 20 while
		// the deck card plays.
		card.HideCard();
		
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
		// Next is enabled only after the top card has been moved and played.
		yield return StartCoroutine(player1Deck.GetComponent<DeckController>().MoveAndPlayTopCard(true, true));
		
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// The highlighter started here is stopped and then deactivated at the start of DoOnDeck2.
	/// Stopping comes before deactivating.
	/// </summary>
	void DoOnDeck1() {	
		tutorialText.GetComponentInChildren<Text>().text = "There is another way to pinch hit by using the On Deck area.";
		ondeckHighlighter.gameObject.SetActive(true);
		ondeckHighlighter.GetComponent<Highlighter>().HighlightStart();
	}
	
	/// <summary>
	/// Rebuilds the board for the On Deck example. Player1 gets six hand cards, and card 100 goes
	/// into the On Deck area. The camera returns to Player1's board.
	/// </summary>
	IEnumerator DoOnDeck2() {
		nextButton.GetComponent<Button>().interactable = false;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		ondeckHighlighter.GetComponent<Highlighter>().HighlightStop();
		ondeckHighlighter.gameObject.SetActive(false);
		tutorialText.GetComponentInChildren<Text>().text = "At the beginning of a game, you may place one player from your hand to your On Deck Area and draw a new card to your hand.";
		if (!MainMenu.isTablet()) {
			SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);
		}

		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();
		player2FirstBasePawn.GetComponent<PawnController>().Hide();
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player2SecondBasePawn.GetComponent<PawnController>().Hide();
		player2ThirdBasePawn.GetComponent<PawnController>().Hide();
		
		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController>().BuildDeck();
		player1Deck.GetComponent<DeckController>().RemoveCards(new int[]{16, 18, 21, 26, 27, 30});
		// The six hand ids are exactly the six removed from the deck on the line above, so no id
		// is in both the hand and the deck.
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[]{18, 21, 27, 30, 26, 16});
		player1OnDeck.GetComponent<OnDeckController>().AddCard(100, true); // Add BIG MO card in On Deck
		
		player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController>().BuildDeck();
		player2Deck.GetComponent<DeckController>().RemoveCards(new int[]{1, 2, 3, 4, 8, 14});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[]{1, 4, 3, 8, 14});
		player2Discards.GetComponent<DiscardsController>().AddCard(2, true);
		
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1,  null));
		
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// The text-only steps leave nextButton as the previous step left it.
	/// </summary>
	void DoOnDeck3() {	
		tutorialText.GetComponentInChildren<Text>().text = "The card in the On Deck area is face-down in a two player game so your opponent doesn't know what it is. But you will be able to see it.";
	}

	void DoOnDeck4() {	
		tutorialText.GetComponentInChildren<Text>().text = "If, during the game, you move a card having a PH indicator from your hand to the Dugout, you can then play the card in your On Deck area rather than pulling a face-down card from your deck.";
	}
	
	void DoOnDeck5() {	
		tutorialText.GetComponentInChildren<Text>().text = "At the end of a game, if a card is still in the On Deck slot you must empty it to either the top of your deck, or to the Dugout.";
	}
	
	/// <summary>
	/// Sets up the Visitor Save scene with both hands empty and every played card in the discards.
	/// Player1 keeps card 16 in its On Deck area, and Player2 has the bases loaded plus a
	/// threatened Single at home. The camera shows Player2's board.
	/// </summary>
	public IEnumerator DoVisitorSave1() {	
		tutorialText.GetComponentInChildren<Text>().text = "In a game, the visiting team will always play first and the home team will play last.";
		if (MainMenu.isTablet()) {
			SetTutorialPanelPosition(TutorialPanelPosition.Center);				
		}
		else {
			SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);				
		}
		nextButton.GetComponent<Button>().interactable = false;
		// Clear the table and initialize all the pawns to the given positions
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		// The On Deck cards are sent to the Dugout instead of deleted. This clears the card 100
		// that DoOnDeck2 placed there.
		player1OnDeck.GetComponent<OnDeckController>().SendAllCardsToDugout(true);
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();
		player2FirstBasePawn.GetComponent<PawnController>().Hide();
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player2SecondBasePawn.GetComponent<PawnController>().Hide();
		player2ThirdBasePawn.GetComponent<PawnController>().Hide();
		
		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController>().BuildDeck();
		// Seven ids are removed from the deck: six go to the discards and 16 goes to the On Deck
		// area. With the hand emptied, Player1 has no cards left to play.
		player1Deck.GetComponent<DeckController>().RemoveCards(new int[]{30, 27, 21, 18, 26, 20, 16});
		player1Discards.GetComponent<DiscardsController>().AddCards(new int[]{30, 27, 21, 18, 26, 20});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();
		player1OnDeck.GetComponent<OnDeckController>().AddCard(16, true); // Add ROOKIE card in On Deck
		
		player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController>().BuildDeck();
		player2Deck.GetComponent<DeckController>().RemoveCards(new int[]{1, 2, 3, 8, 9, 14});
		// Player2's six removed ids all go to its discards, and its hand is emptied too, so both
		// sides have played out.
		player2Discards.GetComponent<DiscardsController>().AddCards(new int[]{1, 2, 14, 8, 9, 3});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().DeleteAllCards();
		
		player1Scoreboard.GetComponent<Scoreboard>().SetScores(3, 2);
		player2Scoreboard.GetComponent<Scoreboard>().SetScores(3, 2);
		
		player2FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		player2SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		player2ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		// The home-plate pawn is added as a Single. It is the threatened hit that, per
		// DoVisitorSave3_1, would score 2 runs on the loaded bases.
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single, false, false);

		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
		
		nextButton.GetComponent<Button>().interactable = true;
		// The HUD is adjusted after the camera reaches Player2 and after Next is enabled.
		player2Hud.GetComponent<HUDOpponentBoard>().Adjust();
	}
	
	void DoVisitorSave2() {	
		tutorialText.GetComponentInChildren<Text>().text = "Normally, you have to wait until the other player plays his next card to see if your threatened hits will happen.";
	}
	
	void DoVisitorSave3() {	
		tutorialText.GetComponentInChildren<Text>().text = "But, when the home team plays his last card, those threatened hits automatically happen unless the visiting team decides to use a Visitor Save.";
	}

	void DoVisitorSave3_1() {
		if (MainMenu.isTablet()) {
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);				
		}
		else {
			SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);				
		}
		tutorialText.GetComponentInChildren<Text>().text = "Here, the visiting team is leading by a score of 3-2. The Home team is threatening a single, with the bases loaded which will score 2 runs and should win the game.";
	}
	
	/// <summary>
	/// Moves the camera to Player1's board to show its empty hand. Next is disabled while the
	/// camera moves.
	/// </summary>
	IEnumerator DoVisitorSave3_2() {
		nextButton.GetComponent<Button>().interactable = false;
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
		tutorialText.GetComponentInChildren<Text>().text = "The Visiting team has played all of their cards and can't prevent the loss by normal means.";
		nextButton.GetComponent<Button>().interactable = true;
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();		
	}
	
	/// <summary>
	/// Zooms onto Player1's first On Deck card, which is card 16 from DoVisitorSave1. nextButton is
	/// not disabled here, so it stays enabled from DoVisitorSave3_2 during the zoom.
	/// </summary>
	IEnumerator DoVisitorSave3_3() {
		if (MainMenu.isTablet()) {
			SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);				
		}
		tutorialText.GetComponentInChildren<Text>().text = "But he has a card saved in his On Deck area, which he can play for a Visitor save which will cancel the hit and win the game.";
		
		GameObject player1OnDeckCard = player1OnDeck.GetComponent<OnDeckController>().cards[0];
		
		// Zoom to the card
		Vector3 zoomTarget = new Vector3(player1OnDeckCard.transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1OnDeckCard.transform.position.z);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));		
	}

	/// <summary>
	/// Undoes the zoom and puts the game into TutorialVisitorSave. DoVisitorSave3_6 does not change
	/// the state, so it stays in force until that step sets Tutorial after the card move.
	/// </summary>
	IEnumerator DoVisitorSave3_4() {
		nextButton.GetComponent<Button>().interactable = false;
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		if (MainMenu.isTablet()) {
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);				
		}
		else {
			SetTutorialPanelPosition(TutorialPanelPosition.Center);				
		}
		tutorialText.GetComponentInChildren<Text>().text = "When the game detects that all cards have been played, it will prompt you for the Visitor Save.";
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialVisitorSave;
		// The No Thanks button is left disabled, so declining the save can't be pressed on this
		// tutorial path.
		visitorSaveNoThanksBtn.GetComponent<Button>().interactable = false;
		
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	void DoVisitorSave3_5() {	
		tutorialText.GetComponentInChildren<Text>().text = "If you tap on the No Thanks button, the Home team's threatened hits will resolve normally. You may also drag a face-down card from your deck to the Dugout, but when you do this you don't know what card you will get.";
	}
	
	/// <summary>
	/// Waits for the player to move the On Deck card to the Dugout, then adds it to the Dugout by
	/// id and starts Advance. Like DoPinchHit1_3, it does not set tutorialStepTarget.
	/// </summary>
	IEnumerator DoVisitorSave3_6() {	
		nextButton.GetComponent<Button>().interactable = false;
		SetTutorialPanelPosition(TutorialPanelPosition.Center);
		tutorialText.GetComponentInChildren<Text>().text = "In this example, we have a card in our On Deck area which is guaranteed to win the game, so we don't need to take any chances. Move the ROOKIE from the On Deck area to the Dugout.";
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		OnDeckController onDeckController = player1OnDeck.GetComponent<OnDeckController>();
		OnDeckCardController card = onDeckController.cards[0].GetComponent<OnDeckCardController>();
		// The id is read before the wait and passed to the Dugout afterwards.
		int cardId = card.cardId;
		while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) {
			yield return null; // wait for card to be played
		}			
		card.playedDuringTutorial = false;

		DugoutController dugoutController = player1Dugout.GetComponent<DugoutController>();
		dugoutController.AddCard(cardId);

		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine(Advance());	

	}
	
	/// <summary>
	/// Plays the On Deck card as a Visitor Save after DoVisitorSave3_6 added it to the Dugout.
	/// </summary>
	IEnumerator DoVisitorSave3_7() {	
		if (MainMenu.isTablet()) {
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);				
		}
		else {
			SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);				
		}
		tutorialText.GetComponentInChildren<Text>().text = "The ROOKIE's Glove cancels the game winning hit and the visitors win 3-2!";

		OnDeckController onDeckController = player1OnDeck.GetComponent<OnDeckController>();
		// cards[0] is read again here, so the On Deck list must still hold an entry at index 0
		// after the previous step's Dugout add. Next is enabled only once the save has finished
		// playing.
		OnDeckCardController card = onDeckController.cards[0].GetComponent<OnDeckCardController>();
		yield return StartCoroutine(onDeckController.PlayCardAsVisitorSave(card.cardId));
		
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	void DoVisitorSave4() {	
		tutorialText.GetComponentInChildren<Text>().text = "Performing a Visitor Save is very similar to using a pinch hitter. The only part of the card that is used is the Immediate Action box, and only if it is a Defensive Immediate Action. You can't score when playing a Visitor Save.";
	}
}
