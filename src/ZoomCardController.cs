/*
 * Shows one zoom card image in a RawImage, taking its face, back or outline texture from the card
 * dictionary and recording whether the face is showing. ZoomPanel reads and rewrites cardId and
 * isFaceUp when it rotates cards.
 */
using UnityEngine;

public class ZoomCardController : MonoBehaviour
{
	public int cardId;
	public GameObject cardDictionary;
	public bool isFaceUp;

	public void ShowFace()
	{
		isFaceUp = true;
		gameObject.SetActive(true);
		GetComponent<UnityEngine.UI.RawImage>().texture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
	}

	public void ShowBack()
	{
		isFaceUp = false;
		gameObject.SetActive(true);
		GetComponent<UnityEngine.UI.RawImage>().texture = cardDictionary.GetComponent<CardDictionaryController>().back;
	}

	public void ShowOutline()
	{
		// The outline counts as not face up, so a ZoomPanel shift redraws it as a back.
		isFaceUp = false;
		gameObject.SetActive(true);
		GetComponent<UnityEngine.UI.RawImage>().texture = cardDictionary.GetComponent<CardDictionaryController>().outline;
	}

	public void HideCard()
	{
		isFaceUp = false;
		gameObject.SetActive(false);
	}

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
