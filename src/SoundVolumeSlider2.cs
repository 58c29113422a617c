/*
 * Applies a volume slider's value to an AudioSource and plays a feedback sound while the settings
 * view is open.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SoundVolumeSlider2 : MonoBehaviour, IPointerUpHandler {

    public GameObject audioSource;
    public GameObject audioVolumeSlider; //regardless if slider
    public GameObject mainCamera;

    /// <summary>
    /// Sets the volume first, then plays ButtonPress2 only while settings are shown: via
    /// CameraController in GamePlay and Tutorial, and via MainMenuCameraController in SplashIntro.
    /// The scene name is tested first, so only the camera controller for the matching scene is
    /// fetched.
    /// </summary>
    public void ValueChanged() {
        audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<UnityEngine.UI.Slider>().value;
        if (
            (
                (
                    (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GamePlay") ||
                    (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Tutorial")
                ) &&
                mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.Settings
            ) ||
            (
                (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SplashIntro") &&
                mainCamera.GetComponent<MainMenuCameraController>().displayShown == MainMenuCameraController.Display.Settings
            )
        ) {
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress2);
        }
    }

    /// <summary>
    /// Releasing the pointer applies the value and plays the feedback once.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) {
        ValueChanged();
    }
}
