/*
 * Runs a hand of up to maxHandSize free-agent cards laid out on an object that turns between three
 * segments of six slots, where a slot holds a card while its cardId is nonzero. AddCard fills the
 * first open slot and switches the segment arrow indicators by count. AnimateLeft and AnimateRight
 * change segmentShown, set targetRotation and call MaskCards so only that segment's cards show,
 * while Update turns the object toward targetRotation every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class FreeAgentBuyDeckController : MonoBehaviour {
  /// <summary>
  /// Card slots in order. MaskCards groups slots 0-5, 6-11 and 12-14 as segments 1, 2 and 3. Most
  /// loops read only the first maxHandSize entries, but Awake walks the whole array.
  /// </summary>
  public GameObject[] cards;
  public GameObject cardDictionary;
  public float rotationSpeed = 100.0f;

  /// <summary>
  /// Euler angles the deck turns toward. The z angle is 90 * (segmentShown - 1), so segments 1, 2
  /// and 3 give 0, 90 and 180 degrees.
  /// </summary>
  public Vector3 targetRotation;

  public int maxHandSize = 15;

  public GameObject set1RightIndicator;
  public GameObject set2RightIndicator;

  public GameObject set2LeftIndicator;
  public GameObject set3LeftIndicator;

  public int segmentShown;

  public GameObject sentToMinorsDeck;
  public GameObject audioSource;
  public GameObject gameController;
  public int cardCount;
  public GameObject zoom;

  /// <summary>
  /// Rebuilds the zoom panel from scratch. It clears the panel, then adds each active card in slot
  /// order, passing true when that card shows its face.
  /// </summary>
  public void CopyToZoom() {
    zoom.GetComponent<ZoomPanel>().DeleteAllCards();
    
    for (int i = 0; i < maxHandSize; i++) {
      if (cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled)
      {
        zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId, cards[i].GetComponent<FreeAgentBuyDeckCardController>().display == FreeAgentBuyDeckCardController.DisplayType.Face);
      }
    }
  }

  /// <summary>
  /// Returns the controller in the first matching slot among the first maxHandSize, stopping at
  /// that hit, or null if no slot matches.
  /// </summary>
  public FreeAgentBuyDeckCardController GetCard(int cardId) {
    bool found = false;
    FreeAgentBuyDeckCardController toReturn = null;
    for (int i = 0; i < maxHandSize && !found; i++) {
      if (cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId == cardId) {
        toReturn = cards[i].GetComponent<FreeAgentBuyDeckCardController>();
        found = true;
      }
    }

    return toReturn;
  }

  //Will take card object and add it to the first available slot
  public bool AddCard(int cardId) {

    // cardCount is the only guard; the slot search below assumes a full count means no empty
    // slot, otherwise firstOpenSlot stays -1 and the index throws.
    if (cardCount >= maxHandSize) {
      print("Hand is full. Cannot add more cards");
      return false;
    }
    //Both add the card to game object and show that card
    int firstOpenSlot = -1;
    for (int i = 0; i < maxHandSize && firstOpenSlot == -1; i++) {
      // A slot counts as open only when it is inactive and its cardId is 0, so a card that is
      // merely hidden but still holds a nonzero id is not reused.
      if (!cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled && cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId == 0) {
        firstOpenSlot = i;
      }
    }

    FreeAgentBuyDeckCardController card = cards[firstOpenSlot].GetComponent<FreeAgentBuyDeckCardController>();

    card.cardId = cardId;
    // The thresholds follow the six-slot segments. Counts 1-6 fit in segment 1, so no arrows show.
    // Counts 7-12 reach segment 2, which turns on the segment-1 right and segment-2 left arrows,
    // and 13 or more turn on all four. For example, the seventh card raises cardCount to 7 and
    // enables the first pair.
    cardCount++;
    card.ShowFace();

    //Enable side indicators
    if (cardCount < 7) {
      //Keep indicators off
      set1RightIndicator.gameObject.SetActive(false);
      set1RightIndicator.GetComponent<Renderer>().enabled = false;
      set2RightIndicator.gameObject.SetActive(false);
      set2RightIndicator.GetComponent<Renderer>().enabled = false;


      set2LeftIndicator.gameObject.SetActive(false);
      set2LeftIndicator.GetComponent<Renderer>().enabled = false;
      set3LeftIndicator.gameObject.SetActive(false);
      set3LeftIndicator.GetComponent<Renderer>().enabled = false;

    } else if (cardCount < 13) {
      //Enable right indicators iff there is a card on that segment

      set1RightIndicator.gameObject.SetActive(true);
      set1RightIndicator.GetComponent<Renderer>().enabled = true;
      set2RightIndicator.gameObject.SetActive(false);
      set2RightIndicator.GetComponent<Renderer>().enabled = false;


      set2LeftIndicator.gameObject.SetActive(true);
      set2LeftIndicator.GetComponent<Renderer>().enabled = true;
      set3LeftIndicator.gameObject.SetActive(false);
      set3LeftIndicator.GetComponent<Renderer>().enabled = false;
    } else {
      //Enable all indicators iff there is a card on that segment
      set1RightIndicator.gameObject.SetActive(true);
      set1RightIndicator.GetComponent<Renderer>().enabled = true;
      set2RightIndicator.gameObject.SetActive(true);
      set2RightIndicator.GetComponent<Renderer>().enabled = true;


      set2LeftIndicator.gameObject.SetActive(true);
      set2LeftIndicator.GetComponent<Renderer>().enabled = true;
      set3LeftIndicator.gameObject.SetActive(true);
      set3LeftIndicator.GetComponent<Renderer>().enabled = true;
    }

    return true;
  }

  /// <summary>
  /// Moves every occupied slot's card to the dugout in slot order, hides it and resets cardCount to
  /// 0. Unlike SendAllToDiscards, it switches the arrows off only on a tablet.
  /// </summary>
  public void SendAllToDugout(DugoutController dugoutController) {
    //Adds to the first available slot
    for(int i = 0; i < maxHandSize; i++) {
      if (cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId != 0) {
        dugoutController.AddCard(cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId);
        cards[i].GetComponent<FreeAgentBuyDeckCardController>().HideCard(true);
      }
    }
    cardCount = 0;

    if (MainMenu.isTablet()) {
      set1RightIndicator.gameObject.SetActive(false);
      set1RightIndicator.GetComponent<Renderer>().enabled = false;
      set2RightIndicator.gameObject.SetActive(false);
      set2RightIndicator.GetComponent<Renderer>().enabled = false;

      set2LeftIndicator.gameObject.SetActive(false);
      set2LeftIndicator.GetComponent<Renderer>().enabled = false;
      set3LeftIndicator.gameObject.SetActive(false);
      set3LeftIndicator.GetComponent<Renderer>().enabled = false;
    }
  }

  /// <summary>
  /// Does the same sweep as SendAllToDugout but into the discards, passing true to AddCard, and
  /// switches all four arrows off on every device.
  /// </summary>
  public void SendAllToDiscards(DiscardsController discardsController) {
    //Adds to the first available slot
    for (int i = 0; i < maxHandSize; i++) {
      if (cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId != 0) {
        discardsController.AddCard(cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId, true);
        cards[i].GetComponent<FreeAgentBuyDeckCardController>().HideCard(true);
      }
    }
    cardCount = 0;

    set1RightIndicator.gameObject.SetActive(false);
    set1RightIndicator.GetComponent<Renderer>().enabled = false;
    set2RightIndicator.gameObject.SetActive(false);
    set2RightIndicator.GetComponent<Renderer>().enabled = false;

    set2LeftIndicator.gameObject.SetActive(false);
    set2LeftIndicator.GetComponent<Renderer>().enabled = false;
    set3LeftIndicator.gameObject.SetActive(false);
    set3LeftIndicator.GetComponent<Renderer>().enabled = false;
  }

  /// <summary>
  /// Turns the deck 90 degrees at once and steps to the next segment, without touching
  /// targetRotation or calling MaskCards as AnimateRight does.
  /// </summary>
  public void MoveRight() {
    this.gameObject.transform.Rotate(0, 0, 90);
    segmentShown++;
  }

  public void MoveLeft() {
    this.gameObject.transform.Rotate(0, 0, -90);
    segmentShown--;
  }

  public void Initialize() {
    segmentShown = 1;
    targetRotation = new Vector3(0, 0, 90.0f * (segmentShown - 1));
  }

  /// <summary>
  /// For segment i, slots run from (i - 1) * 6 up to min(i * 6, 15) - 1, so segment 3 covers only
  /// slots 12-14. Held, active cards outside the shown segment are hidden, and held, inactive cards
  /// inside it get ShowFace, so empty slots are never touched.
  /// </summary>
  public void MaskCards() {
    for (int i = 1; i <= 3; i++) {
      if (i != segmentShown) {
        for (int j = (i - 1) * 6; j < Math.Min(i * 6, 15); j++) {
          FreeAgentBuyDeckCardController cardController = cards[j].GetComponent<FreeAgentBuyDeckCardController>();
          //Don't hide cards that have not been added to the segment yet.
          //cardId will be 0 or isActiveAndEnabled will be false if it
          //has not been added
          if (cardController.cardId != 0 && cardController.isActiveAndEnabled) {
            cardController.HideCard(false);
          }
        }
      } else {
        for (int j = (i - 1) * 6; j < Math.Min(i * 6, 15); j++) {
          FreeAgentBuyDeckCardController cardController = cards[j].GetComponent<FreeAgentBuyDeckCardController>();
          //Don't show cards that have not been added to the segment yet.
          //cardId will be 0 or isActiveAndEnabled will be false if it
          //has not been added
          if (cardController.cardId != 0 && !cardController.isActiveAndEnabled) {
            cardController.ShowFace();

          }
        }
      }
    }
  }

  /// <summary>
  /// Update picks up the new targetRotation gradually, while MaskCards swaps the visible cards
  /// straight away; from segment 1 this targets 90 degrees.
  /// </summary>
  public void AnimateRight() {
    segmentShown++;
    targetRotation = new Vector3(0, 0, 90.0f * (segmentShown - 1));
    MaskCards();
  }

  public void AnimateLeft() {
    segmentShown--;
    targetRotation = new Vector3(0, 0, 90.0f * (segmentShown - 1));
    MaskCards();
  }

  /// <summary>
  /// Hides and deactivates every entry of cards, whatever maxHandSize is, so each slot starts
  /// inactive and passes AddCard's open-slot test once its id is 0.
  /// </summary>
  void Awake() {
    segmentShown = 1;

    //Deactivate all the cards first
    for (int i = 0; i < cards.Length; i++) {
      FreeAgentBuyDeckCardController cardController = cards[i].GetComponent<FreeAgentBuyDeckCardController>();
      cardController.HideCard(false);
      cards[i].SetActive(false);
    }

    //Arrows initially will be invisible
    set1RightIndicator.gameObject.SetActive(false);
    set1RightIndicator.GetComponent<Renderer>().enabled = false;
    set2RightIndicator.gameObject.SetActive(false);
    set2RightIndicator.GetComponent<Renderer>().enabled = false;


    set2LeftIndicator.gameObject.SetActive(false);
    set2LeftIndicator.GetComponent<Renderer>().enabled = false;
    set3LeftIndicator.gameObject.SetActive(false);
    set3LeftIndicator.GetComponent<Renderer>().enabled = false;
  }

  // Use this for initialization
  void Start () {
  
  }
  
  // Update is called once per frame
  void Update () {
    Quaternion targetQuaternion = Quaternion.Euler(targetRotation);
    // Each frame turns by at most rotationSpeed * Time.deltaTime degrees, so at 100 a 90-degree
    // segment change takes about 0.9 seconds and then holds.
    transform.rotation = Quaternion.RotateTowards(transform.rotation, targetQuaternion, rotationSpeed * Time.deltaTime);
  }

  /// <summary>
  /// Does nothing for null. Otherwise it waits while the card flies to a point at height 20 over
  /// slot 14 of the minors deck, plays the drop sound, returns the card to its animator start
  /// position, hands its id to the minors deck and hides it.
  /// </summary>
  public IEnumerator AISendToMinors(FreeAgentBuyDeckCardController card) {
    if (card != null) {
      SentToMinorsDeckController toMinorsController = sentToMinorsDeck.GetComponent<SentToMinorsDeckController>();
      Vector3 destPosition = new Vector3(toMinorsController.cards[14].transform.position.x, 20.0f, toMinorsController.cards[14].transform.position.z);
      yield return StartCoroutine(card.MoveTo(destPosition));
      audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);
      card.transform.position = card.GetComponent<ObjectAnimator>().startPosition;
      toMinorsController.AddCard(card.cardId, false);
      card.HideCard(true);
      // This hand's count drops at once, but the minors deck's cardCount rises only after the
      // 3-second wait, just before the game is saved.
      cardCount--;
      yield return new WaitForSeconds(3.0f);
      toMinorsController.cardCount++;
      gameController.GetComponent<SaveRestoreGame>().SaveGame();
    }
  }
}
