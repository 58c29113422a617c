/*
 * Sets the menu AudioSource volume from the slider and plays a click sound as feedback while the
 * main menu camera shows the Settings display.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;

public class SoundVolumeSlider : MonoBehaviour {
    public GameObject audioSource;
    public GameObject audioVolumeSlider;
    public GameObject mainCamera;

    public void ValueChanged()
    {
        // A change made while any LeanTouch finger is down is skipped, not stored; the volume only
        // updates on a change that arrives with no fingers down.
        if (LeanTouch.Fingers.Count == 0)
        {
            audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<Slider>().value;
            // The sample click plays only on the Settings screen, so setting the slider from
            // elsewhere stays silent.
            if (mainCamera.GetComponent<MainMenuCameraController>().displayShown == MainMenuCameraController.Display.Settings)
            {
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress2);
            }
        }
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
