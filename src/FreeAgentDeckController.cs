/*
 * Manages the free-agent draw deck as a fixed pool of card objects. The first cardCount entries
 * are the live cards, and index cardCount - 1 is the top. PrepareDeck fills the pool with the base
 * id range plus the range of each enabled expansion, then shuffles. Awake calls PrepareDeck except
 * when a network game is being resumed. Each dealing method takes cards from the top:
 * DealToFreeAgentHand fills empty hand slots, DealToPlayerDeck draws at random while holding back
 * a listed set of ids, and DealToReplaceGamble waits for each card's animation. RemoveCards moves
 * matching ids to the top and drops them, and GetCardIds and SetCardIds read and write ids in slot
 * order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreeAgentDeckController : MonoBehaviour
{
  /// <summary>
  /// AddCard indexes cards[cardCount] without a bounds check, so the pool must hold at least as
  /// many objects as PrepareDeck can add: 60 base cards plus up to 75 from expansions.
  /// </summary>
  public GameObject[] cards;
  /// <summary>
  /// Number of live cards; entries from index cardCount onward are hidden spares.
  /// </summary>
  public int cardCount;
  public GameObject gameController;
    
  public int[] GetCardIds()
  {
    List<int> cardIds =  new List<int>(15);
    for (int i = 0; i < cards.Length; i++)
    {
      // Scans the whole array, not just cardCount, and keeps only active cards with a nonzero id;
      // 0 is the id DeleteAllCards leaves in cleared slots.
      if (cards[i].GetComponent<FreeAgentDeckCardController>().isActiveAndEnabled
         && cards[i].GetComponent<FreeAgentDeckCardController>().cardId != 0)
      {
        cardIds.Add(cards[i].GetComponent<FreeAgentDeckCardController>().cardId);
      }
    }
    return cardIds.ToArray();
  }
    
  public void SetCardIds(int[] cardIds)
  {
    // Writes ids in order from index 0 without changing cardCount or visibility; an array longer
    // than cards throws IndexOutOfRangeException.
    for (int i = 0; i < cardIds.Length; i++)
    {
        cards[i].GetComponent<FreeAgentDeckCardController>().cardId = cardIds[i];
    }
  }
    
  public void Shuffle()
  {
    // Fisher-Yates shuffle over the live cards. The integer overload of Random.Range excludes its
    // upper bound, so i + 1 lets index i swap with itself; only ids move, not objects.
    for (int i = cardCount - 1; i > 0; i--)
    {
      int j = Random.Range(0, i + 1);
      int tempCardId = cards[j].GetComponent<FreeAgentDeckCardController>().cardId;
      cards[j].GetComponent<FreeAgentDeckCardController>().cardId = cards[i].GetComponent<FreeAgentDeckCardController>().cardId;
      cards[i].GetComponent<FreeAgentDeckCardController>().cardId = tempCardId;
    }
  }

  public void DeleteAllCards()
  {
    // Only the first cardCount entries are hidden and zeroed.
    for (int i = cardCount - 1; i >= 0; i--)
    {
      cards[i].GetComponent<FreeAgentDeckCardController>().HideCard();
      cards[i].GetComponent<FreeAgentDeckCardController>().cardId = 0;
    }
    cardCount = 0;
  }
    
  public void RemoveCards(int[] cardIds)
  {
    for (int i = 0; i < cardIds.Length; i++)
    {
      bool found = false;
      int foundIndex = -1;
      // Finds the first live slot holding the id; ids that are not found are skipped silently.
      for (int j = 0; j < cardCount && !found; j++)
      {
        if (cards[j].GetComponent<FreeAgentDeckCardController>().cardId == cardIds[i])
        {
          found = true;
          foundIndex = j;
        }
      }
      if (found)
      {
        // Swaps with the top and drops it. For example, with live ids [5, 8, 9], removing 5 puts 9
        // in slot 0, leaves 5 in the hidden slot 2 and leaves live ids [9, 8].
        int tempCardId = cards[cardCount - 1].GetComponent<FreeAgentDeckCardController>().cardId;
        cards[cardCount - 1].GetComponent<FreeAgentDeckCardController>().cardId = cardIds[i];
        cards[foundIndex].GetComponent<FreeAgentDeckCardController>().cardId = tempCardId;
        cards[cardCount - 1].GetComponent<FreeAgentDeckCardController>().HideCard();
        cardCount--;
      }
    }
  }
    
  public void AddCard(int cardId)
  {
    // The next spare slot becomes the new top and is shown face down.
    FreeAgentDeckCardController newCard = cards[cardCount].GetComponent<FreeAgentDeckCardController>();
    newCard.cardId = cardId;
    newCard.ShowBack();
    cardCount++;    
  }
    
  public void DealToFreeAgentHand()
  {
    FreeAgentHandController freeAgentHand = gameController.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>();
    Debug.Log("FreeAgentDeckController - DealToFreeAgentHand() - maxHandSize = " + freeAgentHand.maxHandSize);
    for (int i = 0; i < freeAgentHand.maxHandSize; i++)
    {
      // Dealing stops early once the deck is empty, leaving the remaining hand slots empty.
      if (cardCount == 0)
      {
        return;
      }
      // Only empty (inactive) hand slots get a card. If AddCard returns false because the hand is
      // full, the deck card stays on top.
      if (!freeAgentHand.cards[i].GetComponent<FreeAgentHandCardController>().isActiveAndEnabled)
      {
        if (freeAgentHand.AddCard(cards[cardCount - 1].GetComponent<FreeAgentDeckCardController>()))
        {
          cards[cardCount - 1].GetComponent<FreeAgentDeckCardController>().HideCard();
          cardCount--;
        }
      }
    }
  }
    
  /// <summary>
  /// Draws random cards, but never one of the listed ids while more than one card remains. If every
  /// remaining card is on that list, any of them may be drawn.
  /// </summary>
  public void DealToPlayerDeck(int numCards, DeckController deckController)
  {
    ArrayList specialCardIds = new ArrayList();
    specialCardIds.Add(163);
    specialCardIds.Add(164);
    specialCardIds.Add(168);
    specialCardIds.Add(178);
    specialCardIds.Add(175);
    specialCardIds.Add(158);
    specialCardIds.Add(155);
    specialCardIds.Add(156);
    for (int i = 0; i < numCards; i++)
    {
      if (cardCount == 0)
      {
        return;
      }
      // Get a random card unless this is a special card and there are more than 1 cards
      int j = 0;
      if (cardCount > 1)
      {
        bool foundvalidChoice = true;
        for (int k = 0; k < cardCount; k++)
        {
          if (!specialCardIds.Contains(cards[k].GetComponent<FreeAgentDeckCardController>().cardId))
          {
            foundvalidChoice = false;
          }
        }
        // Only when every card is special; otherwise the loop below draws.
        if (foundvalidChoice)
        {
          j = Random.Range(0, cardCount);
        }
        // Redraws until it picks a card that is not on the list. The loop ends because the check
        // above found at least one such card.
        while (!foundvalidChoice)
        {
          j = Random.Range(0, cardCount);
          if (!specialCardIds.Contains(cards[j].GetComponent<FreeAgentDeckCardController>().cardId))
          {
            foundvalidChoice = true;
          }
        }
        // Unlike the other methods, this swaps whole GameObjects in the array rather than ids, so
        // the chosen card becomes the top before it is dealt.
        GameObject tempCard = cards[cardCount - 1];
        cards[cardCount - 1] = cards[j];
        cards[j] = tempCard;      
      }
      deckController.AddCard(cards[cardCount - 1].GetComponent<FreeAgentDeckCardController>().cardId, false);
      cards[cardCount - 1].GetComponent<FreeAgentDeckCardController>().HideCard();
      cardCount--;
    }
  }
    
  public IEnumerator DealToReplaceGamble(int numCards, ReplaceGambleController replaceGambleController)
   {
    for (int i = 0; i < numCards; i++)
    {
      if (cardCount == 0)
      {
        yield break;
      }
      // The replace-gamble controller's add coroutine finishes before this card is hidden and the
      // next one is dealt.
      yield return gameController.GetComponent<GameControlScript>().StartCoroutine(replaceGambleController.AddCard(cards[cardCount - 1].GetComponent<FreeAgentDeckCardController>().cardId, true, true));
      cards[cardCount - 1].GetComponent<FreeAgentDeckCardController>().HideCard();
      cardCount--;
    }
  }
    
  public void PrepareDeck()
  {
    // Start by deleting any cards in the deck
    DeleteAllCards();
            
    // If no GameSettings object exists, every expansion check below fails and the deck holds only
    // the base cards.
    GameObject gameSettingsObject = GameObject.Find("GameSettings");

    // Add base cards
    for (int i = 61; i <= 120; i++)
    {
      AddCard(i);
    }
            
    // Add cards from any expansions
    if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Tutorial")
    {
      if (gameSettingsObject != null && gameSettingsObject.GetComponent<GameSettings>().expansion1Used)
      {
        // Add cards from expansion 1
        for (int i = 151; i <= 180; i++)
        {
          AddCard(i);
        }
      }
      if (gameSettingsObject != null && gameSettingsObject.GetComponent<GameSettings>().expansion2Used)
      {
        // Add cards from expansion 2
        for (int i = 136; i <= 150; i++)
        {
          AddCard(i);
        }
      }
      if (gameSettingsObject != null && gameSettingsObject.GetComponent<GameSettings>().expansion3Used)
      {
        // Add cards from expansion 3
        for (int i = 181; i <= 195; i++)
        {
        // Ignore Bobby Fischer and Sherlock Holmes for Solo Standard Mode games of expansion 3 (all others were already preconfigured as Adrenaline = 0
          if (gameSettingsObject != null)
          {
            // In Solo Standard games, ids 184 and 191 are left out, so this expansion adds 13
            // cards instead of 15.
            if (!(gameSettingsObject.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.SoloStandard &&
              (i == 184 || i == 191)))
            {
              AddCard(i);
            }
          }
        }
      }
      if (gameSettingsObject != null && gameSettingsObject.GetComponent<GameSettings>().expansion4Used)
      {
        // Add cards from expansion 4
        for (int i = 196; i <= 210; i++)
        {
          AddCard(i);
        }
      }
    }
            
    // Need to shuffle
    Shuffle();    
  }

  void Awake()
  {
    Debug.Log("FreeAgentDeckController() - Preparing free agent deck.");
    GameObject gameSettingsObject = GameObject.Find("GameSettings");
    // The deck is prepared unless GameSettings exists, the launch type is Resume and the game type
    // is Network; any other combination rebuilds it.
    if (gameSettingsObject == null
      || ((gameSettingsObject.GetComponent<GameSettings>().launchType != GameSettings.LaunchTypes.Resume)
      || gameSettingsObject.GetComponent<GameSettings>().gameType != GameTypeButton.GameTypes.Network)
      )
    {
        this.PrepareDeck();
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
