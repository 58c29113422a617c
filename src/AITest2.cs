/*
 * Sets up a normal-play position, asks the AI for Player 2's best play, and then, if the chosen
 * card's offensive immediate action is Cloning, asks the AI which card to clone. The run passes
 * only for card 163, strategy NormalPlay and a clone choice of 67 or 153. ButtonPressed clears the
 * panel boards and runs SetupTest, ExecuteTest and ProcessResults in order. Every scene object
 * comes through the AITestPanel on testPanel. Start primes the AI card values once.
 */
using UnityEngine;

public class AITest2 : MonoBehaviour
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
        // Both scoreboards receive the same SetScores(1, 4) call, at this line and again for
        // Player 2 below.
        p1ScoreboardScript.SetScores(1, 4);

        PawnController ThirdBasePawnController = atpScript.player1ThirdBasePawn.GetComponent<PawnController>();
        ThirdBasePawnController.Show(CardController.Speed.Fast, CardController.HitTypes.None);

        PawnController FirstBasePawnController = atpScript.player1FirstBasePawn.GetComponent<PawnController>();
        FirstBasePawnController.Show(CardController.Speed.Fast, CardController.HitTypes.None);

        HomePlatePawnController HPPawnController = atpScript.player1HomePlatePawns.GetComponent<HomePlatePawnController>();
        HPPawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

        DiscardsController p1DiscardsScript = atpScript.player1Discards.GetComponent<DiscardsController>();

        p1DiscardsScript.AddCards(
            new int[] { 16, 23, 114, 29, 68 }
        );

        DeckController p1DeckScript = atpScript.player1Deck.GetComponent<DeckController>();

        p1DeckScript.team = CardController.Teams.LosAngeles;
        // The team is assigned before BuildDeck is called. Unlike the discards and hands, no card
        // ids are given for this deck.
        p1DeckScript.BuildDeck();

        LayoutManager layoutManagerScript = atpScript.gameControl.GetComponent<LayoutManager>();
        // Player 1's hand is fetched here, despite the variable names. The same two variables are
        // reassigned to Player 2's hand further down.
        GameObject p2HandObject = layoutManagerScript.GetHand(GameControlScript.Players.Player1);
        HandController p2HandContScript = p2HandObject.GetComponent<HandController>();
        p2HandContScript.AddCards(cardIds: new int[] { 120 });

        OnDeckController p1OnDeckScript = atpScript.player1OnDeck.GetComponent<OnDeckController>();
        p1OnDeckScript.AddCard(21);

        Scoreboard p2ScoreboardScript = atpScript.player2Scoreboard.GetComponent<Scoreboard>();

        p2ScoreboardScript.SetScores(1, 4);

        PawnController p2FirstBasePawnController = atpScript.player2FirstBasePawn.GetComponent<PawnController>();
        // Player 2 gets a fast pawn on first base and an average pawn on second base.
        p2FirstBasePawnController.Show(CardController.Speed.Fast, CardController.HitTypes.None);

        PawnController secondBasePawnController = atpScript.player2SecondBasePawn.GetComponent<PawnController>();
        secondBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        DiscardsController p2DiscardsScript = atpScript.player2Discards.GetComponent<DiscardsController>();

        p2DiscardsScript.AddCards(
            new int[] { 79, 112, 67, 153 }
        );

        DeckController p2DeckScript = atpScript.player2Deck.GetComponent<DeckController>();

        p2DeckScript.team = CardController.Teams.Boston;
        // Player 2's deck is also filled by BuildDeck, after its team is set.
        p2DeckScript.BuildDeck();

        p2HandObject = layoutManagerScript.GetHand(GameControlScript.Players.Player2);
        p2HandContScript = p2HandObject.GetComponent<HandController>();
        // Player 2's hand holds 119 and 163. The pass check expects 163 to be chosen.
        p2HandContScript.AddCards(cardIds: new int[] { 119, 163 } );
    }

    public AIBestPlay ExecuteTest()
    {
        AITestPanel atpScript = testPanel.GetComponent<AITestPanel>();

        AIBestPlay bestAIPlay = new AIBestPlay();

        GameControlScript gcScript = atpScript.gameControl.GetComponent<GameControlScript>();
        gcScript.gameState = GameControlScript.GameStates.NormalPlay;
        gcScript.activeTeam = GameControlScript.Players.Player2;
        gcScript.gameType = GameTypeButton.GameTypes.SoloAI;

        AI aiScript = atpScript.gameControl.GetComponent<AI>();

        // GetBestNormalPlay is queried only after the game state, active team and game type above
        // have been set.
        bestAIPlay = aiScript.GetBestNormalPlay();

        Debug.Log("Best AI Play - cardId = " + bestAIPlay.card.GetComponent<HandCardController>().cardId + " strategy = " + bestAIPlay.strategy);

        CardDictionaryController cdcScript = atpScript.cardDictionary.GetComponent<CardDictionaryController>();

        // The clone step runs only when the chosen card's offensive immediate action type is
        // Cloning. Otherwise bestClone keeps whatever value GetBestNormalPlay left in it.
        if (cdcScript.GetOffensiveImmediateActionType(bestAIPlay.card.GetComponent<HandCardController>().cardId) ==
            CardController.OffensiveImmediateActionType.Cloning)
        {
            bestAIPlay.bestClone = aiScript.GetBestCloneAction();
        }

        // The second log adds bestClone, so the clone decision can be read next to the chosen
        // card.
        Debug.Log("Best AI Play - cardId = " + bestAIPlay.card.GetComponent<HandCardController>().cardId + 
            " strategy = " + bestAIPlay.strategy + " bestClone = " + bestAIPlay.bestClone);

        return bestAIPlay;
    }

    public void ProcessResults(AIBestPlay bestPlay)
    {
        // Card 163, NormalPlay and bestClone 153 pass, and so does bestClone 67. Both ids are
        // among Player 2's discards set above. A clone of 79, also a Player 2 discard, fails and
        // shows the red X.
        if (bestPlay.card.GetComponent<HandCardController>().cardId == 163 &&
            bestPlay.strategy == AIBestPlay.Strategies.NormalPlay &&
            (bestPlay.bestClone == 67 || bestPlay.bestClone == 153))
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

        // ClearBoards must run before SetupTest because the setup only adds pawns and cards to the
        // boards.
        testPanelScript.ClearBoards();

        SetupTest();

        AIBestPlay bestPlay = ExecuteTest();

        ProcessResults(bestPlay);
    }

    // Use this for initialization
    void Start()
    {
        // Runs once at start, so the AI card values are ready before the first button press
        // reaches ExecuteTest.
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
