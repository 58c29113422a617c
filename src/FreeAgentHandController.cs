/*
 * Holds the free-agent hand as a fixed row of maxHandSize slots, each a
 * FreeAgentHandCardController. A slot is empty when its object is inactive, and cardCount counts
 * the filled slots. AddCard fills the first empty slot, GetCard and GetLowestCostFreeAgent scan
 * the slots, CopyToZoom mirrors the filled slots into the zoom panel, and Shift rotates ids for
 * the swipe control. AIBuyFreeAgent animates an AI purchase, moves the card into the purchased
 * deck, spends its cost, refills the hand from the deck and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreeAgentHandController : MonoBehaviour
{
  /// <summary>
  /// Must have at least maxHandSize entries, since the loops index up to that bound.
  /// </summary>
  public GameObject[] cards;
  /// <summary>
  /// Kept in step by AddCard and by decrements elsewhere, such as AIBuyFreeAgent.
  /// </summary>
  public int cardCount = 0;
  public GameObject cardDictionary;
  public GameObject zoom;
  public GameObject purchasedPlayersDeck;
  public GameObject audioSource;
  public GameObject gameController;
  public GameObject freeAgentDeck;
  public int maxHandSize = 6;

  public void CopyToZoom()
  {
    zoom.GetComponent<ZoomPanel>().DeleteAllCards();
    for (int i = 0; i < maxHandSize; i++)

    {
      if (cards[i].GetComponent<FreeAgentHandCardController>().isActiveAndEnabled) 
      {
        // Passes the card id and whether the card is currently face up.
        zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<FreeAgentHandCardController>().cardId, cards[i].GetComponent<FreeAgentHandCardController>().display == FreeAgentHandCardController.DisplayType.Face);
      }
    }
  }

  public FreeAgentHandCardController GetCard(int cardId)
  {
    bool found = false;
    FreeAgentHandCardController foundCard = null;
    for (int i = 0; i < maxHandSize && !found; i++)
    {
      // Matches on id alone, checking slots in order, without checking visibility; returns the
      // first match or null.
      if (cards[i].GetComponent<FreeAgentHandCardController>().cardId == cardId)
      {
        foundCard = cards[i].GetComponent<FreeAgentHandCardController>();
        found = true;
      }
    }
    return foundCard;
  }

  public bool AddCard(FreeAgentDeckCardController card)
  {
    // The hand is full once cardCount reaches maxHandSize; false tells the caller to keep the deck
    // card.
    if (cardCount >= maxHandSize)
    {
      print("Hand is full. Cannot add more cards");
      return false;
    }
    else
    {
      // Find the next available slot  
      int availableCardSlot = -1;
      // Takes the first inactive slot. This relies on cardCount matching the active slots;
      // otherwise availableCardSlot could stay -1.
      for (int i = 0; i < maxHandSize && availableCardSlot == -1; i++)
      {
        if (!cards[i].GetComponent<FreeAgentHandCardController>().isActiveAndEnabled)
        {
          availableCardSlot = i;
        }
      }
      // Add the card         
      FreeAgentHandCardController cardController = cards[availableCardSlot].GetComponent<FreeAgentHandCardController>();
      cardController.cardId = card.cardId;
      cardCount++;
      // ShowFace also reactivates the slot, which marks it as filled.
      cardController.ShowFace();
      return true;
    }
  }
    
  public int GetLowestCostFreeAgent()
  {
    // 999 comes back when no slot is active.
    int lowestCost = 999;
    for (int i = 0; i < maxHandSize; i++)
    {
      if (cards[i].GetComponent<FreeAgentHandCardController>().isActiveAndEnabled && cardDictionary.GetComponent<CardDictionaryController>().GetCost(cards[i].GetComponent<FreeAgentHandCardController>().cardId) < lowestCost)
      {
        lowestCost = cardDictionary.GetComponent<CardDictionaryController>().GetCost(cards[i].GetComponent<FreeAgentHandCardController>().cardId);
      }
    }
    return lowestCost;
  }

  void Awake()
  {
        // All slots start hidden, which matches the initial cardCount of 0.
        for (int i = 0; i < cards.Length; i++)
        {
            FreeAgentHandCardController cardController = cards[i].GetComponent<FreeAgentHandCardController>();
            cardController.HideCard();
            cards[i].SetActive(false);
        }
    }

    // Shift cards over to show the hidden cards
    public void Shift(int offset)
    {
        // Rotates ids over the first cardCount slots, indexing a snapshot with wraparound. For
        // example, with cardCount 6 and offset 1, slot 0 takes the id from snapshot slot 5.
        int[] handCardIds = new int[maxHandSize];
        // The ids are copied first so that the writes below never read an id that was already
        // overwritten.
        for (int i = 0; i < maxHandSize; i++)
        {
            handCardIds[i] = cards[i].GetComponent<FreeAgentHandCardController>().cardId;
        }

        for (int j = 0; j < cardCount; j++)
        {
            // Wraps the source index in either direction. For example, with cardCount 4 and offset
            // -1, slot 3 reads 3 + 1 = 4, which is past the end and wraps to snapshot slot 0. This
            // holds for offsets smaller in size than cardCount.
            if ((j - offset) > (cardCount - 1))
            {
                cards[j].GetComponent<FreeAgentHandCardController>().cardId = handCardIds[j - offset - cardCount];
            }
            else if ((j - offset) < 0)
            {
                cards[j].GetComponent<FreeAgentHandCardController>().cardId = handCardIds[cardCount - offset + j];
            }
            else
            {
                cards[j].GetComponent<FreeAgentHandCardController>().cardId = handCardIds[j - offset];
            }
            // The face texture is refreshed for the slot's new id.
            cards[j].GetComponent<FreeAgentHandCardController>().ShowFace();
        }
    }

    public IEnumerator AIBuyFreeAgent(FreeAgentHandCardController card)
  {
    if (card != null)
    {
      PurchasedPlayersDeckController purchasedPlayerDeckController  = purchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController>();
      // Targets slot 14 of the purchased deck at height 20, the same height MoveTo lifts the card
      // to.
      Vector3 destPosition = new Vector3(purchasedPlayerDeckController.cards[14].transform.position.x, 20, purchasedPlayerDeckController.cards[14].transform.position.z);
      yield return StartCoroutine(card.MoveTo(destPosition));
      audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);        
      // After the animation, the card jumps back to the ObjectAnimator start position so the slot
      // is in place when hidden.
      card.transform.position = card.GetComponent<ObjectAnimator>().startPosition;
      purchasedPlayerDeckController.AddCard(card.cardId);
      card.HideCard();
      // cardCount must drop before DealToFreeAgentHand, or AddCard could reject the refill as a
      // full hand. HideCard leaves cardId intact, so the cost lookup on the next line still works.
      gameController.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().cardCount--;   
      gameController.GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend -= cardDictionary.GetComponent<CardDictionaryController>().GetCost(card.cardId);
      freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToFreeAgentHand(); 
      // The game is saved only after the points are spent and the hand is refilled.
      gameController.GetComponent<SaveRestoreGame>().SaveGame();   
    }
  }
  
	// Use this for initialization
	void Start ()
  {
  }

	// Update is called once per frame
	void Update ()
  {
		
	}
}
