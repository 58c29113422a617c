/*
 * Builds a visitor save position and passes only if the AI's best visitor save play for Player 2
 * is OnDeckPreserveTie. ButtonPressed clears the panel boards and then runs SetupTest, ExecuteTest
 * and ProcessResults in that order. Player 1 has average pawns on all three bases, two Single
 * pawns at home plate, discards and a built deck. Player 2 has discards and one on-deck card, with
 * no hand or deck set here. Start primes the AI card values once.
 */
using UnityEngine;

public class AITest5 : MonoBehaviour
{
    public GameObject greenCheck;
    public GameObject redX;
    public GameObject testPanel;

    public void SetupTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        greenCheck.SetActive(false);
        redX.SetActive(false);

        Scoreboard p1ScoreboardScript = atpScript.player1Scoreboard.GetComponent<Scoreboard>();
        // Both scoreboards receive SetScores(4, 4).
        p1ScoreboardScript.SetScores(4, 4);

        PawnController firstBasePawnController = atpScript.player1FirstBasePawn.GetComponent<PawnController>();
        // First, second and third base each get an average-speed pawn with no hit type, so every
        // base is occupied for Player 1.
        firstBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        PawnController secondBasePawnController = atpScript.player1SecondBasePawn.GetComponent<PawnController>();
        secondBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        PawnController thirdBasePawnController = atpScript.player1ThirdBasePawn.GetComponent<PawnController>();
        thirdBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        HomePlatePawnController HPPawnController = atpScript.player1HomePlatePawns.GetComponent<HomePlatePawnController>();

        HPPawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);
        HPPawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

        DiscardsController p1DiscardsScript = atpScript.player1Discards.GetComponent<DiscardsController>();

        p1DiscardsScript.AddCards(
            new int[] { 32, 23, 114, 29, 68, 36 }
        );

        DeckController p1DeckScript = atpScript.player1Deck.GetComponent<DeckController>();

        p1DeckScript.team = CardController.Teams.LosAngeles;
        // The team is set before BuildDeck, and the deck gets no explicit card ids.
        p1DeckScript.BuildDeck();

        Scoreboard p2ScoreboardScript = atpScript.player2Scoreboard.GetComponent<Scoreboard>();

        p2ScoreboardScript.SetScores(4, 4);

        DiscardsController p2DiscardsScript = atpScript.player2Discards.GetComponent<DiscardsController>();

        p2DiscardsScript.AddCards(
            new int[] { 79, 112, 67, 153, 119, 163 }
        );
        OnDeckController onDeckScript = atpScript.player2OnDeck.GetComponent<OnDeckController>();
        // Card 178 on deck is Player 2's only card outside the discards in this setup.
        onDeckScript.AddCard(178);
    }

    public AIBestVisitorSavePlay ExecuteTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        AIBestVisitorSavePlay bestAIPlay = new AIBestVisitorSavePlay();

        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();
        // The phase, active team and game type are set before the AI query runs.
        gcScript.gameState = GameControlScript.GameStates.VisitorSave;
        gcScript.activeTeam = GameControlScript.Players.Player2;
        gcScript.gameType = GameTypeButton.GameTypes.SoloAI;

        AI aiScript = atpScript.gameControl.GetComponent<AI>();

        bestAIPlay = aiScript.GetBestVisitorSavePlay();

        return bestAIPlay;
    }

    public void ProcessResults(AIBestVisitorSavePlay bestPlay)
    {
        // Only OnDeckPreserveTie passes. Any other strategy shows the red X.
        if (bestPlay.strategy == AIBestVisitorSavePlay.Strategies.OnDeckPreserveTie)
        {
            Debug.Log("Test Passed");
            greenCheck.SetActive(true);
        }
        else
        {
            Debug.Log("Test Failed");
            redX.SetActive(true);
        }
    }

    public void ButtonPressed()
    {
        AITestPanel testPanelScript = testPanel.GetComponent<AITestPanel>();

        // ClearBoards precedes SetupTest because the setup only adds pawns and cards.
        testPanelScript.ClearBoards();

        SetupTest();

        AIBestVisitorSavePlay bestPlay = ExecuteTest();

        ProcessResults(bestPlay);
    }

    // Use this for initialization
    void Start()
    {
        // Runs once at start, so card values exist before any test run.
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();
        AI aiScript = atpScript.gameControl.GetComponent<AI>();
        // To initialize AI calculations.
        aiScript.CalculateCardValues();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
