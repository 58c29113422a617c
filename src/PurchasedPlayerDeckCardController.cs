/*
 * Shows one purchased player card as its face, its back or an outline, with textures taken from
 * the card dictionary. The display field records which of these was shown last.
 */
using UnityEngine;

public class PurchasedPlayerDeckCardController : MonoBehaviour
{
    public enum DisplayType
    {
        Back,
        Face,
        Outline
    }

    public int cardId;
    public GameObject deck;
    public GameObject cardDictionary;
    public DisplayType display;

    /// <summary>
    /// The face texture is looked up by cardId, so cardId must be set before this is called.
    /// </summary>
    public void ShowFace()
    {
        this.gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
        display = DisplayType.Face;
    }

    public void ShowBack()
    {
        this.gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
        display = DisplayType.Back;
    }

    public void ShowOutline()
    {
        this.gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
        display = DisplayType.Outline;
    }

    /// <summary>
    /// Leaves display unchanged, so a hidden card still reports the view it had before.
    /// </summary>
    public void HideCard()
    {
        GetComponent<Renderer>().enabled = false;
        this.gameObject.SetActive(false);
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
