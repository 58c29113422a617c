/*
 * Manages one player's hand of up to six card slots. Each slot is a HandCardController, and a slot
 * counts as occupied when its component isActiveAndEnabled. cardCount is a separate counter that
 * AddCard, RemoveCard, SaveOnDeckCard, DeleteAllCards and SendAllCardsToDugout keep in step with
 * those slots. Human play goes through PlayCard and SaveOnDeckCard. AI play goes through the
 * AIPlay and AISave coroutines, which animate the card, put it back in its slot position and then
 * reach the same GameControlScript and OnDeckController steps. In network games, moves made by the
 * local active player are also sent to the remote side.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class HandController : MonoBehaviour
{
    /// <summary>
    /// Every loop in this class runs over this many slots, so the cards array must hold at least
    /// six entries.
    /// </summary>
    public static int maxHandSize = 6;
    public GameObject gameController;
    public GameObject[] cards;
    public GameObject onDeck;
    public GameObject discards;
    public GameObject deck;
    public GameObject player1OnDeckCard;
    public GameObject player2OnDeckCard;
    public int cardCount;
    public GameObject cameraController;
    public GameObject dugout;
    public GameObject audioSource;
    public GameObject zoom;
    public GameObject cardDictionary;

    /// <summary>
    /// Returns 0 at once when cardCount is 0. Otherwise it checks each occupied slot's card id in
    /// the dictionary and counts Natural players.
    /// </summary>
    public int GetNaturalCount()
    {
        int count = 0;
        if (cardCount > 0)
        {
            for (int i = 0; i < maxHandSize; i++)
            {
                if (cards [i].GetComponent<HandCardController> ().isActiveAndEnabled)
                {
                    int cardId = cards[i].GetComponent<HandCardController>().cardId;

                    CardController.PlayerTypes pType = cardDictionary.GetComponent<CardDictionaryController> ().GetPlayerType (cardId);
                    if (pType == CardController.PlayerTypes.Natural)
                    {
                        count++;
                    }
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Reassigns the same card ids to the occupied slots in random order, so the set of cards is
    /// unchanged and only positions move.
    /// </summary>
    public void HiddenShuffle()
    {
        int[] cardIds = GetCards ();
        ArrayList arrayList = new ArrayList (cardIds);
        // Walks down from the last slot so each occupied slot receives one of the ids still left;
        // hidden slots are skipped, so gaps between occupied slots are left as they are.
        for (int i = maxHandSize - 1; i >= 0; i--)
        {
            if (!cards [i].GetComponent<HandCardController> ().isActiveAndEnabled)
            {
                continue;
            }
            int randCardIndex = 0;
            // When one id is left, index 0 is used without a random draw.
            if (arrayList.Count > 1)
            {
                randCardIndex = UnityEngine.Random.Range (0, arrayList.Count);
            }
            cards [i].GetComponent<HandCardController> ().cardId = (int)arrayList [randCardIndex];
            arrayList.RemoveAt (randCardIndex);
       }
        // Only face-up cards are redrawn, because their visible face must match the new cardId.
        // Face-down cards look the same whatever their id.
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().isActiveAndEnabled &&
                cards [i].GetComponent<HandCardController> ().display == HandCardController.DisplayType.Face) {
                cards [i].GetComponent<HandCardController> ().ShowFace();
            }
        }
    }

    public void UpdateImmActionIndicators()
    {
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().isActiveAndEnabled)
            {
                cards [i].GetComponent<HandCardController> ().UpdateImmActionIndicator();
            }
        }
    }

    /// <summary>
    /// Returns the ids of occupied slots in slot order, skipping hidden ones. For example, with
    /// slots 0 and 3 holding 12 and 40, the result is [12, 40].
    /// </summary>
    public int[] GetCards()
    {
        ArrayList cardIds = new ArrayList ();
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().isActiveAndEnabled)
            {
                cardIds.Add (cards [i].GetComponent<HandCardController> ().cardId);
            }
        }
        return (int[])cardIds.ToArray (typeof(int));
    }

    /// <summary>
    /// Clears the zoom panel first, so it holds only this hand afterwards, and keeps each card's
    /// face-up or face-down state.
    /// </summary>
    public void CopyToZoom()
    {
        zoom.GetComponent<ZoomPanel> ().DeleteAllCards ();
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().isActiveAndEnabled)
            {
                zoom.GetComponent<ZoomPanel> ().AddCard (
                    cards [i].GetComponent<HandCardController> ().cardId,
                    cards [i].GetComponent<HandCardController> ().display == HandCardController.DisplayType.Face);
            }
        }
    }

    /// <summary>
    /// Matches on cardId alone, hidden slots included, and returns the first match or null. A
    /// hidden slot keeps its last id until DeleteAllCards sets it to 0.
    /// </summary>
    public HandCardController GetCard (int cardId)
    {
        bool found = false;
        HandCardController card = null;
        for (int i = 0; i < maxHandSize && !found; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().cardId == cardId)
            {
                card = cards [i].GetComponent<HandCardController> ();
                found = true;
            }
        }
        return card;
    }

    /// <summary>
    /// Hides every slot, sets each id to 0 and resets cardCount, leaving an empty hand that later
    /// lookups by old ids cannot match.
    /// </summary>
    public void DeleteAllCards()
    {
        for (int i = maxHandSize - 1; i >= 0; i--)
        {
            cards [i].GetComponent<HandCardController> ().HideCard ();
            cards [i].GetComponent<HandCardController> ().cardId = 0;
        }
        cardCount = 0;
    }
    /// <summary>
    /// Replaces the whole hand and shows every card face up. Because the hand is emptied first, up
    /// to six ids fit.
    /// </summary>
    public void AddCards(int[] cardIds)
    {
        DeleteAllCards ();

        for (int i = 0; i < cardIds.Length; i++)
        {
            AddCard (cardIds [i], true);
        }
    }

    public void ShowHand(bool showFaceUp)
    {
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().isActiveAndEnabled)
            {
                if (showFaceUp) {
                    cards [i].GetComponent<HandCardController> ().ShowFace ();
                } else {
                    cards [i].GetComponent<HandCardController> ().ShowBack ();
                }
            }
        }
    }

    /// <summary>
    /// Puts the card in the lowest free slot. For example, with slots 0 and 1 occupied, the card
    /// goes to slot 2. This overload does not check capacity: with no free slot, foundIndex stays
    /// -1 and cards[-1] throws.
    /// </summary>
    public void AddCard(int cardId, bool showFaceUp)
    {
        // if an open spot can be found, add card to open spot
        int[] cardOrder = { 0, 1, 2, 3, 4, 5 };
        int foundIndex = -1;
        for (int i = 0; i < maxHandSize && foundIndex == -1; i++)
        {
            if (!cards [cardOrder [i]].GetComponent<HandCardController> ().isActiveAndEnabled)
            {
                foundIndex = cardOrder [i];
            }
        }


        HandCardController card = cards [foundIndex].GetComponent<HandCardController> ();
        card.cardId = cardId;
        cardCount++;
        if (showFaceUp) {
            card.ShowFace ();
        } else {
            card.ShowBack ();
        }
        print ("Card " + card.cardId + " added to hand at position " + foundIndex);
    }

    /// <summary>
    /// The capacity check guards the int overload. A full hand returns false and adds nothing.
    /// </summary>
    public bool AddCard(DeckCardController card, bool showFaceUp)
    {
        if (cardCount >= maxHandSize) {
            print ("Hand is full. Cannot add more cards");
            return false;
        }

        AddCard (card.cardId, showFaceUp);

        return true;
    }

    /// <summary>
    /// Hides only the first occupied slot with that id. cardCount is decremented after the search
    /// whether or not a match was found.
    /// </summary>
    public void RemoveCard(int cardId)
    {
        bool found = false;
        for (int i = 0; i < maxHandSize && !found; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().cardId == cardId)
            {
                found = true;
                cards [i].GetComponent<HandCardController> ().HideCard ();
            }
        }

        if (!found) {
            print ("Unable to find played card in hand");
            Application.Quit ();
        }

        cardCount--;
    }

    /// <summary>
    /// Takes the active team's card out of the hand, then hands it to GameControlScript.PlayCard as
    /// that team's play.
    /// </summary>
    public IEnumerator PlayCard (int cardId)
    {
        // Send a message to opponent that they should create the same card.
        if (gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.Network &&
            gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() == gameController.GetComponent<GameControlScript>().activeTeam) {
            Debug.Log ("HandController.PlayCard() - Send MadeMove notification");

            gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetMadeMove (gameController.GetComponent<GameControlScript>().activeTeam, cardId);
        }
        GameControlScript.Players playedTeam = gameController.GetComponent<GameControlScript>().activeTeam;
        audioSource.GetComponent<Audio> ().Play (Audio.Sounds.CardDrop);
        RemoveCard (cardId);
        yield return StartCoroutine (gameController.GetComponent<GameControlScript> ().PlayCard (cardId, gameController.GetComponent<GameControlScript>().activeTeam, false, false));
    }

    /// <summary>
    /// Moves a card from the hand to the on-deck slot, deals one replacement from the deck with the
    /// same face setting, and then starts the next setup phase.
    /// </summary>
    public void SaveOnDeckCard (int cardId)
    {
        GameControlScript.Players player = deck.GetComponent<DeckController> ().player;
        // The saved card is face down in a vs AI game when Player2 (the AI) is active, and in a network game
        // when the active team is the remote player.
        bool showFaceUp = true;

        if ((gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.SoloAI &&
            gameController.GetComponent<GameControlScript> ().activeTeam == GameControlScript.Players.Player2) ||
            (gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.Network &&
            gameController.GetComponent<GameControlScript> ().activeTeam != gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum()))
        {
            showFaceUp = false;
        }


        // The notification depends on who owns the deck, not on the face setting, so only the side
        // whose deck this is reports the on-deck choice.
        if (gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.Network &&
            gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() == player) {
            gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetOnDeckCardComplete (gameController.GetComponent<GameControlScript>().activeTeam, cardId);
        }
    
        audioSource.GetComponent<Audio> ().Play (Audio.Sounds.CardDrop);
        OnDeckController onDeckController = onDeck.GetComponent<OnDeckController> ();
        onDeckController.AddCard (cardId, showFaceUp);

        // remove from hand
        bool found = false;
        for (int i = 0; i < maxHandSize && !found; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().cardId == cardId)
            {
                found = true;
                cards [i].GetComponent<HandCardController> ().HideCard ();
            }
        }

        // A card that is not in the hand is treated as an error and throws. By then it has already
        // been added to the on-deck slot.
        if (!found) {
            throw new UnityException ("Attempting to place On Deck card which doesn't exist in hand cardId = " + cardId);
        }

        cardCount--;

        DeckController deckController = deck.GetComponent<DeckController> ();
        // The follow-up phase waits for the replacement card to be dealt, which is why it sits in
        // the DealToHand callback.
        StartCoroutine (deckController.DealToHand (1, showFaceUp, true, () => {

            // check if this is a solo game, and if it is go to start of play
            if (gameController.GetComponent<GameControlScript>().numPlayers == 1 &&
                gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard)
            {
                StartCoroutine (gameController.GetComponent<GameControlScript>().SetupForStartOfPlay ());
            }
            else
            {
                // check if the pinch hitter was added to Player2's deck
                if (player == gameController.GetComponent<GameControlScript>().visitingTeam)
                {
                    StartCoroutine (gameController.GetComponent<GameControlScript> ().SetupForHomePinchHitterPlacement ());
                }
                else
                {
                    StartCoroutine (gameController.GetComponent<GameControlScript> ().SetupForStartOfPlay ());
                }
            }
        }));
    }

    /// <summary>
    /// Moves every occupied card into the dugout and hides its slot, leaving the hand empty.
    /// </summary>
    public void SendAllCardsToDugout()
    {
        DugoutController dController = dugout.GetComponent<DugoutController>();
        for (int i = 0; i < maxHandSize; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().isActiveAndEnabled)
            {
                dController.AddCard(cards[i].GetComponent<HandCardController>().cardId);
                cards [i].GetComponent<HandCardController> ().HideCard ();
            }
        }

        cardCount = 0;
    }

    /// <summary>
    /// Picks the lowest occupied slot with a positive id. If there is none, the coroutine ends
    /// without playing.
    /// </summary>
    public IEnumerator AIPlayFirstCard()
    {
        bool found = false;
        HandCardController card = null;
        for (int i = 0; i < maxHandSize && !found; i++)
        {
            if (cards [i].GetComponent<HandCardController> ().isActiveAndEnabled && cards [i].GetComponent<HandCardController> ().cardId > 0)
            {
                found = true;
                card = cards [i].GetComponent<HandCardController> ();
            }
        }

        if (found) {
            yield return StartCoroutine (AIPlayCard (card));
        }
    }

    public IEnumerator AIPlayCard(HandCardController card)
    {
        int cardId = -1;
        GameControlScript gameControl = gameController.GetComponent<GameControlScript> ();

        // can't show card face up as soon as it is played.  Visitor's extra inning card should not be visible to AI.
        if (gameControl.gameState != GameControlScript.GameStates.ExtraInningVisitor) {
            card.ShowFace ();
        }

        if (card != null)
        {
            // make the card look bigger
            card.transform.localScale = new Vector3 (card.transform.localScale.x * card.GetComponent<DeckCardDrag> ().moveZoom,
                card.transform.localScale.y * card.GetComponent<DeckCardDrag> ().moveZoom,
                card.transform.localScale.z * card.GetComponent<DeckCardDrag> ().moveZoom);

            // move it to one of the discard card positions
            Vector3 destPosition = new Vector3(discards.GetComponent<DiscardsController>().cards[14].transform.position.x, 20.0f, discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(card.MoveTo(destPosition));

            // now delete the card from the hand
            yield return new WaitForSeconds(gameController.GetComponent<GameControlScript>().globalPause);
            audioSource.GetComponent<Audio> ().Play (Audio.Sounds.CardDrop);
            cardId = card.cardId;
            RemoveCard (card.cardId);

            // make the card look normal size
            card.transform.position = card.GetComponent<ObjectAnimator>().startPosition;
            card.transform.localScale = new Vector3 (card.transform.localScale.x * (1 / card.GetComponent<DeckCardDrag> ().moveZoom),
                card.transform.localScale.y * (1 / card.GetComponent<DeckCardDrag> ().moveZoom),
                card.transform.localScale.z * (1 / card.GetComponent<DeckCardDrag> ().moveZoom));

            // nobody elses turn, proceed with AI Play Card
            yield return StartCoroutine (gameController.GetComponent<GameControlScript> ().PlayCard (cardId, gameController.GetComponent<GameControlScript>().activeTeam, false, false));
        }
    }

    /// <summary>
    /// Moves the AI's card into the dugout as a pinch hitter. It then returns the game to
    /// pinch-hitter selection, restores the previous game state, and plays either the deck's top
    /// card or Player2's on-deck card.
    /// </summary>
    public IEnumerator AIPlayCardForPinchHitter(HandCardController card, bool fromOnDeck)
    {
        int cardId = -1;
        card.ShowFace ();
        if (card != null)
        {
            // move it to one of the dugout card positions
            Vector3 destPosition = new Vector3(dugout.GetComponent<DugoutController>().cards[14].transform.position.x, 20.0f, dugout.GetComponent<DugoutController>().cards[14].transform.position.z);
            yield return StartCoroutine(card.MoveTo(destPosition));

            // now place the card in the dugout
            DugoutController dugoutController = dugout.GetComponent<DugoutController>();
            dugoutController.AddCard(card.cardId);
            card.HideCard();
            // Decrements the Player2 hand found through LayoutManager, not necessarily this
            // instance's cardCount.
            gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().cardCount--;

            // reset position 
            card.transform.position = card.GetComponent<ObjectAnimator>().startPosition;

            // if there is a second card waiting on deck, it's time to play that card, 
            // otherwise, the active team is the one that includes the visiting team
            gameController.GetComponent<GameControlScript>().SetupForPinchHitterSelection();

            // IN addition...  go back to the deck and play the top card
            gameController.GetComponent<GameControlScript> ().RevertGameState ();

            // The face setting is read after RevertGameState, so an extra-inning visitor state
            // restored there plays the top card face down.
            if (fromOnDeck == false)
            {
                bool showFaceUp = true;
                if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningVisitor) {
                    showFaceUp = false;
                }   

                yield return StartCoroutine (deck.GetComponent<DeckController> ().MoveAndPlayTopCard (false, showFaceUp, null));
            }
            else
            {
                yield return player2OnDeckCard.GetComponent<OnDeckController> ().AIPlayCard ();

            }
        }
    }

    /// <summary>
    /// Animates the card to on-deck slot 0, puts it back at its start position, and leaves the real
    /// transfer and follow-up phase to SaveOnDeckCard.
    /// </summary>
    public IEnumerator AISaveOnDeckCard(HandCardController card)
    {
        print ("Entering AISaveOnDeckCard()");
        int cardId = -1;

        // now, move the card over to the on deck section
        if (card != null)
        {
            Vector3 destPosition = new Vector3(onDeck.GetComponent<OnDeckController>().cards[0].transform.position.x, 20.0f, onDeck.GetComponent<OnDeckController>().cards[0].transform.position.z);
            yield return StartCoroutine(card.MoveTo(destPosition));

            // now place the card the on deck position
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);
            cardId = card.cardId;

            // reset position
            card.transform.position = card.GetComponent<ObjectAnimator>().startPosition;

            SaveOnDeckCard(cardId);
        }

        print ("Leaving AISaveOnDeckCard()");
    }

    /// <summary>
    /// Hides and deactivates every slot before any other Start runs, so the hand starts with no
    /// occupied slots. cardCount is not reset here.
    /// </summary>
    void Awake()
    {
        print ("HandController.Start()");
        for(int i = 0; i < cards.Length; i++)
        {
            HandCardController card = cards[i].GetComponent<HandCardController>();
            card.HideCard();
            cards[i].SetActive(false);
        }
    }

    void Start ()
    {
    }

	void Update ()
	{
		
	}
}
