/*
 * Builds a visitor save position with no pawns on either side and passes only if the AI reports
 * the NotNeeded strategy for Player 2. ButtonPressed clears the panel boards and then runs
 * SetupTest, ExecuteTest and ProcessResults in order. Player 1 gets discards and a built deck,
 * Player 2 only discards, and both scoreboards get SetScores(4, 4).
 */
using UnityEngine;

public class AITest7 : MonoBehaviour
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

        p1ScoreboardScript.SetScores(4, 4);

        DiscardsController p1DiscardsScript = atpScript.player1Discards.GetComponent<DiscardsController>();

        p1DiscardsScript.AddCards(
            new int[] { 16, 23, 114, 29, 68, 120 }
        );

        DeckController p1DeckScript = atpScript.player1Deck.GetComponent<DeckController>();

        p1DeckScript.team = CardController.Teams.LosAngeles;
        // The team is set before BuildDeck, and no card ids are listed.
        p1DeckScript.BuildDeck();

        Scoreboard p2ScoreboardScript = atpScript.player2Scoreboard.GetComponent<Scoreboard>();

        p2ScoreboardScript.SetScores(4, 4);

        DiscardsController p2DiscardsScript = atpScript.player2Discards.GetComponent<DiscardsController>();

        // Player 2 receives only these discards in this setup: no on-deck card, hand or deck.
        p2DiscardsScript.AddCards(
            new int[] { 79, 112, 67, 153, 119, 163 }
        );
    }

    public AIBestVisitorSavePlay ExecuteTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        AIBestVisitorSavePlay bestAIPlay = new AIBestVisitorSavePlay();

        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();
        // VisitorSave with Player 2 active is set before the AI is asked.
        gcScript.gameState = GameControlScript.GameStates.VisitorSave;
        gcScript.activeTeam = GameControlScript.Players.Player2;
        gcScript.gameType = GameTypeButton.GameTypes.SoloAI;

        AI aiScript = atpScript.gameControl.GetComponent<AI>();

        bestAIPlay = aiScript.GetBestVisitorSavePlay();

        return bestAIPlay;
    }

    public void ProcessResults(AIBestVisitorSavePlay bestPlay)
    {
        // NotNeeded passes. Any other strategy shows the red X.
        if (bestPlay.strategy == AIBestVisitorSavePlay.Strategies.NotNeeded)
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

        // Clearing precedes the setup, which only adds cards.
        testPanelScript.ClearBoards();

        SetupTest();

        AIBestVisitorSavePlay bestPlay = ExecuteTest();

        ProcessResults(bestPlay);
    }

    // Use this for initialization
    void Start()
    {
        // Runs once at start, ahead of any press.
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
