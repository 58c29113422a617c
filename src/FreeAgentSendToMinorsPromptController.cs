/*
 * Keeps the free agent "send to minors" prompt in step with the game each frame. It hides the
 * prompt, then checks the camera's display, the GameControlScript state on this object and whether
 * a card is moving. When the purchased and sent-to-minors decks hold equal counts, it advances to
 * processing the buys. Otherwise it shows how many players remain to send.
 */
using UnityEngine;
using UnityEngine.UI;


public class FreeAgentSendToMinorsPromptController : MonoBehaviour
{
	public GameObject freeAgentSendToMinorsPrompt;
	public GameObject mainCamera;
	public GameObject freeAgentPurchasedPlayersDeck;
	public GameObject freeAgentPlayersSentToMinorsDeck;
	/// <summary>
	/// On non-tablet devices nothing is checked while this is true.
	/// </summary>
	public bool cardMoving;
	

    void Awake()
    {
        // Hidden from the start so it is not seen before the first Update decides.
        freeAgentSendToMinorsPrompt.gameObject.SetActive(false);
    }


    // Start is called before the first frame update
    void Start()
    {
        if (!MainMenu.isTablet())
        {

        }
    }


    // Update is called once per frame
    void Update()
    {
		    // Hiding first means the prompt vanishes on any frame where a later condition fails.
		    freeAgentSendToMinorsPrompt.gameObject.SetActive(false);

		    if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.FreeAgent) {
			    if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 || GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2) {
				    if (MainMenu.isTablet() || !cardMoving) {
					    if (freeAgentPurchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController>().cardCount == freeAgentPlayersSentToMinorsDeck.GetComponent<SentToMinorsDeckController>().cardCount) {
						    // The state changes before ProcessFreeAgentBuys runs, so later frames
						    // fail the send-to-minors check and do not start processing again.
						    GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.ProcessingFreeAgentBuys;
						    GetComponent<GameControlScript>().ProcessFreeAgentBuys();
					    } else if (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Hotseat
                             || GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard 
                             || (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI && GetComponent<GameControlScript>().activeTeam != 0)
                             || (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum())) { 
						    // Shown only when the active team is controlled on this device; in
						    // vs AI that is any team other than 0.
						    freeAgentSendToMinorsPrompt.gameObject.SetActive(true);
						    // With 5 purchased and 3 sent, this reads "You must send 2 player(s)
						    // to the minors."
						    freeAgentSendToMinorsPrompt.GetComponentInChildren<Text>().text = "You must send " + (freeAgentPurchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController>().cardCount - freeAgentPlayersSentToMinorsDeck.GetComponent<SentToMinorsDeckController>().cardCount) + " player(s) to the minors.";
					    }
				    }
			    }
		    }
	    }
}
