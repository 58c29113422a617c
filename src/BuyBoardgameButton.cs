using UnityEngine;

/// <summary>
/// Opens a store search page for the board game in the platform browser.
/// </summary>
public class BuyBoardgameButton : MonoBehaviour {

    public void ButtonPressed()
    {
        Application.OpenURL("http://www.boardgame-shop.example/SearchResults.asp?searching=Y&sort=2&search=baseball+highlights&show=60&page=1");
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
