/*
 * Shows an info line naming the active team and its current buy round while the free-agent display
 * is up during a buy or send-to-minors state.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeAgentBuyRoundPromptController : MonoBehaviour {

  public GameObject buyRoundInfoPrompt;
  public GameObject mainCamera;
  public GameObject gameController;
  public GameObject player1Deck;
  public GameObject player2Deck;

  // Use this for initialization
  void Awake() {
    buyRoundInfoPrompt.gameObject.SetActive(false);  
  }

  void Start() {
    if (!MainMenu.isTablet()) {
    }
  }

  // Update is called once per frame
  void Update() {
    // Hiding first on every frame means any frame that skips the block below leaves the prompt
    // off.
    buyRoundInfoPrompt.gameObject.SetActive(false);
    if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.FreeAgent) {
      if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1 ||
         GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2 ||
         GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 ||
         GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2)
      {

          //Turn on the information prompt so long as one of the game states above is true
          buyRoundInfoPrompt.gameObject.SetActive(true);

          DeckController activeDeck;
          // Any team other than Player1 reads player2Deck.
          if (GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player1) {
            activeDeck = player1Deck.GetComponent<DeckController>();
          } else {
            activeDeck = player2Deck.GetComponent<DeckController>();
          }
          int numPlayers = gameController.GetComponent<GameControlScript>().numPlayers;
          if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI) {
            // A vs AI game splits rounds as if there were two players.
            numPlayers = 2;
          }

          // Rounds are counted per player with integer division. With numBuyRounds 3, numPlayers 2
          // and maxBuyRounds 6, the text reads Buy round 2 of 3.
          buyRoundInfoPrompt.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(activeDeck.team) + " - Buy round " + ((gameController.GetComponent<GameControlScript>().numBuyRounds / numPlayers) + 1) + " of " + gameController.GetComponent<GameControlScript>().maxBuyRounds / numPlayers + ".";
      } 
    }
  }
}
