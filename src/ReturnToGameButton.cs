/*
 * Leaves the settings screen and applies what was chosen there. The volume, the fast-animation
 * toggle and the online handle are saved to user prefs, then applied to the audio source and game
 * speed before the settings UI is closed and the camera returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReturnToGameButton : MonoBehaviour
{
    public GameObject audioVolumeSlider;
    public GameObject fastAnimationToggle;
    public GameObject audioSource;
    public GameObject settingsUI;
    public GameObject toolbarUI;
    public GameObject mainCamera;
    public GameObject settingsButton;
    public GameObject gameControl;
    public GameObject networkUICanvas;
    public GameObject onlineHandleText;

    public void ButtonPressed()
    {
        // The toggle is stored as 1 when on and 0 when off.
        UserPrefs.SaveUserPrefs(audioVolumeSlider.GetComponent<Slider>().value, fastAnimationToggle.GetComponent<Toggle>().isOn ? 1 : 0, onlineHandleText.GetComponent<InputField>().text);
        audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<Slider>().value;
        gameControl.GetComponent<GameControlScript>().ApplyAnimationSpeed(fastAnimationToggle.GetComponent<Toggle>().isOn);
        // The press sound plays after the new volume is set, so it is heard at the chosen level.
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        settingsUI.gameObject.SetActive(false);
        toolbarUI.gameObject.SetActive(false);
        mainCamera.GetComponent<CameraController>().ReturnFromSettings();
        settingsButton.gameObject.SetActive(true);
        // The network canvas is shown again only when one is assigned.
        if (networkUICanvas != null)
        {
            networkUICanvas.SetActive(true);
        }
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
