/*
 * Drives the free-agent buy prompt every frame from the GameControlScript on the same object.
 * While the camera shows the free-agent display during a buy or send-to-minors state, it shows the
 * prompt to the player allowed to act on this device, enables Done and Pass as the state allows,
 * and writes the points left. When pointsToSpend drops below the cheapest free agent after a
 * purchase, Update itself moves the buy state to its send-to-minors state. RefuseFreeAgentBuy does
 * the same on request, and PassFreeAgentBuy defers to GameControlScript.PassFreeAgentBuy, posting
 * network notices where needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeAgentBuyPointPromptController : MonoBehaviour {

  public GameObject freeAgentBuyPointPrompt;
  public GameObject mainCamera;
  public GameObject freeAgentPurchasedPlayerDeck;
  /// <summary>
  /// Points left to spend, compared each frame with the lowest free-agent cost; this class reads it
  /// but never sets it.
  /// </summary>
  public int pointsToSpend;
  public GameObject doneButton;
  public GameObject passButton;
  /// <summary>
  /// PassFreeAgentBuy sets this to hide the Pass button afterwards, and Update clears it whenever
  /// the state is FreeAgentBuy2.
  /// </summary>
  public bool passed;

  /// <summary>
  /// While true, a non-tablet device hides the prompt in these states; tablets ignore it.
  /// </summary>
  public bool cardMoving;

  // Use this for initialization
  void Awake() {
    freeAgentBuyPointPrompt.gameObject.SetActive(false);  
  }

  void Start() {
    // On non-tablet screens the prompt text and every button label shrink to fit.
    if (!MainMenu.isTablet()) {
      freeAgentBuyPointPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
      Button[] buttonsOnInfoPrompt = freeAgentBuyPointPrompt.GetComponentsInChildren<Button>();
      foreach (Button button in buttonsOnInfoPrompt) {
        button.GetComponentInChildren<Text>().resizeTextForBestFit = true;
      }
    }
  }

  // Update is called once per frame
  void Update() {
    if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2) {
      passed = false;
    }

    if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.FreeAgent) {
      if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1 ||
         GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2 ||
         GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 ||
         GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2)
      {
        if (MainMenu.isTablet() || !cardMoving) {
          // The prompt shows for hotseat and solo standard games, for vs AI unless Player2 is
          // active, and for network games only when the active team is the local player. Since &&
          // binds tighter than ||, each extra test applies only to its own game type.
          if (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Hotseat ||
            GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard ||
            GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI && GetComponent<GameControlScript>().activeTeam != GameControlScript.Players.Player2 ||
            GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum())
          {
            freeAgentBuyPointPrompt.gameObject.SetActive(true);
          } else {
            freeAgentBuyPointPrompt.gameObject.SetActive(false);
          }
          // Done works only in the two buy states; during send-to-minors the prompt can stay up
          // with Done greyed out.
          if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1 || GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2) {
            doneButton.GetComponent<Button>().interactable = true;
          } else {
            doneButton.GetComponent<Button>().interactable = false;
          }
          // Passing needs an opponent to hand the buy over to, hence two players or a vs AI
          // game.
          if (GetComponent<GameControlScript>().numPlayers == 2 || GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI) {
            if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1 && !passed) {
              passButton.gameObject.SetActive(true);
              passButton.gameObject.GetComponent<Button>().interactable = true;
              if (freeAgentPurchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>().cardCount != 0) { //Cannot pass if has purchased cards
                passButton.gameObject.GetComponent<Button>().interactable = false;
              }
            } else {
              passButton.gameObject.SetActive(false);
            }

          } else {
            passButton.gameObject.SetActive(false);
          }

          // With 3 points and a cheapest free agent costing 4, the else branch runs. With no
          // purchased cards the player is told they cannot afford any; otherwise the prompt hides
          // and a buy state advances.
          if (pointsToSpend >= GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().GetLowestCostFreeAgent()) {
            freeAgentBuyPointPrompt.GetComponentInChildren<Text>(true).text = "You have " + pointsToSpend + " buy points left to spend.";
          } else {
            freeAgentBuyPointPrompt.GetComponentInChildren<Text>(true).text = "You cannot buy any more free agents.";
            if (freeAgentPurchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>().cardCount == 0) {
              freeAgentBuyPointPrompt.GetComponentInChildren<Text>(true).text = "You cannot afford any free agents.";
            } else {
              // In a send-to-minors state neither branch below matches, so with purchases and too
              // few points the prompt just stays hidden.
              freeAgentBuyPointPrompt.gameObject.SetActive(false);
              if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1) {
                GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.FreeAgentSendToMinors1;
                // Only the device whose local player is active posts the notice, so the other side
                // does not post it again for the same change.
                if (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum()) {
                  Debug.Log("FreeAgentBuyPointPromptController.Update() - Posting WaitForSendToMinors notification for network game");
                  GetComponent<GameControlScript>().netMatchController.localPlayer.NetWaitForSendToMinors(GetComponent<GameControlScript>().activeTeam);
                }
              } else if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2) {
                GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.FreeAgentSendToMinors2;
                if (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum()) {
                  Debug.Log("FreeAgentBuyPointPromptController.Update() - Posting WaitForSendToMinors notification for network game");
                  GetComponent<GameControlScript>().netMatchController.localPlayer.NetWaitForSendToMinors(GetComponent<GameControlScript>().activeTeam);
                }
              }
            }
          }
        } else {
          freeAgentBuyPointPrompt.gameObject.SetActive(false);
        }
      } else {
        freeAgentBuyPointPrompt.gameObject.SetActive(false);
      }
    } else {
      freeAgentBuyPointPrompt.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Sets the message and moves FreeAgentBuy1 or FreeAgentBuy2 to its send-to-minors state, leaving
  /// other states alone. In a network game where the local player is active, it posts a refuse
  /// notice, plus a wait-for-send-to-minors notice when cards were bought.
  /// </summary>
  public void RefuseFreeAgentBuy() {
    freeAgentBuyPointPrompt.GetComponentInChildren<Text>(true).text = "You are not buying any more free agents.";
    if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1) {
      GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.FreeAgentSendToMinors1;
    } else if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2) {
      GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.FreeAgentSendToMinors2;
    }
    if (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() == GetComponent<GameControlScript>().activeTeam) {
      Debug.Log("FreeAgentBuyPointPromptController.RefuseFreeAgentBuy() - Posting RefuseCardBuy notification.");
      GetComponent<GameControlScript>().netMatchController.localPlayer.NetRefuseCardBuy(GetComponent<GameControlScript>().activeTeam);
      if (freeAgentPurchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>().cardCount > 0) {
        Debug.Log("FreeAgentBuyPointPromptController.RefuseFreeAgentBuy() - Posting WaitForSendToMinors notification for network game");
        GetComponent<GameControlScript>().netMatchController.localPlayer.NetWaitForSendToMinors(GetComponent<GameControlScript>().activeTeam);
      }
    }
  }

  public void PassFreeAgentBuy() {
    // Reading the active team before GameControlScript.PassFreeAgentBuy runs makes the network
    // notice name the player who passed, even if that call changes activeTeam.
    GameControlScript.Players passingPlayer = GetComponent<GameControlScript>().activeTeam;
    GetComponent<GameControlScript>().PassFreeAgentBuy();
    passed = true;
    if (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() == passingPlayer) {
      Debug.Log("FreeAgentBuyPointPromptController.PassFreeAgentBuy() - Posting PassCardBuys notification.");
      GetComponent<GameControlScript>().netMatchController.localPlayer.NetPassCardBuy(passingPlayer);
    }
    
  }
}
