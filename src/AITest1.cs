/*
 * Runs one AI scenario from a UI button: ButtonPressed clears the boards, SetupTest lays out
 * runners, scores, discards, decks, hands and on-deck cards for both players, ExecuteTest makes
 * Player2 the active side in solo-AI normal play and asks the AI for its best play, and
 * ProcessResults shows the pass or fail marker. Start computes the AI's card values once
 * beforehand, so GetBestNormalPlay has them when the button is pressed. The steps share the
 * GameControlScript reached through testPanel, so their order matters.
 */
using UnityEngine;

public class AITest1 : MonoBehaviour {

	public GameObject greenCheck;
	public GameObject redX;
	public GameObject testPanel;

	//Hint Problem
	//Pinch Hit With Average Walk or 2 Single.
	//Oponent needs 2 Singles to score or a Double or a walk and a Single.

	public void SetupTest()
	{
		AITestPanel testP = testPanel.GetComponent<AITestPanel>();
		//set the booleans.
		greenCheck.SetActive (false);
		// Both markers are hidden first so only this run's result is visible afterwards.
		redX.SetActive (false);

		// Both players get the same SetScores(2, 3) arguments.
		testP.player1Scoreboard.GetComponent<Scoreboard>().SetScores(2, 3);
		//Setup the Board
		testP.player1ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		testP.player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single, false, false);
		testP.player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single, false, false);
		testP.player1Discards.GetComponent<DiscardsController>().AddCards(new int[]{161, 179, 176, 28, 30});
		testP.player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		testP.player1Deck.GetComponent<DeckController>().BuildDeck();
		// The hand is reached through LayoutManager.GetHand rather than a panel field; Player1
		// holds the single card 21.
		testP.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[]{21});
		testP.player1OnDeck.GetComponent<OnDeckController>().AddCard(151, true);

		testP.player2Scoreboard.GetComponent<Scoreboard>().SetScores(2, 3);
		testP.player2ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Fast, CardController.HitTypes.None);
		testP.player2FirstBasePawn.GetComponent<PawnController>().Show (CardController.Speed.Average, CardController.HitTypes.None);
		testP.player2Discards.GetComponent<DiscardsController>().AddCards(new int[]{37, 45, 172, 174, 177});
		testP.player2Deck.GetComponent<DeckController>().team = CardController.Teams.Boston;
		testP.player2Deck.GetComponent<DeckController>().BuildDeck();
		testP.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[]{155});
		testP.player2OnDeck.GetComponent<OnDeckController>().AddCard(178, true);
	}

	public AIBestPlay ExecuteTest()
	{
		//Test 
		AITestPanel testP = testPanel.GetComponent<AITestPanel>();

		AIBestPlay aiBestPlay = new AIBestPlay ();

		GameControlScript game = testP.gameControl.GetComponent<GameControlScript> ();
		// These three assignments put the shared game into normal play, with Player2 to move in a
		// solo-AI game, before GetBestNormalPlay reads it.
		game.gameState = GameControlScript.GameStates.NormalPlay;
		game.activeTeam = GameControlScript.Players.Player2;
		game.gameType = GameTypeButton.GameTypes.SoloAI;

		AI ai = testP.gameControl.GetComponent<AI> ();
		aiBestPlay = ai.GetBestNormalPlay ();
		// The log reads aiBestPlay.card, so GetBestNormalPlay must return a play with a card
		// attached.
		Debug.Log ("Best AI Play - cardId = " + aiBestPlay.card.GetComponent<HandCardController> ().cardId + " strategy = " + aiBestPlay.strategy);

		return aiBestPlay;
	}

	public void ProcessResults(AIBestPlay bestPlay)
	{
		// Passes only when both the card id and the strategy match; card 155 with any other
		// strategy fails.
		if (bestPlay.card.GetComponent<HandCardController> ().cardId == 155 
			&& bestPlay.strategy == AIBestPlay.Strategies.PinchHitToOnDeck) {
			//Pass
			Debug.Log("Test Passed");
			greenCheck.SetActive (true);
		} else {
			//fail
			Debug.Log("Test Failed");
			redX.SetActive (true);
		}
	}

	public void ButtonPressed()
	{
		//button pressed
		AITestPanel testP = testPanel.GetComponent<AITestPanel>();
		// Clearing first removes pieces left by an earlier run, since SetupTest only adds pawns
		// and cards to the boards.
		testP.ClearBoards();
		SetupTest ();
		AIBestPlay aiBestPlay = ExecuteTest ();
		ProcessResults (aiBestPlay);
	}

	// Use this for initialization
	void Start () {
		AITestPanel testP = testPanel.GetComponent<AITestPanel>();
		AI ai = testP.gameControl.GetComponent<AI> ();
		ai.CalculateCardValues ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
