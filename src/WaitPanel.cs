using UnityEngine;

public class WaitPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (!MainMenu.isTablet())
		{
			// On non-tablet screens the panel is made 2.43 times taller, e.g. 100 high becomes
			// 243, and its text shrinks to fit.
			GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width, GetComponent<RectTransform>().rect.height * 2.43f);
			GetComponentInChildren<UnityEngine.UI.Text>().resizeTextForBestFit = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
