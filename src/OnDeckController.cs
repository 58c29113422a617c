using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages the single on-deck slot: play it, save it, send it to the deck or dugout, and drive the
/// computer player's version of each.
/// </summary>
public class OnDeckController : MonoBehaviour
{
    /// <summary>
    /// Maximum number of cards that can be on deck.  DO NOT CHANGE THIS
    /// VALUE PRETTY SURE THE GAME WILL FALL OVER.
    /// </summary>
    public static int maxHandSize = 1;

    /// <summary>
    /// Array of objects displayed when a player is choosing a defensive
    /// card to play.
    /// </summary>
    public GameObject[] cards;

    /// <summary>
    /// Number of cards the player currently has on deck.
    /// </summary>
    public int cardCount;

    /// <summary>
    /// Reference to the game controller.
    /// </summary>
    public GameObject gameController;

    /// <summary>
    /// Reference to the discards controller, so the on deck controller
    /// can place an on deck card into the discards.
    /// </summary>
    public GameObject discards;

    /// <summary>
    /// Reference to the dugout controller, so the on deck controller can
    /// place an on deck card into the dugout.
    /// </summary>
    public GameObject dugout;

    /// <summary>
    /// Reference to the deck controller, so the on deck controller can place
    /// an on deck card into the dugout.
    /// </summary>
    public GameObject deck;

    /// <summary>
    /// Reference to the zoom panel controller.
    /// </summary>
    public GameObject zoom;

    /// <summary>
    /// Audio source object.
    /// </summary>
    public GameObject audioSource;

