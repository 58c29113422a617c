/*
 * Shows and saves the settings dialog of the main menu. ShowDialog fills the volume slider,
 * fast-animation toggle, online handle and win-loss record from PlayerPrefs before activating the
 * dialog; MainMenuBtn saves the edited values through UserPrefs, applies the volume and returns
 * straight to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    // UI objects
    public GameObject mainCamera;
    public GameObject mainMenuUI;
    public GameObject mainMenuToolbarUI;
    public GameObject settingsUI;
    public GameObject settingsToolbarUI;
    public GameObject audioSource;
    public GameObject audioVolumeSlider;
    public GameObject fastAnimationToggle;
    public GameObject onlineHandleText;
    public GameObject onlineStatsText;

    // Called when the "Clear" button was pressed to reset the current on-line game statistics.
    public void ClearOnlineStatsButtonPressed()
    {
        // Written and saved at once, apart from the values that MainMenuBtn saves.
        PlayerPrefs.SetInt("onLineWins", 0);
        PlayerPrefs.SetInt("onLineLosses", 0);
        PlayerPrefs.Save();

        onlineStatsText.GetComponent<Text>().text = "Current Record (0 - 0)";
    }

    public void MainMenuBtn()
    {
        // save the user preferences
        UserPrefs.SaveUserPrefs(audioVolumeSlider.GetComponent<Slider>().value,
                                (fastAnimationToggle.GetComponent<Toggle>().isOn ? 1 : 0),
                                onlineHandleText.GetComponent<InputField>().text );

        // Applied directly to the AudioSource so the new volume is heard without reloading.
        audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<Slider>().value;

        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        settingsUI.gameObject.SetActive(false);
        settingsToolbarUI.gameObject.SetActive(false);
        // Jumps the camera instead of animating, so the main menu UI can be enabled right away.
        mainCamera.GetComponent<MainMenuCameraController>().MoveToMainMenu();
        EnableMainMenuUI();
    }

    public void EnableMainMenuUI()
    {
        mainMenuUI.gameObject.SetActive(true);
        mainMenuToolbarUI.gameObject.SetActive(true);
    }

    public void ShowDialog()
    {
        // read the user preferences and set the UI accordingly
        audioVolumeSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("audioVolume", (float)1.0);

        // A missing key reads as 0, so fast animations default to off; any nonzero value turns
        // them on.
        fastAnimationToggle.GetComponent<Toggle>().isOn = (PlayerPrefs.GetInt("fastAnimations") == 0) ? false : true;

        onlineHandleText.GetComponent<InputField>().text = PlayerPrefs.GetString("onLineHandle", string.Empty);

        int onlineWins = PlayerPrefs.GetInt("onLineWins", 0);
        int onlineLosses = PlayerPrefs.GetInt("onLineLosses", 0);
        // E.g. 3 wins and 1 loss show as "Current Record (3 - 1)".
        onlineStatsText.GetComponent<Text>().text = "Current Record (" + onlineWins + " - " + onlineLosses + ")";

        gameObject.SetActive(true);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
