/*
 * Builds a visitor save position and passes only if the AI's best visitor save play for Player 2
 * is OnDeckImproveExtraInningPosition. ButtonPressed clears the panel boards and then calls
 * SetupTest, ExecuteTest and ProcessResults in turn. Player 1 gets one home plate pawn, discards
 * and a built deck. Player 2 gets discards and an on-deck card, but no hand or deck is set up for
 * it here.
 */
using UnityEngine;

public class AITest4 : MonoBehaviour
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
        // Both scoreboards are set with SetScores(4, 4).
        p1ScoreboardScript.SetScores(4, 4);

        HomePlatePawnController HPPawnController = atpScript.player1HomePlatePawns.GetComponent<HomePlatePawnController>();
        HPPawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

        DiscardsController p1DiscardsScript = atpScript.player1Discards.GetComponent<DiscardsController>();

        p1DiscardsScript.AddCards(
            new int[] { 16, 23, 114, 29, 68, 120 }
        );

        DeckController p1DeckScript = atpScript.player1Deck.GetComponent<DeckController>();

        p1DeckScript.team = CardController.Teams.LosAngeles;
        // The team is assigned before BuildDeck runs, and no card ids are listed.
        p1DeckScript.BuildDeck();

        Scoreboard p2ScoreboardScript = atpScript.player2Scoreboard.GetComponent<Scoreboard>();

        p2ScoreboardScript.SetScores(4, 4);

        DiscardsController p2DiscardsScript = atpScript.player2Discards.GetComponent<DiscardsController>();

        p2DiscardsScript.AddCards(
            new int[] { 79, 112, 67, 153, 119, 163 }
        );
        OnDeckController onDeckScript = atpScript.player2OnDeck.GetComponent<OnDeckController>();
        // Card 42 on deck is the only Player 2 card placed outside the discards in this setup.
        onDeckScript.AddCard(42);
    }

    public AIBestVisitorSavePlay ExecuteTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        AIBestVisitorSavePlay bestAIPlay = new AIBestVisitorSavePlay();

        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();
        // VisitorSave with Player 2 active is set before GetBestVisitorSavePlay is called.
        gcScript.gameState = GameControlScript.GameStates.VisitorSave;
        gcScript.activeTeam = GameControlScript.Players.Player2;
        gcScript.gameType = GameTypeButton.GameTypes.SoloAI;

        AI aiScript = atpScript.gameControl.GetComponent<AI>();

        bestAIPlay = aiScript.GetBestVisitorSavePlay();

        return bestAIPlay;
    }

    public void ProcessResults(AIBestVisitorSavePlay bestPlay)
    {
        // Only the strategy is compared: OnDeckImproveExtraInningPosition passes, and any other
        // value shows the red X.
        if (bestPlay.strategy == AIBestVisitorSavePlay.Strategies.OnDeckImproveExtraInningPosition)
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

        // Clearing first keeps earlier runs' pieces from mixing with this setup, which only adds.
        testPanelScript.ClearBoards();

        SetupTest();

        AIBestVisitorSavePlay bestPlay = ExecuteTest();

        ProcessResults(bestPlay);
    }

    // Use this for initialization
    void Start()
    {
        // Runs once at start, before any press reaches ExecuteTest.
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
