using UnityEngine;

/// <summary>
/// Holds up to maxDeckSize player cards bought in the store until they are sent to the player deck.
/// </summary>
public class PurchasedPlayersDeckController : MonoBehaviour
{
    public static int maxDeckSize = 15;
    public GameObject[] cards;
    public int cardCount = 0;
    public GameObject audioSource;
    public GameObject zoom;

    public void CopyToZoom()
    {
        zoom.GetComponent<ZoomPanel>().DeleteAllCards();
        // Loops over maxDeckSize slots, so cards must hold at least 15 entries. Only active slots
        // are copied, face-up only if showing their face.
        for (int i = 0; i < PurchasedPlayersDeckController.maxDeckSize; i++)
        {
            if (cards[i].GetComponent<PurchasedPlayerDeckCardController>().isActiveAndEnabled)
            {
                zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<PurchasedPlayerDeckCardController>().cardId,
                    cards[i].GetComponent<PurchasedPlayerDeckCardController>().display == PurchasedPlayerDeckCardController.DisplayType.Face);
            }
        }
    }

    /// <summary>
    /// Fills the next free slot, so cards fill from index 0 with no gaps; adding past the array
    /// length throws.
    /// </summary>
    public void AddCard(int cardId)
    {
        PurchasedPlayerDeckCardController newCard = cards[cardCount].GetComponent<PurchasedPlayerDeckCardController>();
        newCard.cardId = cardId;
        newCard.ShowFace();
        cardCount++;
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.PlayerBuy);
    }

    // Iterate through the purchased player cards and send them to the PlayerDeck
    public void SendAllToPlayerDeck(DeckController deckController)
    {
        // Cards go to the player deck in purchase order, and the count resets only after all have
        // moved.
        for (int i = 0; i < cardCount; i++)
        {
            deckController.AddCard(cards[i].GetComponent<PurchasedPlayerDeckCardController>().cardId, true);
            cards[i].GetComponent<PurchasedPlayerDeckCardController>().HideCard();
        }
        cardCount = 0;
    }

    void Awake()
    {
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<PurchasedPlayerDeckCardController>().HideCard();
        }

        // If this component is enabled by default while SceneManager is loading in a new scene,
        // there is a chance that a subsequent mouse click may trigger the PlayerActivationCheck()
        // code and send the cards it has moved to send to the PlayerDeck.  To prevent that from
        // happening, disable the collider until the user has navigated to the Store screen.
        gameObject.GetComponent<BoxCollider>().enabled = false;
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
