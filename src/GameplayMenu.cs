/*
 * Toggles the in-game menu buttons on and off together and, on non-tablet devices, enlarges the
 * menu bar once at start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameplayMenu : MonoBehaviour {
    public GameObject quitButton;
    public GameObject settingsButton;
    public GameObject otherTeamButton;
    public GameObject freeAgentsButton;
    public GameObject chatButton;

    /// <summary>
    /// Turns the buttons back on everywhere except the Tutorial scene, where they stay as they
    /// were; the chat button is optional and is skipped when absent.
    /// </summary>
    public void EnableAll() {
        if ( SceneManager.GetActiveScene().name != "Tutorial" ) {
            quitButton.GetComponent<Button>().interactable = true;
            settingsButton.GetComponent<Button>().interactable = true;
            otherTeamButton.GetComponent<Button>().interactable = true;
            freeAgentsButton.GetComponent<Button>().interactable = true;
            if ( chatButton != null ) {
                chatButton.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Turns the buttons off in every scene, unlike EnableAll, which leaves them alone in the
    /// Tutorial scene.
    /// </summary>
    public void DisableAll() {
        quitButton.GetComponent<Button>().interactable = false;
        settingsButton.GetComponent<Button>().interactable = false;
        otherTeamButton.GetComponent<Button>().interactable = false;
        freeAgentsButton.GetComponent<Button>().interactable = false;
        if ( chatButton != null ) {
            chatButton.GetComponent<Button>().interactable = false;
        }
    }

    void Start() {
        // If the device is a tablet, resizing and moving the layout group will distort/shift text badly!
        if ( !MainMenu.isTablet() ) {
            // Scales the bar to 1.4 times its width and 1.25 times its height, so a 400 by 80 bar
            // becomes 560 by 100, then widens the gaps and shifts it right by 47.2 to fit the
            // larger size.
            this.GetComponent<RectTransform>().sizeDelta = new Vector2(this.GetComponent<RectTransform>().rect.width * 1.4f, this.GetComponent<RectTransform>().rect.height * 1.25f);
            this.GetComponent<HorizontalLayoutGroup>().spacing = 20.0f;
            this.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.GetComponent<RectTransform>().anchoredPosition.x + 47.2f, this.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    void Update() {
    }
}
