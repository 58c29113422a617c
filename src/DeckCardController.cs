/*
 * Holds a deck card's id and switches its texture between face, back and outline from the card
 * dictionary, or hides it, keeping isFaceUp and display in step. MoveTo animates the card through
 * a raised waypoint to a destination. Only ShowFace plays the card-flip sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeckCardController : MonoBehaviour
{

    public int cardId;
    public GameObject deck;
    public GameObject cardDictionary;
    /// <summary>
    /// True only after ShowFace; every other display call sets it to false.
    /// </summary>
    public bool isFaceUp;
    public bool playedDuringTutorial;
	public GameObject audioSource;
	public DisplayType display;

	public enum DisplayType
	{
		Back,
		Face,
		Outline
	}

	public void ShowFace()
	{
        // The flip sound plays even when the card is already face up.
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardFlip);
        isFaceUp = true;
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
		display = DisplayType.Face;
	}

    public void ShowBack()
    {
		isFaceUp = false;
		gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
		display = DisplayType.Back;
    }

	public void ShowOutline()
    {
		isFaceUp = false;
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		display = DisplayType.Outline;
	}

    /// <summary>
    /// display is left unchanged here, so it still holds the type last shown.
    /// </summary>
    public void HideCard()
    {
		isFaceUp = false;
		GetComponent<Renderer>().enabled = false;
        gameObject.SetActive(false);
    }


	// Add a little animation when moving the card to cross the desktop to the
	// destination position
	public IEnumerator MoveTo(Vector3 destPosition)
	{
		// Move towards the destination
		List<Vector3> destPositions = new List<Vector3>();
		// The first waypoint lifts the card to height 20 above its current x and z, so it rises
		// before heading to destPosition.
		Vector3 position = new Vector3(gameObject.transform.position.x,
										20f,
										gameObject.transform.position.z);
		destPositions.Add(position);
		destPositions.Add(destPosition);

		// Move and turn towards the destination
		yield return StartCoroutine(GetComponent<ObjectAnimator>().MoveTo(destPositions));
	}

    // Use this for initialization
    void Start ()
    {
        // Each card starts as not played during the tutorial.
        playedDuringTutorial = false;
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
