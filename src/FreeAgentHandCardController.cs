/*
 * Drives one slot of the free-agent hand. It shows the slot's back, face or outline texture and
 * records which one in display, hides the slot, and animates it through ObjectAnimator. Every
 * frame, it also sets the card's alpha according to whether the card is affordable.
 * FreeAgentHandController reads display to decide whether the zoom panel shows the face.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreeAgentHandCardController : MonoBehaviour
{
  public int cardId;
  public GameObject cardDictionary;
  public GameObject gameController;
  public enum DisplayType
  {
    Back,
    Face,
    Outline
  }
  /// <summary>
  /// Only the Show methods update display; HideCard leaves the last value in place.
  /// </summary>
  public DisplayType display;
  public GameObject freeAgentHand;
    
  public void ShowBack()
  {
    gameObject.SetActive(true);
    GetComponent<Renderer>().enabled = true;
    GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
    display = DisplayType.Back;
  }

  public void ShowOutline()
  {
    gameObject.SetActive(true);
    GetComponent<Renderer>().enabled = true;
    GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
    display = DisplayType.Outline;
  }

  public void ShowFace()
  {
    GetComponent<Renderer>().enabled = true;
    gameObject.SetActive(true);
    GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
    display = DisplayType.Face;
  }

  public void HideCard()
  {
    GetComponent<Renderer>().enabled = false;
    gameObject.SetActive(false);
  }

  public IEnumerator MoveTo(Vector3 destPosition)
  {
    List<Vector3> destPositions = new List<Vector3>();
    // The path has two waypoints: first the current x and z at height 20, then the destination.
    // The coroutine yields until ObjectAnimator finishes.
    Vector3 position = new Vector3(this.gameObject.transform.position.x, 20, this.gameObject.transform.position.z);
    destPositions.Add(position);
    destPositions.Add(destPosition);
    yield return StartCoroutine(this.GetComponent<ObjectAnimator>().MoveTo(destPositions));    
  }
  
  void Start ()
  {
		
  }

	// Update is called once per frame
	void Update ()
  {
    // Gray out cards you can't afford
    int pointsToSpend = gameController.GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend;
    // Alpha drops to 0.75 for an active card whose cost exceeds the points left, and only during
    // the four free-agent states. For example, with 5 points and a cost of 6 the card is dimmed;
    // in every other case alpha is set back to 1, and RGB is kept.
    if (this.gameObject.activeInHierarchy == true
      && cardDictionary.GetComponent<CardDictionaryController>().GetCost(this.cardId) > pointsToSpend
      && (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1
        || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2
        || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1
        || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2))
    {
        Material tempMaterial = GetComponent<Renderer>().material;
        Color origColor = tempMaterial.color;
        Color newColor = new Color(origColor.r, origColor.g, origColor.b, 0.75f);
        tempMaterial.color = newColor;
    }
    else 
    {
      Material tempMaterial = GetComponent<Renderer>().material;
      Color origColor = tempMaterial.color;
      Color newColor = new Color(origColor.r, origColor.g, origColor.b, 1.0f);
      tempMaterial.color = newColor;
    }
	}
}
