using UnityEngine;

/// <summary>
/// Opens and closes the board game information dialog.
/// </summary>
public class BoardgameInfoButton : MonoBehaviour {
    public GameObject boardGameInfoDialog;

    public void ButtonPressed()
    {
        boardGameInfoDialog.SetActive (true);
    }

    public void CloseBoardgameInfoButtonPressed()
    {
        boardGameInfoDialog.SetActive(false);
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
