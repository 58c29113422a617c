/*
 * Decides each frame whether the pinch hitter prompt is visible, reading the turn and game state
 * from the GameControlScript on the same object. The prompt appears only when the camera shows the
 * active team, the active side may use this device, and the team whose on-deck state it is has an
 * empty on-deck slot. The refuse button sends that team's refusal on to GameControlScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinchHitterPromptController : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject pinchHitterPrompt;
    public GameObject player1OnDeck;
    public GameObject player2OnDeck;

    /// <summary>
    /// Passes the current activeTeam, so the refusal always applies to whichever team is taking its
    /// turn.
    /// </summary>
    public void RefusePlacementButtonPressed()
    {
        GetComponent<GameControlScript>().RefuseOnDeckPlayer(GetComponent<GameControlScript>().activeTeam);
    }

    void Awake()
    {
        pinchHitterPrompt.gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        if (!MainMenu.isTablet())
        {
            // Runs once in Start and scales the current rect, 1.5 times wider and 1.4 times
            // taller; text in the dialog and its button then shrinks to fit.
            pinchHitterPrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(pinchHitterPrompt.GetComponent<RectTransform>().rect.width * 1.5f, pinchHitterPrompt.GetComponent<RectTransform>().rect.height * 1.4f);
            pinchHitterPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            pinchHitterPrompt.GetComponentInChildren<Button>().GetComponentInChildren<Text>().resizeTextForBestFit = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        OnDeckController activeOnDeckController = null;
        OnDeckController nonActiveOnDeckController = null;
        // The choice depends on homeTeam, not activeTeam: activeOnDeckController always holds the
        // home team's slot and nonActiveOnDeckController the visitor's.
        if (gameObject.GetComponent<GameControlScript>().homeTeam == GameControlScript.Players.Player1)
        {
            activeOnDeckController = player1OnDeck.GetComponent<OnDeckController>();
            nonActiveOnDeckController = player2OnDeck.GetComponent<OnDeckController>();
        }
        else
        {
            activeOnDeckController = player2OnDeck.GetComponent<OnDeckController>();
            nonActiveOnDeckController = player1OnDeck.GetComponent<OnDeckController>();
        }

        if (mainCamera.GetComponent<CameraController>().isShowingActiveTeam())
        {
            // Don't let the network player interact with the dialog
            if (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Hotseat
                || GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard
                || (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI 
                    && GetComponent<GameControlScript>().activeTeam != GameControlScript.Players.Player2)
                || (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network
                    && GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum()))
            {
                // Example: if the visiting team is active, the state is VisitorOnDeck and the
                // visitor's on-deck slot holds zero cards, the prompt appears; a non-empty slot or
                // a mismatched state hides it.
                if ((GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().homeTeam
                    && GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeOnDeck
                    && activeOnDeckController.cardCount == 0)
                    || (GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().visitingTeam
                        && GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorOnDeck
                        && nonActiveOnDeckController.cardCount == 0))
                {
                    pinchHitterPrompt.gameObject.SetActive(true);
                    // Returning keeps the prompt visible; every other path through Update ends at
                    // the hide below.
                    return;
                }
            }
        }

        pinchHitterPrompt.gameObject.SetActive(false);
    }
}
