using UnityEngine;

public class CreditsBoardGameBuyButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens a shop search for the board game in the device's browser.
	/// </summary>
	public void ButtonPressed()
	{
		Application.OpenURL("http://www.boardgame-shop.example/SearchResults.asp?searching=Y&sort=2&search=baseball+highlights&show=60&page=1");
	}
}
