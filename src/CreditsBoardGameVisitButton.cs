using UnityEngine;

public class CreditsBoardGameVisitButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the same page as VisitBoardgameButton, reached from the credits screen.
	/// </summary>
	public void ButtonPressed()
	{
		Application.OpenURL("http://www.boardgame-publisher.example/games/baseball-highlights-2045/");
	}
}
