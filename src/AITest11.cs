/*
 * Builds one fixed board position, asks the AI for Player 2's best normal play, and shows a green
 * check or a red X depending on the answer. ButtonPressed sets the order: it clears the panel
 * boards, SetupTest places scores, pawns, discards, decks, on-deck cards and a hand, ExecuteTest
 * sets the game state and queries the AI, and ProcessResults judges the returned play. Every scene
 * object is reached through the AITestPanel on testPanel. Start primes the AI card values once,
 * before any press.
 */
using UnityEngine;

public class AITest11 : MonoBehaviour
{
    public GameObject greenCheck;
    public GameObject redX;
    public GameObject testPanel;

    public void SetupTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();
        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();

        // Difficulty is pinned to Normal so the AI's choice is always judged at one known setting,
        // whatever the scene held before.
        gcScript.aiDifficulty = GameControlScript.AIDifficulty.Normal;

        // Both result markers are hidden at the start of each run, so after ProcessResults only
        // this run's outcome is visible.
        greenCheck.SetActive(false);
        redX.SetActive(false);

        Scoreboard p1ScoreboardScript = atpScript.player1Scoreboard.GetComponent<Scoreboard>();

        p1ScoreboardScript.SetScores(3, 3);

        HomePlatePawnController p1HomePlatePawnController = atpScript.player1HomePlatePawns.GetComponent<HomePlatePawnController>();

        p1HomePlatePawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun);

        DiscardsController p1DiscardsScript = atpScript.player1Discards.GetComponent<DiscardsController>();

        p1DiscardsScript.AddCards(
            new int[] { 95, 85, 29, 27, 177, 107 }
        );

        DeckController p1DeckScript = atpScript.player1Deck.GetComponent<DeckController>();

        p1DeckScript.team = CardController.Teams.LosAngeles;
        p1DeckScript.AddCards(
            new int[] { 18, 30, 23, 20, 16, 88, 28, 136 }
        );

        OnDeckController p1OnDeckScript = atpScript.player1OnDeck.GetComponent<OnDeckController>();
        p1OnDeckScript.AddCard(21);

        Scoreboard p2ScoreboardScript = atpScript.player2Scoreboard.GetComponent<Scoreboard>();

        p2ScoreboardScript.SetScores(3, 3);

        DiscardsController p2DiscardsScript = atpScript.player2Discards.GetComponent<DiscardsController>();

        p2DiscardsScript.AddCards(
            new int[] { 39, 35, 44, 98, 110, 32 }
        );

        LayoutManager layoutManagerScript = atpScript.gameControl.GetComponent<LayoutManager>();
        GameObject p2HandObject = layoutManagerScript.GetHand(GameControlScript.Players.Player2);
        HandController p2HandContScript = p2HandObject.GetComponent<HandController>();
        // Player 2's hand gets the single card 41, which is the card ProcessResults expects the AI
        // to name.
        p2HandContScript.AddCards(cardIds: new int[] { 41 });

        OnDeckController p2OnDeckScript = atpScript.player2OnDeck.GetComponent<OnDeckController>();
        p2OnDeckScript.AddCard(36);

        DeckController p2DeckScript = atpScript.player2Deck.GetComponent<DeckController>();

        p2DeckScript.team = CardController.Teams.SanFrancisco;
        p2DeckScript.AddCards(
            new int[] { 43, 45, 108, 31, 153, 172, 120 }
        );
    }

    public AIBestPlay ExecuteTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        AIBestPlay bestAIPlay = new AIBestPlay();

        // These three fields are written before GetBestNormalPlay is called, so the query is made
        // in normal play, with Player 2 active, in a solo game against the AI.
        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();
        gcScript.gameState = GameControlScript.GameStates.NormalPlay;
        gcScript.activeTeam = GameControlScript.Players.Player2;
        gcScript.gameType = GameTypeButton.GameTypes.SoloAI;

        AI aiScript = atpScript.gameControl.GetComponent<AI>();

        bestAIPlay = aiScript.GetBestNormalPlay();

        // The log reads the card's HandCardController. The returned play must therefore carry a
        // card object with that component, or this line throws before ProcessResults runs.
        Debug.Log("Best AI Play - cardId = " + bestAIPlay.card.GetComponent<HandCardController>().cardId + " strategy = " + bestAIPlay.strategy);

        return bestAIPlay;
    }

    public void ProcessResults(AIBestPlay bestPlay)
    {
        // Both conditions must hold. Card 41 with PinchHitToOnDeck passes; card 41 with any other
        // strategy, or any other card, takes the failure branch and shows the red X.
        if (bestPlay.card.GetComponent<HandCardController>().cardId == 41 &&
            bestPlay.strategy == AIBestPlay.Strategies.PinchHitToOnDeck)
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

        // Clearing comes first because SetupTest only adds pawns and cards. Without it, pieces
        // from an earlier run could remain next to the new position.
        testPanelScript.ClearBoards();

        SetupTest();

        AIBestPlay bestPlay = ExecuteTest();

        ProcessResults(bestPlay);
    }

    // Use this for initialization
    void Start()
    {
        // Runs once when the component starts, so the AI card values are computed before any
        // button press can reach ExecuteTest.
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
