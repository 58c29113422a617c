/*
 * Opens the user manual from the main menu: it plays the click sound, hides the menu buttons and
 * toolbar, then loads the UserManual scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RulebookButton : MonoBehaviour
{
    public GameObject resumeButton;
    public GameObject startButton;
    public GameObject rulebookButton;
    public GameObject beginTutorialButton;
    public GameObject pleaseWaitDialog;
    public GameObject mainMenuToolbarUI;
    public GameObject audioSource;

    public void ButtonPressed()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        // Unlike the resume and tutorial buttons, no please-wait dialog is shown before this load.
        resumeButton.gameObject.SetActive(false);
        startButton.gameObject.SetActive(false);
        rulebookButton.gameObject.SetActive(false);
        beginTutorialButton.gameObject.SetActive(false);
        mainMenuToolbarUI.gameObject.SetActive(false);
        SceneManager.LoadScene("UserManual");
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
