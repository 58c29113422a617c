/*
 * Manages a fixed pool of zoom card slots as a carousel: AddCard fills slots in order, Shift
 * rotates card ids and face states across the filled slots, and a "Card n of m" label tracks which
 * card is in front. Only the first cardCount entries of cards are in use, and the rest are left
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoomPanel : MonoBehaviour
{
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

	public void Shift(int offset)
	{
		// Ids and face states are copied first so the rotation reads the old order while rewriting
		// the slots.
		int[] cardIds = new int[cardCount];
		bool[] cardFaceUp = new bool[cardCount];
		
		// set up card info arrays
		for (int i = 0; i < cardCount; i++)
		{
			cardIds[i] =cards[i].GetComponent<ZoomCardController>().cardId;
			cardFaceUp[i] = cards[i].GetComponent<ZoomCardController>().isFaceUp;
		}

		for (int i = 0; i < cardCount; i++)
		{
			// Slot i takes the card from i - offset, wrapped around. With 4 cards and offset 1,
			// slot 0 takes old slot 3; with offset -1, slot 3 takes old slot 0. The wrap covers
			// offsets up to cardCount in size.
			if (i - offset > cardCount-1)
			{
				cards[i].GetComponent<ZoomCardController>().cardId = cardIds[i-offset-cardCount];
				cards[i].GetComponent<ZoomCardController>().isFaceUp = cardFaceUp[i-offset-cardCount];
			}
			else if (i - offset < 0)
			{
				cards[i].GetComponent<ZoomCardController>().cardId = cardIds[cardCount - offset + i];
				cards[i].GetComponent<ZoomCardController>().isFaceUp = cardFaceUp[cardCount - offset + i];
			}
			else
			{
				cards[i].GetComponent<ZoomCardController>().cardId = cardIds[i - offset];
				cards[i].GetComponent<ZoomCardController>().isFaceUp = cardFaceUp[i - offset];
			}

			if (cards[i].GetComponent<ZoomCardController>().isFaceUp)
			{
				cards[i].GetComponent<ZoomCardController>().ShowFace();
			}
			else
			{
				cards[i].GetComponent<ZoomCardController>().ShowBack();
			}
		}
		
		// The 1-based counter moves opposite to offset. From 1 with offset 1 it goes to 0, and
		// adding 4 gives 4 of 4. From 4 with offset -1 it goes to 5, and 5 % 4 gives 1.
		cardDisplayed -= offset;
		if (cardDisplayed > cardCount)
		{
			cardDisplayed %= cardCount;
		}
		else if (cardDisplayed < 1)
		{
			cardDisplayed += cardCount;
		}

		UpdateCardCountText();
		
	}

	void UpdateCardCountText()
	{
		cardCountTxt.GetComponent<Text>().text = "Card " + cardDisplayed + " of " + cardCount;
	}

	protected virtual void OnEnable()
	{
		// The counter restarts at 1 every time the panel opens.
		cardDisplayed = 1;
		UpdateCardCountText();

		// if we just show one card at a time, don't allow scroll buttons
		if (cardCount == 1)
		{
			// Buttons are locked only when exactly one card is loaded.
			leftButton.GetComponent<Button>().interactable = false;
			rightButton.GetComponent<Button>().interactable = false;
		}
		else
		{
			leftButton.GetComponent<Button>().interactable = true;
			rightButton.GetComponent<Button>().interactable = true;
		}
	}

	public void ShiftToSelectedCard()
	{
		bool found = false;

		// Rotates by one until slot 0 holds selectedCardId. If that id is absent, cardCount shifts
		// return the cards to their starting order.
		for (int i = 0; i < cardCount & !found; i++)
		{
			if (cards[0].GetComponent<ZoomCardController>().cardId == selectedCardId)
			{
				found = true;
			}
			else
			{
				Shift(1);
			}
		}

	}

	public void AddCard(int cardId, bool showFaceUp)
	{
		// Fills the next free slot, so cardCount must stay below cards.Length.
		ZoomCardController cardController = cards[cardCount].GetComponent<ZoomCardController>();
		cardController.cardId = cardId;
		if (showFaceUp)
		{
			cardController.ShowFace();
		}
		else
		{
			cardController.ShowBack();
		}
		cardCount++;
	}

	public void DeleteAllCards()
	{
		for (int i = 0; i < cardCount; i++)
		{
			cards[i].GetComponent<ZoomCardController>().HideCard();
			// Only filled slots are cleared, and resetting cardCount to 0 makes the next AddCard
			// start at slot 0.
			cards[i].GetComponent<ZoomCardController>().cardId = 0;
		}

		cardCount = 0;
	}

	public void ExitButtonPressed()
	{
		gameObject.SetActive(false);
	}

	// Start is called before the first frame update
	void Start()
	{
		if (!MainMenu.isTablet())
		{
			GetComponentInChildren<Text>().resizeTextForBestFit = true;        // resizing text for zoom panel
		}
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
