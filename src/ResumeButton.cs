/*
 * Resumes a saved game from the main menu. Start enables the button only when a saved
 * "preGameBuyRounds" value exists, and ButtonPressed records Resume as the launch type in
 * GameSettings, hides the menu buttons behind a please-wait message and loads the GamePlay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResumeButton : MonoBehaviour
{
    public GameObject gameSettings;
    public GameObject audioSource;
    public GameObject resumeButton;
    public GameObject startButton;
    public GameObject rulebookButton;
    public GameObject beginTutorialButton;
    public GameObject pleaseWaitDialog;
    public GameObject mainMenuToolbarUI;

    public void ButtonPressed()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        // The launch type is written before the scene load is requested.
        gameSettings.GetComponent<GameSettings>().launchType = GameSettings.LaunchTypes.Resume;
        resumeButton.gameObject.SetActive(false);
        startButton.gameObject.SetActive(false);
        rulebookButton.gameObject.SetActive(false);
        beginTutorialButton.gameObject.SetActive(false);
        mainMenuToolbarUI.gameObject.SetActive(false);
        pleaseWaitDialog.gameObject.SetActive(true);
        pleaseWaitDialog.GetComponentInChildren<Text>().text = "Loading saved game. Please wait...";
        SceneManager.LoadScene("GamePlay");
    }

    // Start is called before the first frame update
    void Start()
    {
        // only enable the Resume button if there is something to resume from
        gameObject.GetComponent<Button>().interactable = false;

        // GetInt returns the -1 default when the key is missing, so any stored value other than -1
        // enables Resume.
        if(PlayerPrefs.GetInt("preGameBuyRounds", -1) != -1)
        {
            gameObject.GetComponent<Button>().interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
