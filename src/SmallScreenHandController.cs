/*
 * Lays out and rotates a hand of card slots for small screens. Each slot's GameObject stays fixed,
 * and card identities move between slots instead of the cards themselves. Awake records the world
 * positions of the hand and every slot, then deactivates everything; ReturnAllToOriginalPositions
 * and the three-card layouts read those stored positions later. Shift rotates the ids, display
 * modes and tutorial flags of the first cardCount slots, and ScrollToCard and the swipe handler
 * drive it. AdjustAFterSetup and AdjustAFterCardPlay pack the held ids into the lowest slots, hide
 * the rest, then move the hand and choose which slots are draggable by cardCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SmallScreenHandController : HandController
{
    //New variables
    private Vector3 orginalPosition;
    /// <summary>
    /// World position of each slot, captured in Awake with one entry per maxHandSize slot; the
    /// layouts read entry 4, so at least five slots are needed.
    /// </summary>
    private Vector3[] cardOriginalPosition;

    public SmallScreenHandController() { }

    /// <summary>
    /// Scans slots in order and returns the first active and enabled slot holding cardId, or -1
    /// when none does; for example slot ids 7, 3, 3 give 1 for id 3. Inactive or disabled slots are
    /// skipped even if their cardId matches.
    /// </summary>
    public int GetCardIdx(int cardId)
    {
        int cardIdx = -1;
        bool found = false;
        for (int i = 0; i < maxHandSize && !found; i++)
        {
            if (cards[i].GetComponent<HandCardController>().isActiveAndEnabled && cards[i].GetComponent<HandCardController>().cardId == cardId)
            {
                found = true;
                cardIdx = i;
            }
        }
        return cardIdx;
    }

    /// <summary>
    /// Coroutine that rotates the hand one slot per step, 0.25 s apart, until the given card sits
    /// in the middle slot: slot 2 with four or more cards, slot 1 with three. Example with five
    /// cards and the card in slot 0: two Shift(1) calls move it to slot 1, then slot 2. With fewer
    /// than three cards, or a card not found, it ends without shifting. The index is looked up
    /// once, and each Shift moves the card exactly one slot toward the target.
    /// </summary>
    public IEnumerator ScrollToCard(HandCardController card)
    {
        var cardIdx = GetCardIdx(card.cardId);

        if (cardIdx != -1)
        {
            if (cardCount >= 4)
            {
                yield return new WaitForSeconds(.25f);

                if (cardIdx < 2)
                {
                    for (int i = 0; i < 2-cardIdx; i++)
                    {
                        Shift(1);
                        yield return new WaitForSeconds(.25f);
                    }
                }
                else if (cardIdx > 2)
                {
                    for (int i = 0; i < cardIdx-2; i++)
                    {
                        Shift(-1);
                        yield return new WaitForSeconds(.25f);
                    }
                }
            }
            else if (cardCount == 3)
            {
                yield return new WaitForSeconds(.25f);
                if (cardIdx < 1)
                {
                    Shift(1);
                    yield return new WaitForSeconds(.25f);
                }
                else if (cardIdx > 1)
                {
                    Shift(-1);
                    yield return new WaitForSeconds(.25f);
                }
            }
        }
    }

    /// <summary>
    /// Runs only in the GamePlay scene: compares every pair among the first cardCount slots and
    /// prints one message per pair sharing a cardId, without changing anything.
    /// </summary>
    public void SanityCheck()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GamePlay")
        {
            for (int i = 0; i < cardCount-1; i++)
            { 
                for (int j = i+1; j < cardCount; j++)
                {
                    if (cards[i].GetComponent<HandCardController>().cardId == cards[j].GetComponent<HandCardController>().cardId)
                    {
                        print("Card duplicated in SmallScreenHandController");
                    }
                }        
            }
        }
    }

    /// <summary>
    /// Re-packs the hand after a card leaves it and adjusts the layout for the new cardCount.
    /// </summary>
    public void AdjustAFterCardPlay()
    {
        // Every slot's id is snapshotted first, because the packing loop overwrites slots that
        // later iterations still need to read.
        int[] oldCardIds = new int[maxHandSize];
        for (int i = 0; i < maxHandSize; i++)
        {
            oldCardIds[i] = cards[i].GetComponent<HandCardController>().cardId;
        }

        // Moves each positive id down to the next free slot, keeping the original order; ids of
        // zero or below count as empty. Example: ids 4, 0, 9, 2, 0 become 4, 9, 2 in slots 0 to 2,
        // and slots 3 and 4 are hidden. Faces are shown when two players share the device or this
        // hand belongs to Player1, and backs otherwise.
        int idx = 0;
        for (int i = 0; i < maxHandSize; i++)
        {
            if (oldCardIds[i] > 0)
            {
                cards[idx].GetComponent<HandCardController>().cardId = oldCardIds[i];
                if (gameController.GetComponent<GameControlScript>().numPlayers == 2 || deck.GetComponent<DeckController>().player == GameControlScript.Players.Player1)
                {
                    cards[idx].GetComponent<HandCardController>().ShowFace();
                }
                else
                {
                    cards[idx].GetComponent<HandCardController>().ShowBack();
                }
                idx++;
            }
        }
        for (int i = idx; i < maxHandSize; i++)
        {
            cards[i].GetComponent<HandCardController>().HideCard();
        }

        // Offsets for 5, 4, 2 and 1 cards are added to the current position, so each call moves
        // the hand or slot further from wherever it was left.
        Vector3 newPos = Vector3.zero;
        switch (cardCount)
        {
            case (5):
                newPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.9f);
                transform.localPosition = newPos;
                break;
            case (4):
                newPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 3.4f);
                transform.localPosition = newPos;
                break;
            case (3):
                // Resets the hand, makes slot 1 draggable instead of slot 2, moves slot 1 to where
                // slot 2 is now, parks slot 2 at slot 4's recorded world position and pulls slot 0
                // to local z -5. Slot 1 must copy slot 2's position before slot 2 is moved.
                transform.position = orginalPosition;
                cards[1].GetComponent<DeckCardDrag>().enabled = true;
                cards[2].GetComponent<DeckCardDrag>().enabled = false;
                newPos = new Vector3(cards[2].transform.localPosition.x, cards[2].transform.localPosition.y, cards[2].transform.localPosition.z);
                cards[1].transform.localPosition = newPos;
                newPos = new Vector3(cardOriginalPosition[4].x, cardOriginalPosition[4].y, cardOriginalPosition[4].z);
                cards[2].transform.position = newPos;
                newPos = new Vector3(cards[0].transform.localPosition.x, cards[0].transform.localPosition.y, -5f);
                cards[0].transform.localPosition = newPos;
                break;
            case (2):
                cards[0].GetComponent<DeckCardDrag>().enabled = true;
                newPos = new Vector3(cards[1].transform.localPosition.x - 0.9f, cards[1].transform.localPosition.y, cards[1].transform.localPosition.z - 2.6f);
                cards[1].transform.localPosition = newPos;
                break;
            case (1):
                cards[0].GetComponent<DeckCardDrag>().enabled = true;
                newPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 11.8f);
                transform.localPosition = newPos;
                break;
            case (0):
                // With no cards left, only slot 2 is draggable, the same drag state
                // ReturnAllToOriginalPositions sets.
                cards[0].GetComponent<DeckCardDrag>().enabled = false;
                cards[1].GetComponent<DeckCardDrag>().enabled = false;
                cards[2].GetComponent<DeckCardDrag>().enabled = true;
                break;
        }
    }

    /// <summary>
    /// Same id packing and face or back choice as AdjustAFterCardPlay. Each smaller cardCount
    /// applies in one call the steps the card-play version spreads over several counts: case 2 is
    /// the three-card rearrangement plus the two-card nudge, case 1 adds the -11.8 hand move, and
    /// case 0 repeats all of them. Case 3 here does not reset the hand to its recorded position,
    /// and case 4 moves the hand by 4.3 rather than 3.4.
    /// </summary>
    public void AdjustAFterSetup()
    {
        int[] oldCardIds = new int[maxHandSize];
        for (int i = 0; i < maxHandSize; i++)
        {
            oldCardIds[i] = cards[i].GetComponent<HandCardController>().cardId;
        }

        int idx = 0;
        for (int i = 0; i < maxHandSize; i++)
        {
            if (oldCardIds[i] > 0)
            {
                cards[idx].GetComponent<HandCardController>().cardId = oldCardIds[i];
                if (gameController.GetComponent<GameControlScript>().numPlayers == 2 || deck.GetComponent<DeckController>().player == GameControlScript.Players.Player1)
                {
                    cards[idx].GetComponent<HandCardController>().ShowFace();
                }
                else
                {
                    cards[idx].GetComponent<HandCardController>().ShowBack();
                }
                idx++;
            }
        }
        for (int i = idx; i < maxHandSize; i++)
        {
            cards[i].GetComponent<HandCardController>().HideCard();
        }

        Vector3 newPos = Vector3.zero;

        switch (cardCount)
        {
            case (5):
                newPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.9f);
                transform.localPosition = newPos;
                break;
            case (4):
                newPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 4.3f);
                transform.localPosition = newPos;
                break;
            case (3):
                cards[1].GetComponent<DeckCardDrag>().enabled = true;
                cards[2].GetComponent<DeckCardDrag>().enabled = false;
                newPos = new Vector3(cards[2].transform.localPosition.x, cards[2].transform.localPosition.y, cards[2].transform.localPosition.z);
                cards[1].transform.localPosition = newPos;
                newPos = new Vector3(cardOriginalPosition[4].x, cardOriginalPosition[4].y, cardOriginalPosition[4].z);
                cards[2].transform.position = newPos;
                newPos = new Vector3(cards[0].transform.localPosition.x, cards[0].transform.localPosition.y, -5f);
                cards[0].transform.localPosition = newPos;
                break;
            case (2):
                cards[1].GetComponent<DeckCardDrag>().enabled = true;
                cards[2].GetComponent<DeckCardDrag>().enabled = false;
                cards[0].GetComponent<DeckCardDrag>().enabled = true;
                newPos = new Vector3(cards[2].transform.localPosition.x, cards[2].transform.localPosition.y, cards[2].transform.localPosition.z);
                cards[1].transform.localPosition = newPos;
                newPos = new Vector3(cardOriginalPosition[4].x, cardOriginalPosition[4].y, cardOriginalPosition[4].z);
                cards[2].transform.position = newPos;
                newPos = new Vector3(cards[0].transform.localPosition.x, cards[0].transform.localPosition.y, -5f);
                cards[0].transform.localPosition = newPos;
                // Slot 1 has just been moved onto slot 2's old position, so this -0.9 x and -2.6 z
                // nudge is measured from there.
                newPos = new Vector3(cards[1].transform.localPosition.x - 0.9f, cards[1].transform.localPosition.y, cards[1].transform.localPosition.z - 2.6f);
                cards[1].transform.localPosition = newPos;
                break;
            case (1):
                cards[1].GetComponent<DeckCardDrag>().enabled = true;
                cards[2].GetComponent<DeckCardDrag>().enabled = false;
                cards[0].GetComponent<DeckCardDrag>().enabled = true;
                newPos = new Vector3(cards[2].transform.localPosition.x, cards[2].transform.localPosition.y, cards[2].transform.localPosition.z);
                cards[1].transform.localPosition = newPos;
                newPos = new Vector3(cardOriginalPosition[4].x, cardOriginalPosition[4].y, cardOriginalPosition[4].z);
                cards[2].transform.position = newPos;
                newPos = new Vector3(cards[0].transform.localPosition.x, cards[0].transform.localPosition.y, -5f);
                cards[0].transform.localPosition = newPos;
                newPos = new Vector3(cards[1].transform.localPosition.x - 0.9f, cards[1].transform.localPosition.y, cards[1].transform.localPosition.z - 2.6f);
                cards[1].transform.localPosition = newPos;
                newPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 11.8f);
                transform.localPosition = newPos;
                break;
            // Repeats the whole rearrangement first, then leaves only slot 2 draggable.
            case (0):
                newPos = new Vector3(cards[2].transform.localPosition.x, cards[2].transform.localPosition.y, cards[2].transform.localPosition.z);
                cards[1].transform.localPosition = newPos;
                newPos = new Vector3(cardOriginalPosition[4].x, cardOriginalPosition[4].y, cardOriginalPosition[4].z);
                cards[2].transform.position = newPos;
                newPos = new Vector3(cards[0].transform.localPosition.x, cards[0].transform.localPosition.y, -5f);
                cards[0].transform.localPosition = newPos;
                newPos = new Vector3(cards[1].transform.localPosition.x - 0.9f, cards[1].transform.localPosition.y, cards[1].transform.localPosition.z - 2.6f);
                cards[1].transform.localPosition = newPos;
                newPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 11.8f);
                transform.localPosition = newPos;
                cards[0].GetComponent<DeckCardDrag>().enabled = false;
                cards[1].GetComponent<DeckCardDrag>().enabled = false;
                cards[2].GetComponent<DeckCardDrag>().enabled = true;
                break;
        }
    }

    /// <summary>
    /// Rotates the contents of the first cardCount slots by offset: slot i takes what slot i -
    /// offset held, wrapping once around cardCount. Example with five cards and offset 1: slot 1
    /// gets slot 0's card, and slot 0 gets slot 4's (5 - 1 + 0). Offset -1 sends slot 0's card to
    /// slot 4. Only one wrap is applied, so offset must lie from -cardCount to cardCount. Slots
    /// from cardCount upward are not touched.
    /// </summary>
    public void Shift(int offset)
    {
        // The snapshot arrays have a fixed length of 6, so maxHandSize must not exceed 6. All
        // three are filled before any slot is written, because the rotation reads slots it has
        // already overwritten.
        int[] oldCardIds = new int[6];
        bool[] oldTutStates = new bool[6];
        var oldDisplayTypes = new HandCardController.DisplayType[6];

        for (int i = 0; i < maxHandSize; i++)
        {
            oldCardIds[i] = cards[i].GetComponent<HandCardController>().cardId;
            oldDisplayTypes[i] = cards[i].GetComponent<HandCardController>().display;
            // A slot without a DeckCardDrag leaves its tutorial flag false, and that false is what
            // a draggable slot receives if this slot's card is rotated onto it.
            if (cards[i].GetComponent<DeckCardDrag>() != null)
            {
                oldTutStates[i] = cards[i].GetComponent<DeckCardDrag>().tutorialStepTarget;
            }
        }

        for (int i = 0; i < cardCount; i++)
        {
            //need to wrap edges, copy left to right, and right to left
            if (i - offset > cardCount - 1)
            {
                cards[i].GetComponent<HandCardController>().cardId = oldCardIds[i - offset - cardCount];
                cards[i].GetComponent<HandCardController>().display = oldDisplayTypes[i - offset - cardCount];
                if (cards[i].GetComponent<DeckCardDrag>() != null)
                {
                    cards[i].GetComponent<DeckCardDrag>().tutorialStepTarget = oldTutStates[i - offset - cardCount];
                }
                // The indicator is refreshed only when the slot has one, and only after the new id
                // is set.
                if (cards[i].GetComponent<HandCardController>().immActionIndicator != null)
                {
                    cards[i].GetComponent<HandCardController>().UpdateImmActionIndicator();
                }
            }
            else if (i - offset < 0)
            {
                cards[i].GetComponent<HandCardController>().cardId = oldCardIds[cardCount - offset + i];
                cards[i].GetComponent<HandCardController>().display = oldDisplayTypes[cardCount - offset + i];
                if (cards[i].GetComponent<DeckCardDrag>() != null)
                {
                    cards[i].GetComponent<DeckCardDrag>().tutorialStepTarget = oldTutStates[cardCount - offset + i];
                }
                if (cards[i].GetComponent<HandCardController>().immActionIndicator != null)
                {
                    cards[i].GetComponent<HandCardController>().UpdateImmActionIndicator();
                }
            }
            //normal case
            else
            {
                cards[i].GetComponent<HandCardController>().cardId = oldCardIds[i - offset];
                cards[i].GetComponent<HandCardController>().display = oldDisplayTypes[i - offset];
                if (cards[i].GetComponent<DeckCardDrag>() != null)
                {
                    cards[i].GetComponent<DeckCardDrag>().tutorialStepTarget = oldTutStates[i - offset];
                }
                if (cards[i].GetComponent<HandCardController>().immActionIndicator != null)
                {
                    cards[i].GetComponent<HandCardController>().UpdateImmActionIndicator();
                }
            }
            // Redrawn from the copied display mode, so a face-down card stays face-down wherever
            // it lands.
            if (cards[i].GetComponent<HandCardController>().display == HandCardController.DisplayType.Face)
            {
                cards[i].GetComponent<HandCardController>().ShowFace();
            }
            else
            {
                cards[i].GetComponent<HandCardController>().ShowBack();
            }
        }
    }

    /// <summary>
    /// Puts the hand and every slot back at the world positions recorded in Awake and leaves only
    /// slot 2 draggable; card ids are unchanged.
    /// </summary>
    public void ReturnAllToOriginalPositions()
    {
        transform.position = orginalPosition;
        for (int i = 0; i < maxHandSize; i++)
        {
            cards[i].transform.position = cardOriginalPosition[i];
        }
        cards[0].GetComponent<DeckCardDrag>().enabled = false;
        cards[1].GetComponent<DeckCardDrag>().enabled = false;
        cards[2].GetComponent<DeckCardDrag>().enabled = true;
    }

    /// <summary>
    /// Deactivates its own object before recording positions, so Start and Update do not run until
    /// something re-enables it. The hide loop runs over cards.Length rather than maxHandSize, so
    /// any extra slots are hidden and deactivated too.
    /// </summary>
    void Awake()
    {
        print("SmallScreenHandController.Start()");
        print("Disabling SmallScreenHandController.Start");
        gameObject.SetActive(false);

        orginalPosition = transform.position;

        cardOriginalPosition = new Vector3[maxHandSize];
        for (int i = 0; i < maxHandSize; i++)
        {
            cardOriginalPosition[i] = cards[i].transform.position;
        }

        for (int i = 0; i < cards.Length; i++)
        {
            HandCardController hcc = cards[i].GetComponent<HandCardController>();
            hcc.HideCard();
            cards[i].SetActive(false);
        }
    }

    void Update()
    {

    }
}
