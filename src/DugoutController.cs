using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dugout held as a packed slot array like the discard pile, where slots 0 to cardCount-1 are
/// filled and the last one is the top card.
/// </summary>
public class DugoutController : MonoBehaviour
{
  public static int maxHandSize = 15;

  public GameObject[] cards;
  public int cardCount;
  public GameObject deck;
  public GameObject gameController;
  public GameObject audioSource;
  public GameObject cardDictionary;
  public GameObject zoom;

  // get the top card in the dugout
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

  // copy the dugout into the zoom panel
  public void CopyToZoom()
  {
    // clear the zoom panel
    zoom.GetComponent<ZoomPanel>().DeleteAllCards();

    // copy all the cards
    for (int i = 0; i < maxHandSize; i++)
    {
      if (cards[i].GetComponent<DugoutCardController>().isActiveAndEnabled)
      {
        // copy the card
        zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<DugoutCardController>().cardId, cards[i].GetComponent<DugoutCardController>().display == DugoutCardController.DisplayType.Face);
      }
    }
  }

  // add a single card to the Dugout
  public void AddCard(int cardId)
  {
    // play card drop sound
    audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

    // get our current card object
    DugoutCardController currentCard = cards[cardCount].GetComponent<DugoutCardController>();

    // activate card
    currentCard.cardId = cardId;
    currentCard.ShowFace();

    // bump the card added
    cardCount += 1;
  }

  // return all cards to the deck
  public IEnumerator ReturnAllCardsToDeck()
  {
    DeckController deckController = deck.GetComponent<DeckController>();
    // Cards go to the deck face down in slot order, and the shuffle afterwards means this order
    // does not carry over.
    for (int i = 0; i < cardCount; i++)
    {
      deckController.AddCard(cards[i].GetComponent<DugoutCardController>().cardId, false);
      cards[i].GetComponent<DugoutCardController>().HideCard();
    }

    // reset count
    cardCount = 0;

    // shuffle deck
    yield return StartCoroutine(deckController.Shuffle());
  }

  /// <summary>
  /// Remove specified cards
  /// </summary>
  /// <param name="cardIds">Cards to remove</param>
  public void RemoveCards(int[] cardIds)
  {
    // loop over all card ids requested to remove
    for (int cardIdIdx = 0; cardIdIdx < cardIds.Length; cardIdIdx++)
    {
      // find the card to remove
      bool found = false;
      int foundIdx = -1;
      for (int dugoutCardIdIdx = 0; dugoutCardIdIdx < cardCount && !found; dugoutCardIdIdx++)
      {
        if (cards[dugoutCardIdIdx].GetComponent<DugoutCardController>().cardId == cardIds[cardIdIdx])
        {
          found = true;
          foundIdx = dugoutCardIdIdx;
        }
      }

      // card found...swap ids and hide card
      if (found)
      {
        // The found slot takes the top card's id and is redrawn, and the top slot is hidden, so
        // slots stay packed.
        int tempCardId = cards[cardCount - 1].GetComponent<DugoutCardController>().cardId;
        cards[cardCount - 1].GetComponent<DugoutCardController>().cardId = cardIds[cardIdIdx];
        cards[foundIdx].GetComponent<DugoutCardController>().cardId = tempCardId;
        cards[foundIdx].GetComponent<DugoutCardController>().ShowFace();
        // clean up card
        cards[cardCount - 1].GetComponent<DugoutCardController>().HideCard();
        cardCount -= 1;
      }
    }
  }

  // send all cards in the dugout to the free agent buy deck
  public void SendAllCardsToFreeAgentDisplay()
  {
    // get the free agent area script
    FreeAgentBuyDeckController freeAgentDeckController = gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>();

    // keep track of list of card ids to perform the removal
    List<int> cardIds = new List<int>();

    // send ALL cards (that appeared in game) to freeagent area
    for (int dugoutCardIdIdx = 0; dugoutCardIdIdx < cardCount; dugoutCardIdIdx++)
    {
      // get the card id
      int cardId = cards[dugoutCardIdIdx].GetComponent<DugoutCardController>().cardId;

      // only show cards that appeared in game
      if (cardDictionary.GetComponent<CardDictionaryController>().GetAppearedInGame(cardId))
      {
        // send card to FA display
        freeAgentDeckController.AddCard(cardId);

        // store card id
        cardIds.Add(cardId);
      }
    }

    // remove all sent cards from dugout
    RemoveCards(cardIds.ToArray());
  }

  // Use this for initialization
  void Awake()
  {
    // start with all cards hidden
    for (int i = 0; i < cards.Length; i++)
    {
      cards[i].GetComponent<DugoutCardController>().HideCard();
    }

    // by default, turn off the collider since we're never using it in a game yet
    gameObject.GetComponent<BoxCollider>().enabled = false;
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
    // turn on collider only if our state needs it
    if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorSave 
      || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeDiscardOnDeck
      || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorDiscardOnDeck
      || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialCardMovePinchHitter
      || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialVisitorSave)
    {
      gameObject.GetComponent<BoxCollider>().enabled = true;
    }
  }
}
