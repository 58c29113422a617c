/*
 * Rearranges the inherited cards of a free-agent buy deck. AdjustAFterCardPlay compacts the held
 * ids to the front after one is removed, and Shift rotates the first cardCount ids by an offset.
 * Awake starts with every slot hidden.
 */
using UnityEngine;

public class SmallScreenFreeAgentBuyDeckController : FreeAgentBuyDeckController {

	/// <summary>
	/// Ids are copied first so slots can be rewritten in place. Example: [5, 0, 7] becomes 5 and 7
	/// in slots 0 and 1, with slot 2 hidden; order is kept.
	/// </summary>
	public void AdjustAFterCardPlay() {
		int[] cardIDArr = new int[maxHandSize];
		for (int i = 0; i < maxHandSize; i++) {
			cardIDArr[i] = cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
		}
		int currentCardIndex = 0;
		for (int i = 0; i < maxHandSize; i++) {
			if (cardIDArr[i] > 0) {
				cards[currentCardIndex].GetComponent<FreeAgentBuyDeckCardController>().cardId = cardIDArr[i];
				cards[currentCardIndex].GetComponent<FreeAgentBuyDeckCardController>().ShowFace();
				currentCardIndex++;
			}
		}
		for (int i = currentCardIndex; i < maxHandSize; i++) {
			cards[i].GetComponent<FreeAgentBuyDeckCardController>().HideCard(true);
		}
	}

	/// <summary>
	/// Rotation over the first cardCount slots, wrapping once, so offsets from -cardCount to
	/// cardCount are covered. Example with ids [a, b, c, d]: offset 1 gives [d, a, b, c] and offset
	/// -1 gives [b, c, d, a]. Slots past cardCount are left alone.
	/// </summary>
	public void Shift(int offset) {
		int[] cardIDArr = new int[maxHandSize];
		for (int i = 0; i < maxHandSize; i++) {
			cardIDArr[i] = cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
		}
		for (int i = 0; i < cardCount; i++) {
			if (i - offset > cardCount - 1) {
				cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId = cardIDArr[i - offset - cardCount];
			} else if (i - offset < 0) {
				cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId = cardIDArr[cardCount - offset + i];
			} else {
				cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId = cardIDArr[i - offset];
			}
			cards[i].GetComponent<FreeAgentBuyDeckCardController>().ShowFace();
		}
	}

	public void MaskCards () {
	}

	// Use this for initialization
	void Awake () {
		for (int i = 0; i < cards.Length; i++) {
			FreeAgentBuyDeckCardController controller = cards[i].GetComponent<FreeAgentBuyDeckCardController>();
			controller.HideCard(false);
			cards[i].SetActive(false);
		}
	}
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
