/*
 * Shows the hand-over prompt between turns of a two-player game on one device and says who passes
 * and who plays. Update polls the game controller every frame, showing the panel only in the
 * TwoPlayerDeviceTransfer state and hiding it otherwise. The Continue button calls ButtonPressed,
 * which has the game controller revert its game state. Start enlarges and repositions the panel
 * when MainMenu.isTablet() is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwoPlayerDeviceTransferPrompt : MonoBehaviour
{
    public GameObject gameController;
    public GameObject twoPlayerDeviceTransferPrompt;

    public GameObject player1Deck;
    public GameObject player2Deck;

    public TwoPlayerDeviceTransferPrompt() { }

    public void ButtonPressed()
    {
        gameController.GetComponent<GameControlScript>().RevertGameState();
    }

    void Start()
    {
        // Scales the panel to 1.5 times its width and 1.6 times its height, collapses both anchors
        // to the bottom-right corner, and places it half its new size plus 5 units in from that
        // corner. With both anchors at one point the rect size equals sizeDelta, so the position
        // uses the enlarged size.
        if (!MainMenu.isTablet()) {
            twoPlayerDeviceTransferPrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(twoPlayerDeviceTransferPrompt.GetComponent<RectTransform>().rect.width * 1.5f, twoPlayerDeviceTransferPrompt.GetComponent<RectTransform>().rect.height * 1.6f);
            twoPlayerDeviceTransferPrompt.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
            twoPlayerDeviceTransferPrompt.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
            twoPlayerDeviceTransferPrompt.GetComponent<RectTransform>().anchoredPosition = new Vector2(-twoPlayerDeviceTransferPrompt.GetComponent<RectTransform>().rect.width / 2 - 5f, twoPlayerDeviceTransferPrompt.GetComponent<RectTransform>().rect.height / 2 + 5f);
            twoPlayerDeviceTransferPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            twoPlayerDeviceTransferPrompt.GetComponentInChildren<Button>().GetComponentInChildren<Text>().resizeTextForBestFit = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameController.GetComponent<GameControlScript>().numPlayers == 2 && gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TwoPlayerDeviceTransfer)
        {
            twoPlayerDeviceTransferPrompt.gameObject.SetActive(true);
            string player1Desc, player2Desc;
            // player1Desc always names the active team and player2Desc the other one, whichever
            // deck field each team's deck is in.
            if (gameController.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player1)
            {
                player1Desc = CardController.GetTeamDescription(player1Deck.GetComponent<DeckController>().team);
                player2Desc = CardController.GetTeamDescription(player2Deck.GetComponent<DeckController>().team);
            }
            else
            {
                player1Desc = CardController.GetTeamDescription(player2Deck.GetComponent<DeckController>().team);
                player2Desc = CardController.GetTeamDescription(player1Deck.GetComponent<DeckController>().team);
            }
            // After an extra-inning resolution both players watch. Otherwise the other team is
            // told to pass the device and the active team to continue, labelled HOME or VISITOR by
            // whether the active team is the home team.
            if (gameController.GetComponent<GameControlScript>().previousGameState == GameControlScript.GameStates.ExtraInningResolve)
            {
                twoPlayerDeviceTransferPrompt.GetComponentInChildren<Text>().text = "BOTH players: Watch resolution of extra inning." +
                    "\n\tPress Continue to play.";
            }
            else if (gameController.GetComponent<GameControlScript>().activeTeam == gameController.GetComponent<GameControlScript>().homeTeam)
            {
                twoPlayerDeviceTransferPrompt.GetComponentInChildren<Text>().text = player2Desc + " (VISITOR): " +
                    "\n\tPass the device to your opponent." +
                "\n" + player1Desc + " (HOME): " +
                    "\n\tPress Continue to play.";
            }
            else
            {
                twoPlayerDeviceTransferPrompt.GetComponentInChildren<Text>().text = player2Desc + " (HOME): " +
                    "\n\tPass the device to your opponent." +
                "\n" + player1Desc + " (VISITOR): " +
                    "\n\tPress Continue to play.";
            }
        }
        else
        {
            twoPlayerDeviceTransferPrompt.gameObject.SetActive(false);
        }

    }}
