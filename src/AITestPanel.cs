/*
 * Collects inspector references to the game control object and to every board area of both
 * players, so test scripts can reach them in one place. ClearBoards resets the parts of the board
 * that hold no deck or hand: the discard piles, the on-deck areas and all the pawns.
 */
using UnityEngine;

public class AITestPanel : MonoBehaviour {

    /// <summary>
    /// AITest9 reads the GameControlScript, LayoutManager and AI components from this object.
    /// </summary>
    public GameObject gameControl;
    public GameObject cardDictionary;
    public GameObject player2FirstBasePawn;
    public GameObject player2SecondBasePawn;
    public GameObject player2ThirdBasePawn;
    public GameObject player1FirstBasePawn;
    public GameObject player1HomePlatePawns;
    public GameObject player2HomePlatePawns;
    public GameObject player1SecondBasePawn;
    public GameObject player1ThirdBasePawn;

    public GameObject player1Discards;
    public GameObject player2Discards;
    public GameObject player1Scoreboard;
    public GameObject player2Scoreboard;
    public GameObject player1OnDeck;
    public GameObject player2OnDeck;
    public GameObject player1Deck;
    public GameObject player2Deck;

    /// <summary>
    /// Empties both discard piles and both on-deck areas, hides the three base pawns of each side,
    /// and clears both home-plate pawn groups. Decks, hands and scoreboards are left for the caller
    /// to reset.
    /// </summary>
    public void ClearBoards ()
    {
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player1OnDeck.GetComponent<OnDeckController>().DeleteAllCards();
		player2OnDeck.GetComponent<OnDeckController>().DeleteAllCards();
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();
		player2FirstBasePawn.GetComponent<PawnController>().Hide();
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player2SecondBasePawn.GetComponent<PawnController>().Hide();
		player2ThirdBasePawn.GetComponent<PawnController>().Hide();
    }

    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
