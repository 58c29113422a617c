/*
 * Keeps one player's draw pile as a fixed array of card slots, where slots 0 to cardCount-1 hold
 * the live cards and the top card sits at cardCount-1. Each deal or play reads the top slot's
 * cardId, hides that slot and decrements cardCount, and an empty deck is refilled through the
 * dugout's ReturnAllCardsToDeck coroutine. In network games, Shuffle splits the work: the client
 * marks the deck unsynced and waits for the flag to be cleared elsewhere, while the host shuffles
 * and then sends the new order once the client has asked. While that flag is set, every dealing
 * and playing coroutine throws a UnityException. Awake picks the team and, for a new game, fills
 * the deck through BuildDeck.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DeckController : MonoBehaviour
{
    /// <summary>
    /// Slot objects, each carrying a DeckCardController. GetCardIds, CopyToZoom and AddCards index
    /// up to deckSize, so the array needs at least that many entries.
    /// </summary>
    public GameObject[] cards;
    /// <summary>
    /// Number of live cards. AddCard writes to cards[cardCount] before incrementing, so adding past
    /// the array length throws.
    /// </summary>
    public int cardCount;
    /// <summary>
    /// Shared slot count of 15, used as the loop bound for whole-deck scans and matching the 15 ids
    /// each team gets in BuildDeck.
    /// </summary>
    public static int deckSize = 15;
    public CardController.Teams team;
    public GameObject discards;
    public GameObject gameController;
    public GameObject dugout;
    public GameObject freeAgentDeck;
    public GameControlScript.Players player;
    public GameObject audioSource;
    public GameObject cardDictionary;
    public GameObject cameraController;
    public GameObject zoom;
    /// <summary>
    /// When true, Update calls UpdateRoundel every frame to keep the count label current.
    /// </summary>
    public bool useRoundel = false;
    public GameObject roundel;
    /// <summary>
    /// Set true on the client in Shuffle, which then spins each frame until the flag is false
    /// again. While it is true, DealToHand, DealToFreeAgentBuyDeck and the play coroutines throw.
    /// </summary>
    public bool deckIsUnsynced = false; // NOTE: This should only be used for network games
    /// <summary>
    /// The host's Shuffle waits until this is true before sending its card order. This class never
    /// resets it.
    /// </summary>
    public bool clientRequestedSync = false; // NOTE: This should only be used for network games

    /// <summary>
    /// Scans all deckSize slots rather than only cardCount, keeping slots whose DeckCardController
    /// is active and enabled, so the result follows slot order. For example, active slots 0 to 2
    /// holding 5, 9 and 2 give [5, 9, 2].
    /// </summary>
    public int[] GetCardIds()
    {
        List<int> cardIds = new List<int>(DeckController.deckSize);
        for (int i = 0; i < DeckController.deckSize; i++)
        {
            if (cards[i].GetComponent<DeckCardController>().isActiveAndEnabled)
            {
                cardIds.Add(cards[i].GetComponent<DeckCardController>().cardId);
            }
        }
        return cardIds.ToArray();
    }
    
    /// <summary>
    /// Writes ids into slots 0 to Length-1 in order. It leaves cardCount and card visibility
    /// unchanged, so it only rewrites identities, as when a synced order arrives. An array longer
    /// than cards throws.
    /// </summary>
    public void SetCardIds(int[] cardIds)
    {
        for (int i = 0; i < cardIds.Length; i++)
        {
            cards[i].GetComponent<DeckCardController>().cardId = cardIds[i];
        }
    }

    /// <summary>
    /// Shows the count only for two or more cards; at one or zero the roundel is hidden.
    /// </summary>
    public void UpdateRoundel()
    {
        if (useRoundel)
        {
            if (cardCount > 1)
            {
                roundel.GetComponentInChildren<TextMesh>().text = cardCount.ToString();
                roundel.SetActive(true);
            }
            else
            {
                roundel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the zoom panel from scratch: it clears the panel, then adds each active slot's id,
    /// flagged face-up only when that slot's display is Face.
    /// </summary>
    public void CopyToZoom()
    {
        zoom.GetComponent<ZoomPanel>().DeleteAllCards();
        for (int i = 0; i < DeckController.deckSize; i++)
        {
            if (cards[i].GetComponent<DeckCardController>().isActiveAndEnabled)
            {
                zoom.GetComponent<ZoomPanel>().AddCard(
                    cards[i].GetComponent<DeckCardController>().cardId,
                    cards[i].GetComponent<DeckCardController>().display == DeckCardController.DisplayType.Face);
            }
        }
    }

    /// <summary>
    /// Replaces the whole deck. Every deckSize slot is hidden and zeroed, not just the live ones,
    /// and then each id is added face down. The array order becomes the slot order, so the last id
    /// ends up as the top card.
    /// </summary>
    public void AddCards(int[] cardIds)
    {
        for (int j = DeckController.deckSize-1; j >= 0; j--)
        {
            cards[j].GetComponent<DeckCardController>().HideCard();
            cards[j].GetComponent<DeckCardController>().cardId = 0;
        }

        cardCount = 0;
        foreach (int cardId in cardIds)
        {
            AddCard(cardId, false);
        }
    }

    /// <summary>
    /// Puts the card on top at slot cardCount, then grows the count. The caller chooses face or
    /// back.
    /// </summary>
    public void AddCard(int cardId, bool showFaceUp)
    {
        DeckCardController deckCard = cards[cardCount].GetComponent<DeckCardController>();
        deckCard.cardId = cardId;
        if (showFaceUp)
        {
            deckCard.ShowFace();
        }
        else
        {
            deckCard.ShowBack();
        }
        cardCount++;
    }

    /// <summary>
    /// For each requested id, finds the first live slot holding it and swaps that id with the top
    /// slot's id. It then hides the top slot and shrinks the count, so the removed id ends up
    /// outside the live range. Example: live ids [4, 7, 9], remove 4 → slot 0 gets 9, slot 2 gets 4
    /// and is hidden, leaving [9, 7]. Ids not found are skipped, and a repeated id removes one copy
    /// per occurrence.
    /// </summary>
    public void RemoveCards(int[] cardIds)
    {
        for (int i = 0; i < cardIds.Length; i++)
        {
            // Find index of card
            bool found = false;
            int cardIdx = -1;
            for (int j = 0; j < cardCount && !found; j++)
            {
                if (cards[j].GetComponent<DeckCardController>().cardId == cardIds[i])
                {
                    found = true;
                    cardIdx = j;
                }
            }
            
            // If card was found
            if (found)
            {
                // Swap with back
                int tmp = cards[cardCount-1].GetComponent<DeckCardController>().cardId;
                // The removed id is parked in the now-hidden top slot, so no live slot still
                // carries it.
                cards[cardCount - 1].GetComponent<DeckCardController>().cardId = cardIds[i];
                cards[cardIdx].GetComponent<DeckCardController>().cardId = tmp;
                cards[cardCount - 1].GetComponent<DeckCardController>().HideCard();
                
                // Decrement card count
                cardCount--;
            }
        }
    }

    /// <summary>
    /// Clears only the live slots, unlike AddCards, which clears all deckSize slots; slots above
    /// cardCount keep whatever they held.
    /// </summary>
    public void DeleteAllCards()
    {
        for (int j = cardCount - 1; j >= 0; j--)
        {
            cards[j].GetComponent<DeckCardController>().HideCard();
            cards[j].GetComponent<DeckCardController>().cardId = 0;
        }
        cardCount = 0;
    }

	/// <summary>
	/// The shuffle sound plays first on every side. A network client never shuffles locally: it
	/// marks the deck unsynced, asks to be synced through NetWaitToSyncDeck, yields once per frame
	/// until the flag is cleared, and then ends, so its order comes from the host.
	/// </summary>
	public IEnumerator Shuffle()
	{
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.Shuffle);

        // If a network game
        if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network)
        {
            if (gameController.GetComponent<GameControlScript>().netMatchController.IsLocalPlayerClient())
            {
                // CLIENT
                Debug.Log("DeckController.Shuffle() - " + player + " deck is unsynced on client");
                deckIsUnsynced = true;
                // The flag is set before the request is sent, so a reply that clears it cannot be
                // overwritten by this method.
                gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetWaitToSyncDeck(player);
                while (deckIsUnsynced)
                {
                    yield return null;
                }

                Debug.Log("DeckController.Shuffle() - " + player + " deck is synced on client. Continuing.");
                yield break;
            }
        }

        // Shuffle deck
        for (int i = cardCount - 1; i > 0; i--)
        {
            int index = UnityEngine.Random.Range(0, i + 1);
            int temp = cards[index].GetComponent<DeckCardController>().cardId;
            cards[index].GetComponent<DeckCardController>().cardId = cards[i].GetComponent<DeckCardController>().cardId;
            cards[i].GetComponent<DeckCardController>().cardId = temp;
        }
        
        // If a network game
        if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network)
        {
            // The host waits after shuffling until the client has requested the sync, then sends
            // GetCardIds. Offline games skip both network blocks and finish right after the
            // shuffle.
            if (gameController.GetComponent<GameControlScript>().netMatchController.IsLocalPlayerHost())
            {
                Debug.Log("DeckController.Shuffle() - " + player + " deck shuffled on server. Stalling here until sync exchange complete");
                while (!clientRequestedSync)
                {
                    yield return null;
                }

                // SERVER
                gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetSyncDeck(player, GetCardIds());
                Debug.Log("DeckController.Shuffle() - " + player + " Sync exchange is complete. Continuing.");
            }
        }
    }

    /// <summary>
    /// Deals numCardsToDeal cards one at a time from the top, optionally animating each, and runs
    /// doAfter once all deals are done.
    /// </summary>
    public IEnumerator DealToHand(int numCardsToDeal, bool showFaceUp, bool animate, Action doAfter)
    {
        if (deckIsUnsynced)
        {
            Debug.Log("DeckController.DealToHand() - Attempting to deal from an unsynced deck");
            throw new UnityException("Attempting to deal from an unsynced deck");
        }
        
        GameObject hand = gameController.GetComponent<LayoutManager>().GetHand(player);
        HandController handController = hand.GetComponent<HandController>();
        
        for (int i = 0; i < numCardsToDeal; i++)
        {
            // First refill: the dugout returns its cards to this deck.
            if (cardCount == 0)
            {
                yield return StartCoroutine(dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck());
            }

            // If the dugout was empty too, this player's superlong-extra-innings flag is set, the
            // discards go to the dugout, and the dugout refills the deck again.
            if (cardCount == 0)
            {
                if (player == GameControlScript.Players.Player1)
                {
                    gameController.GetComponent<GameControlScript>().player1SuperlongExtraInnings = true;
                }
                else
                {
                    gameController.GetComponent<GameControlScript>().player2SuperlongExtraInnings = true;
                }
                discards.GetComponent<DiscardsController>().SendAllCardsToDugout();
                yield return StartCoroutine(dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck());
            }
            // Checked again because the refill yields suspend this coroutine, and the flag can
            // change in the meantime.
            if (deckIsUnsynced)
            {
                Debug.Log("DeckController.DealToHand() - Attempting to deal from an unsynced deck");
                throw new UnityException("Attempting to deal from an unsynced deck");
            }
            if (showFaceUp)
            {
                cards[cardCount-1].GetComponent<DeckCardController>().ShowFace();
            }

            // Find next open card index
            int destCardIdx = -1;
            if (animate)
            {
                var destPositions = new List<Vector3>();

                // Push top card on hand deck
                Vector3 position = new Vector3(cards[cardCount-1].GetComponent<DeckCardController>().gameObject.transform.position.x, 20, cards[cardCount-1].GetComponent<DeckCardController>().gameObject.transform.position.z);
                destPositions.Add(position);

                // Push destination position on hand card
                int[] dealOrder = new int[] { 0, 1, 2, 3, 4, 5 };
                destCardIdx = -1;
                // Targets the first hand slot whose HandCardController is not active and enabled,
                // scanning up to maxHandSize.
                for (int j = 0; j < HandController.maxHandSize && destCardIdx == -1; j++)
                {
                    if (!handController.cards[dealOrder[j]].GetComponent<HandCardController>().isActiveAndEnabled)
                    {
                        destCardIdx = dealOrder[j];
                    }
                }
                position = handController.cards[destCardIdx].transform.position;
                destPositions.Add(position);

                // Get animator
                ObjectAnimator animator = cards[cardCount-1].GetComponent<DeckCardController>().GetComponent<ObjectAnimator>();
                // The animator's speed is quadrupled for this move and divided back afterwards,
                // leaving it unchanged for other moves.
                animator.positionSpeed *= 4;
                yield return StartCoroutine(animator.MoveTo(destPositions, null));
                animator.positionSpeed /= 4;

                // Play sound
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

                // Wait for sound to play
                yield return new WaitForSeconds(audioSource.GetComponent<Audio>().GetClip(Audio.Sounds.CardDrop).length * 1.1f);
                
                // Hide the card
                cards[cardCount-1].gameObject.SetActive(true);
                cards[cardCount-1].transform.position = cards[cardCount-1].GetComponent<ObjectAnimator>().startPosition;
                cards[cardCount-1].gameObject.SetActive(false);
            }

            // Exchange the source for the target
            if (handController.AddCard(cards[cardCount-1].GetComponent<DeckCardController>(), showFaceUp))
            {
                cards[cardCount-1].GetComponent<DeckCardController>().HideCard();
                cardCount--;
            }
        }
        // An emptied deck is refilled right away, so it is not left at zero after the deal.
        if (cardCount == 0)
        {
            yield return StartCoroutine(dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck());
        }

        if (doAfter != null)
        {
            doAfter();
        }
    }

    // Deals cards to free agent buy deck and adds buy point values
    public IEnumerator DealToFreeAgentBuyDeck(int numCardsToDeal)
    {
        if (deckIsUnsynced)
        {
            Debug.Log("DeckController.DealToFreeAgentBuyDeck() - Attempting to deal from an unsynced deck");
            throw new UnityException("Attempting to deal from an unsynced deck");
        }

        GameObject freeAgentBuyDeck = gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck();
        FreeAgentBuyDeckController freeAgentBuyDeckController = freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>();
        if (player == GameControlScript.Players.Player1)
        {
            gameController.GetComponent<GameControlScript>().player1BuyPoints = 0;
        }
        else
        {
            gameController.GetComponent<GameControlScript>().player2BuyPoints = 0;
        }

        for (int i = 0; i < numCardsToDeal; i++)
        {
            if (cardCount == 0)
            {
                yield return StartCoroutine(dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck());
            }
            
            if (deckIsUnsynced)
            {
                Debug.Log("DeckController.DealToFreeAgentBuyDeck() - Attempting to deal from an unsynced deck");
                throw new UnityException("Attempting to deal from an unsynced deck");
            }
            // The id is read before AddCard, so the points added match the card that was actually
            // moved.
            int cardId = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;

            // Exchange the source for the target
            if (freeAgentBuyDeckController.AddCard(cardId))
            {
                if (player == GameControlScript.Players.Player1)
                {
                    gameController.GetComponent<GameControlScript>().player1BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().
                        GetValue(cardId);
                }
                else
                {
                    gameController.GetComponent<GameControlScript>().player2BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().
                        GetValue(cardId);
                }
                cards[cardCount-1].GetComponent<DeckCardController>().HideCard();
                cardCount--;
            }
        }
        if (cardCount == 0)
        {
            yield return StartCoroutine(dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck());
        }
    }

    /// <summary>
    /// Animates the top card up to height 20 and then to the discards' slot at index 14, resets its
    /// position, and removes it from the deck. It then waits for PlayCard to finish before running
    /// doAfter. The last PlayCard argument is true off tablets.
    /// </summary>
    public IEnumerator MoveAndPlayTopCard(bool skipCameraMove, bool showFaceUp, Action doAfter = null)
    {
        Debug.Log("Executing DeckController.MoveAndPlayTopCard()");
        if (cardCount == 0)
        {
            yield return StartCoroutine(dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck());
        }

        if (deckIsUnsynced)
        {
            Debug.Log("DeckController.MoveAndPlayTopCard() - Attempting to pinch-hit from an unsynced deck");
            throw new UnityException("Attempting to pinch-hit from an unsynced deck");
        }
        var cardToPlay = cards[cardCount - 1].GetComponent<DeckCardController>();
        if (showFaceUp)
        {
            cardToPlay.ShowFace();
        }

        // Animate
        var destPositions = new List<Vector3>();

        // Push top card on hand deck
        Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x, 20, cardToPlay.gameObject.transform.position.z);
        destPositions.Add(position);

        // Push destination position on hand card
        position = discards.GetComponent<DiscardsController>().cards[14].transform.position;
        destPositions.Add(position);

        yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions, null));
        // Only the position is restored to the animator's start, so the slot sits back on the deck
        // once hidden.
        cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;

        cards[cardCount - 1].GetComponent<DeckCardController>().HideCard();
        cardCount--;

        // PlayCard will switch back to on-deck overview if active player is human on-deck
        yield return StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCard(
            cardToPlay.cardId,
            gameController.GetComponent<GameControlScript>().activeTeam,
            skipCameraMove,
            !MainMenu.isTablet()));

        if (doAfter != null)
        {
            doAfter();
        }

        Debug.Log("Exiting DeckController.MoveAndPlayTopCard()");
    }

	/// <summary>
	/// Plays the top card with no animation. In network games, only the device whose local player
	/// is the active team posts NetPinchHitFromDeck, and it does so before the card is drawn.
	/// </summary>
	public IEnumerator PlayTopCard() 
	{
        Debug.Log("Executing DeckController.PlayTopCard()");
        if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network)
        {
            // PlayCard will send a message of the card played, but since this is a pinch-hit from deck
            // then neither client has information about the card until it is flipped face up
            // SEND A MESSAGE TO THE OPPONENT THAT A PINCH HIT FROM DECK HAS OCCURRED AND WAIT HERE FOR FLIP
            if (gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() == gameController.GetComponent<GameControlScript>().activeTeam)
            {
                Debug.Log("DeckController.PlayTopCard() - Posting PinchHitFromDeck notification.");
                gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.
                    NetPinchHitFromDeck(gameController.GetComponent<GameControlScript>().activeTeam);
            }
        }
        if (cardCount == 0)
        {
            yield return StartCoroutine(dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck());
        }
        if (deckIsUnsynced)
        {
            Debug.Log("DeckController.PlayTopCard() - Attempting to pinch-hit from an unsynced deck");
            throw new UnityException("Attempting to pinch-hit from an unsynced deck");
        }
        int cardToPlay = cards[cardCount-1].GetComponent<DeckCardController>().cardId;
        cards[cardCount-1].GetComponent<DeckCardController>().HideCard();
        cardCount--;

        // PlayCard will switch back to on-deck overview if active player is human on-deck
        StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCard(
            cardToPlay,
            gameController.GetComponent<GameControlScript>().activeTeam,
            false,
            !MainMenu.isTablet()));

        Debug.Log("Exiting DeckController.PlayTopCard()");
    }

    /// <summary>
    /// Same draw pattern as PlayTopCard, but it posts NetVisitorSaveFromDeck and waits for
    /// PlayCardAsVisitorSave to finish. The active team is read once at the start for the
    /// notification.
    /// </summary>
    public IEnumerator PlayTopCardAsVisitorSave()
    {
        Debug.Log("Executing DeckController.PlayTopCardAsVisitorSave()");
        GameControlScript.Players activePlayer = gameController.GetComponent<GameControlScript>().activeTeam;
        if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network)
        {
            // PlayCardAsVisitorSave will send a message of the card played, but since this is a visitor save from deck
            // then neither client has information about the card until it is flipped face up
            // SEND A MESSAGE TO THE OPPONENT THAT A VISITOR SAVE FROM DECK HAS OCCURRED AND WAIT HERE FOR FLIP
            if (gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() ==
                gameController.GetComponent<GameControlScript>().activeTeam)
            {
                Debug.Log("DeckController.PlayTopCardAsVisitorSave() - Posting VisitorSaveFromDeck notification.");
                gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetVisitorSaveFromDeck(activePlayer);
            }
        }
        if (cardCount == 0)
        {
            yield return StartCoroutine(dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck());
        }
        if (deckIsUnsynced)
        {
            Debug.Log("DeckController.PlayTopCardAsVisitorSave() - Attempting to play visitor save from an unsynced deck");
            throw new UnityException("Attempting to play visitor save from an unsynced deck");
        }
        int cardToPlay = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
        cards[cardCount - 1].GetComponent<DeckCardController>().HideCard();
        cardCount--;

        // PlayCard will not switch back to on-deck overview if active player is human on-deck, we should skip this step because this is a
        // visitor save and the on-deck position is not the one changing
        yield return StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCardAsVisitorSave(cardToPlay,
            gameController.GetComponent<GameControlScript>().activeTeam));
        Debug.Log("Exiting DeckController.PlayTopCardAsVisitorSave()");
    }

    /// <summary>
    /// cardCount is reset first so AddCard fills from slot 0, but previously used slots are not
    /// cleared here. Each named team adds 15 consecutive ids face down: SanFrancisco 1–15,
    /// LosAngeles 16–30, Boston 31–45, NewYork 46–60. The top card is therefore the highest id, for
    /// example 45 for Boston.
    /// </summary>
    public void BuildDeck()
    {
        cardCount = 0;
        switch (team)
        {
            case CardController.Teams.SanFrancisco:
                for (int j = 1; j <= 15; j++)
                {
                    AddCard(j, false);
                }
                break;
            case CardController.Teams.LosAngeles:
                for (int j = 16; j <= 30; j++)
                {
                    AddCard(j, false);
                }
                break;
            case CardController.Teams.Boston:
                for (int j = 31; j <= 45; j++)
                {
                    AddCard(j, false);
                }
                break;
            case CardController.Teams.NewYork:
                for (int j = 46; j <= 60; j++)
                {
                    AddCard(j, false);
                }
                break;
            case CardController.Teams.FreeAgents:
                // Free Agents get 15 cards dealt into this deck by the free agent deck controller.
                freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToPlayerDeck(15, this);
                break;
            case CardController.Teams.None:
                // None hides and zeroes every slot in the array, not just deckSize of them, and
                // leaves cardCount at 0.
                for (int j = 0; j < cards.Length; j++)
                {
                    cards[j].GetComponent<DeckCardController>().HideCard();
                    cards[j].GetComponent<DeckCardController>().cardId = 0;
                }
                break;
        }
    }

    // Used at end of free agent buy phase to discard all cards by adding card IDs to
    // Free Agent buy display box, removing cards from deck and deleting the deck and deck model
    public void SendAllCardsToFreeAgentDisplay()
    {
        var freeAgentBuyDeck = gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck();
        var freeAgentBuyDeckController = freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>();
        var cardIdsToRemove = new List<int>();
        // Removal is deferred to after the scan, because RemoveCards swaps slots and shrinks
        // cardCount, which would disturb this forward loop. Cards whose appeared-in-game flag is
        // false stay in the deck.
        for (int i = 0; i < cardCount; i++)
        {
            int cardId = cards[i].GetComponent<DeckCardController>().cardId;

            // All cards with appearedInGame = false won't want to show up in the display again
            if (cardDictionary.GetComponent<CardDictionaryController>().GetAppearedInGame(cardId))
            {
                freeAgentBuyDeckController.AddCard(cardId);
                cardIdsToRemove.Add(cardId);
            }
        }

        // Remove cards from deck after cards have been sent to free agent buy display
        RemoveCards(cardIdsToRemove.ToArray());
    }

    /// <summary>
    /// Does nothing on an empty deck. Otherwise it moves the slot-0 card object to height 20, at
    /// the x of dugout slot 14 and the z of dugout slot 0, plays the drop sound, puts that object
    /// back at its start position, and then plays the top card through PlayTopCardAsVisitorSave.
    /// </summary>
    public IEnumerator AIPlayVisitorSave()
    {
        if (cardCount > 0)
        {
            var deckCard = cards[0].GetComponent<DeckCardController>();
            if (deckCard != null)
            {
                Vector3 destPosition = new Vector3(dugout.GetComponent<DugoutController>().cards[14].transform.position.x, 20, dugout.GetComponent<DugoutController>().cards[0].transform.position.z);
                yield return StartCoroutine(deckCard.MoveTo(destPosition));
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);
                deckCard.transform.position = deckCard.GetComponent<ObjectAnimator>().startPosition;
                yield return StartCoroutine(PlayTopCardAsVisitorSave());
            }
        }
    }

    /// <summary>
    /// Team comes from GameSettings if present, otherwise a default of Boston for Player1 and
    /// LosAngeles for Player2. The deck is built here only for a new game or without settings.
    /// Otherwise it is left for another path such as SetCardIds or AddCards.
    /// </summary>
    void Awake()
    {
        // See if team was set by main menu GameSettings
        var gameSettings = GameObject.Find("GameSettings");
        if (gameSettings != null)
        {
            // Reads player, so player must already be set on this component when Awake runs.
            if (player == GameControlScript.Players.Player1)
            {
                team = gameSettings.GetComponent<GameSettings>().player1team;
            }
            else
            {
                team = gameSettings.GetComponent<GameSettings>().player2team;
            }
        }
        else
        {
            if (player == GameControlScript.Players.Player1)
            {
                team = CardController.Teams.Boston;
            }
            else
            {
                team = CardController.Teams.LosAngeles;
            }
        }

        // Build the deck
        if (gameSettings == null || gameSettings.GetComponent<GameSettings>().launchType == GameSettings.LaunchTypes.StartNew)
        {
            BuildDeck();
        }
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // The collider is disabled every frame and re-enabled only in the two discard-on-deck
        // states, so pointer hits on the deck register only then.
        GetComponent<BoxCollider>().enabled = false;

        // Roundel on tablet devices to show number of cards
        UpdateRoundel();
        
        if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeDiscardOnDeck || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorDiscardOnDeck)
        {
            GetComponent<BoxCollider>().enabled = true;
        }
    }
}
