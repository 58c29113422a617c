using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Discard pile kept as a fixed array of slot objects, where slots 0 to cardCount-1 hold the cards
/// in order and the last filled slot is the top card.
/// </summary>
public class DiscardsController : MonoBehaviour
{
  /// <summary>
  /// Capacity of the card slot array; every loop that scans by isActiveAndEnabled runs over exactly
  /// this many slots, so cards must hold at least 15 entries.
  /// </summary>
  public static int maxDiscardsSize = 15;

  public GameObject[] cards;
  public int cardCount;
  public GameObject dugout;
  public GameObject gameController;
  public GameObject cardDictionary;
  public GameObject zoom;
  public GameObject clone;
  public GameObject freeAgentDeck;
  public bool useRoundel;
  public GameObject roundel;

  /// <summary>
  /// Shows the buy total on the roundel only while the pile has cards, for example "7$" for face-up
  /// cards worth 3 and 4; the roundel is left untouched when useRoundel is false.
  /// </summary>
  public void UpdateRoundel()
  {
    if (useRoundel)
    {
      if (cardCount > 0)
      {
        roundel.GetComponentInChildren<TextMesh>().text = GetBuyPoints().ToString() + "$";
        roundel.SetActive(true);
      }
      else
      {
        roundel.SetActive(false);
      }
    }
  }

  // get the cards in the discard pile
  public int[] GetCards()
  {
    ArrayList cardsList = new ArrayList();
    // This scans every slot by active state instead of stopping at cardCount, so a card hidden by
    // another path is skipped even when it lies below cardCount.
    for (int i = 0; i < maxDiscardsSize; i++)
    {
      if (cards[i].GetComponent<DiscardsCardController>().isActiveAndEnabled)
      {
        cardsList.Add(cards[i].GetComponent<DiscardsCardController>().cardId);
      }
    }
    // ArrayList holds boxed ints; ToArray with typeof(int) unboxes them into a plain int array,
    // and an empty pile gives an empty array.
    return (int[])cardsList.ToArray(typeof(int));
  }

  /// <summary>
  /// Get the number of cyborgs in the discard pile
  /// </summary>
  /// <param name="checkTopCard">True - check the top card; otherwise, do not</param>
  /// <returns></returns>
  public int GetCyborgCount(bool checkTopCard)
  {
    int cyborgCount = 0;
    // Leaving out the top card means counting only slots 0 to cardCount-2; with one card or none
    // the count stays 0 because the loop is guarded by countCardsToCheck > 0.
    int countCardsToCheck = cardCount;
    if (!checkTopCard)
    {
      countCardsToCheck = cardCount - 1;
    }
    if (countCardsToCheck > 0)
    {
      for (int i = 0; i < countCardsToCheck; i++)
      {
        if (cardDictionary.GetComponent<CardDictionaryController>().GetPlayerType(cards[i].GetComponent<DiscardsCardController>().cardId) == CardController.PlayerTypes.Cyborg)
        {
          cyborgCount++;
        }
      }
    }
    return cyborgCount;
  }

  /// <summary>
  /// Get the number of NATURALS in the discard pile
  /// </summary>
  /// <param name="checkTopCard">True - check the top card; otherwise, do not</param>
  /// <returns></returns>
  public int GetNaturalCount(bool checkTopCard)
  {
    int naturalCount = 0;
    int countCardsToCheck = cardCount;
    if (!checkTopCard)
    {
      countCardsToCheck = cardCount - 1;
    }
    if (countCardsToCheck > 0)
    {
      for (int i = 0; i < countCardsToCheck; i++)
      {
        if (cardDictionary.GetComponent<CardDictionaryController>().GetPlayerType(cards[i].GetComponent<DiscardsCardController>().cardId) == CardController.PlayerTypes.Natural)
        {
          naturalCount++;
        }
      }
    }
    return naturalCount;
  }

