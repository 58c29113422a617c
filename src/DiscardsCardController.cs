/*
 * Drives one card slot in the discard pile by swapping its renderer texture among the card's face,
 * looked up from the card dictionary by cardId, a shared outline and a shared back, and recording
 * which one is showing in display. Each Show method activates the object before changing its
 * texture, so cardId must already be set before ShowFace.
 */
using UnityEngine;

public class DiscardsCardController : MonoBehaviour
{
    public int cardId;
    public GameObject discards;
    public GameObject cardDictionary;
    public DisplayType display;

    public enum DisplayType
    {
        Back, Face, Outline
    }

    public void ShowFace()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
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

    /// <summary>
    /// Deactivates the card and disables its renderer, and resets the material alpha to 1 while
    /// keeping its colour, so the card is opaque when shown again. The display field keeps its last
    /// value.
    /// </summary>
    public void HideCard()
    {
        gameObject.SetActive(false);
        GetComponent<Renderer>().enabled = false;
        Color color = GetComponent<Renderer>().material.color;
        Color newColor = new Color(color.r, color.g, color.b, 1.0F);
        GetComponent<Renderer>().material.color = newColor;
    }

    void OnMouseUp()
    {
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
