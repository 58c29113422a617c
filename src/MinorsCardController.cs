using UnityEngine;

/// <summary>
/// Drives one slot of the minors pile; the deck controller writes cardId and picks the display
/// mode, and this class only swaps the texture.
/// </summary>
public class MinorsCardController : MonoBehaviour
{
    /// <summary>
    /// Id of the card this controller represents.
    /// </summary>
    public int cardId;

    /// <summary>
    /// Reference to the card dictionary holding the card images.
    /// </summary>
    public GameObject cardDictionary;

    /// <summary>
    /// Indicates which way the card is currently facing.
    /// </summary>
    public DisplayType display;
    public enum DisplayType { Back, Face, Outline }

    /// <summary>
    /// Show the card normally.
    /// </summary>
    public void ShowFace()
    {
        // Activation comes first so a card hidden by HideCard, which also deactivates the object,
        // becomes visible again.
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture =
            cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);

        // Record the display status.
        display = DisplayType.Face;
    }

    /// <summary>
    /// Show the back of the card.
    /// </summary>
    public void ShowBack()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture =
            cardDictionary.GetComponent<CardDictionaryController>().back;

        // Record the display status.
        display = DisplayType.Back;
    }

    /// <summary>
    /// Only show the outline of the card.
    /// </summary>
    public void ShowOutline()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture =
            cardDictionary.GetComponent<CardDictionaryController>().outline;

        // Record the display status.
        display = DisplayType.Outline;
    }

    /// <summary>
    /// Hide the card.
    /// </summary>
    public void HideCard()
    {
        // The renderer is turned off before deactivating, so ShowFace, ShowBack and ShowOutline
        // must switch both back on.
        GetComponent<Renderer>().enabled = false;
        gameObject.SetActive(false);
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