  // copy the discard pile into the zoom panel
  public void CopyToZoom()
  {
    // clear the zoom panel
    zoom.GetComponent<ZoomPanel>().DeleteAllCards();

    // copy all the cards
    for (int i = 0; i < maxDiscardsSize; i++)
    {
      if (cards[i].GetComponent<DiscardsCardController>().isActiveAndEnabled)
      {
        // copy the card
        zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<DiscardsCardController>().cardId, cards[i].GetComponent<DiscardsCardController>().display == DiscardsCardController.DisplayType.Face);
      }
    }
  }

  /// <summary>
  /// Show face of cards
  /// </summary>
  /// <param name="showFaceUp">True - face up; False - face down</param>
  public void Show(bool showFaceUp)
  {
    for (int i = 0; i < maxDiscardsSize; i++)
    {
      if (cards[i].GetComponent<DiscardsCardController>().isActiveAndEnabled)
      {
        if (showFaceUp)
        {
          cards[i].GetComponent<DiscardsCardController>().ShowFace();
        }
        else
        {
          cards[i].GetComponent<DiscardsCardController>().ShowBack();
        }
      }
    }
  }

  // add cards to discard
  public void AddCards(int[] cardIds)
  {
    // clear out the discard pile
    for (int i = DiscardsController.maxDiscardsSize - 1; i >= 0; i--)
    {
      cards[i].GetComponent<DiscardsCardController>().HideCard();
      cards[i].GetComponent<DiscardsCardController>().cardId = 0;
    }

    // add all cards to the discard pile
    cardCount = 0;
    // Each incoming id goes into the next slot face up, so cardIds.Length above maxDiscardsSize
    // runs past the slot array.
    for (int i = 0; i < cardIds.Length; i++)
    {
      AddCard(cardIds[i], true);
    }
  }

  // add a single card to the discard pile
  public void AddCard(int cardId, bool showFaceUp)
  {
    // get our current card object
    DiscardsCardController currentCard = cards[cardCount].GetComponent<DiscardsCardController>();

    // activate card
    currentCard.cardId = cardId;
    if (showFaceUp)
    {
      currentCard.ShowFace();
    }
    else
    {
      currentCard.ShowBack();
    }

    // bump the card added
    cardCount += 1;
  }

  // send all cards to the dugout
  public void SendAllCardsToDugout()
  {
    // get the dugout script
    DugoutController dugoutScript = dugout.GetComponent<DugoutController>();

    // send all cards to dugout
    for (int i = 0; i < cardCount; i++)
    {
      // send card
      dugoutScript.AddCard(cards[i].GetComponent<DiscardsCardController>().cardId);

      // clean up card
      cards[i].GetComponent<DiscardsCardController>().HideCard();
    }

    // reset count
    cardCount = 0;
  }

  // send all cards to Free Agent area
  public void SendAllCardsToFreeAgentDisplay()
  {
    // get the free agent area script
    FreeAgentBuyDeckController freeAgentDeckController = gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>();

    // send all cards to free agent area
    for (int i = 0; i < cardCount; i++)
    {
      // send card
      freeAgentDeckController.AddCard(cards[i].GetComponent<DiscardsCardController>().cardId);

      // clean up card
      cards[i].GetComponent<DiscardsCardController>().HideCard();
    }

    // reset count
    cardCount = 0;
  }

  /// <summary>
  /// Flies the matching card up to height 20 and then onto the clone's first slot, and afterwards
  /// puts it back where it started; the card stays in the discard pile.
  /// </summary>
  public IEnumerator MoveCardToClone(int cardId)
  {
    // find the card to play    
    int cardIdx = -1;
    // The search stops at the first match, so when an id appears twice only the lowest slot is
    // used.
    for (int i = 0; i < cardCount && cardIdx == -1; i++)
    {
      if (cards[i].GetComponent<DiscardsCardController>().cardId == cardId)
      {
        cardIdx = i;
      }
    }

    // this should NEVER happen
    if (cardIdx == -1)
    {
      // Debug.Break only pauses the editor, so execution carries on and cards[-1] is then indexed.
      Debug.Break();
    }

    // get the card to play
    DiscardsCardController currentCard = cards[cardIdx].GetComponent<DiscardsCardController>();

    // build destination positions
    List<Vector3> destPositions = new List<Vector3>();
    Vector3 pos = new Vector3(currentCard.gameObject.transform.position.x, 20f, currentCard.gameObject.transform.position.z);
    destPositions.Add(pos);
    pos = clone.GetComponent<CloneController>().cards[0].transform.position;

    destPositions.Add(pos);

    // do the moving
    yield return StartCoroutine(currentCard.GetComponent<ObjectAnimator>().MoveTo(destPositions, null));

    // add the card
    clone.GetComponent<CloneController>().AddCard(currentCard.cardId, true);

    // activate the object (since object animator turns it off)
    currentCard.gameObject.SetActive(true);

    // move the transform back to where it was at the beginning
    currentCard.transform.position = currentCard.GetComponent<ObjectAnimator>().startPosition;


  }

  /// <summary>
  /// Same lookup as MoveCardToClone, with no animation; the clone gets the id and the discard pile
  /// is left unchanged.
  /// </summary>
  public void CopyCardToClone(int cardId)
  {
    // find the card to play    
    int cardIdx = -1;
    for (int i = 0; i < cardCount && cardIdx == -1; i++)
    {
      if (cards[i].GetComponent<DiscardsCardController>().cardId == cardId)
      {
        cardIdx = i;
      }
    }

    // this should NEVER happen
    if (cardIdx == -1)
    {
      Debug.Break();
    }

    // get the card to play
    DiscardsCardController currentCard = cards[cardIdx].GetComponent<DiscardsCardController>();

    // add the card
    clone.GetComponent<CloneController>().AddCard(currentCard.cardId, true);
  }

  /// <summary>
  /// Delete specified cards
  /// </summary>
  /// <param name="cardIds">Cards to delete</param>
  public void DeleteCards(int[] cardIds)
  {
    // Each requested id removes at most one copy, and ids that are not found are ignored.
    for (int j = 0; j < cardIds.Length; j++)
    {
      // find the card to delete
      bool found = false;
      int foundIdx = -1;
      for (int i = 0; i < cardCount && !found; i++)
      {
        if (cards[i].GetComponent<DiscardsCardController>().cardId == cardIds[j])
        {
          found = true;
          foundIdx = i;
        }
      }

      // card found...delete it
      if (found)
      {
        // Shifts the ids above the found slot down by one and then hides the top slot, which keeps
        // slots 0 to cardCount-1 packed in order. Moved cards keep their old display; only their
        // ids change.
        // Example: ids [5,8,9] with 8 deleted give [5,9], and slot 2 is hidden.
        for (int k = foundIdx; k < cardCount - 1; k++)
        {
          cards[k].GetComponent<DiscardsCardController>().cardId = cards[k + 1].GetComponent<DiscardsCardController>().cardId;
        }
        cards[cardCount - 1].GetComponent<DiscardsCardController>().cardId = cardIds[j];
        // clean up card
        cards[cardCount - 1].GetComponent<DiscardsCardController>().HideCard();
        cardCount -= 1;
      }
    }
  }

  /// <summary>
  /// Delete the card on top
  /// </summary>
  public IEnumerator DeleteTopCard()
  {
    Debug.Log("GameControlDoImmediateAction() - quick turning off highlight on hidden board");
    if (cardCount == 0)
    {
      Debug.Break();
    }

    // turn off lightweight highlighter if its on
    if (GetTopCard().GetComponent<LightweightHighlighter>() != null && GetTopCard().GetComponent<LightweightHighlighter>().highlighter.activeInHierarchy)
    {
      GetTopCard().GetComponent<LightweightHighlighter>().highlighter.SetActive(false);
    }

    // get the card to play
    DiscardsCardController currentCard = cards[cardCount - 1].GetComponent<DiscardsCardController>();

    // build destination positions
    List<Vector3> destPositions = new List<Vector3>();
    Vector3 pos = new Vector3(currentCard.gameObject.transform.position.x, 20f, currentCard.gameObject.transform.position.z);
    destPositions.Add(pos);
    pos = freeAgentDeck.GetComponent<FreeAgentDeckController>().cards[0].transform.position;

    destPositions.Add(pos);

    // do the moving
    yield return StartCoroutine(currentCard.GetComponent<ObjectAnimator>().MoveTo(destPositions, null));

    // clean up card
    cards[cardCount - 1].GetComponent<DiscardsCardController>().HideCard();
    cards[cardCount - 1].GetComponent<DiscardsCardController>().cardId = 0;
    cardCount -= 1;

    // activate the object (since object animator turns it off)
    currentCard.gameObject.SetActive(true);

    // move the transform back to where it was at the beginning
    currentCard.transform.position = currentCard.GetComponent<ObjectAnimator>().startPosition;

    // deactivate the card
    currentCard.gameObject.SetActive(false);
  }

  /// <summary>
  /// Delete the card on top and fade out
  /// </summary>
  public IEnumerator DeleteAndFadeOutTopCard()
  {
    if (cardCount == 0)
    {
      Debug.Break();
    }

    // fade out
    yield return cards[cardCount - 1].GetComponent<CardAnimations>().FadeOut();

    // clean up card
    cards[cardCount - 1].GetComponent<DiscardsCardController>().HideCard();
    cards[cardCount - 1].GetComponent<DiscardsCardController>().cardId = 0;
    cardCount -= 1;
  }

  // get the top card id
  public int GetTopCardId()
  {
    // nothing found
    int cardId = 0;

    // get the id
    if (cardCount > 0)
    {
      // 0 is returned when the pile is empty, so callers treat 0 as "no card".
      cardId = cards[cardCount - 1].GetComponent<DiscardsCardController>().cardId;
    }

    return cardId;
  }

  // get the top card
  public GameObject GetTopCard()
  {
    // nothing found
    GameObject topCardObj = null;

    // get the card
    if (cardCount > 0)
    {
      topCardObj = cards[cardCount - 1];
    }

    return topCardObj;
  }

  /// <summary>
  /// Delete all cards in the discard pile
  /// </summary>
  public void DeleteAllCards()
  {
    for (int i = cardCount - 1; i >= 0; i--)
    {
      cards[i].GetComponent<DiscardsCardController>().HideCard();
      cards[i].GetComponent<DiscardsCardController>().cardId = 0;
    }

    // reset count
    cardCount = 0;
  }

  // Use this for initialization
  void Awake()
  {
    // start with all cards hidden
    for (int i = 0; i < cards.Length; i++)
    {
      cards[i].GetComponent<DiscardsCardController>().HideCard();
    }

    // by default, turn off the collider since we're never using it in a game yet
    gameObject.GetComponent<BoxCollider>().enabled = false;
  }

  public int GetBuyPoints()
  {
    int points = 0;
    for (int i = 0; i < DiscardsController.maxDiscardsSize; i++)
    {
      // Only active slots showing their face add value; face-down cards count as 0, and GetValue
      // is truncated to int.
      if (cards[i].GetComponent<DiscardsCardController>().isActiveAndEnabled && cards[i].GetComponent<DiscardsCardController>().display == DiscardsCardController.DisplayType.Face)
      {
        points += (int)cardDictionary.GetComponent<CardDictionaryController>().GetValue(cards[i].GetComponent<DiscardsCardController>().cardId);
      }
    }
    return points;
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
    // by default, turn off the collider since we're never using it in a game yet
    gameObject.GetComponent<BoxCollider>().enabled = false;
    UpdateRoundel();

    // turn on collider only if our state needs it
    if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.NormalPlay
      || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.SelectPinchHitter
      || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningHome
      || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningVisitor
       || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialCardMove)
    {
      gameObject.GetComponent<BoxCollider>().enabled = true;
    }
  }
}
