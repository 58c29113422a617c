/*
 * Builds a visitor save position in which Player 2 has only discards, and passes only if the AI's
 * best visitor save play is DeckImproveExtraInningPosition. ButtonPressed clears the panel boards
 * and then calls SetupTest, ExecuteTest and ProcessResults in turn. Player 1 gets one home plate
 * pawn, discards and a built deck. Start primes the AI card values once.
 */
using UnityEngine;

public class AITest6 : MonoBehaviour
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

        HomePlatePawnController HPPawnController = atpScript.player1HomePlatePawns.GetComponent<HomePlatePawnController>();
        HPPawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

        DiscardsController p1DiscardsScript = atpScript.player1Discards.GetComponent<DiscardsController>();

        p1DiscardsScript.AddCards(
            new int[] { 16, 23, 114, 29, 68, 120 }
        );

        DeckController p1DeckScript = atpScript.player1Deck.GetComponent<DeckController>();

        p1DeckScript.team = CardController.Teams.LosAngeles;
        // The team is assigned before BuildDeck is called, and no card ids are given.
        p1DeckScript.BuildDeck();

        Scoreboard p2ScoreboardScript = atpScript.player2Scoreboard.GetComponent<Scoreboard>();

        p2ScoreboardScript.SetScores(4, 4);

        DiscardsController p2DiscardsScript = atpScript.player2Discards.GetComponent<DiscardsController>();

        // No on-deck card, hand or deck is set for Player 2 here, so only these discards are
        // placed for it.
        p2DiscardsScript.AddCards(
            new int[] { 79, 112, 67, 153, 119, 163 }
        );
    }

    public AIBestVisitorSavePlay ExecuteTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        AIBestVisitorSavePlay bestAIPlay = new AIBestVisitorSavePlay();

        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();
        // Game state fields are set before GetBestVisitorSavePlay is called.
        gcScript.gameState = GameControlScript.GameStates.VisitorSave;
        gcScript.activeTeam = GameControlScript.Players.Player2;
        gcScript.gameType = GameTypeButton.GameTypes.SoloAI;

        AI aiScript = atpScript.gameControl.GetComponent<AI>();

        bestAIPlay = aiScript.GetBestVisitorSavePlay();

        return bestAIPlay;
    }

    public void ProcessResults(AIBestVisitorSavePlay bestPlay)
    {
        // Only DeckImproveExtraInningPosition passes. Any other strategy value shows the red X.
        if (bestPlay.strategy == AIBestVisitorSavePlay.Strategies.DeckImproveExtraInningPosition)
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

        // Clearing first keeps pieces from an earlier run off the boards, since SetupTest only
        // adds.
        testPanelScript.ClearBoards();

        SetupTest();

        AIBestVisitorSavePlay bestPlay = ExecuteTest();

        ProcessResults(bestPlay);
    }

    // Use this for initialization
    void Start()
    {
        // Runs once at start so the card values exist before ExecuteTest.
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
