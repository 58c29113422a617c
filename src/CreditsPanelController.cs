/*
 * Runs the credits screen as a timed slideshow. On Start it turns on best-fit text for the toolbar
 * labels on non-tablet devices, then starts a coroutine. The coroutine starts the credits music
 * and fades the entries of creditPanels in and out in a fixed order. It switches the link buttons
 * on at set moments, and the last panel stays on screen with the buy and visit buttons enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CreditsPanelController : MonoBehaviour {

	/// <summary>
	/// Seconds each panel, or pair of panels, stays up before fading out; it is passed straight to
	/// WaitForSeconds.
	/// </summary>
	public float displayTime;
	public float fadeSpeed;

	public GameObject audioSource;

	public GameObject buyGameButton;
	public GameObject visitGameButton;
	public GameObject soundclickVisitButton;
	public GameObject creditsToolbarUI;

	/// <summary>
	/// Indexed 0 to 6 by the coroutine, so it needs at least seven entries or the sequence stops
	/// with an index error.
	/// </summary>
	public GameObject[] creditPanels;

	// Use this for initialization
	void Start () {
		// On non-tablet devices the toolbar labels get best-fit text so they shrink to fit their
		// boxes.
		if (!MainMenu.isTablet())
		{
			Text[] texts = creditsToolbarUI.GetComponentsInChildren<Text>();
			foreach (Text t in texts)
			{
				t.resizeTextForBestFit = true;
			}
		}
		StartCoroutine(StartDisplaySequence());
	}
	
	/// <summary>
	/// Each panel is activated, given a near-instant FadeOut, and then FadeIn. After displayTime it
	/// gets FadeOut(fadeSpeed) just before the next panel starts. The same pattern repeats for
	/// every panel shown.
	/// </summary>
	IEnumerator StartDisplaySequence()
	{
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.CreditsMusic);

		creditPanels[0].gameObject.SetActive(true);
		creditPanels[0].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
		creditPanels[0].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
		yield return new WaitForSeconds(displayTime);
		creditPanels[0].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

		creditPanels[1].gameObject.SetActive(true);
		creditPanels[1].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
		creditPanels[1].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
		yield return new WaitForSeconds(displayTime);
		creditPanels[1].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

		creditPanels[2].gameObject.SetActive(true);
		creditPanels[2].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
		creditPanels[2].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
		yield return new WaitForSeconds(displayTime);
		creditPanels[2].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

		creditPanels[3].gameObject.SetActive(true);
		creditPanels[3].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
		creditPanels[3].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);

		// The music composer link is clickable only while the fourth panel is up and is switched
		// off again before that panel fades.
		soundclickVisitButton.GetComponent<Button>().interactable = true;
		yield return new WaitForSeconds(displayTime);
		soundclickVisitButton.GetComponent<Button>().interactable = false;

		creditPanels[3].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

		// The fifth and sixth panels fade in together and fade out together after a single wait.
		creditPanels[4].gameObject.SetActive(true);
		creditPanels[4].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
		creditPanels[4].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);

		creditPanels[5].gameObject.SetActive(true);
		creditPanels[5].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
		creditPanels[5].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
		yield return new WaitForSeconds(displayTime);
		creditPanels[4].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);
		creditPanels[5].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

		creditPanels[6].gameObject.SetActive(true);
		creditPanels[6].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
		creditPanels[6].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
		
		// The sequence ends here: the seventh panel is never faded out, and the buy and visit
		// buttons stay enabled.
		buyGameButton.GetComponent<Button>().interactable = true;
		visitGameButton.GetComponent<Button>().interactable = true;

	}
	// Update is called once per frame
	void Update () {
	
	}
}
