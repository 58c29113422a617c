/*
 * Shows its own prompt as a coroutine: activates it, slides it on from the right, holds it for
 * delay seconds, then slides it off to the left.
 */
using UnityEngine;
using System.Collections;

public class ExtraInningPrompt2Controller : MonoBehaviour {
	public float delay = 2;

	public IEnumerator ShowDialog() {
		gameObject.SetActive (true);

		yield return StartCoroutine(GetComponent<UIPromptAnimations> ().SlideOnRight ());

		yield return new WaitForSeconds (delay);

		yield return StartCoroutine(GetComponent<UIPromptAnimations> ().SlideOffLeft ());
	}
}
