/*
 * Shows one replace-gamble card slot as face, back or outline, with textures from the card
 * dictionary. The display field records which was shown last. ShowFace is a coroutine so callers
 * can wait for its optional spin animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReplaceGambleCardController : MonoBehaviour
{
    public enum DisplayType
    {
        Back,
        Face,
        Outline
    }
    public int cardId;
    public GameObject cardDictionary;
    public DisplayType display;

    /// <summary>
    /// Texture, display and renderer are set before any animation, so the face is visible from the
    /// first animated frame.
    /// </summary>
    public IEnumerator ShowFace(bool animate)
    {
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
        display = DisplayType.Face;
        GetComponent<Renderer>().enabled = true;
        if (animate)
        {
            // The animation runs on the card dictionary's component, so it does not depend on this
            // card's own GameObject being active to start; this path does not call SetActive
            // itself.
            yield return cardDictionary.GetComponent<CardDictionaryController>().StartCoroutine(GetComponent<CardAnimations>().SpinAndGrow());
        }
        else
        {
            // Without animation the card only needs its object switched on, and the coroutine ends
            // at once.
            gameObject.SetActive(true);
        }
    }

    public void ShowOutline()
    {
        this.gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
        display = DisplayType.Outline;
    }

    public void ShowBack()
    {
        this.gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
        display = DisplayType.Back;
    }

    public void HideCard()
    {
        this.gameObject.SetActive(false);
        GetComponent<Renderer>().enabled = false;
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
