/*
 * Holds the card id for one slot of the free-agent draw deck and switches its look between the
 * shared back texture, the outline texture and hidden; both show methods also reactivate the
 * object.
 */
using UnityEngine;

public class FreeAgentDeckCardController : MonoBehaviour
{
  public int cardId;
  public GameObject deck;
  public GameObject cardDictionary;
    
  public void ShowBack()
  {
    gameObject.SetActive(true);
    GetComponent<Renderer>().enabled = true;
    GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
  }

  public void ShowOutline()
  {
    gameObject.SetActive(true);
    GetComponent<Renderer>().enabled = true;
    GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
  }

  /// <summary>
  /// Deactivating makes isActiveAndEnabled false, and that is the test
  /// FreeAgentDeckController.GetCardIds uses to skip slots.
  /// </summary>
  public void HideCard()
  {
    GetComponent<Renderer>().enabled = false;
    gameObject.SetActive(false);
  }

	// Use this for initialization
	void Start ()
  {
  }

	// Update is called once per frame
	void Update ()
  {
		
	}
}
