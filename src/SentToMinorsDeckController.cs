/*
 * Holds the slots of the sent-to-minors deck. AddCard fills the slot at cardCount face up and
 * plays a sound, CopyToZoom mirrors the visible slots into the ZoomPanel, and Clear hands every
 * held card to one player's MinorsDeckController before emptying all slots. Awake starts with
 * every slot hidden.
 */
using UnityEngine;

public class SentToMinorsDeckController : MonoBehaviour {

	/// <summary>
	/// CopyToZoom and Clear index cards up to this bound, so cards needs at least 15 entries.
	/// </summary>
	public static int maxDeckSize = 15;

	public GameObject[] cards;
	public int cardCount;

	public GameObject audioSource;
	public GameObject zoom;
	public GameObject player1MinorsController;
	public GameObject player2MinorsController;

	public void CopyToZoom () {
		zoom.GetComponent<ZoomPanel>().DeleteAllCards();
		for (int i = 0; i < maxDeckSize; i++) {
			// HideCard deactivates a slot, so only shown slots pass; the bool sent to the zoom is
			// whether the face was showing.
			if (cards[i].GetComponent<SentToMinorsDeckCardController>().isActiveAndEnabled) {
				zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<SentToMinorsDeckCardController>().cardId, cards[i].GetComponent<SentToMinorsDeckCardController>().display == SentToMinorsDeckCardController.DisplayType.Face);
			}
		}
	}
	
	/// <summary>
	/// When incrementCardCount is false, the next AddCard writes the same slot again and replaces
	/// the card there.
	/// </summary>
	public void AddCard (int cardId, bool incrementCardCount) {

		SentToMinorsDeckCardController sentToMinorsDeckCardController = cards[cardCount].GetComponent<SentToMinorsDeckCardController>();
		
		sentToMinorsDeckCardController.cardId = cardId;
		sentToMinorsDeckCardController.ShowFace();

		if (incrementCardCount) {
			cardCount++;
		}
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.PlayerSell);		
	}

	public void Clear (GameControlScript.Players team) {
		
		MinorsDeckController minorsDeckController = null;

		if (team == GameControlScript.Players.Player1) {
			minorsDeckController = player1MinorsController.GetComponent<MinorsDeckController>();
		} else {
			minorsDeckController = player2MinorsController.GetComponent<MinorsDeckController>();
		}
		for (int i = 0; i < maxDeckSize; i++) {
			// A cardId of 0 marks an empty slot, so only held cards are sent on.
			if (cards[i].GetComponent<SentToMinorsDeckCardController>().cardId != 0) {
				minorsDeckController.AddCard(cards[i].GetComponent<SentToMinorsDeckCardController>().cardId);
				cards[i].GetComponent<SentToMinorsDeckCardController>().HideCard();
			}
		}
		// A second pass over the whole array zeroes every id, including slots past maxDeckSize, so
		// a later Clear cannot send the same cards again.
		for (int i = 0; i < cards.Length; i++) {
			cards[i].GetComponent<SentToMinorsDeckCardController>().cardId = 0;
			cards[i].GetComponent<SentToMinorsDeckCardController>().HideCard();	
		}
		cardCount = 0;	
	}

	// Use this for initialization
	void Awake () {
		for (int i = 0; i < cards.Length; i++) {
			SentToMinorsDeckCardController sentToMinorsDeckCardController = cards[i].GetComponent<SentToMinorsDeckCardController>();
			sentToMinorsDeckCardController.HideCard();
		}
		gameObject.GetComponent<BoxCollider>().enabled = false;
	}
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
