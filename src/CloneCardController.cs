/*
 * Switches one cloned card between face, back and outline textures taken from the card dictionary,
 * or hides it. The choice is recorded in display so the owning collection can later tell whether
 * the card was face up.
 */
using UnityEngine;

/*
 * \brief Controls the individual rendering and data state of a cloned card
 */ 
public class CloneCardController : MonoBehaviour {

    public int cardId;
    public GameObject cardDictionary;
    /// <summary>
    /// HideCard does not update this, so a hidden card keeps the type it last showed.
    /// </summary>
    public DisplayType display;

	public enum DisplayType
	{
		Back,
		Face,
		Outline
	}

	public void ShowFace()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        // The face texture is looked up by cardId on every call, so cardId must be set before
        // ShowFace is called.
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
		display = DisplayType.Face;
    }

	public void ShowOutline()
	{
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		display = DisplayType.Outline;
	}

	public void ShowBack()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
		display = DisplayType.Back;
	}

    public void HideCard()
    {
        gameObject.SetActive(false);
        GetComponent<Renderer>().enabled = false;
    }


	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
