using UnityEngine;
using UnityEngine.UI;

public class DiscardPinchHitterPromptController : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject discardPinchHitterPrompt;
    public GameObject player1OnDeck;
    public GameObject player2OnDeck;

    void Awake()
    {
        // Hidden from the start so it never flashes before the first Update decides.
        discardPinchHitterPrompt.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        if (!MainMenu.isTablet())
        {
            // On non-tablets the prompt is enlarged to 1.4x width and 1.7x height, shifted 45
            // units right, and its text is set to best fit. This runs once, so the size never
            // compounds.
            discardPinchHitterPrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(discardPinchHitterPrompt.GetComponent<RectTransform>().rect.width * 1.4F, discardPinchHitterPrompt.GetComponent<RectTransform>().rect.height * 1.7F);
            Vector3 movePosition = new Vector3(discardPinchHitterPrompt.transform.localPosition.x + 45, discardPinchHitterPrompt.transform.localPosition.y, discardPinchHitterPrompt.transform.localPosition.z);
            discardPinchHitterPrompt.transform.localPosition = (movePosition);
            discardPinchHitterPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Hidden every frame, and shown only when the camera shows the active team and this device
        // controls that team. In vs AI that excludes Player2, and in Network it must be the
        // local player. The active team must also be in its own discard-on-deck state.
        discardPinchHitterPrompt.gameObject.SetActive(false);
        if (mainCamera.GetComponent<CameraController>().isShowingActiveTeam())
        {
            if (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Hotseat ||
                GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard ||
                (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI &&
                    GetComponent<GameControlScript>().activeTeam != GameControlScript.Players.Player2) ||
                    (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network &&
                        GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum()))
            {
                if ((GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().visitingTeam &&
                    GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorDiscardOnDeck) ||
                    (GetComponent<GameControlScript>().activeTeam == GetComponent<GameControlScript>().homeTeam &&
                    GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeDiscardOnDeck))
                {
                    discardPinchHitterPrompt.gameObject.SetActive(true);
                }
            }
        }
    }
}
