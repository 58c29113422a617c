using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System;

/// <summary>
/// Tutorial control.
/// This is the class that handles all of the tutorial script and what happens in game.
/// </summary>
public partial class TutorialControl : MonoBehaviour {

	private IEnumerator DoImmAction7_1()
	{
		tutorialText.GetComponentInChildren<Text> ().text = "They will only advance one base regardless of their speed. The Home team has 5 TOOL MODEL hitting again, threatening to score a run.";

		// In non-tablet we zoom the camera in on the opponent's discards
		if (MainMenu.isTablet () == false) {
			// The zoom target keeps the camera's own height and takes only x and z from the card
			// at index 14 of the opponent's discards, so the camera slides over the table without
			// changing height. That index must exist in the discard pile's card list when this
			// runs.
			Vector3 zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z); 
			// This is yielded so the zoom finishes before the step ends. The next step starts by
			// unzooming, which only makes sense once this has completed.
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}
	}

	private IEnumerator DoImmAction7_2()
	{
		// In non-tablet mode the camera was zoomed in, so zoom out here.
		if (MainMenu.isTablet () == false) {
			// This undoes the zoom from the previous step. It runs first so the camera move to
			// Player1 below starts from the normal framing.
			yield return StartCoroutine (cameraController.GetComponent<CameraController> ().Unzoom ());
		}
		// The Next button stays off until the player has dragged the card, so the step cannot be
		// skipped while it waits.
		nextButton.GetComponent<Button> ().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		// This is yielded so the player's hand is on screen before the card is marked as the drag
		// target.
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer(GameControlScript.Players.Player1, null));
		if (MainMenu.isTablet () == false) {
			tutorialPanel.SetActive (false);
			// The panel is hidden for a short moment before it moves, so it reappears in its new
			// corner instead of visibly jumping there.
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomRight);
		}
		tutorialText.GetComponentInChildren<Text> ().text = "Last time we countered it with our VETERAN Cyborg with the good Curve Ball. This time let's play our ROOKIE Cyborg with the Walk skill.";

		// Show and enable the tutorial text box
		tutorialPanel.SetActive (true);

		// Set up the player's draw card
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		// The active team must be Player1, or the dragged card would be credited to the other
		// side.
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;
		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		int cardId = 21;
		HandCardController card = handController.GetCard (cardId);
		// This flags the card to be dragged in this step.
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;

		// Wait for the player to play the card
		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Player || 
		       cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 ||
		       card.playedDuringTutorial == false)
			yield return null;

		// Reset the card state so the game can treat it normally
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		// Both flags are cleared here. If they stayed set, the next step's wait loop could finish
		// at once, or this card would still be treated as the tutorial target.
		card.playedDuringTutorial = false;

		// Put the played card on the discard pile
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController> ();
		// The card is placed on the discard pile here, while the step coroutine plays it later
		// through PlayCard.
		discardsController.AddCard (cardId, true);
		card.playedDuringTutorial = false;

		// Reset gameState so player can play cads normally
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		// Advance is started without being yielded, so this coroutine ends at once and the next
		// step runs on its own.
		StartCoroutine (Advance ());
	}

	private IEnumerator DoImmAction7_3()
	{
		nextButton.GetComponent<Button> ().interactable = false;

		// Immediately hide the box, wait briefly, display it in the new location.
		if (MainMenu.isTablet () == false) {
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text> ().text = "The three singles all turn into walks, but because 5 TOOL MODEL cannot take advantage of his Fast speed this way, he is not able to score a run. Walk is often weak, but if played at the right moment, can win a game.";
		tutorialPanel.SetActive(true);
		// The state is set to NormalPlay before PlayCard so the card resolves under normal rules
		// rather than the tutorial drag rules.
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		// The card id passed here must match the id the previous step waited for, 21.
		yield return StartCoroutine (gameControl.GetComponent<GameControlScript> ().PlayCard (21, GameControlScript.Players.Player1, true, false));
		// Next is only enabled again after the card has finished playing out.
		nextButton.GetComponent<Button> ().interactable = true;
	}

	private IEnumerator DoImmAction8()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text> ().text = "Double Play:  Removes 1 or 2 slow or average runners on opponent's board. The Home team has MOOSE GIAMBI threatening to hit a home run with the bases loaded. This grand slam would score 4 runs. ";

		// Reset the board
		player1Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		// Both players' discards and pawns are cleared first so nothing left over from the
		// previous scenario affects the new setup.
		player2Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		player1FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		// Setup Player Deck and Hand
		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		// The deck is rebuilt before cards are removed, so each removal applies to a fresh full
		// deck.
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		// Cards listed here are taken out of the deck so the fixed hand below is not also drawn.
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 61 });
		// Setup Opponent Deck and Hand
		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 8, 14 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 2, 3, 8, 14 });
		// The opponent's single discard sets up the situation the text describes.
		player2Discards.GetComponent<DiscardsController> ().AddCard (78, true);

		// A home-run threat plus runners on all three bases, of slow, average and fast speed.
		// Double Play removes only the slow and average runners, so the home run then scores 2
		// runs instead of 4.
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.HomeRun, false, false);
		player2FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Fast, CardController.HitTypes.None);
		player2SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		player2ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Slow, CardController.HitTypes.None);

		// The camera shows the opponent's board first so the player sees the threat before
		// answering it.
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer(GameControlScript.Players.Player2, null));
		// Next is enabled before the zoom, so the player may move on while the camera is still
		// moving.
		nextButton.GetComponent<Button> ().interactable = true;

		// In non-tablet we zoom the camera in on the opponent's discards
		if (MainMenu.isTablet () == false) {
			Vector3 zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z); 
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}
	}

	/// <summary>
	/// Show Double Play Immediate Action
	/// </summary>
	private IEnumerator DoImmAction8_1()
	{
		// In non-tablet mode the camera was zoomed in, so zoom out here.
		if (MainMenu.isTablet () == false) {
			// This undoes the zoom from DoImmAction8.
			yield return StartCoroutine (cameraController.GetComponent<CameraController> ().Unzoom ());
		}
		nextButton.GetComponent<Button> ().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		// This is yielded so the camera is on the player's hand before the card is flagged.
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer(GameControlScript.Players.Player1, null));
		// Immediately hide the box, wait briefly, display it in the new location.
		if (MainMenu.isTablet () == false) {
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomRight);
		}
		tutorialText.GetComponentInChildren<Text> ().text = "Walk: Changes all of the opponent's threatened hits to walks. A walk is like a single, but other runners will only advance if they are being forced by runners behind them. ";
		tutorialText.GetComponentInChildren<Text> ().text = "Let's play BUCKY CANO for his Double Play skill to see what would happen.";

		// Show and enable the tutorial text box
		tutorialPanel.SetActive (true);

		// Set up the player's draw card
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;
		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		int cardId = 61;
		// Card 61 is the sixth card dealt to the player in DoImmAction8.
		HandCardController card = handController.GetCard (cardId);
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;

		// Wait for the player to play the card
		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Player || 
		       cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 ||
		       card.playedDuringTutorial == false)
			yield return null;

		// Reset the card state so the game can treat it normally
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		card.playedDuringTutorial = false;

		// Put the played card on the discard pile
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController> ();
		discardsController.AddCard (cardId, true);
		card.playedDuringTutorial = false;

		// Reset gameState so player can play cads normally
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		// Advance is not yielded, so this step ends while the next step runs on.
		StartCoroutine (Advance ());
	}

	/// <summary>
	/// Advance the tutorial text to Double Play end.
	/// </summary>
	private IEnumerator DoImmAction8_2()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		// Immediately hide the box, wait briefly, display it in the new location.
		if (MainMenu.isTablet () == false) {
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text> ().text = "The slow and average baserunners are removed due to the double play. The home run then only scores 2 runs. CANO threatens two singles. ";
		tutorialPanel.SetActive (true);
		// NormalPlay must be set before PlayCard so card 61 resolves under normal rules.
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		// This id must match the card the previous step waited for.
		yield return StartCoroutine (gameControl.GetComponent<GameControlScript> ().PlayCard (61, GameControlScript.Players.Player1, true, false));
		nextButton.GetComponent<Button> ().interactable = true;
	}

	private IEnumerator DoImmAction9()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text> ().text = "Pick Off: Removes one base runner on opponent's board. A pickoff can remove Fast runners. The Home team has a fast runner at third and is threatening a single, which would score a run.";

		// Reset the board
		player1Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		player2Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		player1FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		// Setup Player Deck and Hand
		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 17 });
		// Setup Opponent Deck and Hand
		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 8, 14 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 2, 3, 8, 14 });
		// Here the opponent has one discard and one pawn threatening a single, with a fast runner
		// on third. Removing that runner keeps the single from scoring.
		player2Discards.GetComponent<DiscardsController> ().AddCard (4, true);

		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single, false, false);
		// The runner is Fast on purpose. Double Play could not remove it, but Pick Off can.
		player2ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Fast, CardController.HitTypes.None);

		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button> ().interactable = true;

		// In non-tablet we zoom the camera in on the opponent's discards
		if (MainMenu.isTablet () == false) {
			Vector3 zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z); 
			// This is yielded so the zoom ends before DoImmAction9_1 unzooms.
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}
	}

	private IEnumerator DoImmAction9_1()
	{
		// In non-tablet mode the camera was zoomed in, so zoom out here.
		if (MainMenu.isTablet () == false) {
			// This undoes the zoom from DoImmAction9.
			yield return StartCoroutine (cameraController.GetComponent<CameraController> ().Unzoom ());
		}
		nextButton.GetComponent<Button> ().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer(GameControlScript.Players.Player1, null));
		// Immediately hide the box, wait briefly, display it in the new location.
		if (MainMenu.isTablet () == false) {
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomRight);
		}
		tutorialText.GetComponentInChildren<Text> ().text = "Play your ROOKIE Cyborg with the Pick Off Immediate Action.";

		// Show and enable the tutorial text box
		tutorialPanel.SetActive (true);

		// Set up the player's draw card
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;
		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		// Card 17 is the sixth card dealt to the player in DoImmAction9.
		int cardId = 17;
		HandCardController card = handController.GetCard (cardId);
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;

		// Wait for the player to play the card
		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Player || 
		       cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 ||
		       card.playedDuringTutorial == false)
			yield return null;

		// Reset the card state so the game can treat it normally
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		card.playedDuringTutorial = false;

		// Put the played card on the discard pile
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController> ();
		discardsController.AddCard (cardId, true);
		card.playedDuringTutorial = false;

		// Reset gameState so player can play cads normally
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine (Advance ());
	}

	private IEnumerator DoImmAction9_2()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		// Immediately hide the box, wait briefly, display it in the new location.
		if (MainMenu.isTablet () == false) {
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text> ().text =  "The fast runner on third base is removed and the single does not score a run. It's worth noting that a Double Play Immediate Action would not have been able to remove that fast runner. ";
		tutorialPanel.SetActive (true);
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		// NormalPlay is set just before this so card 17 resolves normally. The id must match the
		// card that was dragged.
		yield return StartCoroutine (gameControl.GetComponent<GameControlScript> ().PlayCard (17, GameControlScript.Players.Player1, true, false));
		nextButton.GetComponent<Button> ().interactable = true;
	}

	private IEnumerator DoImmAction10()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text> ().text = "Clutch: This is a hit that occurs automatically if you have a runner on 2nd or 3rd base. All base runners behave like fast runners and advance one base more than the value of the hit.";

		// Reset the board
		player1Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		player2Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		player1FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		// Setup Player Deck and Hand
		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 80 });
		// Setup Opponent Deck and Hand
		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 8, 14 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 2, 3, 8, 14 });
		// The opponent gets one discard and two pending slow singles, and no runners on base.
		player2Discards.GetComponent<DiscardsController> ().AddCard (9, true);

		// Two identical pawns give the pair of singles that the later text says the Home team
		// resolves.
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Slow, CardController.HitTypes.Single, false, false);
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Slow, CardController.HitTypes.Single, false, false);

		// The player's bases are loaded with slow runners. Clutch needs a runner on 2nd or 3rd,
		// and the text credits its single with moving every runner 2 bases, scoring 2 runs.
		player1FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Slow, CardController.HitTypes.None);
		player1SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Slow, CardController.HitTypes.None);
		player1ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Slow, CardController.HitTypes.None);

		// The setup is on the player's own bases, so this step moves the camera to Player1 and
		// does not zoom.
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer(GameControlScript.Players.Player1, null));
		nextButton.GetComponent<Button> ().interactable = true;
	}

	private IEnumerator DoImmAction10_1()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		// There is no unzoom here because DoImmAction10 never zoomed.
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		// Immediately hide the box, wait briefly, display it in the new location.
		if (MainMenu.isTablet () == false) {
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomRight);
		}
		tutorialText.GetComponentInChildren<Text> ().text = "The Home team is not threatening to do very much and you have a great opportunity to score a lot of runs here. Play TY TERRY to use his Clutch Immediate Action.";

		// Show and enable the tutorial text box
		tutorialPanel.SetActive (true);

		// Set up the player's draw card
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;
		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		// Card 80 is the sixth card dealt to the player in DoImmAction10.
		int cardId = 80;
		HandCardController card = handController.GetCard (cardId);
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;

		// Wait for the player to play the card
		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Player || 
		       cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 ||
		       card.playedDuringTutorial == false)
			yield return null;

		// Reset the card state so the game can treat it normally
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		card.playedDuringTutorial = false;

		// Put the played card on the discard pile
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController> ();
		discardsController.AddCard (cardId, true);
		card.playedDuringTutorial = false;

		// Reset gameState so player can play cads normally
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine (Advance ());
	}

	private IEnumerator DoImmAction10_2()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		// Immediately hide the box, wait briefly, display it in the new location.
		if (MainMenu.isTablet () == false) {
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text> ().text = "The Clutch single results in all base-runners advancing 2 bases, scoring 2 runs. Then the Home team will resolve a pair of singles, and finally TERRY threatens a Home Run which may score 3 more runs!";
		tutorialPanel.SetActive (true);
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		// This id must match the card that was dragged, 80.
		yield return StartCoroutine (gameControl.GetComponent<GameControlScript> ().PlayCard (80, GameControlScript.Players.Player1, true, false));
		nextButton.GetComponent<Button> ().interactable = true;
	}

	private IEnumerator DoImmAction11()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		// Immediately hide the box, wait briefly, display it in the new location.
		if (MainMenu.isTablet () == false) {
			// The panel is repositioned before the reset so the new text appears in place while
			// the board is rebuilt.
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomRight);
		}
		tutorialText.GetComponentInChildren<Text> ().text = "Leadoff: Provides an automatic hit if the player is the first card played for your team in the current game. Play your VETERAN Natural with the Leadoff ability.";
		tutorialPanel.SetActive(true);

		// Reset the board
		player1Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		player2Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		player1FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		// Setup Player Deck and Hand
		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 16 });
		// Setup Opponent Deck and Hand
		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		// In this scenario card 9 goes to the opponent's hand as well, and the opponent is given
		// no discards.
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 8, 9, 14 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 2, 3, 8, 9, 14 });

		// The HUD is adjusted before the camera move because this step has no separate setup step
		// before the drag.
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();

		yield return StartCoroutine(cameraController.GetComponent<CameraController> ().AnimateToPlayer(GameControlScript.Players.Player1, null));

		// Set up the player's draw card
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;
		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		// Card 26 is the player's Leadoff card. It must be the first card played after the reset,
		// so no other player card is placed here.
		int cardId = 26;
		HandCardController card = handController.GetCard (cardId);
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;

		// Wait for the player to play the card
		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Player || 
		       cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 ||
		       card.playedDuringTutorial == false)
			yield return null;

		// Reset the card state so the game can treat it normally
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		card.playedDuringTutorial = false;

		// Put the played card on the discard pile
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController> ();
		discardsController.AddCard (cardId, true);
		card.playedDuringTutorial = false;

		// Reset gameState so player can play cads normally
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine (Advance ());
	}

	private IEnumerator DoImmAction11_1()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		// Immediately hide the box, wait briefly, display it in the new location.
		if (MainMenu.isTablet () == false) {
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			SetTutorialPanelPosition (TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text> ().text = "Your first batter gets a single to start off the game. There is no defense against a Leadoff hit, but each team only gets one opportunity to get one - on their first card played.";
		tutorialPanel.SetActive(true);
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		// NormalPlay is set first so the Leadoff hit is decided by normal rules. The id must match
		// the dragged card, 26.
		yield return StartCoroutine (gameControl.GetComponent<GameControlScript> ().PlayCard (26, GameControlScript.Players.Player1, true, false));
		nextButton.GetComponent<Button> ().interactable = true;
	}

	private IEnumerator DoImmAction12()
	{
		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text> ().text = "Quick Eye: Provides an automatic hit if the last card the opponent played was a Cyborg. The Home team has just played a ROOKIE Cyborg.";

		// Reset the board
		player1Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		player2Discards.GetComponent<DiscardsController> ().DeleteAllCards ();
		player1FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		// Setup Player Deck and Hand
		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 100 });
		// Setup Opponent Deck and Hand
		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		// Card 2 is removed from the deck but left out of the hand below. It goes on the
		// opponent's discards instead and becomes the last card they played, which Quick Eye
		// checks.
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 4, 8, 14 }); // Remove cards from the deck we want for the hand
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 4, 3, 8, 14 });

		// This must be the opponent's only discard, so it counts as the last card they played.
		player2Discards.GetComponent<DiscardsController> ().AddCard (2, true);

		// The camera shows the opponent's discard before the player is asked to respond.
		yield return StartCoroutine(cameraController.GetComponent<CameraController> ().AnimateToPlayer(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button> ().interactable = true;
	}
}
