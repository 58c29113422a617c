/*
 * Sets up a normal-play position with two pawns on Player 1's home plate, asks the AI for Player
 * 2's best play, and, when that card's offensive immediate action is Cloning, asks for the best
 * card to clone. The run passes only for card 163, strategy NormalPlay and clone 153.
 * ButtonPressed clears the panel boards and calls SetupTest, ExecuteTest and ProcessResults in
 * that order. All pieces are reached through the AITestPanel on testPanel, and Start primes the AI
 * card values once.
 */
using UnityEngine;

public class AITest3 : MonoBehaviour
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
        p1ScoreboardScript.SetScores(1, 4);

        PawnController ThirdBasePawnController = atpScript.player1ThirdBasePawn.GetComponent<PawnController>();
        // Player 1 has fast pawns on third and first base, with second base left empty.
        ThirdBasePawnController.Show(CardController.Speed.Fast, CardController.HitTypes.None);

        PawnController FirstBasePawnController = atpScript.player1FirstBasePawn.GetComponent<PawnController>();
        FirstBasePawnController.Show(CardController.Speed.Fast, CardController.HitTypes.None);

        HomePlatePawnController HPPawnController = atpScript.player1HomePlatePawns.GetComponent<HomePlatePawnController>();
        // Two Single pawns are added to Player 1's home plate.
        HPPawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);
        HPPawnController.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

        DiscardsController p1DiscardsScript = atpScript.player1Discards.GetComponent<DiscardsController>();

        p1DiscardsScript.AddCards(
            new int[] { 16, 23, 114, 29, 68 }
        );

        DeckController p1DeckScript = atpScript.player1Deck.GetComponent<DeckController>();

        p1DeckScript.team = CardController.Teams.LosAngeles;
        // The team is set before BuildDeck is called, and no card ids are listed for this deck.
        p1DeckScript.BuildDeck();

        LayoutManager layoutManagerScript = atpScript.gameControl.GetComponent<LayoutManager>();
        // This fetches Player 1's hand even though the variables say p2. They are reused for
        // Player 2's hand below.
        GameObject p2HandObject = layoutManagerScript.GetHand(GameControlScript.Players.Player1);
        HandController p2HandContScript = p2HandObject.GetComponent<HandController>();
        p2HandContScript.AddCards(cardIds: new int[] { 120 });

        OnDeckController p1OnDeckScript = atpScript.player1OnDeck.GetComponent<OnDeckController>();
        p1OnDeckScript.AddCard(21);

        Scoreboard p2ScoreboardScript = atpScript.player2Scoreboard.GetComponent<Scoreboard>();

        p2ScoreboardScript.SetScores(1, 4);

        PawnController p2FirstBasePawnController = atpScript.player2FirstBasePawn.GetComponent<PawnController>();
        p2FirstBasePawnController.Show(CardController.Speed.Fast, CardController.HitTypes.None);

        PawnController secondBasePawnController = atpScript.player2SecondBasePawn.GetComponent<PawnController>();
        secondBasePawnController.Show(CardController.Speed.Average, CardController.HitTypes.None);

        DiscardsController p2DiscardsScript = atpScript.player2Discards.GetComponent<DiscardsController>();

        // Player 2's discards hold 79, 112, 67 and 153. Of these, only 153 is accepted as the
        // clone choice in ProcessResults.
        p2DiscardsScript.AddCards(
            new int[] { 79, 112, 67, 153 }
        );

        DeckController p2DeckScript = atpScript.player2Deck.GetComponent<DeckController>();

        p2DeckScript.team = CardController.Teams.Boston;
        p2DeckScript.BuildDeck();

        p2HandObject = layoutManagerScript.GetHand(GameControlScript.Players.Player2);
        p2HandContScript = p2HandObject.GetComponent<HandController>();
        // Player 2's hand is 119 and 163, and 163 is the card the check expects.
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

        // The query runs after the state, active team and game type fields have been assigned.
        bestAIPlay = aiScript.GetBestNormalPlay();

        CardDictionaryController cdcScript = atpScript.cardDictionary.GetComponent<CardDictionaryController>();

        // GetBestCloneAction is asked only when the chosen card is a Cloning card. For any other
        // card, bestClone stays as GetBestNormalPlay returned it.
        if (cdcScript.GetOffensiveImmediateActionType(bestAIPlay.card.GetComponent<HandCardController>().cardId) ==
            CardController.OffensiveImmediateActionType.Cloning)
        {
            bestAIPlay.bestClone = aiScript.GetBestCloneAction();
        }

        // The single log comes after the clone step, so it always shows the final bestClone.
        Debug.Log("Best AI Play - cardId = " + bestAIPlay.card.GetComponent<HandCardController>().cardId + 
            " strategy = " + bestAIPlay.strategy + " bestClone = " + bestAIPlay.bestClone);

        return bestAIPlay;
    }

    public void ProcessResults(AIBestPlay bestPlay)
    {
        // All three must match. For example, card 163 with NormalPlay and bestClone 153 passes,
        // while the same play with bestClone 67 fails and shows the red X.
        if (bestPlay.card.GetComponent<HandCardController>().cardId == 163 &&
            bestPlay.strategy == AIBestPlay.Strategies.NormalPlay &&
            bestPlay.bestClone == 153)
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

        // Boards are cleared first because SetupTest only adds to them.
        testPanelScript.ClearBoards();

        SetupTest();

        AIBestPlay bestPlay = ExecuteTest();

        ProcessResults(bestPlay);
    }

    // Use this for initialization
    void Start()
    {
        // Runs once when the component starts, so card values are in place before ExecuteTest can
        // run.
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
