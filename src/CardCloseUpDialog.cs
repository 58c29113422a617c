/*
 * Shows a card's face texture, fetched by id from the card dictionary, with caller-supplied text,
 * and hides itself when the continue handler runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardCloseUpDialog : MonoBehaviour
{
    public GameObject cardDictionary;
    public RawImage cardImage;
    public Text textArea;
    public Text userIdtextArea;
    public GameObject playerPortrait;

    public void ContinueButtonPressed()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowDialog(int cardId, string textStr, string userId)
    {
        this.cardImage.texture = this.cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
        this.textArea.text = textStr;
        
        // A non-empty user id hides the portrait and shows the id; an empty one leaves both as
        // they were from the last showing.
        if (userId != string.Empty)
        {
            this.playerPortrait.SetActive(false);
            this.userIdtextArea.text = userId;
        }

        this.gameObject.SetActive(true);
    }
}
