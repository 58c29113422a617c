/*
 * Scripts the extra-innings and free-agent part of the tutorial as a chain of step methods, each
 * run as one tutorial step, some plain and some coroutines. Each step sets the tutorial text and
 * panel position, and many lock the Next button while camera moves or game actions run, unlocking
 * it once they finish. Board positions are built directly rather than played out: decks are
 * rebuilt and trimmed, discards, hands, scores and pawns are set, and game actions such as
 * DoImmediateAction, PlaceThreatenedHits and ResolveHits are called with fixed card ids. Steps
 * that wait for the player set a tutorial game state and poll each frame until the camera shows
 * Player1 and the target card's playedDuringTutorial flag is set. They then clear the flag, move
 * the card's id to the dugout or discards, restore the Tutorial state and start Advance themselves
 * instead of waiting on Next. Later steps rely on the order of cards set up by earlier ones, so
 * the steps must run in their listed order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TutorialControl : MonoBehaviour
{
    /// <summary>
    /// Resets the whole board into the tied-game extra-innings setup, then moves the camera to
    /// Player2 before enabling Next, so the player sees the loaded bases when the step becomes
    /// clickable.
    /// </summary>
    public IEnumerator DoExtraInning1()
    {
        // Next stays locked until the camera animation at the end of this step has finished.
        nextButton.GetComponent<Button>().interactable = false;
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-479.0f, -32.4f);
        // The Tutorial game state is set before any cards are rebuilt.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        // Tablets use the centred panel; other devices shift it to CenterLeft, the reverse of the
        // choice made in DoExtraInning2_1.
        if(MainMenu.isTablet())
            SetTutorialPanelPosition(TutorialPanelPosition.Center);
        else
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
        tutorialText.GetComponentInChildren<Text>().text = "Games are normally 6 innings long, but if the score is tied after both players have played all " +
            "their cards and maybe used a Visitor Save, then the game goes to extra innings.";
        // Clears both discard piles, returns Player1's on-deck cards to the dugout and hides or
        // clears every pawn for both players, so no earlier tutorial state leaks into this
        // scenario.
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1OnDeck.GetComponent<OnDeckController>().SendAllCardsToDugout(true);
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();
        player2FirstBasePawn.GetComponent<PawnController>().Hide();
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2SecondBasePawn.GetComponent<PawnController>().Hide();
        player2ThirdBasePawn.GetComponent<PawnController>().Hide();

        // Rebuilds Player1's deck for the LosAngeles team, removes seven ids, puts six of them in
        // the discards and then adds the five listed ids back to the deck, giving a fixed deck for
        // the Visitor Save draw in the next steps.
        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 30, 27, 21, 18, 26, 20, 16 }); 
        player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { 30, 27, 21, 18, 26, 20 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();
        player1Deck.GetComponent<DeckController>().AddCards(new int[] { 16, 17, 19, 20, 21 });

        // Player2's deck is rebuilt the same way for SanFrancisco: six ids are removed and the
        // same six are placed in its discards, in a different order.
        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new int[] { 1, 2, 3, 8, 9, 14 });
        player2Discards.GetComponent<DiscardsController>().AddCards(new int[] { 1, 2, 14, 8, 9, 3 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().DeleteAllCards();

        // Both scoreboards get the same values so each player's view shows the same 3-2 score that
        // the next step's text describes.
        player1Scoreboard.GetComponent<Scoreboard>().SetScores(3, 2);
        player2Scoreboard.GetComponent<Scoreboard>().SetScores(3, 2);
        // Player2 gets pawns on first, second and third, plus a Single-hit pawn at home plate.
        // This is the threat that the tutorial text says could score 2 runs.
        player2FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player2SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player2ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single, false, false);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));

        nextButton.GetComponent<Button>().interactable = true;

        // The opponent HUD is adjusted only after the camera has arrived at Player2.
        player2Hud.GetComponent<HUDOpponentBoard>().Adjust();
    }

    /// <summary>
    /// Plain step with no waiting: on tablets it moves the panel to BottomRight, otherwise it keeps
    /// the panel where it was.
    /// </summary>
    void DoExtraInning2()
    {
        if (MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        tutorialText.GetComponentInChildren<Text>().text = "The score is 3-2, but the Home team is threatening to score 2 runs on his last card.";
    }

    /// <summary>
    /// Walks the player through a Visitor Save. It waits until the player moves the top card of
    /// Player1's deck, puts that card's id in the dugout, optionally zooms on it, and then advances
    /// on its own.
    /// </summary>
    IEnumerator DoExtraInning2_1()
    {
        nextButton.GetComponent<Button>().interactable = false;
        // The HUD is adjusted before the camera moves, unlike DoExtraInning1, which adjusts it
        // afterwards.
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
        if (MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
        }
        else
        {
            SetTutorialPanelPosition(TutorialPanelPosition.Center);
        }

        tutorialText.GetComponentInChildren<Text>().text = "We get the Visitor Save prompt. This time we don't have a player in the On Deck slot that we know " +
            "will win the game. We will have to take a chance on a face down card. Move the top card of your Deck to the Dugout.";
        // The TutorialVisitorSave state is set before the wait loop below, so the game accepts the
        // deck-to-dugout move only once the prompt is shown.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialVisitorSave;

        // Disabling the decline button leaves moving the card as the only way past the prompt.
        visitorSaveNoThanksBtn.GetComponent<Button>().interactable = false;
        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        DeckController playerDeckController = player1Deck.GetComponent<DeckController>();

        // The card is read at index cardCount - 1, the top of the deck. This step does not change
        // cardCount, and DoExtraInning2_2 reads the same index again.
        DeckCardController playerCard = (DeckCardController)playerDeckController.cards[playerDeckController.cardCount - 1].GetComponent(typeof(DeckCardController));
        int cardId = playerCard.cardId;
        // Polls once per frame until the camera shows Player1's board and this specific card has
        // been marked as played, so moving any other card or viewing another display does not
        // advance the step.
        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player
            || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1
            || playerCard.playedDuringTutorial == false)
        {
            yield return null;
        }
        // The flag is reset so a later wait on a played card does not pass at once on a stale true
        // value.
        playerCard.playedDuringTutorial = false;
        DugoutController controller = (DugoutController)player1Dugout.GetComponent<DugoutController>();
        // The played card's id is added to Player1's dugout here, by this step, after the wait
        // loop sees it was played.
        controller.AddCard(cardId);

        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        // Only non-tablet devices zoom in on the new dugout card and then hold for twice
        // globalPause; tablets go straight to Advance.
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
            // The zoom target takes x and z from the first dugout card and y from the main camera,
            // so the zoom moves over the card without changing the camera height.
            Vector3 zoomTarget = new Vector3(player1Dugout.GetComponent<DugoutController>().cards[0].transform.position.x,
                cameraController.GetComponent<CameraController>().mainCamera.transform.position.y,
                player1Dugout.GetComponent<DugoutController>().cards[0].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
            yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause * 2);
        }
        // Advance is started, not yielded, so the tutorial moves on by itself once the card has
        // been moved.
        StartCoroutine(Advance());
    }

    /// <summary>
    /// Applies the Visitor Save card from the previous step to the board: it unzooms, removes the
    /// top deck card, runs its immediate action for Player1 and then resolves Player1's hits.
    /// </summary>
    IEnumerator DoExtraInning2_2()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "Interesting! The card we drew changes the single to a walk and the game is deadlocked at 3-3.";

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        // A fixed one-second pause after unzooming, before the card's effect is shown.
        yield return new WaitForSeconds(1.0f);


        DeckController deckController = player1Deck.GetComponent<DeckController>();
        // Same top-of-deck index as DoExtraInning2_1, read before cardCount is lowered below.
        DeckCardController visitorSaveCard = (DeckCardController)deckController.cards[deckController.cardCount - 1].GetComponent<DeckCardController>();
        visitorSaveCard.HideCard();
        // Lowering cardCount by hand is what takes the card out of the deck count; HideCard is
        // called on it first.
        deckController.cardCount--;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().
            DoImmediateAction(visitorSaveCard.cardId, GameControlScript.Players.Player1, false));
        // Hits are resolved only after the immediate action has completed, because each call is
        // yielded in turn.
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player1));
        // TutorialExtraInningStart is set last, once the effect has been resolved, and only then
        // is Next unlocked.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialExtraInningStart;
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Deals the first extra-inning hands: both decks and discards are rebuilt as in
    /// DoExtraInning1, Player1 gets ids 22, 61 and 80 and Player2 gets 4, 5 and 12. It then waits
    /// on the extra-inning dialog before unlocking Next.
    /// </summary>
    IEnumerator DoExtraInning2_3()
    {
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        nextButton.GetComponent<Button>().interactable = false;
        if (MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        else
        {
            SetTutorialPanelPosition(TutorialPanelPosition.Center);
        }
        tutorialText.GetComponentInChildren<Text>().text = "Baseball games can never end in a tie, so the game now goes to extra innings. " +
            "Each team gets 3 new cards.";

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));

        // The deck rebuild repeats DoExtraInning1's lists, except that the ids 16, 17, 19, 20 and
        // 21 are not added back to the deck this time.
        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 30, 27, 21, 18, 26, 20, 16 });
        player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { 30, 27, 21, 18, 26, 20 });
        // The order of these ids matters later: DoExtraInning5_3 takes hand index 1, and later
        // steps pass 61 and 80 directly as Player1's cards.
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 22, 61, 80 });
        // ShowHand gets true for Player1 here and false for Player2 below.
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().ShowHand(true);

        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new int[] { 1, 2, 3, 8, 9, 14 });
        player2Discards.GetComponent<DiscardsController>().AddCards(new int[] { 1, 2, 14, 8, 9, 3 });
        // Player2's ids 4 and 5 are the ones DoExtraInning5_6 and DoExtraInning5_12 later pass to
        // PlaceThreatenedHits. DoExtraInning5_5 and 5_11 reveal hand indexes 0 and 1.
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 4, 5, 12 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().ShowHand(false);

        // Next is enabled only after the dialog coroutine returns.
        yield return StartCoroutine(extraInningNotify.GetComponent<ExtraInningPrompt2Controller>().ShowDialog());
        nextButton.GetComponent<Button>().interactable = true;
    }

    void DoExtraInning3()
    {
        tutorialText.GetComponentInChildren<Text>().text = "Players play their cards one at a time as before. ";
    }

    void DoExtraInning4()
    {
        tutorialText.GetComponentInChildren<Text>().text = "The cards are resolved simultaneously with one exception - the Home team's Immediate Action " +
            "is resolved before the Visiting team's Immediate Action.";
    }

    void DoExtraInning5()
    {
        tutorialText.GetComponentInChildren<Text>().text = "If one team is ahead after each team plays and completely resolves a card, the game ends immediately.";
    }

    void DoExtraInning5_0()
    {
        tutorialText.GetComponentInChildren<Text>().text = "If teams use all of their cards and the score is still tied, each team receives three more cards. " +
            "This pattern continues until a winner is decided.";
    }

    /// <summary>
    /// Moves the camera to Player2 with Next locked. The panel is moved only on non-tablet devices.
    /// </summary>
    IEnumerator DoExtraInning5_1()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "The Visiting team is in big trouble. " +
            "The Home team is going into extra innings with the bases loaded...";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
        }
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// The same pattern as the step before, moving back to Player1's board.
    /// </summary>
    IEnumerator DoExtraInning5_2()
    {
        nextButton.GetComponent<Button>().interactable= false;
        tutorialText.GetComponentInChildren<Text>().text = "...but the Visiting team has no one on base. " +
            "Any hit by the Home team on their next card will score at least 2 runs.";
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Waits for the player to play the second card of Player1's hand. The wait uses the same
    /// camera-and-flag poll as DoExtraInning2_1, and the card goes to the discards instead of the
    /// dugout.
    /// </summary>
    IEnumerator DoExtraInning5_3()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "It does not look good, but there might be a way to win with this hand if we " +
            "have a little luck. Play the BUCKY CANO card. This will remove two of the Home team's " +
            "baserunners and will get some baserunners for our team.";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        // TutorialCardMove must be set before the loop, or the drag that sets playedDuringTutorial
        // cannot happen.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;

        HandController playerHandController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        // The card is chosen by position, index 1. With the hand from DoExtraInning2_3 that is id
        // 61, the id DoExtraInning5_6 and 5_7 later use for Player1.
        HandCardController playerCard = (HandCardController)playerHandController.cards[1].GetComponent(typeof(HandCardController));
        int cardId = playerCard.cardId;
        // Marking the card as the step target is undone right after the wait, so it only lasts
        // while this step waits.
        playerCard.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player
            || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1
            || playerCard.playedDuringTutorial == false)
        {
            yield return null;
        }

        playerCard.GetComponent<DeckCardDrag>().tutorialStepTarget = false;

        playerCard.playedDuringTutorial = false;
        DiscardsController controller = player1Discards.GetComponent<DiscardsController>();
        // The discard id is taken from cardId, which was saved before the wait loop.
        controller.AddCard(cardId, true);

        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        StartCoroutine(Advance());
    }

    /// <summary>
    /// No waiting: it unlocks Next, which DoExtraInning5_3 left disabled when it advanced on its
    /// own.
    /// </summary>
    void DoExtraInning5_4()
    {
        nextButton.GetComponent<Button>().interactable = true;
        tutorialText.GetComponentInChildren<Text>().text = "Excellent. Unlike normal play, when you play a card in extra innings nothing " +
            "happens right away. Resolution only starts after both players have chosen their card. Let's see what the Home team selected.";
    }

    /// <summary>
    /// Reveals Player2's first hand card, animates it to the discard area, records its id in
    /// Player2's discards and parks the card object hidden. On non-tablet devices it then zooms on
    /// the discard spot.
    /// </summary>
    IEnumerator DoExtraInning5_5()
    {
        nextButton.GetComponent<Button>().interactable = false;
        //DO ANIMATE
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));

        HandController player2HandController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();
        // Index 0 is the first id dealt to Player2 in DoExtraInning2_3, which is 4, the same id
        // DoExtraInning5_6 passes for Player2.
        GameObject player2Card = player2HandController.cards[0];
        HandCardController player2Card1Controller = (HandCardController)player2Card.GetComponent(typeof(HandCardController));
        player2Card1Controller.ShowFace();
        // A one-second pause lets the revealed face be seen before the card moves.
        yield return new WaitForSeconds(1f);
        // The destination takes x and z from the discard slot at index 14 and fixes the height at
        // 20.
        Vector3 destPosition = new Vector3(
            player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x,
            20.0f,
            player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
        yield return StartCoroutine(player2Card1Controller.MoveTo(destPosition));

        DiscardsController controller = player2Discards.GetComponent<DiscardsController>();
        // The id is added to the discards as data, and the animated hand card is then hidden, so
        // the move is shown without putting the hand object into the pile.
        controller.AddCard(player2Card1Controller.cardId, true);
        player2Card1Controller.HideCard();
        // The card is briefly activated, moved back to its ObjectAnimator start position and
        // deactivated again, so it is left hidden at its hand spot and not at the discard pile.
        player2Card.SetActive(true);
        player2Card.transform.position = player2Card.GetComponent<ObjectAnimator>().startPosition;
        player2Card.SetActive(false);
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
            // The zoom uses the discard slot at index 14 for x and z and keeps the camera's
            // current height, as in DoExtraInning2_1.
            Vector3 zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x,
                cameraController.GetComponent<CameraController>().mainCamera.transform.position.y,
                player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }
        tutorialText.GetComponentInChildren<Text>().text = "Great news! The Home team has only played a single with no Immediate Action and " +
            "that is not enough to score a run. Next, the threatened hits for both teams are placed...";
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Unzooms first, then places the threatened hits of both cards, Player1's id 61 before
    /// Player2's id 4, with the same flags for both calls.
    /// </summary>
    IEnumerator DoExtraInning5_6()
    {
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());

        nextButton.GetComponent<Button>().interactable = false;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().
            PlaceThreatenedHits(61, GameControlScript.Players.Player1, true, false, false));
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().
            PlaceThreatenedHits(4, GameControlScript.Players.Player2, true, false, false));
        tutorialText.GetComponentInChildren<Text>().text = "Then the Immediate Action for the Home team is performed, but there is none. " +
            "After that, the Immediate Action for the Visiting team is performed...";
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Runs only Player1's immediate action for id 61. Player2's card has none, so no call is made
    /// for it.
    /// </summary>
    IEnumerator DoExtraInning5_7()
    {
        nextButton.GetComponent<Button>().interactable = false;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().DoImmediateAction(61, GameControlScript.Players.Player1, false));
        tutorialText.GetComponentInChildren<Text>().text = "The Home team loses two base runners and now the Single won't score any runs.";
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Resolves Player1's hits fully before Player2's, because each ResolveHits call is yielded in
    /// turn.
    /// </summary>
    IEnumerator DoExtraInning5_8()
    {
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "Lastly, the threatened hits for both teams are resolved.";
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player1));
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2));
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Adjusts Player1's HUD again now that the hits have changed the board.
    /// </summary>
    void DoExtraInning5_8_1()
    {
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        tutorialText.GetComponentInChildren<Text>().text = "The Visiting team is in very good shape now! ";
    }

    /// <summary>
    /// Same wait pattern as DoExtraInning5_3, but the card is found by id 80 with GetCard rather
    /// than by position, because index 1 has already been played.
    /// </summary>
    IEnumerator DoExtraInning5_9()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "Play your TY TERRY card to hopefully win the game.";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }

        HandController playerHandController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
        // The fixed id 80 is used both to find the card and to record the discard, so the hand
        // must still hold id 80 from DoExtraInning2_3.
        int cardId = 80;
        HandCardController playerCard = playerHandController.GetCard(cardId);
        playerCard.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player
            || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1
            || playerCard.playedDuringTutorial == false)
        {
            yield return null;
        }

        playerCard.GetComponent<DeckCardDrag>().tutorialStepTarget = false;

        playerCard.playedDuringTutorial = false;
        DiscardsController controller = player1Discards.GetComponent<DiscardsController>();
        controller.AddCard(cardId, true);

        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        StartCoroutine(Advance());
    }

    /// <summary>
    /// Unlocks Next after DoExtraInning5_9 has advanced on its own.
    /// </summary>
    void DoExtraInning5_10()
    {
        nextButton.GetComponent<Button>().interactable = true;
        tutorialText.GetComponentInChildren<Text>().text = "Excellent. Let's see what card the Home team selected...";
    }

    /// <summary>
    /// The same reveal-and-discard sequence as DoExtraInning5_5, using Player2's hand index 1, the
    /// second dealt id, which is 5.
    /// </summary>
    IEnumerator DoExtraInning5_11()
    {
        nextButton.GetComponent<Button>().interactable = false;
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        //DO ANIMATE
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));

        HandController player2HandController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();
        // Index 1 is read even though index 0 was played earlier, so this relies on the played
        // card keeping its slot in the hand's cards list.
        GameObject player2Card = player2HandController.cards[1];
        HandCardController player2Card1Controller = (HandCardController)player2Card.GetComponent(typeof(HandCardController));
        player2Card1Controller.ShowFace();
        yield return new WaitForSeconds(1f);
        Vector3 destPosition = new Vector3(
            player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x,
            20.0f,
            player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
        yield return StartCoroutine(player2Card1Controller.MoveTo(destPosition));

        DiscardsController controller = player2Discards.GetComponent<DiscardsController>();
        controller.AddCard(player2Card1Controller.cardId, true);
        player2Card1Controller.HideCard();
        player2Card.SetActive(true);
        player2Card.transform.position = player2Card.GetComponent<ObjectAnimator>().startPosition;
        player2Card.SetActive(false);
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
            Vector3 zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x,
                cameraController.GetComponent<CameraController>().mainCamera.transform.position.y,
                player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }
        tutorialText.GetComponentInChildren<Text>().text = "It looks like the Visiting team will win. " +
            "Let's resolve it. First the threatened hits are placed. ";
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Places Player1's id 80 and then Player2's id 5 as threatened hits, after unzooming.
    /// </summary>
    IEnumerator DoExtraInning5_12()
    {
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());

        nextButton.GetComponent<Button>().interactable = false;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().
            PlaceThreatenedHits(80, GameControlScript.Players.Player1, true, false, false));
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().
            PlaceThreatenedHits(5, GameControlScript.Players.Player2, true, false, false));
        tutorialText.GetComponentInChildren<Text>().text = "Next the Immediate Action for the Home team is performed. " +
            "He is able to cancel the Home Run!";
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Player2's immediate action for id 5 runs first, before Player1's in the next step, matching
    /// the Home-before-Visitor order in the text.
    /// </summary>
    IEnumerator DoExtraInning5_13()
    {
        nextButton.GetComponent<Button>().interactable = false;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().DoImmediateAction(5, GameControlScript.Players.Player2, false));
        tutorialText.GetComponentInChildren<Text>().text = "Next we resolve the Immediate Action for the Visiting team...";
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Runs Player1's immediate action for id 80, then sets the game state to Idle, ending the
    /// extra-innings play.
    /// </summary>
    IEnumerator DoExtraInning5_14()
    {
        nextButton.GetComponent<Button>().interactable = false;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().DoImmediateAction(80, GameControlScript.Players.Player1, false));
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Idle;
        tutorialText.GetComponentInChildren<Text>().text = "TY TERRY doesn't hit his Home Run but he manages to hit a very nice clutch single " +
            "which scores the runner from 2nd base. Lastly, we would normally resolve the threatened hits but there are none left. ";
        nextButton.GetComponent<Button>().interactable = true;

    }

    /// <summary>
    /// Ends the game by sending each card left in both players' hands to their dugouts.
    /// </summary>
    void DoExtraInning6()
    {
        tutorialText.GetComponentInChildren<Text>().text = "The Visiting team has won a thrilling 4-3 victory in extra innings. " +
            "Any unused cards in the players' hands after the game ends are discarded to the Dugout.";
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().SendAllCardsToDugout();
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().SendAllCardsToDugout();
    }
    /// <summary>
    /// Moves the tutorial into the free-agent buy phase. It rebuilds Player1's deck and discards,
    /// sets a one-player SoloAI game with 2 buy rounds and 12 buy points, runs the free-agent
    /// setup, then rearranges the free-agent hand so that id 99 is in the first slot.
    /// </summary>
    public IEnumerator DoFreeAgent1()
    {
        // The revenue and cost highlighters are switched off before the free-agent screen is set
        // up.
        GetComponent<LayoutManager>().GetRevenueHighlighter().SetActive(false);
        GetComponent<LayoutManager>().GetCostHighlighter().SetActive(false);

        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 30, 27, 21, 18, 26, 20, 16 });
        // Unlike the earlier rebuilds, the discards also get ids 61 and 80, the two cards Player1
        // played in extra innings.
        player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { 30, 27, 21, 18, 26, 20, 61, 80 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();

        SetTutorialPanelPosition(TutorialPanelPosition.Center);
        tutorialText.GetComponentInChildren<Text>().text = "After a game ends, teams get a chance to buy free agents.";

        gameControl.GetComponent<GameControlScript>().gameType = GameTypeButton.GameTypes.SoloAI;
        gameControl.GetComponent<GameControlScript>().numPlayers = 1;
        gameControl.GetComponent<GameControlScript>().maxBuyRounds = 2;
        FreeAgentDeckController freeAgentDeckController = freeAgentDeck.GetComponent<FreeAgentDeckController>();
        int[] cardIds = { 61, 80 };
        // Ids 61 and 80 are taken out of the free-agent deck, the same two ids just put in
        // Player1's discards.
        freeAgentDeckController.RemoveCards(cardIds);
        gameControl.GetComponent<GameControlScript>().player1BuyPoints = 12;
        // Setup is yielded, so the free-agent hand is read only after it has been filled.
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().SetupForFreeAgentBuy(GameControlScript.Players.Player1));
        FreeAgentHandController freeAgentHandController = GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>();
        FreeAgentHandCardController freeAgentHandCard1 = (FreeAgentHandCardController)freeAgentHandController.cards[0].GetComponent(typeof(FreeAgentHandCardController));
        int oldCard1Id = freeAgentHandCard1.cardId;
        // Forces id 99 into slot 0. The loop below gives slot 0's old id to whichever other slot
        // held 99, which amounts to a swap.
        freeAgentHandCard1.cardId = 99;
        freeAgentHandCard1.ShowFace();

        bool found = false;
        // The scan starts at slot 1 and stops at the first match. Example: if slot 0 held 45 and
        // slot 3 held 99, then afterwards slot 0 holds 99 and slot 3 holds 45. If no other slot
        // holds 99, the old slot 0 id is simply gone. The loop reads cards up to maxHandSize - 1,
        // so cards must have that many entries.
        for (int i = 1; i < freeAgentHandController.maxHandSize && found == false; i++)
        {
            FreeAgentHandCardController freeAgentHandCard = (FreeAgentHandCardController)freeAgentHandController.cards[i].GetComponent(typeof(FreeAgentHandCardController));
            if (freeAgentHandCard.cardId == 99)
            {
                freeAgentHandCard.cardId = oldCard1Id;
                found = true;
            }
        }
        // The camera switches to the free-agent board only after the hand has been rearranged.
        cameraController.GetComponent<CameraController>().ShowFreeAgent();
    }

    void DoFreeAgent2()
    {
        tutorialText.GetComponentInChildren<Text>().text = "The players that played in the previous game appear along the bottom of the free agent board. " +
            "Normally there are only 6 players here, but if the last game went to extra innings there may be more. ";
    }

    void DoFreeAgent3()
    {
        tutorialText.GetComponentInChildren<Text>().text = "Players you sent to the Dugout to bring in a pinch hitter, cards you drew for a Visitor Save and " +
            "unused extra inning cards from your hand will not appear here.";
    }

    /// <summary>
    /// Starts the highlight on the right navigation arrow. DoFreeAgent4_1 stops it and hides it
    /// again.
    /// </summary>
    void DoFreeAgent4()
    {
        tutorialText.GetComponentInChildren<Text>().text = "You can navigate back and forth between groups of 6 players by using the navigation " +
            "arrows that appear when needed. ";
        freeAgentRightArrowHighlighter.gameObject.SetActive(true);
        freeAgentRightArrowHighlighter.GetComponent<Highlighter>().HighlightStart();
    }

    /// <summary>
    /// Locks Next and waits until the free-agent display is shown with the buy deck's segmentShown
    /// equal to 2, then advances on its own.
    /// </summary>
    IEnumerator DoFreeAgent4_1()
    {
        nextButton.GetComponent<Button>().interactable = false;
        freeAgentRightArrowHighlighter.GetComponent<Highlighter>().HighlightStop();
        freeAgentRightArrowHighlighter.gameObject.SetActive(false);
        tutorialText.GetComponentInChildren<Text>().text = "Press the navigation arrow to see the heroes of our last game!";
        while(cameraController.GetComponent<CameraController>().displayShown!=CameraController.Display.FreeAgent
            || freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>().segmentShown!=2)
        {
            yield return null;  //  wait for player to navigate to other half of FreeAgent deck.
        }
        StartCoroutine(Advance());
    }
}
