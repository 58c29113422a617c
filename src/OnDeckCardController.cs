using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One on-deck slot: shows its card, the immediate-action indicator, and the lift-and-fly move used
/// by the computer player.
/// </summary>
public class OnDeckCardController : MonoBehaviour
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
    /// Indicates whether this card has already been played during a tutorial.
    /// </summary>
    public bool playedDuringTutorial;

    /// <summary>
    /// Reference to the on deck deck.  This is needed when the player double taps
    /// the card to quickly play it.
    /// </summary>
    public GameObject onDeckDeck;

    /// <summary>
    /// Indicates which way the card is currently facing.
    /// </summary>
    public DisplayType display;
    /// <summary>
    /// Mirrors MinorsCardController.DisplayType, but the two enums are separate types.
    /// </summary>
    public enum DisplayType { Back, Face, Outline }

    /// <summary>
    /// Reference to the game object that displays whether a card is effective for the 
    /// current play.
    /// </summary>
    public GameObject immActionIndicator;

    /// <summary>
    /// Reference to the game controller.
    /// </summary>
    public GameObject gameController;

    /// <summary>
    /// Shows a colored marker when a face-up card's immediate action would help now: green for
    /// offense, red for defense.
    /// </summary>
    public void UpdateImmActionIndicator()
    {
        // Only read after IsImmediateActionUseful returns true and has set it through out.
        bool defensive = false;
        Color32 green = new Color32(0, 255, 33, 255);
        Color32 red = Color.red;

        // Hide the indicator if one is displayed.
        if (immActionIndicator != null)
        {
            // The marker is hidden first so it stays off whenever any test below fails.
            immActionIndicator.SetActive(false);
        }

        // Don't process if the indicator variable is null.
        if ((immActionIndicator != null) &&
            (display == DisplayType.Face) &&
             (cardDictionary.GetComponent<CardDictionaryController>().GetImmediateActionType(cardId) !=
                CardController.ImmediateActionType.None) &&
             (gameController.GetComponent<GameControlScript>().IsImmediateActionUseful(
                cardId, true, false, out defensive)))
        {
            // Don't display the indication when the on deck batter is taking
            // visitor's postseason advance option save.
            if ((gameController.GetComponent<GameControlScript>().gameState !=
                    GameControlScript.GameStates.VisitorSave) ||
                (cardDictionary.GetComponent<CardDictionaryController>().GetImmediateActionType(cardId) ==
                    CardController.ImmediateActionType.Defensive))
            {
                // Display the indicator if one exists.
                if (immActionIndicator != null)
                {
                    // During VisitorSave only Defensive cards light up the marker.
                    immActionIndicator.SetActive(true);
                    if (!defensive)
                    {
                        immActionIndicator.GetComponent<Renderer>().material.color = green;
                    }
                    else
                    {
                        immActionIndicator.GetComponent<Renderer>().material.color = red;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Show the card normally.
    /// </summary>
    public void ShowFace()
    {
        // Unlike MinorsCardController, these show methods log every call.
        Debug.Log("Executing OnDeckController.ShowFace()");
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
        Debug.Log("Executing OnDeckController.ShowBack()");
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture =
            cardDictionary.GetComponent<CardDictionaryController>().back;

        // Record the display status.
        display = DisplayType.Back;

        // Hide the indicator if one is displayed.
        if (immActionIndicator != null)
        {
            // A face-down card must not show the marker, or the opponent would learn something
            // about the hidden card.
            immActionIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Only show the outline of the card.
    /// </summary>
    public void ShowOutline()
    {
        Debug.Log("Executing OnDeckController.ShowOutline()");
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture =
            cardDictionary.GetComponent<CardDictionaryController>().outline;

        // Record the display status.
        display = DisplayType.Outline;
    }

    /// <summary>
    /// Hide the card image but leave the card front and back illustrations visible.
    /// </summary>
    public void HideCard(bool disable)
    {
        // Wipe out the card Id.
        cardId = 0;

        // Disable the renderer.
        GetComponent<Renderer>().enabled = false;

        // Possibly disable the game object as well.
        if (disable)
        {
            // With disable false the object stays active, so the slot still counts as active
            // though it is no longer drawn.
            gameObject.SetActive(false);
        }

        // Hide the immediate action indicator if one is shown.
        if (immActionIndicator != null)
        {
            immActionIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the card from the on deck spot to the deck.
    /// </summary>
    /// <returns></returns>
    public IEnumerator MoveTo(Vector3 destPosition)
    {
        // Set up a list of positions so the object can move up to the top level first
        // before moving to the final destination.
        List<Vector3> destPositions = new List<Vector3>();
        // Rise first to height 20 straight above the holder, then fly over, so the card clears the
        // table before moving sideways.
        Vector3 position = new Vector3(
            gameObject.transform.position.x,
            20.0f,
            gameObject.transform.position.z);
        // ObjectAnimator records startPosition before this path, and the callers use it to snap
        // the card back.
        destPositions.Add(position); ;
        destPositions.Add(destPosition);

        // Have the card move from the on deck spot to hover up above the game table and
        // then move to the defensive position.
        yield return StartCoroutine(GetComponent<ObjectAnimator>().MoveTo(destPositions, null));
    }

    // Use this for initialization
    void Start()
    {
        // Cleared in Start, so the value set in the inspector is ignored.
        playedDuringTutorial = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
