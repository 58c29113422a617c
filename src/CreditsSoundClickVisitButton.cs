using UnityEngine;

public class CreditsSoundClickVisitButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonPressed()
	{
		Application.OpenURL("http://www.music-composer.example/");
	}
}
