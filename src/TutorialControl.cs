/*
 * Runs a scripted tutorial in which each DoOpening/DoBasics step writes the instruction text,
 * toggles highlighters, moves the floating tutorial panel and sometimes drives the camera or the
 * game controllers to stage a board state. The steps share scene state and must run in order:
 * DoBasics5_2 gives the opponent a hand that includes card 96, DoBasics8 removes it, and DoBasics9
 * puts it in the opponent's discards and places its hits. Likewise DoBasics6 moves the player's
 * first hand card into the discards, and DoBasics11 reads it back to place its threatened hits.
 * Coroutine steps disable the Next button while they animate and enable it again at the end, so an
 * animating step cannot be skipped.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System.Linq;
using System;
using System.Xml.Serialization;
using UnityEngine.Purchasing;

public partial class TutorialControl : MonoBehaviour {
  /// <summary>
  /// Holder of the instruction Text; each step looks the Text up among its children rather than
  /// caching it.
  /// </summary>
  public GameObject tutorialText;
  public GameObject tutorialDialog;
  public GameObject gameControl;
  public GameObject cameraController;
  /// <summary>
  /// Its Button's interactable flag gates progress: animating steps clear it first and set it again
  /// only after their last awaited coroutine.
  /// </summary>
  public GameObject nextButton;
  public TutorialSteps currentStep;
  /// <summary>
  /// Highlighters below are shown and hidden with SetActive; the deck, In Play and HUD ones also
  /// need HighlightStart and HighlightStop on their Highlighter component.
  /// </summary>
  public GameObject deckHighlighter;
  public GameObject inPlayHighlighter;
  public GameObject player1Deck;
  public GameObject dugoutHighlighter;
  public GameObject ondeckHighlighter;
  public GameObject freeAgentDeck;
  public GameObject player1Discards;
  public GameObject card1ImmediateActionHighlighter;
  public GameObject card2ImmediateActionHighlighter;
  public GameObject player2Discards;
  public GameObject player2HomePlatePawnsHighlighter;
  public GameObject player2ThreatenedHitsHighlighter;
  public GameObject player1ThreatenedHitsHighlighter;
  public GameObject player2Deck;
  public GameObject player2FirstBasePawn;
  public GameObject player2SecondBasePawn;
  public GameObject player2ThirdBasePawn;
  public GameObject player1FirstBasePawn;
  public GameObject player1HomePlatePawns;
  public GameObject player2HomePlatePawns;
  public GameObject player1SecondBasePawn;
  public GameObject player1ThirdBasePawn;
  public GameObject player1BatterThreatenedHitsHighlighter;
  public GameObject player1BatterPlayerSpeedHighlighter;
  public GameObject player1Dugout;
  public GameObject player1Scoreboard;
  public GameObject player2Scoreboard;
  public GameObject player1OnDeck;
  /// <summary>
  /// Moved by changing its anchors and anchoredPosition, either through SetTutorialPanelPosition or
  /// inline in the steps.
  /// </summary>
  public GameObject tutorialPanel;
  public GameObject freeAgentRightArrowHighlighter;
  public GameObject freeAgentLeftArrowHighlighter;
  public GameObject freeAgentBuyDeck;
  public GameObject buyFreeAgentSlotHighlighter;
  public GameObject minorLeauesSlotHighlighter;
  public GameObject visitorSaveNoThanksBtn;
  public GameObject player2Dugout;
  public GameObject player2OnDeck;
  public GameObject player1Hud;
  public GameObject player2Hud;
  public GameObject player1HudHighlighter;
  public GameObject tutorialSelectionButtons;
  public GameObject course1Reward;
  public GameObject course2Reward;
  public GameObject course3Reward;
  public GameObject course4Reward;
  public GameObject course5Reward;
  public GameObject course6Reward;
  public GameObject course7Reward;
  public GameObject course8Reward;
  public GameObject toolbarPanel;
  public GameObject zoomPanel;
  public GameObject extraInningNotify;

  /// <summary>
  /// Pins the panel to a corner, an edge or the centre by setting both anchors to the same point
  /// and offsetting anchoredPosition by half the panel's rect plus 5. With a centred pivot, a 400
  /// by 200 panel at TopRight lands at (-205, -105), leaving a 5-unit gap from the right and top
  /// edges. A value with no case leaves the panel where it is.
  /// </summary>
  private void SetTutorialPanelPosition(TutorialPanelPosition position) {
    switch (position) {
    case TutorialPanelPosition.TopRight:
      tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
      tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 1);
      tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, -(tutorialPanel.GetComponent<RectTransform>().rect.height / 2) - 5);
      break;
    case TutorialPanelPosition.CenterRight:
      tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
      tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
      tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, 0);
      break;
    case TutorialPanelPosition.CenterLeft:
      tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
      tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
      tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width / 2 + 5, 0);
      break;
    case TutorialPanelPosition.Center:
      // Unlike the other cases, the position is set before the anchors and uses a fixed 45-unit
      // upward offset instead of a rect-based margin.
      tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 45);
      tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(.5f, .5f);
      tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(.5f, .5f);
      break;
    case TutorialPanelPosition.BottomLeft:
      tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
      tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
      tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width / 2 + 5, tutorialPanel.GetComponent<RectTransform>().rect.height / 2 + 5);
      break;
    case TutorialPanelPosition.BottomRight:
      tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
      tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
      tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, tutorialPanel.GetComponent<RectTransform>().rect.height / 2 + 5);
      break;
    case TutorialPanelPosition.BottomCenter:
      tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(.5f, 0);
      tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(.5f, 0);
      tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, tutorialPanel.GetComponent<RectTransform>().rect.height / 2 + 5);
      break;
    }
  }

  /// <summary>
  /// Turns off the CardTap component on every slot of both hands, discards, on-deck areas and
  /// dugouts, so taps on cards do nothing. Each area is a fixed-size slot array walked up to its
  /// class's capacity constant, not up to the number of cards it holds.
  /// </summary>
  private void DisableAllCardTaps() {
    HandController player1Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();

    for (var cardLoop = 0; cardLoop < HandController.maxHandSize; cardLoop++) {
      // Hand slots are checked for a missing CardTap; the other areas below index GetComponent
      // directly and so expect every slot to carry one.
      if (player1Hand.cards[cardLoop].GetComponent<CardTap>() != null) {
        player1Hand.cards[cardLoop].GetComponent<CardTap>().enabled = false;
      }
    }

    HandController player2Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();

    for (var cardLoop = 0; cardLoop < HandController.maxHandSize; cardLoop++) {
      if (player2Hand.cards[cardLoop].GetComponent<CardTap>() != null) {
        player2Hand.cards[cardLoop].GetComponent<CardTap>().enabled = false;
      }
    }

    DiscardsController player1DiscardsController = player1Discards.GetComponent<DiscardsController>();
    for (var cardLoop = 0; cardLoop < DiscardsController.maxDiscardsSize; cardLoop++) {
      player1DiscardsController.cards[cardLoop].GetComponent<CardTap>().enabled = false;
    }

    DiscardsController player2DiscardsController = player2Discards.GetComponent<DiscardsController>();
    for (var cardLoop = 0; cardLoop < DiscardsController.maxDiscardsSize; cardLoop++) {
      player2DiscardsController.cards[cardLoop].GetComponent<CardTap>().enabled = false;
    }

    OnDeckController player1OnDeckController = player1OnDeck.GetComponent<OnDeckController>();
    for (var cardLoop = 0; cardLoop < OnDeckController.maxHandSize; cardLoop++) {
      player1OnDeckController.cards[cardLoop].GetComponent<CardTap>().enabled = false;
    }

    OnDeckController player2OnDeckController = player2OnDeck.GetComponent<OnDeckController>();
    for (var cardLoop = 0; cardLoop < OnDeckController.maxHandSize; cardLoop++) {
      player2OnDeckController.cards[cardLoop].GetComponent<CardTap>().enabled = false;
    }

    DugoutController player1DugoutController = player1Dugout.GetComponent<DugoutController>();
    for (var cardLoop = 0; cardLoop < DugoutController.maxHandSize; cardLoop++) {
      player1DugoutController.cards[cardLoop].GetComponent<CardTap>().enabled = false;
    }

    DugoutController player2DugoutController = player2Dugout.GetComponent<DugoutController>();
    for (var cardLoop = 0; cardLoop < DugoutController.maxHandSize; cardLoop++) {
      player2DugoutController.cards[cardLoop].GetComponent<CardTap>().enabled = false;
    }
  }

  /// <summary>
  /// Mirror of DisableAllCardTaps that sets every CardTap back to enabled, walking the same areas
  /// with the same capacity bounds and the same null check on hand slots only.
  /// </summary>
  private void EnableAllCardTaps() {
    HandController player1Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();

    for (var cardLoop = 0; cardLoop < HandController.maxHandSize; cardLoop++) {
      if (player1Hand.cards[cardLoop].GetComponent<CardTap>() != null) {
        player1Hand.cards[cardLoop].GetComponent<CardTap>().enabled = true;
      }
    }

    HandController player2Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();

    for (var cardLoop = 0; cardLoop < HandController.maxHandSize; cardLoop++) {
      if (player2Hand.cards[cardLoop].GetComponent<CardTap>() != null) {
        player2Hand.cards[cardLoop].GetComponent<CardTap>().enabled = true;
      }
    }

    DiscardsController player1DiscardsController = player1Discards.GetComponent<DiscardsController>();
    for (var cardLoop = 0; cardLoop < DiscardsController.maxDiscardsSize; cardLoop++) {
      player1DiscardsController.cards[cardLoop].GetComponent<CardTap>().enabled = true;
    }

    DiscardsController player2DiscardsController = player2Discards.GetComponent<DiscardsController>();
    for (var cardLoop = 0; cardLoop < DiscardsController.maxDiscardsSize; cardLoop++) {
      player2DiscardsController.cards[cardLoop].GetComponent<CardTap>().enabled = true;
    }

    OnDeckController player1OnDeckController = player1OnDeck.GetComponent<OnDeckController>();
    for (var cardLoop = 0; cardLoop < OnDeckController.maxHandSize; cardLoop++) {
      player1OnDeckController.cards[cardLoop].GetComponent<CardTap>().enabled = true;
    }

    OnDeckController player2OnDeckController = player2OnDeck.GetComponent<OnDeckController>();
    for (var cardLoop = 0; cardLoop < OnDeckController.maxHandSize; cardLoop++) {
      player2OnDeckController.cards[cardLoop].GetComponent<CardTap>().enabled = true;
    }

    DugoutController player1DugoutController = player1Dugout.GetComponent<DugoutController>();
    for (var cardLoop = 0; cardLoop < DugoutController.maxHandSize; cardLoop++) {
      player1DugoutController.cards[cardLoop].GetComponent<CardTap>().enabled = true;
    }

    DugoutController player2DugoutController = player2Dugout.GetComponent<DugoutController>();
    for (var cardLoop = 0; cardLoop < DugoutController.maxHandSize; cardLoop++) {
      player2DugoutController.cards[cardLoop].GetComponent<CardTap>().enabled = true;
    }
  }

  /// <summary>
  /// Resets the table for the tutorial start: centres the panel, shows the welcome text, empties
  /// both hands and discard piles, clears home-plate pawns, hides every base pawn and refreshes the
  /// HUD. Decks are left alone here; later steps rebuild them with BuildDeck.
  /// </summary>
  public void DoOpening() {
    // The centre here is (0, 0), while the Center case of SetTutorialPanelPosition uses (0, 45).
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(.5f, .5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(.5f, .5f);

    tutorialText.GetComponentInChildren<Text>().text =
      "Welcome to the tutorial for Baseball Highlights 2045! Tap the Next button below to continue. You may tap Exit to end the tutorial at any time.";

    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().DeleteAllCards();
    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();

    player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
    player1Discards.GetComponent<DiscardsController>().DeleteAllCards();

    player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
    player1FirstBasePawn.GetComponent<PawnController>().Hide();
    player1SecondBasePawn.GetComponent<PawnController>().Hide();
    player1ThirdBasePawn.GetComponent<PawnController>().Hide();

    player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
    player2FirstBasePawn.GetComponent<PawnController>().Hide();
    player2SecondBasePawn.GetComponent<PawnController>().Hide();
    player2ThirdBasePawn.GetComponent<PawnController>().Hide();

    player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
  }

  void DoBasics1() {
    tutorialText.GetComponentInChildren<Text>().text =
      "Baseball Highlights 2045 is a strategy card game depicting futuristic baseball.";
  }

  /// <summary>
  /// Waits for the shuffle coroutine to finish before starting the deck highlight, so the highlight
  /// appears only after the shuffle animation ends.
  /// </summary>
  IEnumerator DoBasics2() {
    tutorialText.GetComponentInChildren<Text>().text =
      "At the beginning of a game, all of your cards are shuffled and placed facedown in your line-up. A team's full deck is always 15 cards.";
    yield return StartCoroutine(player1Deck.GetComponent<DeckController>().Shuffle());
    deckHighlighter.gameObject.SetActive(true);
    deckHighlighter.GetComponent<Highlighter>().HighlightStart();
  }

  /// <summary>
  /// Stops the deck highlight from DoBasics2, then builds the player's deck and deals six cards to
  /// the hand. Next stays disabled until DealToHand invokes the callback passed in, so the player
  /// cannot advance mid-deal.
  /// </summary>
  void DoBasics3() {
    deckHighlighter.GetComponent<Highlighter>().HighlightStop();
    deckHighlighter.gameObject.SetActive(false);
    nextButton.GetComponent<Button>().interactable = false;

    // The team is set before BuildDeck, since the deck is built for whichever team is assigned at
    // that moment.
    player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
    player1Deck.GetComponent<DeckController>().BuildDeck();

    tutorialText.GetComponentInChildren<Text>().text =
      "When a game starts, the top 6 cards of your line-up will be dealt to your hand.";

    StartCoroutine(
      player1Deck.GetComponent<DeckController>().DealToHand(6, true, true, (() => { nextButton.GetComponent<Button>().interactable = true; }))
    );
  }

  void DoBasics4() {
    tutorialText.GetComponentInChildren<Text>().text =
      "In the year 2045, baseball games are 6 innings long and you will play one card each inning.";
  }

  /// <summary>
  /// Hides the panel, waits 0.2 seconds, then shows it again pinned to the left centre while
  /// keeping its current y, with the In Play highlight running. This hide-wait-move-show pattern
  /// recurs in later steps.
  /// </summary>
  IEnumerator DoBasics5() {
    tutorialPanel.SetActive(false);
    yield return new WaitForSeconds(0.2f);
    // Passing true lets the lookup find the Text even while it sits in an inactive hierarchy; the
    // hide-first steps use this overload.
    tutorialText.GetComponentInChildren<Text>(true).text =
    "When a card is played, it is placed in the In Play space between home plate and second base.";
    inPlayHighlighter.gameObject.SetActive(true);
    inPlayHighlighter.GetComponent<Highlighter>().HighlightStart();
    // Same x as the CenterLeft case (half the width plus 5), but y is kept from the current
    // position rather than reset to 0.
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width / 2 + 5, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
    tutorialPanel.SetActive(true);
  }

  void DoBasics5_1() {
    inPlayHighlighter.GetComponent<Highlighter>().HighlightStop();
    inPlayHighlighter.gameObject.SetActive(false);
    tutorialText.GetComponentInChildren<Text>().text =
      "Both teams have their own boards and they are both in constant flux throughout the game.When you play a card, you may cause effects on both your board and your opponent's board.";
  }

  /// <summary>
  /// Builds the opponent's deck, gives it a fixed six-card hand that includes card 96, and pans the
  /// camera to the opponent's board, waiting for the pan to finish.
  /// </summary>
  IEnumerator DoBasics5_2() {
    player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
    player2Deck.GetComponent<DeckController>().BuildDeck();
    // Forces the count to 9; with the six cards added to the hand below, that totals 15.
    player2Deck.GetComponent<DeckController>().cardCount = 9;

    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 1, 2, 3, 4, 5, 96 });
    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().ShowHand(true);

    tutorialText.GetComponentInChildren<Text>().text =
      "We are now viewing the board for the Home team.";
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
  }

  /// <summary>
  /// Pans back to the player's board and waits for the pan; it only undoes the move made in
  /// DoBasics5_2.
  /// </summary>
  IEnumerator DoBasics5_3() {
    tutorialText.GetComponentInChildren<Text>().text =
      "Now we have returned to the Visiting team.";
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));
  }

  /// <summary>
  /// Stops nothing from earlier steps but starts the HUD highlight, then places the panel at the
  /// right centre with the same half-width-plus-5 offset as CenterRight, keeping the current y.
  /// </summary>
  IEnumerator DoBasics5_4() {
    tutorialPanel.SetActive(false);
    yield return new WaitForSeconds(0.2f);
    tutorialText.GetComponentInChildren<Text>(true).text =
      "The game will automate the motion between boards when cards are being played. A small diamond allows you to see the important characteristics of your opponent's board when it is your turn.";
    player1HudHighlighter.gameObject.SetActive(true);
    player1HudHighlighter.GetComponent<Highlighter>().HighlightStart();
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition =
    new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
    tutorialPanel.SetActive(true);
  }

  /// <summary>
  /// Stages a card play: rebuilds the player's deck and sets a fixed hand, moves hand slot 0 into
  /// the discards, marks its Immediate Action box and zooms onto it. Next is disabled until the
  /// zoom coroutine completes.
  /// </summary>
  public IEnumerator DoBasics6() {
    // Ends the HUD highlight started in DoBasics5_4.
    player1HudHighlighter.GetComponent<Highlighter>().HighlightStop();
    player1HudHighlighter.gameObject.SetActive(false);

    player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
    player1Deck.GetComponent<DeckController>().BuildDeck();
    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 17, 18, 16, 19, 20, 21 });
    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().ShowHand(true);
    nextButton.GetComponent<Button>().interactable = false;
    // Makes sure the camera is on the player's board before the card animation starts.
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));


    tutorialText.GetComponentInChildren<Text>().text =
      "When you play a card from your hand,  3 things will happen. Firstly, your player's Immediate Action will occur. The Immediate Action is in the box below the player's portrait. Some players don't have an Immediate Action.";

    //Show a card being played to discard pile and highlight it.
    HandController player1HandController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
    GameObject player1Card1 = player1HandController.cards[0];
    HandCardController player1Card1Controller = player1Card1.GetComponent<HandCardController>();
    // Target is the x and z of discard slot 14 at a fixed height of 20, so the card flies to that
    // slot's spot from above.
    Vector3 destPosition = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, 20, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
    yield return StartCoroutine(player1Card1Controller.MoveTo(destPosition));
    DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
    // The card id is copied into the discards before the hand card is hidden. DoBasics11 later
    // reads it from discard slot 0, so it depends on AddCard having placed it there.
    discardsController.AddCard(player1Card1Controller.cardId, true);
    player1Card1Controller.HideCard();
    // The hand slot is briefly activated so it can be returned to its animator's start position,
    // then left inactive.
    player1Card1.SetActive(true);
    player1Card1.transform.position = player1Card1.GetComponent<ObjectAnimator>().startPosition;
    player1Card1.SetActive(false);

    card1ImmediateActionHighlighter.gameObject.SetActive(true);


    // Keeps the camera's current height and uses only discard slot 14's x and z, so the zoom
    // centres on that slot.
    Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));

    nextButton.GetComponent<Button>().interactable = true;
  }

  void DoBasics7() {
    tutorialText.GetComponentInChildren<Text>().text =
      "An Immediate Action can be either Offensive or Defensive. Look at the right side of the orange box and check if there is a red letter D or a green letter O.";
  }

  void DoBasics8() {
    tutorialText.GetComponentInChildren<Text>().text =
      "A defensive Immediate Action may have an effect on the opponent's board. An offensive Immediate Action may have an effect on your own board.";
    // Takes card 96 out of the opponent's hand; DoBasics9 then adds it to the opponent's discards
    // as the card that was played.
    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().RemoveCard(96);
  }

  /// <summary>
  /// Undoes the DoBasics6 zoom, then pans to the opponent's board. There it stages card 96 as the
  /// opponent's last play, places its threatened hits at home plate and resolves them after a
  /// one-second pause. Next is re-enabled only after ResolveHits finishes.
  /// </summary>
  IEnumerator DoBasics9() {
    tutorialPanel.SetActive(false);
    yield return new WaitForSeconds(0.2f);
    nextButton.GetComponent<Button>().interactable = false;
    // Restoring normalCameraSize and animating to the player already shown is how the steps return
    // from a zoomed view.
    cameraController.GetComponent<CameraController>().targetCameraSize = cameraController.GetComponent<CameraController>().normalCameraSize;
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(cameraController.GetComponent<CameraController>().playerShown));
    // The Immediate Action highlight from DoBasics6 is removed only after the zoom-out has
    // finished.
    card1ImmediateActionHighlighter.gameObject.SetActive(false);

    tutorialText.GetComponentInChildren<Text>(true).text =
      "After the Immediate Action is resolved, play then shifts to your opponent's board and any batters at home plate resolve their hits. These batters were placed when your opponent played his previous card.";
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width / 2 + 5, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
    // The panel is repositioned while still hidden and shown only after the pan completes.
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
    tutorialPanel.SetActive(true);

    DiscardsController player2DiscardController = player2Discards.GetComponent<DiscardsController>();
    player2DiscardController.AddCard(96, true);

    GameControlScript gameControlScript = gameObject.GetComponent<GameControlScript>();
    // activeTeam is set to the opponent before its hits are placed; DoBasics11 switches it back to
    // the player before placing the player's hits.
    gameControlScript.activeTeam = GameControlScript.Players.Player2;

    yield return StartCoroutine(
      gameControlScript.PlaceThreatenedHits(96, GameControlScript.Players.Player2, false, false, false)
    );

    player2HomePlatePawnsHighlighter.gameObject.SetActive(true);

    // Gives the viewer a second to see the highlighted pawns before they are resolved.
    yield return new WaitForSeconds(1.0f);

    yield return StartCoroutine(gameControlScript.ResolveHits(GameControlScript.Players.Player1));

    nextButton.GetComponent<Button>().interactable = true;
  }

  /// <summary>
  /// Swaps the home-plate highlight from DoBasics9 for the opponent's threatened-hits highlight and
  /// zooms onto opponent discard slot 14, where card 96 is shown. The panel then reappears at the
  /// right centre.
  /// </summary>
  IEnumerator DoBasics10() {
    tutorialPanel.SetActive(false);
    yield return new WaitForSeconds(0.2f);
    player2HomePlatePawnsHighlighter.gameObject.SetActive(false);

    tutorialText.GetComponentInChildren<Text>(true).text =
     "A player can have between 0 and 3 threatened hits.";
    player2ThreatenedHitsHighlighter.gameObject.SetActive(true);

    // Same construction as in DoBasics6: the camera's height with the x and z of discard slot 14,
    // here on the opponent's side.
    Vector3 zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));

    tutorialPanel.GetComponent<RectTransform>().anchoredPosition =
    new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
    tutorialPanel.SetActive(true);
  }

  /// <summary>
  /// Zooms out, pans back to the player's board, places threatened hits for the card discarded in
  /// DoBasics6 and highlights them, with Next disabled throughout.
  /// </summary>
  IEnumerator DoBasics11() {
    tutorialPanel.SetActive(false);
    yield return new WaitForSeconds(0.2f);
    nextButton.GetComponent<Button>().interactable = false;
    cameraController.GetComponent<CameraController>().targetCameraSize = cameraController.GetComponent<CameraController>().normalCameraSize;
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(cameraController.GetComponent<CameraController>().playerShown));
    player2ThreatenedHitsHighlighter.gameObject.SetActive(false);

    tutorialText.GetComponentInChildren<Text>(true).text =
      "Lastly, play returns to your own board, and threatened hits are placed at home plate for the card which you played. As seen before, a player's threatened hits appear below the Immediate Action box.";
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));

    GameControlScript gameControlScript = gameObject.GetComponent<GameControlScript>();
    gameControlScript.activeTeam = GameControlScript.Players.Player1;

    GameObject player1PlayedCard = player1Discards.GetComponent<DiscardsController>().cards[0];

    // The id comes from player discard slot 0, the card moved there in DoBasics6. This call passes
    // true as its first flag where the opponent's call in DoBasics9 passed false.
    yield return StartCoroutine(gameControlScript.PlaceThreatenedHits(player1PlayedCard.GetComponent<DiscardsCardController>().cardId, GameControlScript.Players.Player1, true, false, false));

    player1ThreatenedHitsHighlighter.gameObject.SetActive(true);

    // Next is enabled while the panel is still hidden; the panel comes back at the left centre
    // right after.
    nextButton.GetComponent<Button>().interactable = true;

    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width / 2 + 5, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
    tutorialPanel.SetActive(true);
  }

  /// <summary>
  /// Changes only the text: the threatened-hits highlight and the placed hits from DoBasics11 stay
  /// on screen.
  /// </summary>
  void DoBasics11_1() {
    tutorialText.GetComponentInChildren<Text>().text =
      "This player has an Immediate Action but no threatened hits.";
  }
}
