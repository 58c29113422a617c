/*
 * Builds one fixed card position, asks the AI which card it would play, and shows a green check or
 * a red X for the answer. ButtonPressed runs the steps in order: AITestPanel.ClearBoards,
 * SetupTest, ExecuteTest, then ProcessResults. Every step reaches the scene through the
 * AITestPanel on testPanel and changes fields on the shared GameControlScript. Start calls
 * CalculateCardValues on the AI component once, before any button press.
 */
using UnityEngine;

public class AITest9 : MonoBehaviour
{
    public GameObject greenCheck; 
    public GameObject redX;
    public GameObject	testPanel;

    // Use this for initialization
    public void SetupTest()
    {
        // The panel's gameControl object carries the GameControlScript, LayoutManager and AI
        // components used below.
        AITestPanel ctrl = testPanel.GetComponent<AITestPanel>();
        GameControlScript gameControl = ctrl.gameControl.GetComponent<GameControlScript>();
        gameControl.numPlayers = 1;                            
        gameControl.gameType = GameTypeButton.GameTypes.SoloAI;                         


        // Clear out cards from boards and hands
        ctrl.player1Deck.GetComponent<DeckController>().DeleteAllCards();
        ctrl.player2Deck.GetComponent<DeckController>().DeleteAllCards();
        ctrl.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();
        ctrl.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().DeleteAllCards();

        // The cards are placed in Tutorial state; ExecuteTest switches to NormalPlay before it
        // asks the AI.
        gameControl.gameState = GameControlScript.GameStates.Tutorial;
        gameControl.aiDifficulty = GameControlScript.AIDifficulty.Normal;                    

        // Both result markers are hidden so the outcome of an earlier run does not stay on screen.
        greenCheck.SetActive(false);
        redX.SetActive(false);

        // PLAYER 1 - home

        // Put the cards on the board								
        ctrl.player1Scoreboard.GetComponent<Scoreboard>().SetScores(0, 0);
        // An empty array adds nothing, so the discard pile stays empty.
        ctrl.player1Discards.GetComponent<DiscardsController>().AddCards(new int[] {  });
        ctrl.player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        ctrl.player1Deck.GetComponent<DeckController>().AddCards(new int[] { 16, 29 });

        // Put the cards in the player's hand
        ctrl.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 28, 159, 22, 17, 30, 19 });

        // PLAYER 2 - away

        // Put the cards on the board								
        ctrl.player2Scoreboard.GetComponent<Scoreboard>().SetScores(0, 0);
        ctrl.player2Discards.GetComponent<DiscardsController>().AddCards(new int[] { });
        // Player 2's hand holds card 167, the card ProcessResults expects the AI to choose.
        ctrl.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 59, 152, 65, 56, 167, 85 });
        ctrl.player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        ctrl.player2Deck.GetComponent<DeckController>().AddCards(new int[] { 55, 60 });		
    
    }

    public AIBestPlay ExecuteTest()
    {
        AITestPanel ctrl = testPanel.GetComponent<AITestPanel>();
        AIBestPlay aiBestPlay = new AIBestPlay();

        GameControlScript gameControl = ctrl.gameControl.GetComponent<GameControlScript>();
        // These three fields make the AI judge a normal play for Player2 in a solo AI game.
        gameControl.gameState = GameControlScript.GameStates.NormalPlay;                      
        gameControl.activeTeam = GameControlScript.Players.Player2;                 
        gameControl.gameType = GameTypeButton.GameTypes.SoloAI;                     

        AI ai = ctrl.gameControl.GetComponent<AI>();
        // The object created above is replaced. The log line reads cardId from the returned card,
        // so the play must carry a card with a HandCardController.
        aiBestPlay = ai.GetBestNormalPlay();
        Debug.Log ("Best AI Play - cardId = " + aiBestPlay.card.GetComponent<HandCardController> ().cardId + " strategy = " + aiBestPlay.strategy);                 

        return aiBestPlay;
    }

    /// <summary>
    /// Passes only when card 167 is played with the NormalPlay strategy; any other card or
    /// strategy counts as a failure.
    /// </summary>
    public void ProcessResults(AIBestPlay bestPlay)
    {
        if (bestPlay.card.GetComponent<HandCardController> ().cardId == 167 && bestPlay.strategy == AIBestPlay.Strategies.NormalPlay)
        {
            Debug.Log("Test Passed");
            greenCheck.SetActive(true);
            return;
        }

        Debug.Log("Test Failed");
        redX.SetActive(true);
    }

    public void ButtonPressed()
    {
        AITestPanel ctrl = testPanel.GetComponent<AITestPanel>();
        // Clearing has to come first; otherwise discards, on-deck cards and pawns from a previous
        // run would stay on the board during the new test.
        ctrl.ClearBoards();

        SetupTest();
        AIBestPlay bestPlay = ExecuteTest();
        ProcessResults(bestPlay);

    }

    void Start()
    {
        // This runs once when the object starts, so card values exist before the first test is
        // executed.
        AITestPanel ctrl = testPanel.GetComponent<AITestPanel>();
        AI ai = ctrl.gameControl.GetComponent<AI>();
        ai.CalculateCardValues();
    }



    // Update is called once per frame
    void Update()
    {
    }
}
