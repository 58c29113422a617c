/*
 * Mirrors the opponent's board in a HUD panel. It shows one indicator for each opponent pawn on
 * first, second and third base, colored like that pawn. It also shows the player-type badge of the
 * opponent's top discard, and passes the home-plate runners on to HUDHomePlateIndicators. Awake
 * hides every indicator so the panel starts empty. After that, each call to Adjust rebuilds the
 * whole display from the current pawns, discards and game state.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDOpponentBoard : MonoBehaviour
{
    public GameObject firstBaseIndicator;
    public GameObject secondBaseIndicator;
    public GameObject thirdBaseIndicator;
    public GameObject homePlateIndicators;
    public GameObject opponentFirstBasePawn;
    public GameObject opponentSecondBasePawn;
    public GameObject opponentThirdBasePawn;
    public GameObject cardDictionary;
    public GameObject opponentDiscards;
    public GameObject playerTypeIndicator;
    public GameObject gameControl;

    /// <summary>
    /// Reads the opponent's state on every call and stores nothing between calls, so calling it
    /// again simply redraws the panel.
    /// </summary>
    public void Adjust()
    {
        CardDictionaryController cdController = cardDictionary.GetComponent<CardDictionaryController>();

        // Set player type label for other team.
        if (gameControl.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningStart &&
            gameControl.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningVisitor &&
            gameControl.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningHome)
        {

            DiscardsController discardsController = opponentDiscards.GetComponent<DiscardsController>();
            int cardId = discardsController.GetTopCardId();
            // A top card id of 0 or less counts as no discard, so the badge is hidden. A positive
            // id is looked up in the card dictionary to pick the badge texture.
            if (cardId > 0)
            {
                playerTypeIndicator.gameObject.SetActive(true);
                // The HUDPlayerType component must sit on this same GameObject, because
                // GetComponent is called without a target object.
                GetComponent<HUDPlayerType>().SetPlayerType(cdController.GetPlayerType(cardId));
            }
            else
            {
                playerTypeIndicator.gameObject.SetActive(false);
            }
        }
        else
        {
            playerTypeIndicator.gameObject.SetActive(false);
        }

        // Each base is handled the same way: show the indicator and copy the pawn's color when the
        // pawn is active, otherwise hide the indicator.
        if (opponentFirstBasePawn.activeInHierarchy)
        {
            firstBaseIndicator.gameObject.SetActive(true);
            firstBaseIndicator.GetComponent<Renderer>().material.color = opponentFirstBasePawn.GetComponent<Renderer>().material.color;
        }
        else
        {
            firstBaseIndicator.gameObject.SetActive(false);
        }
        
        if (opponentSecondBasePawn.activeInHierarchy)
        {
            secondBaseIndicator.gameObject.SetActive(true);
            secondBaseIndicator.GetComponent<Renderer>().material.color = opponentSecondBasePawn.GetComponent<Renderer>().material.color;
        }
        else
        {
            secondBaseIndicator.gameObject.SetActive(false);
        }
        
        if (opponentThirdBasePawn.activeInHierarchy)
        {
            thirdBaseIndicator.gameObject.SetActive(true);
            thirdBaseIndicator.GetComponent<Renderer>().material.color = opponentThirdBasePawn.GetComponent<Renderer>().material.color;
        }
        else
        {
            thirdBaseIndicator.gameObject.SetActive(false);
        }

        // The home-plate runners are handled by their own component. That component matches
        // indicators to pawns by index.
        homePlateIndicators.GetComponent<HUDHomePlateIndicators>().Adjust(); 
    }

    /// <summary>
    /// Runs in Awake rather than Start, so the panel is blank before any Start or Adjust call can
    /// show it.
    /// </summary>
    void Awake()
    {
        firstBaseIndicator.gameObject.SetActive(false);
        secondBaseIndicator.gameObject.SetActive(false);
        thirdBaseIndicator.gameObject.SetActive(false);
        homePlateIndicators.GetComponent<HUDHomePlateIndicators>().Disable();
        playerTypeIndicator.gameObject.SetActive(false);
    }

	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