    /// <summary>
    /// Update the display of the immediate action indicators for all cards in the
    /// on deck spot.
    /// </summary>
    public void UpdateImmActionIndicators()
    {
        // A slot counts as holding a card only when it is active and its renderer is on;
        // HideCard(false) leaves it active but unrendered.
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled &&
                cards[i].GetComponent<Renderer>().enabled)
            {
                cards[i].GetComponent<OnDeckCardController>().UpdateImmActionIndicator();
            }
        }
    }

    /// <summary>
    /// See if a card is in the on deck spot.
    /// </summary>
    /// <param name="cardId"></param>
    /// <returns></returns>
    public OnDeckCardController GetCard(int cardId)
    {
        // The cardId argument is not compared; the last visible slot is returned, or null when
        // none is visible.
        OnDeckCardController card = null;
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled &&
                cards[i].GetComponent<Renderer>().enabled)
            {
                card = cards[i].GetComponent<OnDeckCardController>();
            }
        }
        return card;
    }

    /// <summary>
    /// Returns the id in the visible slot, or -1 when the on-deck spot is empty.
    /// </summary>
    public int GetCard()
    {
        int cardId = -1;
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled &&
                cards[i].GetComponent<Renderer>().enabled)
            {
                cardId = cards[i].GetComponent<OnDeckCardController>().cardId;
            }
        }
        return cardId;
    }

    /// <summary>
    /// Copy the references to the hand cards into the zoom panel.
    /// </summary>
    public void CopyToZoom()
    {
        zoom.GetComponent<ZoomPanel>().DeleteAllCards();
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled &&
                cards[i].GetComponent<Renderer>().enabled)
            {
                zoom.GetComponent<ZoomPanel>().AddCard(
                    cards[i].GetComponent<OnDeckCardController>().cardId,
                    (cards[i].GetComponent<OnDeckCardController>().display ==
                    OnDeckCardController.DisplayType.Face));
            }
        }
    }

    /// <summary>
    /// Add a card to the array of cards the player has on deck..  When this method
    /// is called the card is waiting for someone to pull it.  That includes
    /// an opponent's hand.
    /// </summary>
    /// <param name="cardId">Id of the card.</param>
    /// <param name="showFaceUp">Indicates whether the card is shown face up or not.</param>
    public void AddCard(int cardId, bool showFaceUp = true)
    {
        // Writes at cards[cardCount]; with maxHandSize 1 a second add before clearing reads past
        // the slot array.
        Debug.Log("Executing OnDeckController.AddCard()");
        OnDeckCardController cardController = cards[cardCount].GetComponent<OnDeckCardController>();
        cardController.cardId = cardId;
        if (showFaceUp)
        {
            cardController.ShowFace();
        }
        else
        {
            cardController.ShowBack();
        }
        cardCount++;
    }

    /// <summary>
    /// Delete all cards from the on deck spot.  This is done if the player doesn't want
    /// to play the card.
    /// </summary>
    public void DeleteAllCards()
    {
        // Hides with disable true, so the objects are deactivated, not just left unrendered.
        for (int i = cardCount - 1; i >= 0; i--)
        {
            cards[i].GetComponent<OnDeckCardController>().HideCard(true);
        }
        cardCount = 0;
    }

    /// <summary>
    /// Show the pinch hit card.
    /// </summary>
    /// <param name="showFaceUp">Display the card face up (i.e. for opposing team).</param>
    public void ShowCard(bool showFaceUp)
    {
        // Only slot 0 is checked and flipped, and only when it is visible.
        if (cards[0].GetComponent<OnDeckCardController>().isActiveAndEnabled &&
            cards[0].GetComponent<Renderer>().enabled)
        {
            if (showFaceUp)
            {
                cards[0].GetComponent<OnDeckCardController>().ShowFace();
            }
            else
            {
                cards[0].GetComponent<OnDeckCardController>().ShowBack();
            }
        }
    }

    /// <summary>
    /// Play a pinch hit card as a visitor post season save.  Don't try to
    /// pick off any baserunners (like it says on the card itself).
    /// </summary>
    /// <param name="cardId">Handle to the pinch hit to play.</param>
    /// <returns></returns>
    public IEnumerator PlayCardAsVisitorSave(int cardId)
    {
        // activeTeam is read once up front and passed to the game controller, so it stays fixed
        // while this coroutine runs.
        GameControlScript.Players activeTeam = gameController.GetComponent<GameControlScript>().activeTeam;

        // Post network notification, if needed.
        if ((gameController.GetComponent<GameControlScript>().gameType ==
                GameTypeButton.GameTypes.Network) &&
            (gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() ==
                activeTeam))
        {
            // Only the local owner of the active team posts the message, so the remote copy
            // replaying it does not send it back.
            Debug.Log("OnDeckController.PlayCardAsVisitorSave() - Posting notification for network game");
            gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetVisitorSaveFromOnDeck(
                activeTeam, cardId);
        }

        // Hide the card in the on deck array.
        bool found = false;
        // cardCount is decremented even when no slot matched the id.
        for (int i = 0; i < cardCount && !found; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().cardId == cardId)
            {
                found = true;
                cards[i].GetComponent<OnDeckCardController>().HideCard(true);
            }
        }
        // The slot is cleared before the save is run so the game controller never sees the card
        // still on deck.
        cardCount--;

        // Execute the Visitor/Home save.
        yield return StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCardAsVisitorSave(cardId, activeTeam));
    }

    /// <summary>
    /// Play a card from the on deck.
    /// </summary>
    /// <param name="cardId">Handle to the card to play.</param>
    /// <returns></returns>
    public IEnumerator PlayCard(int cardId)
    {
        GameControlScript.Players activeTeam = gameController.GetComponent<GameControlScript>().activeTeam;

        // Post network notification, if needed.
        if ((gameController.GetComponent<GameControlScript>().gameType ==
                GameTypeButton.GameTypes.Network) &&
            (gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() ==
                activeTeam))
        {
            // Network message first, then the local hide and play, matching the order in
            // PlayCardAsVisitorSave.
            Debug.Log("OnDeckController.PlayCard() - Send PinchHitFromOnDeck notification.");
            gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetPinchHitFromOnDeck(
                activeTeam, cardId);
        }

        // Hide the card in the on deck array.
        GetCard(cardId).HideCard(true);
        // GetCard returns null when nothing is visible, so this line assumes a visible card is
        // present.
        cardCount--;

        // Play the card.
        yield return StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCard(
            cardId, activeTeam, false, (!MainMenu.isTablet())));
    }

    /// <summary>
    /// Cards in the on deck area are placed on top of the designated player's dugout.
    /// </summary>
    /// <param name="disable">Indicates whether the GameObject for each card should be disabled as well.</param>
    public void SendAllCardsToDugout(bool disable)
    {
        DugoutController dugoutController = dugout.GetComponent<DugoutController>();
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled &&
                cards[i].GetComponent<Renderer>().enabled)
            {
                // Each card id is passed to the dugout before HideCard sets that slot's cardId to
                // 0.
                dugoutController.AddCard(cards[i].GetComponent<OnDeckCardController>().cardId);
                cards[i].GetComponent<OnDeckCardController>().HideCard(disable);
            }
        }
        // The count is reset even for slots that were skipped as not visible.
        cardCount = 0;
    }

    /// <summary>
    /// Cards in the on decks area are placed on top of the designated player's deck
    /// and then shuffled.
    /// </summary>
    /// <param name="disable">Indicates whether the GameObject for each card should be disabled as well.</param>
    public void SendAllCardsToDeck(bool disable)
    {
        // Face down when the computer is the active team against a local player, or when the
        // active team belongs to the remote network player.
        bool cardFaceUp = true;
        if (((gameController.GetComponent<GameControlScript>().gameType ==
                GameTypeButton.GameTypes.SoloAI) &&
            (gameController.GetComponent<GameControlScript>().activeTeam ==
                GameControlScript.Players.Player1)) ||
            ((gameController.GetComponent<GameControlScript>().gameType ==
                GameTypeButton.GameTypes.Network) &&
            (gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() !=
                gameController.GetComponent<GameControlScript>().activeTeam))
            )
        {
            cardFaceUp = false;
        }

        DeckController deckController = deck.GetComponent<DeckController>();
        for (int i = 0; i < maxHandSize; i++)
        {
            // As in the dugout path, only a slot that is active and rendered sends its card.
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled &&
                cards[i].GetComponent<Renderer>().enabled)
            {
                deckController.AddCard(cards[i].GetComponent<OnDeckCardController>().cardId,
                    cardFaceUp);
                cards[i].GetComponent<OnDeckCardController>().HideCard(disable);
            }
        }
        cardCount = 0;
    }

    /// <summary>
    /// RAM runs the code to send the card to the designated player's dugout.
    /// </summary>
    /// <returns></returns>
    public IEnumerator AISendToDugout()
    {
        // The AI methods read slot 0 directly and rely on maxHandSize being 1.
        if (cardCount > 0)
        {
            OnDeckCardController onDeckCard =
                cards[0].GetComponent<OnDeckCardController>();
            if (onDeckCard != null)
            {
                // Slide the on deck card out of the holder and over the table.
                // The x position is needed for 2D computer game display the card
                // doesn't shoot off past the right edge of its table.
                Vector3 destPosition = new Vector3(dugout.GetComponent<DugoutController>().cards[14].transform.position.x,
                    20.0f, dugout.GetComponent<DugoutController>().cards[0].transform.position.z);
                // Waits until the flight is done before playing the sound and snapping back.
                yield return StartCoroutine(onDeckCard.MoveTo(destPosition));

                // Play a flicking sound to simulate the card in the air.
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

                // Return the card to its original position.
                onDeckCard.transform.position = onDeckCard.GetComponent<ObjectAnimator>().startPosition;

                // Add the card to the number 2 spot on the designated player's dugout.
                yield return gameController.GetComponent<GameControlScript>().StartCoroutine(
                    gameController.GetComponent<GameControlScript>().DiscardPinchHitter(dugout));
            }
        }
    }

    /// <summary>
    /// RAM runs the code to send the card to the designated player's deck.
    /// </summary>
    /// <returns></returns>
    public IEnumerator AISendToDeck()
    {
        if (cardCount > 0)
        {
            OnDeckCardController onDeckCard =
                cards[0].GetComponent<OnDeckCardController>();
            if (onDeckCard != null)
            {
                // Slide the on deck card out of the holder and over the table.
                // The x position is needed for 2D computer game display the card
                // doesn't shoot off past the right edge of its table.
                Vector3 destPosition = new Vector3(deck.GetComponent<DeckController>().cards[14].transform.position.x,
                    20.0f, deck.GetComponent<DeckController>().cards[14].transform.position.z);
                yield return StartCoroutine(onDeckCard.MoveTo(destPosition));

                // Play a flicking sound to simulate the card in the air.
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

                // Return the card to its original position.
                onDeckCard.transform.position = onDeckCard.GetComponent<ObjectAnimator>().startPosition;

                // Add the card to the designated player's deck.
                yield return gameController.GetComponent<GameControlScript>().StartCoroutine(
                    gameController.GetComponent<GameControlScript>().DiscardPinchHitter(deck));
            }
        }
    }

    /// <summary>
    /// RAM runs the code to play the card as a visitor save.
    /// </summary>
    /// <returns></returns>
    public IEnumerator AIPlayVisitorSave()
    {
        if (cardCount > 0)
        {
            OnDeckCardController onDeckCard =
                cards[0].GetComponent<OnDeckCardController>();
            if (onDeckCard != null)
            {
                // Slide the on deck card out of the holder and over the table.
                // The x position is needed for 2D computer game display the card
                // doesn't shoot off past the right edge of its table.
                Vector3 destPosition = new Vector3(dugout.GetComponent<DugoutController>().cards[14].transform.position.x,
                   20.0f, dugout.GetComponent<DugoutController>().cards[0].transform.position.z);
                yield return StartCoroutine(onDeckCard.MoveTo(destPosition));

                // Play a flicking sound to simulate the card in the air.
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

                // Return the card to its original position.
                onDeckCard.transform.position = onDeckCard.GetComponent<ObjectAnimator>().startPosition;

                // Play the card.
                yield return StartCoroutine(PlayCardAsVisitorSave(onDeckCard.cardId));
            }
        }
    }

    /// <summary>
    /// Code to execute when RAM plays the card.
    /// </summary>
    /// <returns></returns>
    public IEnumerator AIPlayCard()
    {
        if (cardCount > 0)
        {
            OnDeckCardController onDeckCard =
                cards[0].GetComponent<OnDeckCardController>();
            if (onDeckCard != null)
            {
                // Slide the on deck card out of the holder and over the table.
                // The x position is needed for 2D computer game display the card
                // doesn't shoot off past the right edge of its table.
                Vector3 destPosition = new Vector3(discards.GetComponent<DiscardsController>().cards[14].transform.position.x,
                    20.0f, discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
                yield return StartCoroutine(onDeckCard.MoveTo(destPosition));

                // Play a flicking sound to simulate the card in the air.
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

                // Return the card to its original position.
                onDeckCard.transform.position = onDeckCard.GetComponent<ObjectAnimator>().startPosition;

                // Play the card.
                yield return StartCoroutine(PlayCard(onDeckCard.cardId));
            }
        }
    }

    // Code to execute before everything else.
    void Awake()
    {
        // Hide all card objects.
        for (int i = 0; i < cards.Length; i++)
        {
            // Every slot is deactivated in Awake so no card shows before the first AddCard.
            cards[i].GetComponent<OnDeckCardController>().HideCard(true);
        }

        // The collider stays off until Update finds an empty spot in an on-deck state.
        GetComponent<BoxCollider>().enabled = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Assume the on deck controls are invisible.
        GetComponent<BoxCollider>().enabled = false;

        // Only allow opponent control of his own hand.
        if (cardCount == 0)
        {
            // Only allow the opponent to work with his on deck cards during his own turn.
            if (gameController.GetComponent<GameControlScript>().gameState ==
                    GameControlScript.GameStates.VisitorOnDeck ||
                gameController.GetComponent<GameControlScript>().gameState ==
                    GameControlScript.GameStates.HomeOnDeck)
            {
                // Enable the card selection/play control.
                GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
}
