/*
 * On non-tablet screens, Start grows the prompt to 1.5 times its width and 1.4 times its height
 * and sets its child Text to best fit.
 */
using UnityEngine;
using UnityEngine.UI;


public class AIInfoPrompt : MonoBehaviour {

	public GameObject aiInfoPrompt;

	// Update is called once per frame
	void Update () {
	
	}

	void Start()
	{

		if (!MainMenu.isTablet()) {
			aiInfoPrompt.GetComponent<RectTransform>().
			sizeDelta = new Vector2(aiInfoPrompt.GetComponent<RectTransform>().
				rect.width * 1.5f, aiInfoPrompt.GetComponent<RectTransform>().
				rect.height * 1.4f);
			aiInfoPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
		}
	}
}
