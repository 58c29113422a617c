/*
 * Shows up to cards.Length cards as a ring of slots. AddCard fills slots in order, and Shift
 * rotates ids and face-up flags through the slots while cardDisplayed tracks which card is in slot
 * 0. ShiftToSelectedCard and ExitButtonPressed rely on slot 0 being the card on display.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSelectionPanel : MonoBehaviour {
	public GameObject[] cards;
	public int cardCount;
	public GameObject cardDictionary;
	public GameObject cardCountTxt;
	public GameObject leftButton;
	public GameObject rightButton;

	public int cardDisplayed;
	public int selectedCardId;

    public void SetSelectedCardId(int selectedCardId)
    {
        this.selectedCardId = selectedCardId;
    }

	// offset=1 shifts array to right
	// offset=-1 shifts array to left
	public void Shift(int offset) {
		int[] cardIdsBeforeShift = new int[this.cardCount];
		bool[] isFaceUpBeforeShift = new bool[this.cardCount];

		for (int i=0; i < this.cardCount; i++) {
			cardIdsBeforeShift[i] = this.cards[i].GetComponent<CardSelectionCardController> ().cardId;
			isFaceUpBeforeShift[i] = this.cards[i].GetComponent<CardSelectionCardController> ().isFaceUp;
		}

		// The slot indices are rotated modulo cardCount. With cardCount 3 and ids [A,B,C], offset
		// 1 gives [C,A,B] and offset -1 gives [B,C,A]. The indices stay in range for offsets from
		// -cardCount to cardCount.
		for (int i=0; i < this.cardCount; i++) {
			if (i - offset > this.cardCount-1) {
				this.cards[i].GetComponent<CardSelectionCardController> ().cardId = cardIdsBeforeShift[i-offset-this.cardCount];
				this.cards[i].GetComponent<CardSelectionCardController> ().isFaceUp = isFaceUpBeforeShift[i-offset-this.cardCount];
			} else if (i - offset < 0) {
				this.cards[i].GetComponent<CardSelectionCardController> ().cardId = cardIdsBeforeShift[this.cardCount-offset+i];
				this.cards[i].GetComponent<CardSelectionCardController> ().isFaceUp = isFaceUpBeforeShift[this.cardCount-offset+i];
			} else {
				this.cards[i].GetComponent<CardSelectionCardController> ().cardId = cardIdsBeforeShift[i-offset];
				this.cards[i].GetComponent<CardSelectionCardController> ().isFaceUp = isFaceUpBeforeShift[i-offset];
			}

			if (this.cards[i].GetComponent<CardSelectionCardController> ().isFaceUp) {
				this.cards[i].GetComponent<CardSelectionCardController> ().ShowFace ();
			} else {
				this.cards[i].GetComponent<CardSelectionCardController> ().ShowBack ();
			}
		}

		// The counter moves opposite to the offset and wraps within 1..cardCount. With cardCount
		// 3, offset 1 turns 1 into 3, and offset -1 turns 3 into 4 % 3 = 1.
		cardDisplayed -= offset;
		if (cardDisplayed > cardCount) {
			cardDisplayed = cardDisplayed % cardCount;
		} else if (cardDisplayed < 1) {
			cardDisplayed += cardCount;
		}

		this.UpdateCardCountText ();
	}

	void UpdateCardCountText() {
		this.cardCountTxt.GetComponent<Text> ().text = "Card " + this.cardDisplayed + " of " + this.cardCount;
	}

	protected virtual void OnEnable() {
		this.selectedCardId = -1;
		this.cardDisplayed = 1;
		UpdateCardCountText ();
		if (this.cardCount == 1) {
			this.leftButton.GetComponent<Button> ().interactable = false;
			this.rightButton.GetComponent<Button> ().interactable = false;
		} else {
			this.leftButton.GetComponent<Button> ().interactable = true;
			this.rightButton.GetComponent<Button> ().interactable = true;
		}
	}

	public void ShiftToSelectedCard() {
		bool cardFound = false;

		// Rotates one step at a time, up to cardCount times, until slot 0 holds selectedCardId. If
		// the id is absent, cardCount shifts bring the ring back to where it started.
		for (int i=0; i < this.cardCount && cardFound == false; i++) {
			if (this.cards [0].GetComponent<CardSelectionCardController> ().cardId == this.selectedCardId) {
				cardFound = true;
			} else {
				this.Shift (1);
			}
		}
	}

	public void AddCard(int cardId, bool showFaceUp) {
		// Writes into slot cardCount, so the cards array must have a free slot; after
		// DeleteAllCards, filling starts again at slot 0.
		CardSelectionCardController currentCard = this.cards[this.cardCount].GetComponent<CardSelectionCardController>();
		currentCard.cardId = cardId;

		if (showFaceUp) {
			currentCard.ShowFace();
		} else {
			currentCard.ShowBack();
		}

		this.cardCount++;
	}

	public void DeleteAllCards() {
		for (int i=0; i < this.cardCount; i++) {
            this.cards[i].GetComponent<CardSelectionCardController>().HideCard();
            this.cards[i].GetComponent<CardSelectionCardController>().cardId = 0;
        }

		this.cardCount = 0;
	}

	public void ExitButtonPressed() {
		// Slot 0 is the card on display, so its id becomes the selection.
		this.selectedCardId = this.cards [0].GetComponent<CardSelectionCardController> ().cardId;

		this.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		if (!MainMenu.isTablet()) {
			Text[] texts = this.GetComponentsInChildren<Text>();
			foreach (Text textObj in texts) {
				textObj.resizeTextForBestFit = true;
			}
		}
    }

	// Update is called once per frame
	void Update () {
		
	}
}
