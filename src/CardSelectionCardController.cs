/*
 * Shows one card slot as face, back, outline or hidden by swapping the texture on its RawImage,
 * taking textures from the CardDictionaryController on cardDictionary. isFaceUp records whether
 * the face was last shown, so a panel that moves ids between slots can redraw them.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSelectionCardController : MonoBehaviour {
	public int cardId;
	public GameObject cardDictionary;
	public bool isFaceUp;

	public void ShowFace() {
		this.isFaceUp = true;

		this.gameObject.SetActive (true);
		this.GetComponent<RawImage> ().texture = this.cardDictionary.GetComponent<CardDictionaryController> ().GetFace (this.cardId);
	}

	public void ShowBack() {
		this.isFaceUp = false;

		this.gameObject.SetActive (true);
		this.GetComponent<RawImage> ().texture = this.cardDictionary.GetComponent<CardDictionaryController> ().back;
	}

	public void ShowOutline() {
		this.isFaceUp = false;

		this.gameObject.SetActive (true);
		this.GetComponent<RawImage> ().texture = this.cardDictionary.GetComponent<CardDictionaryController> ().outline;
	}

	public void HideCard() {
		this.isFaceUp = false;

		this.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
