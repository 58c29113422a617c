/*
 * Sets up a position in the visitor save phase, asks the AI for Player 2's best visitor save play,
 * and passes only if the chosen strategy is OnDeckPreserveWin. ButtonPressed clears the panel
 * boards, then calls SetupTest, ExecuteTest and ProcessResults in that order. Each board piece is
 * reached through the AITestPanel on testPanel. Player 1 gets pawns on first and second base,
 * three home plate pawns, discards, an on-deck card and a three-card deck. Player 2 gets a pawn on
 * second base, discards, an empty hand, an on-deck card and a deck. Start primes the AI card
 * values once.
 */
using UnityEngine;

public class AITest12 : MonoBehaviour
{
    public GameObject greenCheck;
    public GameObject redX;
    public GameObject testPanel;

    public void SetupTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();
        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();

        // Difficulty is fixed to Normal so the AI's answer is judged at one known setting.
        gcScript.aiDifficulty = GameControlScript.AIDifficulty.Normal;

        // Both markers are hidden so that ProcessResults can reveal exactly one of them for this
        // run.
        greenCheck.SetActive(false);
        redX.SetActive(false);

        Scoreboard p1ScoreboardScript = atpScript.player1Scoreboard.GetComponent<Scoreboard>();
        p1ScoreboardScript.SetScores(3, 4);

        // Both pawns are shown with average speed and no hit type. The speed and hit-type
        // arguments are the only per-pawn data this setup supplies.
        PawnController p1FirstBasePawnController = atpScript.player1FirstBasePawn.GetComponent<PawnController>();
        p1FirstBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        PawnController p1SecondBasePawnController = atpScript.player1SecondBasePawn.GetComponent<PawnController>();
        p1SecondBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        HomePlatePawnController p1HomePlatePawnController = atpScript.player1HomePlatePawns.GetComponent<HomePlatePawnController>();

        // Three pawns are added to Player 1's home plate in this order: one Double, then two
        // Singles.
        p1HomePlatePawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Double);
        p1HomePlatePawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);
        p1HomePlatePawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

        DiscardsController p1DiscardsScript = atpScript.player1Discards.GetComponent<DiscardsController>();

        p1DiscardsScript.AddCards(
            new int[] { 20, 146, 95, 29, 177, 88 }
        );

        OnDeckController p1OnDeckScript = atpScript.player1OnDeck.GetComponent<OnDeckController>();
        p1OnDeckScript.AddCard(21);

        DeckController p1DeckScript = atpScript.player1Deck.GetComponent<DeckController>();

        p1DeckScript.team = CardController.Teams.LosAngeles;
        p1DeckScript.AddCards(
            // Testing deck position #1
            new int[] { 28, 105, 158 }
        );

        Scoreboard p2ScoreboardScript = atpScript.player2Scoreboard.GetComponent<Scoreboard>();

        p2ScoreboardScript.SetScores(3, 4);

        // Player 2's only base pawn in this position is on second base.
        PawnController p2SecondBasePawnController = atpScript.player2SecondBasePawn.GetComponent<PawnController>();
        p2SecondBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        DiscardsController p2DiscardsScript = atpScript.player2Discards.GetComponent<DiscardsController>();

        p2DiscardsScript.AddCards(
            new int[] { 110, 108, 35, 153, 41 }
        );

        LayoutManager layoutManagerScript = atpScript.gameControl.GetComponent<LayoutManager>();
        GameObject p2HandObject = layoutManagerScript.GetHand(GameControlScript.Players.Player2);
        HandController p2HandContScript = p2HandObject.GetComponent<HandController>();
        // Passing an empty array gives Player 2 no hand cards in this setup.
        p2HandContScript.AddCards(
            // Testing deck position #1
            cardIds: new int[0]
        );

        OnDeckController p2OnDeckScript = atpScript.player2OnDeck.GetComponent<OnDeckController>();
        p2OnDeckScript.AddCard(144);

        DeckController p2DeckScript = atpScript.player2Deck.GetComponent<DeckController>();

        p2DeckScript.team = CardController.Teams.SanFrancisco;
        p2DeckScript.AddCards(
            // Testing deck position #1
            new int[] { 4103, 172, 32, 160 }
        );
    }

    public AIBestVisitorSavePlay ExecuteTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        AIBestVisitorSavePlay bestAIPlay = new AIBestVisitorSavePlay();

        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();
        // The phase is set to VisitorSave with Player 2 active before the AI is queried, so the
        // query runs against that phase rather than normal play.
        gcScript.gameState = GameControlScript.GameStates.VisitorSave;
        gcScript.activeTeam = GameControlScript.Players.Player2;
        gcScript.gameType = GameTypeButton.GameTypes.SoloAI;

        AI aiScript = atpScript.gameControl.GetComponent<AI>();

        bestAIPlay = aiScript.GetBestVisitorSavePlay();

        // Only the strategy is logged, because this result is judged on its strategy alone.
        Debug.Log("Best AI Play - strategy = " + bestAIPlay.strategy);

        return bestAIPlay;
    }

    public void ProcessResults(AIBestVisitorSavePlay bestPlay)
    {
        // Only the strategy is compared. OnDeckPreserveWin shows the green check, and any other
        // strategy value shows the red X.
        if (bestPlay.strategy == AIBestVisitorSavePlay.Strategies.OnDeckPreserveWin)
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

        // Clearing runs before SetupTest because the setup adds cards and pawns on top of whatever
        // the boards already hold.
        testPanelScript.ClearBoards();

        SetupTest();

        AIBestVisitorSavePlay bestPlay = ExecuteTest();

        ProcessResults(bestPlay);
    }

    // Use this for initialization
    void Start()
    {
        // Runs once at component start, ahead of any button press, so the AI card values exist
        // before GetBestVisitorSavePlay is called.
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
