using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/*
 * \brief Maintains a collection of cloned card object
 * 
 * Children are CloneCardController objects
 * This is meant a way to temporarily replicate a deck that user might want to 
 * draw from.  It can also be used to temporarily place cards together (like
 * discarded cards) 
 */
public class CloneController : MonoBehaviour {

	/// <summary>
	/// Slot order is pile order; the last filled slot, at cardCount minus one, is the top card.
	/// </summary>
	public GameObject[] cards;
	public static int maxReplaceGambleSize = 3;		// The max expected size of the Gamble Deck
	public int cardCount;
	public GameObject discards;
	public GameObject gameController;
	public GameObject zoom;
	public GameObject freeAgentDeck;

	public int GetTopCardId()
	{
		// Returns zero when the pile is empty, the same value used for an empty slot.
		int id = 0;

		if (cardCount > 0)
		{
			id = cards[cardCount - 1].GetComponent<CloneCardController>().cardId;
		}

		return id;
	}

	public IEnumerator MoveToDiscards()
	{
		// Both moves expect exactly one card; any other count pauses the editor.
		if (cardCount != 1)
			Debug.Break();

		CloneCardController cardToPlay = cards[0].GetComponent<CloneCardController>();

		// Move towards the destination
		List<Vector3> destPositions = new List<Vector3>();
		// The card first rises to a height of 20 at its own x and z, then travels to the target,
		// so it passes over other cards.
		Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x,
										20f,
										cardToPlay.gameObject.transform.position.z);
		destPositions.Add(position);
		// Slot 14 of the discards pile is used as the landing point.
		position = discards.GetComponent<DiscardsController>().cards[14].transform.position;
		destPositions.Add(position);

		// Move and turn towards the destination
		yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions));

		cards[0].GetComponent<CloneCardController>().HideCard();
		cardCount--;

		// Reset card back to original values
		cardToPlay.gameObject.SetActive(true);
		// The object is briefly reactivated so its position can be reset to where the animator
		// first recorded it, ready for reuse.
		cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;
		cardToPlay.gameObject.SetActive(false);
	}

    public IEnumerator DeleteTopCard()
    {
        if (cardCount != 1)
            Debug.Break();

		CloneCardController cardToPlay = cards[0].GetComponent<CloneCardController>();

		// Move towards the destination
		List<Vector3> destPositions = new List<Vector3>();
		Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x,
										20f,
										cardToPlay.gameObject.transform.position.z);
		destPositions.Add(position);
		position = freeAgentDeck.GetComponent<FreeAgentDeckController>().cards[0].transform.position;
		destPositions.Add(position);

		// Move and turn towards the destination
		yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions));

        // With the single-card precondition this slot is the same as slot 0 animated above.
        cards[cardCount - 1].GetComponent<CloneCardController>().HideCard();
        cards[cardCount - 1].GetComponent<CloneCardController>().cardId = 0;
        cardCount--;

		// Reset card back to original values
		cardToPlay.gameObject.SetActive(true);
		cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;
		cardToPlay.gameObject.SetActive(false);
	}

    public void CopyToZoom()
    {
		zoom.GetComponent<ZoomPanel>().DeleteAllCards();
		// Only the first maxReplaceGambleSize slots are read, so cards beyond slot 2 never reach
		// the zoom view.
		for (int i = 0; i < maxReplaceGambleSize; i++)
		{
            // Hidden slots are inactive, so only shown cards are copied, each keeping face-up or
            // face-down.
            if (cards[i].GetComponent<CloneCardController>().isActiveAndEnabled == true)
            {			
				zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<CloneCardController>().cardId,
									cards[i].GetComponent<CloneCardController>().display == CloneCardController.DisplayType.Face);
			}
		}
    }

    public void Show(bool showFaceUp)
    {
		for (int i = 0; i < maxReplaceGambleSize; i++)
		{
			if (cards[i].GetComponent<CloneCardController>().isActiveAndEnabled == true)
			{
				if (showFaceUp == true)
					cards[i].GetComponent<CloneCardController>().ShowFace();
				else
					cards[i].GetComponent<CloneCardController>().ShowBack();
			}
		}
	}

    /// <summary>
    /// Clears the first three slots, then fills from slot 0 face up; more ids than slots throws an
    /// index error.
    /// </summary>
    public void AddCards (int[] cardIds)
    {
		// Remove any leftover cards
		for (int i = maxReplaceGambleSize - 1; i >= 0 ; i--)
		{
			cards[i].GetComponent<CloneCardController>().HideCard();
            cards[i].GetComponent<CloneCardController>().cardId = 0;
		}
		cardCount = 0;

		for (int i = 0; i < cardIds.Length; i++)
		{
			AddCard(cardIds[i], true);
		}


	}

	public void AddCard(int cardId, bool showFaceUp)
    {
		// No bounds check: calling this when cardCount equals cards.Length throws.
		CloneCardController cardController = cards[cardCount].GetComponent<CloneCardController>();

		cardController.cardId = cardId;

		if (showFaceUp == true)
			cardController.ShowFace();
		else
			cardController.ShowBack();

		cardCount++;
	}

	public void DeleteAllCards()
    {
		for (int i = cardCount - 1; i >= 0; i--)
		{
			cards[i].GetComponent<CloneCardController>().HideCard();
            cards[i].GetComponent<CloneCardController>().cardId = 0;
		}
		cardCount = 0;
	}


	void Awake()
    {
		// All slots start hidden so cardCount of zero matches what is shown.
		for (int i = 0; i < cards.Length; i++)
		{
			cards[i].GetComponent<CloneCardController>().HideCard();
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
