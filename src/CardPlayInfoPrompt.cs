using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CardPlayInfoPrompt : MonoBehaviour {

	public GameObject cardPlayInfoPrompt;

	public bool onScreen = false;
	
	/// <summary>
	/// Sets onScreen before sliding, so a ShowText call made during the slide does not start a
	/// second Show.
	/// </summary>
	IEnumerator Show(float delay) {

		this.onScreen = true;
		yield return cardPlayInfoPrompt.GetComponent<UIPromptAnimations>().SlideOnRight();

        // when trigger is clicked, we want to sleep for "delay" amount of seconds
        // this is so the text will linger after clicking a card
        yield return new WaitForSeconds(delay);
    }

    public IEnumerator Hide() {

		// Only slides off when shown, so calling Hide twice does not replay the animation.
		if (this.onScreen) {
			this.onScreen = false;
			yield return cardPlayInfoPrompt.GetComponent<UIPromptAnimations>().SlideOffLeft();
		}
	}

	/// <summary>
	/// The text is replaced right away even when the prompt is already on screen. In both branches
	/// the caller waits the delay.
	/// </summary>
	public IEnumerator ShowText(string text, float delay) {
		cardPlayInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>(true).text = text;

		if (this.onScreen == false) {
			yield return StartCoroutine(Show(delay));
		} else {
			yield return new WaitForSeconds(delay);
		}
	}

	// Use this for initialization
	void Start() {
		this.onScreen = false;

		// override scaling so we can set size to min/pref on phone (so more text fits)
		if (!MainMenu.isTablet()) {
			// Height is raised by 1.25, so a 200-unit prompt becomes 250 while its width stays the
			// same.
			this.cardPlayInfoPrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(this.cardPlayInfoPrompt.GetComponent<RectTransform>().rect.width, this.cardPlayInfoPrompt.GetComponent<RectTransform>().rect.height * 1.25f);
			this.cardPlayInfoPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
		}
	}
}
