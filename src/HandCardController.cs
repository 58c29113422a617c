/*
 * Controls one card object in a hand: it shows the card's back, face or outline, hides it, moves
 * it, and shows a colored marker when the face-up card's immediate action can be played now. The
 * displayed side is tracked in display, and the marker logic reads that field, the card dictionary
 * and the game controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandCardController : MonoBehaviour {
    /// <summary>
    /// Records which texture the card currently shows; UpdateImmActionIndicator relies on it being
    /// Face.
    /// </summary>
    public enum DisplayType {Back, Face, Outline};

    public int cardId;
	public GameObject discards;
	public GameObject hand;
	public GameObject cardDictionary;
	public GameObject gameController;
	public bool playedDuringTutorial;
    public DisplayType display;
    public GameObject immActionIndicator;

    /// <summary>
    /// Each Show method activates the object and its renderer before setting the texture, so they
    /// also work on a hidden card.
    /// </summary>
    public void ShowBack() {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
        display = DisplayType.Back;
        if ( immActionIndicator != null ) {
            immActionIndicator.SetActive(false);
        }
    }

    public void ShowOutline() {
        gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		display = DisplayType.Outline;
        if ( immActionIndicator != null ) {
            immActionIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the other Show methods, this leaves the marker untouched; UpdateImmActionIndicator
    /// decides whether it should appear.
    /// </summary>
    public void ShowFace() {
        Debug.Log("ShowFace() - cardId = " + cardId);
        gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
		display = DisplayType.Face;
    }

    public void HideCard() {
        print("Card " + cardId + "hidden.");
		// A cardId of -1 marks the slot as empty after hiding.
		cardId = -1;
		GetComponent<Renderer>().enabled = false;
		gameObject.SetActive(false);
        if ( immActionIndicator != null ) {
            immActionIndicator.SetActive(false);
        }
    }

	/// <summary>
	/// Turns the marker off first, then turns it on only for a face-up card that has an immediate
	/// action which the game controller reports as useful now. It is green for an ordinary action
	/// and red when the check reports a power play.
	/// </summary>
	public void UpdateImmActionIndicator() {
        bool isPowerPlay = false;
        Color32 green = new Color32(0, 255, 33, 255);
        Color32 red = (Color32)Color.red;

        if ( immActionIndicator != null ) {
            immActionIndicator.SetActive(false);
        }
		if ( immActionIndicator != null && display == DisplayType.Face ) {
			if ( cardDictionary.GetComponent<CardDictionaryController>().GetDefensiveImmediateActionType(cardId) != CardController.DefensiveImmediateActionType.None ||
                 cardDictionary.GetComponent<CardDictionaryController>().GetOffensiveImmediateActionType(cardId) != CardController.OffensiveImmediateActionType.None ) {
                if ( gameController.GetComponent<GameControlScript>().IsImmediateActionUseful(cardId, true, false, out isPowerPlay) ) {
                    // KillCyborg, QuickEye and WildPitch are excluded once the game is in extra
                    // innings, so the marker stays off for them.
                    if ( gameController.GetComponent<GameControlScript>().IsGameInExtraInnings() &&
                         (cardDictionary.GetComponent<CardDictionaryController>().GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.KillCyborg ||
                         cardDictionary.GetComponent<CardDictionaryController>().GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.QuickEye ||
                         cardDictionary.GetComponent<CardDictionaryController>().GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.WildPitch) ) {
                        // Card cannot be used in extra innings
                    } else {
                        if ( immActionIndicator != null ) {
                            immActionIndicator.SetActive(true);
                            if(isPowerPlay == false)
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
		}
	}

    /// <summary>
    /// The card first rises to height 20 above its current x and z, then travels to the
    /// destination, so it passes over the other cards instead of sliding through them.
    /// </summary>
    public IEnumerator MoveTo(Vector3 destPosition) {
		List<Vector3> destPositions = new List<Vector3>();
		Vector3 position = new Vector3(gameObject.transform.position.x, 20.0f, gameObject.transform.position.z);
		destPositions.Add(position);
		destPositions.Add(destPosition);

		yield return StartCoroutine(GetComponent<ObjectAnimator>().MoveTo(destPositions,null));
	}

	void Start () {
		// Each card starts out not yet played during the tutorial.
		playedDuringTutorial = false;
	}

	void Update () {
	}
}
