/*
 * Places a normal-play position on both boards, queries the AI for Player 2's best play, and shows
 * the green check or the red X. ButtonPressed clears the panel boards, then SetupTest fills
 * scores, pawns, discards, hands and decks. ExecuteTest sets the game state and calls
 * GetBestNormalPlay, and ProcessResults compares the result. All scene objects are reached through
 * the AITestPanel on testPanel, and Start computes the AI card values once before any press.
 */
using UnityEngine;

/// <summary>
/// Normal play scenario: Player 2 trails 1 to 3 against runners on first and third and holds 52 and
/// 93, expected to play 93 normally.
/// </summary>
public class AITest8 : MonoBehaviour
{
    public GameObject greenCheck;
    public GameObject redX;
    public GameObject testPanel;

    public void SetupTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        // Both markers start hidden so only this run's result is shown.
        greenCheck.SetActive(false);
        redX.SetActive(false);

        Scoreboard p1ScoreboardScript = atpScript.player1Scoreboard.GetComponent<Scoreboard>();
        p1ScoreboardScript.SetScores(1, 3);

        PawnController FirstBasePawnController = atpScript.player1FirstBasePawn.GetComponent<PawnController>();
        FirstBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        PawnController ThidBasePawnController = atpScript.player1ThirdBasePawn.GetComponent<PawnController>();
        ThidBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        HomePlatePawnController HPPawnController = atpScript.player1HomePlatePawns.GetComponent<HomePlatePawnController>();
        // Two HomeRun pawns are added to Player 1's home plate.
        HPPawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun);
        HPPawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun);

        DiscardsController p1DiscardsScript = atpScript.player1Discards.GetComponent<DiscardsController>();

        p1DiscardsScript.AddCards(
            new int[] { 79, 18, 87, 71, 83 }
        );

        DeckController p1DeckScript = atpScript.player1Deck.GetComponent<DeckController>();

        p1DeckScript.team = CardController.Teams.LosAngeles;
        // Unlike BuildDeck, this lists the deck's card ids explicitly, after the team has been
        // set.
        p1DeckScript.AddCards(new[] { 19, 29, 17, 21, 16, 22, 25, 28, 30 });


        LayoutManager layoutManagerScript = atpScript.gameControl.GetComponent<LayoutManager>();
        GameObject p1HandObject = layoutManagerScript.GetHand(GameControlScript.Players.Player1);
        HandController p1HandContScript = p1HandObject.GetComponent<HandController>();
        // Player 1's hand holds the single card 27.
        p1HandContScript.AddCards(cardIds: new[] { 27 });

        Scoreboard p2ScoreboardScript = atpScript.player2Scoreboard.GetComponent<Scoreboard>();

        p2ScoreboardScript.SetScores(1, 3);

        DiscardsController p2DiscardsScript = atpScript.player2Discards.GetComponent<DiscardsController>();

        p2DiscardsScript.AddCards(
            new int[] { 50, 46, 58, 78 }
        );

        GameObject p2HandObject = layoutManagerScript.GetHand(GameControlScript.Players.Player2);
        HandController p2HandContScript = p2HandObject.GetComponent<HandController>();
        // Player 2's hand holds 52 and 93, the two candidates the AI chooses between.
        p2HandContScript.AddCards(cardIds: new int[] { 52, 93 });

        DeckController p2DeckScript = atpScript.player2Deck.GetComponent<DeckController>();

        p2DeckScript.team = CardController.Teams.SanFrancisco;
        // Player 2's deck is given explicit ids after its team is set to SanFrancisco.
        p2DeckScript.AddCards(new int[] { 58, 56, 60, 167, 47, 65, 55, 85, 59 });
    }

    public AIBestPlay ExecuteTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        AIBestPlay bestAIPlay = new AIBestPlay();

        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();
        // These fields are written before the query, so the AI is asked in NormalPlay with Player
        // 2 active in a solo game.
        gcScript.gameState = GameControlScript.GameStates.NormalPlay;
        gcScript.activeTeam = GameControlScript.Players.Player2;
        gcScript.gameType = GameTypeButton.GameTypes.SoloAI;

        AI aiScript = atpScript.gameControl.GetComponent<AI>();

        bestAIPlay = aiScript.GetBestNormalPlay();

        // Reading cardId needs the returned play's card to carry a HandCardController, or this
        // line throws before the result is judged.
        Debug.Log("Best AI Play - cardId = " + bestAIPlay.card.GetComponent<HandCardController>().cardId + " strategy = " + bestAIPlay.strategy);

        return bestAIPlay;
    }

    /// <summary>
    /// Card 52 with NormalPlay fails, and so does card 93 with any other strategy. Either case
    /// shows the red X.
    /// </summary>
    public void ProcessResults(AIBestPlay bestPlay)
    {
        // Both card 93 and the NormalPlay strategy must match to pass.
        if (bestPlay.card.GetComponent<HandCardController>().cardId == 93 && 
            bestPlay.strategy == AIBestPlay.Strategies.NormalPlay)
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

        // The boards are cleared before SetupTest because the setup only adds pawns and cards.
        testPanelScript.ClearBoards();

        SetupTest();

        AIBestPlay bestPlay = ExecuteTest();

        ProcessResults(bestPlay);
    }

    // Use this for initialization
    void Start()
    {
        // Runs once at component start, so the AI card values are ready before ExecuteTest is
        // reached.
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
