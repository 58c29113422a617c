/*
 * Sets up and checks one AI decision scenario from a button: after the boards are cleared,
 * SetupTest fixes the AI difficulty, gives Player1 runners on all three bases plus a home-plate
 * pawn carrying a HomeRun hit type, and gives Player2 a lone runner on first; ExecuteTest makes
 * Player2 the active side in solo-AI normal play and asks the AI for its best play, and
 * ProcessResults shows greenCheck or redX. Start computes the AI's card values once, before any
 * press. Decks are filled with explicit cards instead of being built, so their contents are fixed.
 */
using UnityEngine;

//Pinch Hit A
public class AITest10 : MonoBehaviour {


	public GameObject greenCheck;
	public GameObject redX;
	public GameObject testPanel;

	public void SetupTest()
	{
		AITestPanel testP = testPanel.GetComponent<AITestPanel>();
		GameControlScript game = testP.gameControl.GetComponent<GameControlScript> ();
		// Difficulty is set during setup so each run is evaluated at Normal whatever an earlier
		// test left on the shared game.
		game.aiDifficulty = GameControlScript.AIDifficulty.Normal;
		//set the booleans.
		greenCheck.SetActive (false);
		redX.SetActive (false);

		testP.player1Scoreboard.GetComponent<Scoreboard>().SetScores(1, 1);
		//Setup the Board
		testP.player1FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		testP.player1SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		testP.player1ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		testP.player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun, false, false);

		testP.player1Discards.GetComponent<DiscardsController>().AddCards(new int[]{29});
		testP.player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		// AddCards places exactly card 16 in the deck instead of calling BuildDeck.
		testP.player1Deck.GetComponent<DeckController>().AddCards(new int[]{16}); //Los Angeles card
	
		testP.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[]{19});

		testP.player2Scoreboard.GetComponent<Scoreboard>().SetScores(1, 1);
		testP.player2FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		// An empty array leaves Player2's discard pile with no cards.
		testP.player2Discards.GetComponent<DiscardsController>().AddCards(new int[]{});
		// Player2's hand is cards 2 and 5; the check expects card 5 played normally against the
		// threatened home run.
		testP.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[]{2, 5});
		testP.player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		// Player2's deck holds only cards 60 and 55.
		testP.player2Deck.GetComponent<DeckController>().AddCards(new int[]{60, 55});

	}

	public AIBestPlay ExecuteTest()
	{
		//Test 
		AITestPanel testP = testPanel.GetComponent<AITestPanel>();

		AIBestPlay aiBestPlay = new AIBestPlay ();

		GameControlScript game = testP.gameControl.GetComponent<GameControlScript> ();
		game.gameState = GameControlScript.GameStates.NormalPlay;
		game.activeTeam = GameControlScript.Players.Player2;
		game.gameType = GameTypeButton.GameTypes.SoloAI;

		AI ai = testP.gameControl.GetComponent<AI> ();
		aiBestPlay = ai.GetBestNormalPlay ();
		Debug.Log ("Best AI Play - cardId = " + aiBestPlay.card.GetComponent<HandCardController> ().cardId + " strategy = " + aiBestPlay.strategy);

		return aiBestPlay;
	}

	public void ProcessResults(AIBestPlay bestPlay)
	{
		// Passes only for card 5 played with the NormalPlay strategy; choosing card 2, or card 5
		// with another strategy, fails.
		if (bestPlay.card.GetComponent<HandCardController>().cardId == 5 
			&& bestPlay.strategy == AIBestPlay.Strategies.NormalPlay) {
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
		// Order matters: clear, set up, then evaluate, since setup only adds pieces and evaluation
		// reads the shared game.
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
