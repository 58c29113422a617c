using UnityEngine;

/// <summary>
/// A single dugout slot; display records the texture it currently shows so copies such as the zoom
/// view know whether it is face up.
/// </summary>
public class DugoutCardController : MonoBehaviour
{
  public enum DisplayType {  Back, Face, Outline};

  public int cardId;
  public GameObject dugout;
  public GameObject cardDictionary;
  public DugoutCardController.DisplayType display;

  // show the card face
  public void ShowFace()
  {
    gameObject.SetActive(true);
    // The renderer is enabled again because HideCard turns it off together with the object.
    GetComponent<Renderer>().enabled = true;
    GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
    display = DugoutCardController.DisplayType.Face;
  }

  // show the card outline
  public void ShowOutline()
  {
    gameObject.SetActive(true);
    GetComponent<Renderer>().enabled = true;
    GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
    display = DugoutCardController.DisplayType.Outline;
  }

  // hide the card from the user
  public void HideCard()
  {
    // display is left as it was, so a hidden slot still reports its last display type.
    gameObject.SetActive(false);
    GetComponent<Renderer>().enabled = false;
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }
}
