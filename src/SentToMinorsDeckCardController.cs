/*
 * One slot in the sent-to-minors deck: each Show method activates the object, turns its renderer
 * on, puts a texture from CardDictionaryController on the material and records which view is up.
 * HideCard turns the renderer off and deactivates the object.
 */
using UnityEngine;

public class SentToMinorsDeckCardController : MonoBehaviour {

	public int cardId;

	public GameObject deck;
	public GameObject cardDictionary;
	/// <summary>
	/// Read by SentToMinorsDeckController.CopyToZoom to tell whether the card was face up.
	/// </summary>
	public DisplayType display;

	public enum DisplayType {
		Back,
		Face,
		Outline
	}
	
	public void ShowFace () {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
		display = DisplayType.Face;
	}
	public void ShowBack () {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
		display = DisplayType.Back;
	}
	public void ShowOutline () {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		display = DisplayType.Outline;
	}
	/// <summary>
	/// Leaves cardId and display as they are; the deck clears cardId itself.
	/// </summary>
	public void HideCard () {
		GetComponent<Renderer>().enabled = false;	
		gameObject.SetActive(false);
	}


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
