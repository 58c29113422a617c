/*
 * Runs the tutorial steps from the second basics example through the hit-type and baserunning
 * lessons, with one coroutine or plain method per step. Staging steps hide the tutorial panel for
 * 0.2 seconds, clear Player1's pawns and discards, place the cards and pawns the lesson needs,
 * zoom the camera on non-tablet devices and show the panel again with new text. Replay steps
 * disable the next button, unzoom, set activeTeam to Player1 and wait for a GameControlScript
 * coroutine such as ResolveHits before enabling the button again. Steps depend on state left by
 * earlier ones, such as a zoom undone or a highlighter switched off in a later step, so they must
 * run in sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public partial class TutorialControl : MonoBehaviour
{
    // basics12 through basics20;
    IEnumerator DoBasics12()
    {

        // Builds the second example on a cleared board: it clears the opponent's bases and both
        // home plates, rebuilds both decks and hands, places the opponent's threatened hits and
        // pans to the opponent, with the next button disabled until all of that has finished.
        nextButton.GetComponent<Button>().interactable = false;

        // Turns off the highlighter on Player1's threatened hits that an earlier step left on.
        player1ThreatenedHitsHighlighter.gameObject.SetActive(false);

        // Make sure the board is reset before this step of the tutorial
        player2FirstBasePawn.GetComponent<PawnController>().Hide();
        // Each opponent base pawn is hidden and also given hit type None, so a hidden pawn keeps
        // no hit from the previous example.
        player2FirstBasePawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
        player2SecondBasePawn.GetComponent<PawnController>().Hide();
        player2SecondBasePawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
        player2ThirdBasePawn.GetComponent<PawnController>().Hide();
        player2ThirdBasePawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
        // Both home plates and Player1's discard pile are emptied before any card or pawn of the
        // new example is placed.
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();

        tutorialText.GetComponentInChildren<Text>().text = "Let's start a new example. Your opponent has just played a Rookie Robot for his first card and is threatening two singles.";

        // The team is set before BuildDeck. The ids removed afterwards are the ones shown
        // elsewhere on the board: 26 goes to the discard pile and 18, 21, 27 and 30 into the hand.
        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 18, 20, 21, 26, 27, 30 });
        // Player1's hand is reached through LayoutManager. Its fifth entry is the one DoBasics13
        // picks at index 4, and id 76 is the id DoBasics15 and DoBasics17 later pass to
        // DoImmediateAction and PlaceThreatenedHits.
        gameObject.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 18, 21, 27, 30, 76 });
        player1Discards.GetComponent<DiscardsController>().AddCard(26, true);

        // Player1 starts the example with an Average runner already on first base holding a
        // Single.
        player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.Single);

        // Same pattern for the opponent: six ids leave the deck, 9 goes to the discard pile and
        // the other five go to his hand.
        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new int[] { 1, 2, 3, 8, 9, 14 });
        gameObject.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 1, 2, 3, 8, 14 });
        player2Discards.GetComponent<DiscardsController>().AddCard(9, true);

        GameControlScript gameControlScript = gameObject.GetComponent<GameControlScript>();
        // Places the threatened hits of card 9, the card just put on Player2's discard pile. The
        // step waits for this and for the camera pan before it enables the button.
        yield return StartCoroutine(gameControlScript.PlaceThreatenedHits(9, GameControlScript.Players.Player2, false, false, false));

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));

        player2HomePlatePawnsHighlighter.gameObject.SetActive(false);
        nextButton.GetComponent<Button>().interactable = true;
    }

    IEnumerator DoBasics13()
    {
        // Hands control to the player. It moves the panel to the bottom right and shows Player1's
        // board, switches the game state to TutorialCardMove, then polls each frame until the
        // marked card has been played.
        nextButton.GetComponent<Button>().interactable = false;

        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();

        tutorialText.GetComponentInChildren<Text>().text = "Now play your NELLIE MCGHEE card. To play a card, just drag it into the middle of the board and release it.";

        // With anchors at (1, 0), the parent's bottom-right corner, a 400 by 200 panel gets the
        // offset (-205, 105). With a centred pivot, that leaves a 5-unit gap from the right and
        // bottom edges.
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, tutorialPanel.GetComponent<RectTransform>().rect.height / 2 + 5);
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));

        // TutorialCardMove is in force only while the player drags the card. The state goes back
        // to Tutorial once the play is seen.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;

        HandController handController = gameObject.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        // Index 4 is the fifth card added to the hand in DoBasics12.
        HandCardController card = handController.cards[4].GetComponent<HandCardController>();

        // The id is read before the wait, so it is still available after the card has been played,
        // when it goes onto the discard pile.
        int cardId = card.cardId;

        // prepare the card for next
        DeckCardDrag deckCardDrag = card.GetComponent<DeckCardDrag>();
        // Marks this card as the tutorial's target. The flag is cleared right after the loop, so
        // it does not stay set for later steps.
        deckCardDrag.tutorialStepTarget = true;

        // The loop exits only when all three conditions hold in the same frame: the camera shows
        // the Player display, that display is Player1's, and the card reports it was played. If
        // the player pans away after playing, the loop keeps waiting until the view returns.
        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Player || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial)
        {
          yield return null;
        }

        deckCardDrag.tutorialStepTarget = false;
        // The played flag is reset, so this play cannot satisfy a later wait on the same card.
        card.playedDuringTutorial = false;


        DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
        // The played card's id joins Player1's discards, and DoBasics14 then zooms on slot 14 of
        // that pile.
        discardsController.AddCard(cardId, true);

        // The state goes back to Tutorial before the next step starts. Advance is started but not
        // waited on, so DoBasics13 ends at once.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;

        // Advance to next step of tutorial
        StartCoroutine(Advance());
    }


    IEnumerator DoBasics14()
    {

        // The panel stays hidden for 0.2 seconds while its text changes. The lookup passes
        // includeInactive true because the panel is inactive here, and GetComponentInChildren
        // skips inactive children otherwise.
        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        // This step only explains, so the next button is enabled at once rather than after an
        // animation.
        nextButton.GetComponent<Button>().interactable = true;

        tutorialText.GetComponentInChildren<Text>(true).text = "The Immediate Action gets resolved first...";
        card2ImmediateActionHighlighter.gameObject.SetActive(true);

        // Tablets skip the zoom. Elsewhere the target takes x and z from discard slot 14 and keeps
        // the camera's current height as y.
        if (!MainMenu.isTablet())
        {
            Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));

        }

        // The panel is positioned before it is shown again, so it never appears at its old place.
        SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
        tutorialPanel.SetActive(true);

    }

    IEnumerator DoBasics15()
    {

        // Undoes the zoom from DoBasics14 before the camera pans to the opponent's board.
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());

        nextButton.GetComponent<Button>().interactable = false;

        tutorialText.GetComponentInChildren<Text>().text = "and it will cancel one of the Robot's threatened hits.";
        // Switches off the highlighter that DoBasics14 turned on.
        card2ImmediateActionHighlighter.gameObject.SetActive(false);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
        yield return new WaitForSeconds(1);

        // activeTeam is set to Player1 before the immediate action of card 76 runs for Player1.
        // The button stays disabled until the action finishes.
        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().DoImmediateAction(76, GameControlScript.Players.Player1, false, -1, null));

        nextButton.GetComponent<Button>().interactable = true;

    }

    IEnumerator DoBasics16()
    {
        nextButton.GetComponent<Button>().interactable = false;

        tutorialText.GetComponentInChildren<Text>().text = "Now your opponent's remaining threatened hit is resolved.";
        // A one-second wait comes before ResolveHits starts, and the button returns only when it
        // has finished.
        yield return new WaitForSeconds(1);

        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player1, null));

        nextButton.GetComponent<Button>().interactable = true;

    }

    IEnumerator DoBasics17()
    {
        // The opponent HUD is adjusted again, as in DoBasics13, before the view returns to
        // Player1.
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();

        nextButton.GetComponent<Button>().interactable = false;

        tutorialText.GetComponentInChildren<Text>().text = "And finally, we return to your board and NELLIE's threatened hits are placed. We need to wait for the opponent to play his next card to see how many of these hits actually happen.";

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));

        // Places threatened hits for id 76, the card played in DoBasics13, on Player1's board.
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlaceThreatenedHits(76, GameControlScript.Players.Player1, true, false, false));

        nextButton.GetComponent<Button>().interactable = true;

    }

    /// <summary>
    /// DoBasics18 to DoBasics20 have no yields and change only the text, so the next button keeps
    /// whatever state the previous step left.
    /// </summary>
    void DoBasics18()
    {

        tutorialText.GetComponentInChildren<Text>().text = "The game continues this way until each player has played all 6 cards in their hand. The team which has scored the most runs at the end wins.";

    }

    void DoBasics19()
    {

        tutorialText.GetComponentInChildren<Text>().text = "After each game, you have a chance to improve your team by acquiring one or more free agents. A future lesson looks at that in more detail.";

    }

    void DoBasics20()
    {

        tutorialText.GetComponentInChildren<Text>().text = "If you are adventurous, you should have enough information to try playing your first solo game now. Come back to the tutorial and do the other lessons when you are ready to learn more of the details. ";

    }


    public IEnumerator DoHitTypes1()
    {

        // Starts the hit-type lesson. It resets Player1's board, rebuilds the deck and hand, and
        // puts card 116 on the discard pile. It then stages a Slow runner on second and a Fast
        // batter pawn at home holding a Single, which DoHitTypes2 resolves.
        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();

        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 18, 20, 21, 27, 30 });
        gameObject.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 18, 21, 27, 30, 76 });
        player1Discards.GetComponent<DiscardsController>().AddCard(116, true);

        // This highlighter stays on through all hit-type steps. DoBaserunning1 turns it off.
        player1BatterThreatenedHitsHighlighter.SetActive(true);
        player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
        // The batter is a home plate pawn, unlike runners, which are shown on base pawns.
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single, false, false);


        if (!MainMenu.isTablet())
        {
            Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);

            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }
        // Hides the player-type highlighter on the third hand card.
        gameObject.GetComponent<LayoutManager>().GetHandCard3PlayerTypeHighlighter().SetActive(false);

        tutorialText.GetComponentInChildren<Text>(true).text = "There are 4 types of hits that appear in threatened hit boxes. A single will move your batter to 1st base. Other runners will advance at least one base.";
        // Anchors at (1, 0.5) put the panel's reference at the middle of the right edge. The x
        // offset matches DoBasics13, and a y of 0 keeps the panel vertically centred there.
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, 0);
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
        tutorialPanel.SetActive(true);

    }

    IEnumerator DoHitTypes2()
    {

        // Each _1 step and DoHitTypes2 resolve the board staged by the step before. They move the
        // panel to centre left, unzoom, and run ResolveHits with the button disabled.
        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);

        nextButton.GetComponent<Button>().interactable = false;
        tutorialPanel.SetActive(true);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());


        if (!MainMenu.isTablet())
        {
            // The extra globalPause wait happens only on non-tablet devices, the only ones where
            // the previous step zoomed.
            yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause);
        }

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        // activeTeam is set to Player1 first, and ResolveHits is given Player2. The button is
        // enabled only after it completes.
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));

        nextButton.GetComponent<Button>().interactable = true;

    }

    IEnumerator DoHitTypes3()
    {
        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        // All three base pawns and the home plate are cleared, whatever the previous resolution
        // left on them, before the next example is staged.
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();

        player1Discards.GetComponent<DiscardsController>().AddCard(91, true);
        player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
        // Same layout as DoHitTypes1, a Slow runner on second, but the batter is Average and holds
        // a Double, with card 91 on the discard pile.
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Double, false, false);


        tutorialText.GetComponentInChildren<Text>(true).text = "A double will move your batter to 2nd base. Other runners will advance at least 2 bases.";

        if (!MainMenu.isTablet())
        {
            Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);

            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }

        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, 0);
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);

        tutorialPanel.SetActive(true);

    }

    IEnumerator DoHitTypes3_1()
    {

        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);


        nextButton.GetComponent<Button>().interactable = false;
        tutorialPanel.SetActive(true);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());

        if (!MainMenu.isTablet())
        {
            yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause);
        }

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        // Resolves the Double example in the same way as DoHitTypes2.
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
        nextButton.GetComponent<Button>().interactable = true;

    }

    IEnumerator DoHitTypes4()
    {

        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();

        // Card 89 goes on the discard pile. Here the zoom runs before the pawns are placed, so
        // they appear while the camera is already zoomed.
        player1Discards.GetComponent<DiscardsController>().AddCard(89, true);

        if (!MainMenu.isTablet())
        {
            Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }

        player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
        // The batter holds a Triple, again with a Slow runner on second.
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Triple, false, false);

        tutorialText.GetComponentInChildren<Text>(true).text = "A triple will move your batter to 3rd base. Other runners will score.";

        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, 0);
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
        tutorialPanel.SetActive(true);

    }


    IEnumerator DoHitTypes4_1()
    {

        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);

        nextButton.GetComponent<Button>().interactable = false;
        tutorialPanel.SetActive(true);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());


        if (!MainMenu.isTablet())
        {
            yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause);
        }

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        // Resolves the Triple example staged by DoHitTypes4.
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));

        nextButton.GetComponent<Button>().interactable = true;

    }


    IEnumerator DoHitTypes5()
    {

        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();

        if (!MainMenu.isTablet())
        {
            Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }

        // Card 80 goes on the discard pile once the zoom has run, and the batter holds a HomeRun
        // with the same Slow runner on second.
        player1Discards.GetComponent<DiscardsController>().AddCard(80, true);
        player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun, false, false);

        tutorialText.GetComponentInChildren<Text>(true).text = "A home run will allow your batter to score. Other runners will also score.";

        // This step uses the CenterRight preset instead of setting the anchors by hand as
        // DoHitTypes3 and DoHitTypes4 do.
        SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);

        tutorialPanel.SetActive(true);

    }

    IEnumerator DoHitTypes5_1()
    {
        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
        nextButton.GetComponent<Button>().interactable = false;

        tutorialPanel.SetActive(true);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());

        if (!MainMenu.isTablet())
        {
            yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause);
        }

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        // Resolves the HomeRun example staged by DoHitTypes5.
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
        nextButton.GetComponent<Button>().interactable = true;

    }

    IEnumerator DoBaserunning1()
    {
        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        // Switches off the threatened-hits highlighter that DoHitTypes1 turned on.
        player1BatterThreatenedHitsHighlighter.SetActive(false);

        tutorialText.GetComponentInChildren<Text>(true).text = "Batters are rated for how quickly they can run around the bases. There are 3 speeds: Slow, Average and Fast. The player speed rating appears at the bottom left corner of the player card.";
        // The speed highlighter stays on until DoBaserunning2 turns it off.
        player1BatterPlayerSpeedHighlighter.SetActive(true);
        // This zoom has no tablet check, so it runs on every device.
        Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);

        tutorialPanel.SetActive(true);

    }

    IEnumerator DoBaserunning2()
    {
        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        // Undoes the zoom from DoBaserunning1 before the board is reset.
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());

        SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);

        player1BatterPlayerSpeedHighlighter.SetActive(false);
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();

        player1Discards.GetComponent<DiscardsController>().AddCard(85, true);

        // Loads all three bases with Slow runners, plus an Average batter pawn holding a Single,
        // with card 85 on the discard pile.
        player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
        player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
        player1ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single, false, false);

        tutorialText.GetComponentInChildren<Text>(true).text = "Slow runners appear on the board as white pawns and when they move around the bases, they will move the same amount that the batter does when he resolves his hits.";

        tutorialPanel.SetActive(true);
    }

    IEnumerator DoBaserunning2_1()
    {

        // Resolves the loaded-bases board at once, with no globalPause wait, since the previous
        // step did not zoom.
        nextButton.GetComponent<Button>().interactable = false;

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
        nextButton.GetComponent<Button>().interactable = true;

    }

    void DoBaserunning3()
    {
        // There is no fade or wait here. The base pawns and home plate are cleared, then all three
        // bases are refilled with Average runners and the batter again holds a Single.
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();

        player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player1ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single, false, false);

        tutorialText.GetComponentInChildren<Text>().text = "Average runners appear on the board as blue pawns and when they move around the bases, they behave exactly as the slow runners do, with one exception.";

    }

    IEnumerator DoBaserunning4()
    {
        nextButton.GetComponent<Button>().interactable = false;

        tutorialText.GetComponentInChildren<Text>().text = "If an average runner is on 2nd base, he will score on a single rather than just going to 3rd base like a slow runner.";

        // Waits globalPause on every device before resolving the Average-runner board staged by
        // DoBaserunning3.
        yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause);

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));

        nextButton.GetComponent<Button>().interactable = true;
    }

    void DoBaserunning5()
    {
        // Same restaging as DoBaserunning3, but with Fast runners on all three bases and an
        // Average batter holding a Single.
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();

        player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Fast, CardController.HitTypes.None);
        player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Fast, CardController.HitTypes.None);
        player1ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Fast, CardController.HitTypes.None);
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single, false, false);

        tutorialText.GetComponentInChildren<Text>().text = "Fast runners appear on the board as red pawns and when they move around the bases, they move one base farther than the batter does when he resolves his hits.";
    }

    IEnumerator DoBaserunning6()
    {
        nextButton.GetComponent<Button>().interactable = false;

        tutorialText.GetComponentInChildren<Text>().text = "A fast runner on 1st base will go to 3rd base on a single, rather than 2nd base like a slow or average runner.";

        // Waits globalPause, then resolves the Fast-runner board staged by DoBaserunning5.
        yield return new WaitForSeconds(gameControl.GetComponent<GameControlScript>().globalPause);

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
        nextButton.GetComponent<Button>().interactable = true;

    }

    IEnumerator DoBaserunning7()
    {
        tutorialPanel.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        // The bases are left empty, so the hits shown next start from an empty board.
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();

        // Two batter pawns are added to home plate, the Single first and then the Double,
        // alongside card 92 on the discard pile.
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single, false, false);
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Double, false, false);

        player1Discards.GetComponent<DiscardsController>().AddCard(92, true);

        tutorialText.GetComponentInChildren<Text>(true).text = "When there are more than one threatened hits present, they are resolved from left to right as they appear on the player card. This is a Single/Double.";


        if (!MainMenu.isTablet())
        {
            Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }

        // The panel moves to centre right once any zoom has finished, then it is shown.
        SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);


        tutorialPanel.SetActive(true);
    }
}
