/*
 * Runs the tutorial steps for baserunning comparisons, card zooming, player types and the
 * Immediate Action scenarios of a card baseball game. Scenario steps rebuild the board by emptying
 * discard piles, hiding base pawns, clearing home-plate pawns, rebuilding each deck for a team,
 * dealing fixed card ids into the hands and queuing threatened hits as home-plate pawns.
 * Interactive steps disable the Next button, then poll once per frame for a player action (a zoom
 * window opening or closing, or a marked card being dragged and played), and then start Advance.
 * Most Immediate Action scenarios run as three coroutines in order: setup, drag-and-wait under
 * GameStates.TutorialCardMove, then GameControlScript.PlayCard under NormalPlay. A camera zoom
 * started in one step is undone by the next. The shared state is tutorialPanel, nextButton's
 * interactable flag, and the gameState and activeTeam fields of GameControlScript.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class TutorialControl : MonoBehaviour
{
	/// <summary>
	/// Returns the camera to normal and replays the opponent's hits. Player1 is made the active
	/// team, then GameControlScript.ResolveHits is started for Player2 and awaited. The Next button
	/// is not interactable for the whole resolution, so it cannot be pressed until the hits are
	/// done.
	/// </summary>
	private IEnumerator DoBaserunning7_1()
	{
		// The panel is hidden, the camera is unzoomed and the panel is moved to CenterLeft before
		// it is shown again, so the move happens while the panel is off.
		tutorialPanel.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		// Tablets skip this wait. Other devices pause for globalPause seconds after the unzoom,
		// before the panel reappears.
		if (!MainMenu.isTablet())
			yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause);
		nextButton.GetComponent<Button>().interactable = false;
		tutorialPanel.SetActive(true);
		// activeTeam is assigned before ResolveHits starts and stays Player1 afterwards. The hits
		// being resolved belong to Player2.
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// Sets up the second half of the Single/Double comparison. Player1's runners are cleared, two
	/// average-speed home-plate pawns are queued as Double then Single, and card 88 is added to
	/// Player1's discards. Nothing is awaited after the setup, and the Next button keeps whatever
	/// state it already had.
	/// </summary>
	private IEnumerator DoBaserunning8()
	{
		tutorialPanel.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		if (!MainMenu.isTablet())
		{
			// The zoom target takes x and z from the card at index 14 of Player1's discards and y
			// from the camera's current height, so the target lies level with the camera above
			// that card. The discards need an element at index 14 here, and the target is read
			// before card 88 is added below.
			var zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}
		SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);
		// includeInactive is true, so the Text is found even while it or a parent is inactive. At
		// this point the tutorial panel is switched off.
		tutorialText.GetComponentInChildren<Text>(true).text = "This means that a Double/Single can be worth more than a Single/Double for an average speed batter. We have just seen the Single/Double. Now let's look at a Double/Single.";
		// All three base pawns are hidden and the home-plate pawns are cleared, so only the two
		// pawns added next are on Player1's board.
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();
		// The order of these two AddPawn calls is the Double/Single order named in the text.
		// Swapping them rebuilds the Single/Double case that was already shown.
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average,CardController.HitTypes.Double, false, false);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single, false, false);
		player1Discards.GetComponent<DiscardsController>().AddCard(88, true);
		tutorialPanel.SetActive(true);
	}

	/// <summary>
	/// Follows the same flow as DoBaserunning7_1, but shows the result text and keeps the panel
	/// visible for one globalPause before ResolveHits runs for Player2. The first globalPause wait
	/// is skipped on tablets, while the second one, just before ResolveHits, happens on every
	/// device.
	/// </summary>
	private IEnumerator DoBaserunning8_1()
	{
		tutorialPanel.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		if (!MainMenu.isTablet())
			yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause);
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>(true).text = "Note that the Double/Single scored a run while the Single/Double did not.";
		tutorialPanel.SetActive(true);
		yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause);
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Waits for the player to open the zoom window on the last card in Player1's discards. That
	/// card's CardTap is enabled, the Next button is disabled, and the loop yields once per frame
	/// until zoomPanel is active. Advance is then started without being awaited.
	/// </summary>
	private IEnumerator DoNavigation6()
	{
		tutorialText.GetComponentInChildren<Text>().text = "If you find that the text on a card is difficult to read, you can zoom in on the card by holding your finger on it for about a second, without moving it." +
		                                                   "Try it now. Hold your finger on the JUAN SPAHN card that has just been played.";
		var discardsController = player1Discards.GetComponent<DiscardsController>();
		// cardCount - 1 selects the most recently added discard, so the pile must not be empty.
		// With cardCount at 0 the index would be -1.
		discardsController.cards[discardsController.cardCount - 1].GetComponent<CardTap>().enabled = true;
		nextButton.GetComponent<Button>().interactable = false;
		// activeInHierarchy is false while the panel or any of its parents is inactive, so the
		// loop ends only once the zoom panel is actually showing.
		while (!zoomPanel.activeInHierarchy)
			yield return null;
		StartCoroutine(Advance());
	}

	/// <summary>
	/// Continues from DoNavigation6 and waits, one frame at a time, until zoomPanel is no longer
	/// active. It then changes the text, re-enables Next and calls DisableAllCardTaps. It does not
	/// start Advance, so the player leaves this step by pressing Next.
	/// </summary>
	private IEnumerator DoNavigation7()
	{
		tutorialText.GetComponentInChildren<Text>().text = "Excellent! You can use this window to examine all of the other cards in the same stack and to see how many cards are in the stack. Close the Zoom window now.";
		nextButton.GetComponent<Button>().interactable = false;
		while (zoomPanel.activeInHierarchy)
			yield return null;
		tutorialText.GetComponentInChildren<Text>().text = "Excellent! You can zoom in like this on any grouping of cards, even those belonging to your opponent.";
		nextButton.GetComponent<Button>().interactable = true;
		DisableAllCardTaps();
	}

	/// <summary>
	/// Resets the board for the Immediate Actions section. Both discard piles are emptied, the base
	/// pawns of both players are hidden and both home-plate groups are cleared. Each deck is then
	/// rebuilt for its team, listed ids are removed from it, and ids are dealt into that player's
	/// hand.
	/// </summary>
	public void DoImmAction1()
	{
		tutorialText.GetComponentInChildren<Text>().text = "This section explains the types of Immediate Actions in the game. There are a lot of them, so be patient. You will be in control of the Visitor's team for this entire section.";
		SetTutorialPanelPosition(TutorialPanelPosition.Center);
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
		// team is assigned before BuildDeck, and RemoveCards runs after BuildDeck, so the removal
		// works on the freshly built deck.
		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController>().BuildDeck();
		player1Deck.GetComponent<DeckController>().RemoveCards(new int[]{18, 20, 21, 26, 27, 30});
		// The array order sets the hand positions. Here id 27 is third, at index 2, which is the
		// position DoImmAction2_1 reads its drag target from.
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] {18, 21, 27, 30, 76, 26});
		player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController>().BuildDeck();
		player2Deck.GetComponent<DeckController>().RemoveCards(new int[]{1, 2, 3, 8, 9, 14});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] {1, 2, 3, 8, 14});
	}

	/// <summary>
	/// Zooms onto the third hand card (index 2) and turns on the highlighter for its Immediate
	/// Action, so the zoom target and the highlighted card are the same card. The zoom runs on
	/// every device. DoImmAction2 undoes it on tablets and DoImmAction2_1 undoes it elsewhere.
	/// </summary>
	public IEnumerator DoPlayerTypes1()
	{
		if (MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);
		else
			SetTutorialPanelPosition(TutorialPanelPosition.TopRight);
		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController>().BuildDeck();
		// The hand is dealt as 18, 21, 27, 30, 76, which again puts 27 at index 2.
		player1Deck.GetComponent<DeckController>().RemoveCards(new int[]{18, 20, 21, 27, 30});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] {18, 21, 27, 30, 76});
		tutorialText.GetComponentInChildren<Text>().text = "Many Immediate Actions are linked to specific types of players. An example is 'Cancel All Hits Against a Robot.'";
		GetComponent<LayoutManager>().GetHandCard3ImmediateActionHighlighter().SetActive(true);
		// Uses the same pattern as DoBaserunning8: x and z come from hand card index 2 and y from
		// the camera's current height.
		var zoomTarget = new Vector3(GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().cards[2].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().cards[2].transform.position.z);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
	}

	/// <summary>
	/// Moves the highlight on the third hand card from its Immediate Action to its player type.
	/// DoImmAction2 later turns the player-type highlighter off.
	/// </summary>
	private void DoPlayerTypes2()
	{
		GetComponent<LayoutManager>().GetHandCard3ImmediateActionHighlighter().SetActive(false);
		tutorialText.GetComponentInChildren<Text>().text = "In the year 2045, baseball teams contain 3 types of players: Robots, Cyborgs and Naturals. The type of player is shown directly " +
		                                                   "below the portrait.";
		GetComponent<LayoutManager>().GetHandCard3PlayerTypeHighlighter().SetActive(true);
	}

	/// <summary>
	/// A text-only step. The board, the zoom and the player-type highlighter are left as the
	/// previous steps set them.
	/// </summary>
	private void DoPlayerTypes3()
	{
		tutorialText.GetComponentInChildren<Text>().text = "In general, Robots are good at hitting, Cyborgs are good at pitching and Naturals are good at fielding. Now, let's look at our " +
		                                                   "first immediate action. ";
	}

	/// <summary>
	/// Sets up the Curve scenario. The panel is repositioned, both discard piles are emptied, card
	/// 109 is placed on Player2's discards and three fast Single pawns are queued at Player2's home
	/// plate, matching the "3 hits" in the text. The camera then animates to Player2 before Next is
	/// enabled.
	/// </summary>
	private IEnumerator DoImmAction2()
	{
		// Only tablets leave the DoPlayerTypes1 zoom here. Other devices stay zoomed until
		// DoImmAction2_1.
		if (MainMenu.isTablet())
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		tutorialPanel.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		// Tablets put the panel at BottomRight and other devices at BottomLeft. DoImmAction2_1
		// moves it to BottomRight only on non-tablets.
		if (MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
		else
			SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
		// The panel is shown here and again after the camera move, so it stays visible while
		// AnimateToPlayer runs.
		tutorialPanel.SetActive(true);
		GetComponent<LayoutManager>().GetHandCard3PlayerTypeHighlighter().SetActive(false);
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Curve: Cancels all hits threatened by a Robot batter. The Home team has a very powerful Robot at bat who is " +
		                                                   "threatening 3 hits and a run.";
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		// The discard is added before the camera starts moving to Player2, so it is already on the
		// board during the animation.
		player2Discards.GetComponent<DiscardsController>().AddCard(109, true);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast,CardController.HitTypes.Single, false, false);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single, false, false);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single, false, false);
		// AnimateToPlayer is awaited, followed by another 0.2 s, before Next becomes interactable.
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
		yield return new WaitForSeconds(0.2f);
		tutorialPanel.SetActive(true);
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Drag step for the Curve card. The view switches to Player1, gameState becomes
	/// TutorialCardMove with Player1 active, and the card at hand index 2 is flagged as
	/// tutorialStepTarget. The loop polls each frame until the camera shows the Player display for
	/// Player1 and the card has playedDuringTutorial set. The flags are then cleared, the card's id
	/// goes onto Player1's discards, gameState returns to Tutorial and Advance is started.
	/// </summary>
	private IEnumerator DoImmAction2_1()
	{
		// On non-tablets the DoPlayerTypes1 zoom is undone here, and the panel is hidden and moved
		// to BottomRight. Tablets keep the position set in DoImmAction2.
		if (!MainMenu.isTablet())
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		if (!MainMenu.isTablet())
		{
			tutorialPanel.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
		}
		nextButton.GetComponent<Button>().interactable = false;
		// HUDOpponentBoard.Adjust is called before the camera is sent back to Player1.
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
		tutorialText.GetComponentInChildren<Text>().text = "To deal with the threat, play your VETERAN Cyborg who " +
		                                                   "has a Curve Immediate Action.";
		tutorialPanel.SetActive(true);
		// TutorialCardMove is held only while the drag is awaited. The state is set back to
		// Tutorial once the card has been played.
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		var handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
		var card = handController.cards[2].GetComponent<HandCardController>();
		// The id is read before the drag, and that same value is passed to AddCard after the wait.
		var cardId = card.cardId;
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
		// The target card is read by hand position (index 2), not by id, so this step relies on
		// DoImmAction1 and then DoPlayerTypes1 having put the cards into the hand in that order.
		// Reordering either AddCards call changes which card the player must drag.
		while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial)
			yield return null;
		// Both flags are reset after the play, so a later wait on this card does not end at once
		// on a leftover true value.
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
		card.playedDuringTutorial = false;
		var discardsController = player1Discards.GetComponent<DiscardsController>();
		discardsController.AddCard(cardId, true);
		card.playedDuringTutorial = false;
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		// Advance is started rather than awaited, so this coroutine ends straight after starting
		// it.
		StartCoroutine(Advance());
	}

	/// <summary>
	/// Resolves the Curve play. gameState is set to NormalPlay and PlayCard runs for card 27 as
	/// Player1. That call is awaited before Next is re-enabled.
	/// </summary>
	private IEnumerator DoImmAction2_2()
	{
		nextButton.GetComponent<Button>().interactable = false;
		if (!MainMenu.isTablet())
		{
			tutorialPanel.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text>().text = "The hits all get cancelled.";
		tutorialPanel.SetActive(true);
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
		// 27 is a literal here, whereas DoImmAction2_1 took whichever card sat at hand index 2.
		// The two refer to the same card only while the hand is dealt with 27 third.
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(27, GameControlScript.Players.Player1, true, false));
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// A text-only step that keeps the board left by DoImmAction2_2.
	/// </summary>
	private void DoImmAction2_3()
	{
		tutorialText.GetComponentInChildren<Text>().text = "Spitball cancels all hits against Cyborgs and Fastball cancels all hits against Naturals in exactly the same way.";
	}
	
	/// <summary>
	/// Sets up the Glove scenario with the same board reset and deck rebuild as DoImmAction1.
	/// Player1's hand ends with id 16, Player2's discards get card 67, and Player2's home plate
	/// gets an average-speed Single followed by a HomeRun, which the text counts as 2 runs. On
	/// non-tablets the camera then zooms on Player2's discard at index 14.
	/// </summary>
	private IEnumerator DoImmAction5()
	{
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Glove: Cancels the most valuable threatened hit from the opponent's board. The Home team has just played MICKEY MARIS who " +
		                                                   "threatens a single and then a home run. That will score 2 runs.";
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
		// Card 16 is last in this hand. DoImmAction5_1 finds it by id through GetCard, so its hand
		// position does not matter for the drag.
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] {18, 21, 27, 30, 26, 16});
		player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController>().BuildDeck();
		player2Deck.GetComponent<DeckController>().RemoveCards(new int[]{1, 2, 3, 8, 14});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] {1, 2, 3, 8, 14});
		player2Discards.GetComponent<DiscardsController>().AddCard(67, true);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average,CardController.HitTypes.Single, false, false);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun, false, false);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
		// Next becomes interactable before the non-tablet zoom starts, so it can be pressed while
		// the zoom is still running.
		nextButton.GetComponent<Button>().interactable = true;
		if (!MainMenu.isTablet())
		{
			// As in DoBaserunning8, x and z come from the discard at index 14 and y from the
			// camera, so Player2's discards need an element at that index.
			var zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}
	}
	
	/// <summary>
	/// Uses the same drag-and-wait flow as DoImmAction2_1, but finds the target card by id 16
	/// instead of by hand position. On non-tablets the panel is hidden and moved after the camera
	/// has reached Player1, not before.
	/// </summary>
	private IEnumerator DoImmAction5_1()
	{
		// Undoes the non-tablet zoom started at the end of DoImmAction5.
		if (!MainMenu.isTablet())
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		nextButton.GetComponent<Button>().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
		if (!MainMenu.isTablet())
		{
			tutorialPanel.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
		}
		tutorialText.GetComponentInChildren<Text>().text = "To make MARIS' at bats a little less painful, play your ROOKIE Natural with the " +
			                                                   "Glove ability. The ROOKIE can only cancel one hit, not both. ";
		tutorialPanel.SetActive(true);
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		var handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
		// This constant must match the 16 passed to PlayCard in DoImmAction5_2. Change both
		// together.
		const int cardId = 16;
		var card = handController.GetCard(cardId);
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
		while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial)
			yield return null;
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
		card.playedDuringTutorial = false;
		var discardsController = player1Discards.GetComponent<DiscardsController>();
		discardsController.AddCard(cardId, true);
		card.playedDuringTutorial = false;
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine(Advance());
	}

	/// <summary>
	/// Resolves the Glove play by running PlayCard for card 16 as Player1 under NormalPlay, then
	/// re-enables Next once it finishes.
	/// </summary>
	private IEnumerator DoImmAction5_2()
	{
		nextButton.GetComponent<Button>().interactable = false;
		if (!MainMenu.isTablet())
		{
			tutorialPanel.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text>().text = "The ROOKIE's glove cancels the home run, but MARIS still gets a single. The camera goes back to your team to place your ROOKIE's threatened single.";
		tutorialPanel.SetActive(true);
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(16, GameControlScript.Players.Player1, true, false));
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// Sets up the Knuckleball scenario with the same reset as DoImmAction5. Player1's hand ends
	/// with id 85, Player2's discards get card 97, and three slow pawns are queued as Single,
	/// Double, Double. The camera moves to Player2, Next is enabled, and non-tablets then zoom on
	/// the discard at index 14.
	/// </summary>
	private IEnumerator DoImmAction6()
	{
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Knuckleball: Reduces the value of all the opponent's threatened hits by one base. Singles are eliminated completely. Your " +
		                                                   "opponent has a MODEL T Robot at bat who is threatening to score 2 runs.";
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
		player1Deck.GetComponent<DeckController>().RemoveCards(new int[]{18, 21, 26, 27, 30});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[]{18, 21, 27, 30, 26, 85});
		player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController>().BuildDeck();
		player2Deck.GetComponent<DeckController>().RemoveCards(new int[]{1, 2, 3, 8, 14});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[]{1, 2, 3, 8, 14});
		player2Discards.GetComponent<DiscardsController>().AddCard(97, true);
		// These three pawns are the ones the result text in DoImmAction6_2 describes: the Single
		// gone and the two Doubles left as singles with no runs.
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Slow, CardController.HitTypes.Single, false, false);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Slow, CardController.HitTypes.Double, false, false);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Slow, CardController.HitTypes.Double, false, false);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
		if (!MainMenu.isTablet())
		{
			var zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}
	}
	
	/// <summary>
	/// Drag step for card 85. Unlike DoImmAction5_1, the panel is hidden on every device before the
	/// camera moves to Player1. The text is set while the panel is off, and only non-tablets move
	/// the panel. The 0.2 s wait then runs on all devices before the panel is shown.
	/// </summary>
	private IEnumerator DoImmAction6_1()
	{
		if (!MainMenu.isTablet())
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		nextButton.GetComponent<Button>().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		tutorialPanel.SetActive(false);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
		// includeInactive is true, because the panel has just been deactivated above.
		tutorialText.GetComponentInChildren<Text>(true).text = "To counter MODEL T, play your HOYT NIEKRO card for his Knuckle Ball. " +
		                                                   "Knuckle Ball is sometimes a weak skill, but used correctly can often win games. ";
		if (!MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
		yield return new WaitForSeconds(0.2f);
		tutorialPanel.SetActive(true);
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		var handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
		// This constant must match the 85 passed to PlayCard in DoImmAction6_2.
		const int cardId = 85;
		var card = handController.GetCard(cardId);
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
		while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial)
			yield return null;
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
		card.playedDuringTutorial = false;
		var discardsController = player1Discards.GetComponent<DiscardsController>();
		discardsController.AddCard(cardId, true);
		card.playedDuringTutorial = false;
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine(Advance());
	}

	/// <summary>
	/// Resolves the Knuckleball play by running PlayCard for card 85 as Player1 under NormalPlay.
	/// Next is re-enabled after it completes.
	/// </summary>
	private IEnumerator DoImmAction6_2()
	{
		nextButton.GetComponent<Button>().interactable = false;
		if (!MainMenu.isTablet())
		{
			tutorialPanel.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
		}
		tutorialText.GetComponentInChildren<Text>().text = "The single is eliminated and the two doubles turn into two singles with no runs scored. The camera goes back to your team to place NIEKRO's threatened single.";
		tutorialPanel.SetActive(true);
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(85, GameControlScript.Players.Player1, true, false));
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// Sets up the Walk scenario. It uses the same reset and hands as DoImmAction5 (16 last in
	/// Player1's hand), places card 109 on Player2's discards and queues three fast Single pawns,
	/// as DoImmAction2 does. There is no zoom. Next is enabled once the camera has reached Player2.
	/// </summary>
	private IEnumerator DoImmAction7()
	{
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Walk: Changes all of the opponent's threatened hits to walks. A walk is like a single, but other runners " +
		                                                   "will only advance if they are being forced by runners behind them. ";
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
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] {18, 21, 27, 30, 26, 16});
		player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController>().BuildDeck();
		player2Deck.GetComponent<DeckController>().RemoveCards(new int[]{1, 2, 3, 8, 14});
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] {1, 2, 3, 8, 14});
		player2Discards.GetComponent<DiscardsController>().AddCard(109, true);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast,CardController.HitTypes.Single, false, false);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single, false, false);
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single, false, false);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}
}
