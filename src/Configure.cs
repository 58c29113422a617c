/*
 * Drives the game-configuration screen of the main menu scene. On phone-sized screens Start widens
 * the configure and add-on panels and switches their labels to best-fit text, then hides the
 * configure UI so that it waits for MainMenu.EnableConfigUI to show it. MainMenuBtn goes the other
 * way: it hides the configure UI at once and hands EnableMainMenuUI to the camera controller as a
 * callback, so the main menu reappears only when the camera has finished moving.
 */
using UnityEngine;
using UnityEngine.UI;

public class Configure : MonoBehaviour
{
    // UI elements that we need to alter
    public GameObject mainCamera;
    public GameObject mainMenuUI;
    public GameObject mainMenuToolbarUI;
    public GameObject configureUI;
    public GameObject configureToolbarUI;
    public GameObject audioSource;
    public GameObject headerText;
    public GameObject numPlayersLabel;
    public GameObject numPlayersButton;
    public GameObject gameTypeLabel;
    public GameObject gameTypeButton;
    public GameObject whatIsGameTypeButton;
    public GameObject player1TeamLabel;
    public GameObject player1TeamButton;
    public GameObject difficultyLabel;
    public GameObject difficultyButton;
    public GameObject player2TeamLabel;
    public GameObject player2TeamButton;
    public GameObject skipSeasonButton;
    public GameObject configurePanel;
    public GameObject configureOuterPanel;
    public GameObject returnToMainMenuButton;
    public GameObject startButton;
    public GameObject buyBoardgamePanel;
    /// <summary>
    /// Hidden by MainMenuBtn along with the configure UI, so it is not left open on return to the
    /// main menu.
    /// </summary>
    public GameObject selectExpansionsPanel;

    // Called when we press the main menu button within the ConfigureUI
    public void MainMenuBtn()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        configureUI.gameObject.SetActive(false);
        selectExpansionsPanel.SetActive(false);
        configureToolbarUI.gameObject.SetActive(false);

        // EnableMainMenuUI runs only after MoveCamera reaches its target, so between the click and
        // arrival neither menu is active.
        mainCamera.GetComponent<MainMenuCameraController>().AnimateToMainMenu(EnableMainMenuUI);
    }

    /// <summary>
    /// Also serves as the doAfterMove callback; it restores the menu and toolbar that
    /// MainMenu.StartBtn hid.
    /// </summary>
    public void EnableMainMenuUI()
    {
        mainMenuUI.gameObject.SetActive(true);
        mainMenuToolbarUI.gameObject.SetActive(true);
    }

    // Start is called before the first frame update
    void Start()
    {
        // MainMenu.isTablet() is false when the screen diagonal (width and height divided by dpi)
        // is under 6 inches or cannot be computed, so phones take this branch.
        if (!MainMenu.isTablet())
        {
            // Only the width grows by 15%, e.g. 800 becomes 920; the height keeps its current rect
            // value.
            configurePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(configurePanel.GetComponent<RectTransform>().rect.width * 1.15f, configurePanel.GetComponent<RectTransform>().rect.height);
            // The outer panel is sized from the configure panel's rect plus 10 units, leaving a
            // border; e.g. 920 gives 930.
            configureOuterPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(configurePanel.GetComponent<RectTransform>().rect.width + 10, configurePanel.GetComponent<RectTransform>().rect.height);

            buyBoardgamePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(buyBoardgamePanel.GetComponent<RectTransform>().rect.width * 1.9f, buyBoardgamePanel.GetComponent<RectTransform>().rect.height);

            headerText.GetComponent<Text>().resizeTextForBestFit = true;
            numPlayersLabel.GetComponent<Text>().resizeTextForBestFit = true;
            numPlayersButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            gameTypeLabel.GetComponent<Text>().resizeTextForBestFit = true;
            gameTypeButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            whatIsGameTypeButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            player1TeamLabel.GetComponent<Text>().resizeTextForBestFit = true;
            player1TeamButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            player2TeamLabel.GetComponent<Text>().resizeTextForBestFit = true;
            player2TeamButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            difficultyLabel.GetComponent<Text>().resizeTextForBestFit = true;
            difficultyButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            skipSeasonButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            startButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            returnToMainMenuButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;

            // Collects every Text under the add-on panel, nested ones included, so the checkbox
            // labels need no fields of their own.
            Text[] addOnCheckboxes = buyBoardgamePanel.GetComponentsInChildren<Text>();
            foreach (Text v in addOnCheckboxes)
            {
                v.resizeTextForBestFit = true;
            }
        }

        // Hidden at startup on every screen size; MainMenu.EnableConfigUI shows it after the
        // camera reaches the config view.
        configureUI.gameObject.SetActive(false);
        configureToolbarUI.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
