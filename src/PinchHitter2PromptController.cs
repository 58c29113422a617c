using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the second pinch hitter prompt while the active team is on screen and the game is
/// selecting a pinch hitter.
/// </summary>
public class PinchHitter2PromptController : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject pinchHitter2Prompt;
    public GameObject player1Deck;
    public GameObject player2Deck;
    public GameObject player1Dugout;
    public GameObject player2Dugout;

    void Awake()
    {
        pinchHitter2Prompt.gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        if (!MainMenu.isTablet())
        {
            // Phones get a dialog 1.5 times wider and 1.6 times taller than the tablet layout; for
            // example 400x200 becomes 600x320.
            pinchHitter2Prompt.GetComponent<RectTransform>().sizeDelta = new Vector2(pinchHitter2Prompt.GetComponent<RectTransform>().rect.width * 1.5f, pinchHitter2Prompt.GetComponent<RectTransform>().rect.height * 1.6f);

            // Shift the dialog so the text stays on screen.
            Vector3 temp = new Vector3(pinchHitter2Prompt.transform.localPosition.x - 100,
                pinchHitter2Prompt.transform.localPosition.y - 38, pinchHitter2Prompt.transform.localPosition.z);
            pinchHitter2Prompt.transform.localPosition = temp;

            pinchHitter2Prompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the prompt follows the game state without any explicit open or
        // close call.
        if (mainCamera.GetComponent<CameraController>().isShowingActiveTeam() && GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.SelectPinchHitter)
        {
            pinchHitter2Prompt.gameObject.SetActive(true);

            DugoutController activeDugout = null;
            DeckController activeDeck = null;
            if (GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player1)
            {
                activeDugout = player1Dugout.GetComponent<DugoutController>();
                activeDeck = player1Deck.GetComponent<DeckController>();
            }
            else
            {
                activeDugout = player2Dugout.GetComponent<DugoutController>();
                activeDeck = player2Deck.GetComponent<DeckController>();
            }
            // A player whose deck is empty while selecting a pinch hitter would have
            // no card to choose from, so the cards in their dugout are moved back
            // to the player deck.
            if (activeDeck.cardCount == 0)
            {
                // Because Update runs each frame, this coroutine starts again on every frame the
                // deck count stays at zero.
                StartCoroutine(activeDugout.ReturnAllCardsToDeck());
            }
        }
        else
        {
            pinchHitter2Prompt.gameObject.SetActive(false);
        }
    }
}
