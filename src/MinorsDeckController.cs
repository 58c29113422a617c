using UnityEngine;

/// <summary>
/// Keeps the live cards packed in slots 0 to cardCount - 1; slots past that carry cardId 0 and are
/// hidden.
/// </summary>
public class MinorsDeckController : MonoBehaviour
{
    /// <summary>
    /// Number of digital cards in the minors deck.
    /// </summary>
    public static int maxDeckSize = 30;

    /// <summary>
    /// Array of card objects making up the minors deck.
    /// </summary>
    public GameObject[] cards;

    /// <summary>
    /// Number of different cards in the minors deck.
    /// </summary>
    public int cardCount;

    /// <summary>
    /// Reference to the dialog object that allows the player to 
    /// choose a card to remove.
    /// </summary>
    public GameObject cardSelectionDialog;

    /// <summary>
    /// Copy the references to the cards in the minors deck into
    /// the card selection dialog so that a card can be removed.
    /// </summary>
    public void CopyToCardSelectionDialog()
    {
        // Start fresh.
        cardSelectionDialog.GetComponent<CardSelectionPanel>().DeleteAllCards();

        // Copy the references.
        for (int i = 0; i < maxDeckSize; i++)
        {
            // Slots holding cardId 0 or an inactive object are empty and are left out of the
            // dialog.
            if ((cards[i].GetComponent<MinorsCardController>().cardId != 0)
                && (cards[i].gameObject.activeInHierarchy))
            {
                cardSelectionDialog.GetComponent<CardSelectionPanel>().AddCard(
                    cards[i].GetComponent<MinorsCardController>().cardId,
                    (cards[i].GetComponent<MinorsCardController>().display ==
                    MinorsCardController.DisplayType.Face));
            }
        }
    }

    /// <summary>
    /// Delete the cards with the given card Ids from the deck.
    /// </summary>
    /// <param name="cardIds">Array of card Ids.</param>
    public void DeleteCards(int[] cardIds)
    {
        // Remove each card from the deck, moving that card to the end
        // of the deck and then hiding that card.
        for (int i = 0; i < cardIds.Length; i++)
        {
            // Find the indicated card.
            bool found = false;
            // Only the first cardCount slots are searched, so an id already moved past the live
            // range is never matched again.
            int index = -1;
            for (int j = 0; j < cardCount && !found; j++)
            {
                // An id not in the deck is skipped without error; a duplicate id in cardIds
                // removes one more matching copy if there is one.
                if (cards[j].GetComponent<MinorsCardController>().cardId == cardIds[i])
                {
                    found = true;
                    index = j;
                }
            }

            // If the card was found, pull it out of its spot in the deck.
            if (found)
            {
                // Move the card at the end of the deck to the spot of the deleted card.
                int cardId = cards[cardCount - 1].GetComponent<MinorsCardController>().cardId;
                // Swap with the last live slot so the live cards stay packed; for cardCount 5 and
                // a match at index 1, slot 4's id moves to slot 1 and slot 4 is cleared.
                cards[cardCount - 1].GetComponent<MinorsCardController>().cardId = cardIds[i];

                // Move the deleted card to end of the deck.
                cards[index].GetComponent<MinorsCardController>().cardId = cardId;
                // The slot that took the last card's id is redrawn so its texture matches its new
                // id.
                cards[index].GetComponent<MinorsCardController>().ShowFace();

                // Hide the card at the end of the deck.
                cards[cardCount - 1].GetComponent<MinorsCardController>().HideCard();
                // Zeroing the id marks the slot as empty for CopyToCardSelectionDialog.
                cards[cardCount - 1].GetComponent<MinorsCardController>().cardId = 0;

                // When the match is the last live slot, index equals cardCount - 1 and the slot is
                // simply cleared.
                cardCount--;
            }
        }
    }

    /// <summary>
    /// Copy the references to the cards in the minors deck into
    /// the zoom panel.
    /// </summary>
    public void CopyToZoom()
    {
        // Start fresh.
        cardSelectionDialog.GetComponent<ZoomPanel>().DeleteAllCards();

        // Copy the references.
        for (int i = 0; i < maxDeckSize; i++)
        {
            // Only the enabled-state test is used here, so a live card with id 0 would still be
            // copied.
            if (cards[i].GetComponent<MinorsCardController>().isActiveAndEnabled)
            {
                cardSelectionDialog.GetComponent<ZoomPanel>().AddCard(
                    cards[i].GetComponent<MinorsCardController>().cardId,
                    (cards[i].GetComponent<MinorsCardController>().display ==
                    MinorsCardController.DisplayType.Face));
            }
        }
    }

    /// <summary>
    /// Add a card to the minors deck.
    /// </summary>
    /// <param name="cardId">Id of the card to add.</param>
    public void AddCard(int cardId)
    {
        // Update the card Id and display the card face.
        MinorsCardController cardController = cards[cardCount].GetComponent<MinorsCardController>();
        // No bounds check: a call when cardCount already equals cards.Length throws an index
        // exception.
        cardController.cardId = cardId;
        cardController.ShowFace();

        // Increment the count of cards.
        cardCount++;
    }

    /// <summary>
    /// Clear all cards from the minors deck.
    /// </summary>
    public void Clear()
    {
        // Hide all cards.
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<MinorsCardController>().cardId = 0;
            cards[i].GetComponent<MinorsCardController>().HideCard();
        }

        // The count is reset after every slot has been cleared, so AddCard starts again at slot 0.
        cardCount = 0;
    }

    // Use this to initialize the object before all of its methods execute.
    void Awake()
    {
        // Hide all cards.
        for (int i = 0; i < cards.Length; i++)
        {
            // Awake hides every slot before any Start runs, so the pile begins empty on screen.
            cards[i].GetComponent<MinorsCardController>().HideCard();
        }
    }

    // Start is called before the first frame update.
    void Start()
    {

    }

    // Update is called once per frame.
    void Update()
    {

    }
}
