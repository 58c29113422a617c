using UnityEngine;
using UnityEngine.UI;

public class ReturnToTutorialButton : MonoBehaviour
{
  public GameObject audioVolumeSlider;
  public GameObject audioSource;
  public GameObject settingsUI;
  public GameObject toolbarUI;
  public GameObject mainCamera;
  public GameObject tutorialPanel;
  public GameObject gameControl;

  public void ButtonPressed()
  {
    // Save the changes in audio volume for next time
    PlayerPrefs.SetFloat("audioVolume", audioVolumeSlider.GetComponent<Slider>().value);
    print("Wrote audioVolume = " + audioVolumeSlider.GetComponent<Slider>().value + " to userPrefs");
    // Writes the prefs to disk now instead of waiting for the app to quit.
    PlayerPrefs.Save();

    // Update the actual audio volume
    audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<Slider>().value;
    audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);

    // go back to the tutorial
    settingsUI.gameObject.SetActive(false);
    // The toolbar stays hidden during the tutorial, as CourseButtons hides it when a course
    // starts.
    toolbarUI.gameObject.SetActive(false);
    mainCamera.GetComponent<CameraController>().ReturnFromSettings();
    tutorialPanel.gameObject.SetActive(true);
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }
}
