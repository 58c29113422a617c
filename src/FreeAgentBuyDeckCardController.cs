/*
 * Controls one card in the free-agent buy deck. ShowFace, ShowBack and ShowOutline activate the
 * object and swap its material texture from the card dictionary, recording the choice in display;
 * HideCard turns it off again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FreeAgentBuyDeckCardController : MonoBehaviour {
	public int cardId;
	public GameObject cardDictionary;

	public enum DisplayType {Back = 0, Face, Outline};
	public DisplayType display;

	public GameObject buyDeck;

	public void ShowFace() {
		gameObject.SetActive (true);
		GetComponent<Renderer> ().enabled = true;
		GetComponent<Renderer> ().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController> ().GetFace (cardId);
		display = DisplayType.Face;
	}

	public void ShowBack() {
		gameObject.SetActive (true);
		GetComponent<Renderer> ().enabled = true;
		GetComponent<Renderer> ().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController> ().back;
		display = DisplayType.Back;
	}

	public void ShowOutline() {
		gameObject.SetActive (true);
		GetComponent<Renderer> ().enabled = true;
		GetComponent<Renderer> ().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController> ().outline;
		display = DisplayType.Outline;
	}

	/// <summary>
	/// Disables both the renderer and the object; with eraseId true the card's id is also reset to
	/// 0.
	/// </summary>
	public void HideCard(bool eraseId) {
		GetComponent<Renderer> ().enabled = false;
		gameObject.SetActive (false);
		if (eraseId) {
			cardId = 0;
		}
	}

	/// <summary>
	/// Moves in two legs: first to height 20 above its current x and z, then to destPosition. It
	/// finishes only when ObjectAnimator's move does, so callers can yield on it.
	/// </summary>
	public IEnumerator MoveTo(Vector3 destPosition) {
		List<Vector3> destPositions = new List<Vector3> ();
		Vector3 position = new Vector3 (gameObject.transform.position.x, 20.0f, gameObject.transform.position.z);
		destPositions.Add (position);
		destPositions.Add (destPosition);

		yield return StartCoroutine (GetComponent<ObjectAnimator> ().MoveTo(destPositions, null));
	}

	void Start () {
	}

	void Update () {
	}
}
