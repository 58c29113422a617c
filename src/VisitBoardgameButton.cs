using UnityEngine;

public class VisitBoardgameButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the board game's web page in the device's browser.
	/// </summary>
	public void ButtonPressed()
	{
		Application.OpenURL("http://www.boardgame-publisher.example/games/baseball-highlights-2045/");
	}
}
