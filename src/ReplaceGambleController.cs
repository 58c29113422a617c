/*
 * Manages up to three replace-gamble card slots, filled from index 0 upward, with cardCount as the
 * next free slot. AddCard fills a slot; MoveToDiscards sends the single card to the discards and
 * DeleteTopCard sends it to the free agent deck, both after an animated move. CopyToZoom copies
 * the visible slots to the zoom panel, and Show flips every active slot face up or face down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReplaceGambleController : MonoBehaviour
{
    public static int maxReplaceGambleSize = 3;
    public GameObject[] cards;
    public int cardCount = 0;
    public GameObject discards;
    public GameObject gameController;
    public GameObject zoom;
    public GameObject freeAgentDeck;

    /// <summary>
    /// Returns the id in the last filled slot, or 0 when empty; with cardCount 2 it reads cards[1].
    /// </summary>
    public int GetTopCardId()
    {
        int cardId = 0;
        if (cardCount > 0)
        {
            cardId = cards[cardCount - 1].GetComponent<ReplaceGambleCardController>().cardId;
        }
        return cardId;
    }

    public IEnumerator MoveToDiscards()
    {
        // Expects exactly one card; otherwise the editor is paused, and the method then still
        // continues with slot 0.
        if (cardCount != 1)
        {
            Debug.Break();
        }
        #region Card to be played starts here
        ReplaceGambleCardController cardToPlay = cards[0].GetComponent<ReplaceGambleCardController>();
        #endregion
        #region Card animation
        List<Vector3> destPositions = new List<Vector3>();
        // The path has two waypoints: the card is first raised to height 20 above where it lies,
        // then moved to the position of the discards' slot 14.
        Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x, 20f, cardToPlay.gameObject.transform.position.z);
        destPositions.Add(position);
        position = discards.GetComponent<DiscardsController>().cards[14].transform.position; ;
        destPositions.Add(position);
        yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions, null));
        // The card is added to the discards only after the move has finished, so it does not
        // appear there mid-flight.
        discards.GetComponent<DiscardsController>().AddCard(cardToPlay.cardId, true);
        cards[0].GetComponent<ReplaceGambleCardController>().HideCard();
        cardCount--;
        #endregion
        #region Hide now that card has moved to discards
        // Slot objects are reused, so the card is put back at the animator's start position and
        // left inactive for the next AddCard.
        cardToPlay.gameObject.SetActive(true);
        cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;
        cardToPlay.gameObject.SetActive(false);
        #endregion
    }

    public IEnumerator DeleteTopCard()
    {
        if (cardCount != 1)
        {
            Debug.Break();
        }
        #region Card to be played starts here
        ReplaceGambleCardController cardToPlay = cards[0].GetComponent<ReplaceGambleCardController>();
        #endregion
        #region Card animation
        List<Vector3> destPositions = new List<Vector3>();
        Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x, 20f, cardToPlay.gameObject.transform.position.z);
        destPositions.Add(position);
        position = freeAgentDeck.GetComponent<FreeAgentDeckController>().cards[0].transform.position; ;
        destPositions.Add(position);
        yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions, null));
        // With cardCount 1 this is slot 0, the card just animated; its id is cleared instead of
        // being passed on to another pile.
        cards[cardCount - 1].GetComponent<ReplaceGambleCardController>().HideCard();
        cards[cardCount - 1].GetComponent<ReplaceGambleCardController>().cardId = 0;
        cardCount--;
        #endregion
        #region Hide now that card has moved to the free agent deck
        cardToPlay.gameObject.SetActive(true);
        cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;
        cardToPlay.gameObject.SetActive(false);
        #endregion
    }

    public void CopyToZoom()
    {
        zoom.GetComponent<ZoomPanel>().DeleteAllCards();
        // Only active slots are copied, and the zoom panel gets a face-up flag only for slots
        // whose display is Face.
        for (int i = 0; i < ReplaceGambleController.maxReplaceGambleSize; i++)
        {
            if (cards[i].GetComponent<ReplaceGambleCardController>().isActiveAndEnabled)
            {
                zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<ReplaceGambleCardController>().cardId,
                    cards[i].GetComponent<ReplaceGambleCardController>().display == ReplaceGambleCardController.DisplayType.Face);
            }
        }
    }

    public IEnumerator Show(bool showFaceUp)
    {
        for (int i = 0; i < ReplaceGambleController.maxReplaceGambleSize; i++)
        {
            if (cards[i].GetComponent<ReplaceGambleCardController>().isActiveAndEnabled)
            {
                if (showFaceUp)
                {
                    // Each face is shown without animation, so every awaited ShowFace completes at
                    // once; inactive slots are skipped.
                    yield return gameController.GetComponent<GameControlScript>().StartCoroutine(cards[i].GetComponent<ReplaceGambleCardController>().ShowFace(false));
                }
                else
                {
                    cards[i].GetComponent<ReplaceGambleCardController>().ShowBack();
                }
            }
        }
    }
    /// <summary>
    /// cardCount must be below the number of slots, since it indexes the slot to fill.
    /// </summary>
    public IEnumerator AddCard(int cardId, bool showFaceUp, bool animate)
    {
        ReplaceGambleCardController newCard = cards[cardCount].GetComponent<ReplaceGambleCardController>();
        newCard.cardId = cardId;
        if (showFaceUp)
        {
            yield return gameController.GetComponent<GameControlScript>().StartCoroutine(newCard.ShowFace(animate));
        }
        else
        {
            newCard.ShowBack();
        }
        // The count rises only after the face is shown, so while the animation runs GetTopCardId
        // still reports the previous top card.
        cardCount++;
    }

    public void DeleteAllCards()
    {
        // Every filled slot is hidden and its id reset to 0, from the top down, so the controller
        // is empty again.
        for (int i = cardCount - 1; i >= 0; i--)
        {
            cards[i].GetComponent<ReplaceGambleCardController>().HideCard();
            cards[i].GetComponent<ReplaceGambleCardController>().cardId = 0;
        }
        cardCount = 0;
    }

    private void Awake()
    {
        // All slots are hidden at load, not only those counted by cardCount.
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<ReplaceGambleCardController>().HideCard();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
