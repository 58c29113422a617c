/*
 * Opens the settings screen: ButtonPressed plays the button sound, shows the settings dialog and
 * both toolbars through EnableSettingsUI, then moves the camera to its settings view.
 */
using UnityEngine;

public class SettingsButton : MonoBehaviour {

	public GameObject audioSource;
	public GameObject mainCamera;
	public GameObject settingsUI;
	public GameObject toolbarUI;
	public GameObject audioVolumeSlider;
	public GameObject settingsToolbarUI;
	public GameObject fastAnimationsToggle;
	public GameObject networkUICanvas;
	public GameObject onlineHandleText;
	public GameObject onlineCurrentRecordText;

	public void ButtonPressed () {
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
		EnableSettingsUI();
		mainCamera.GetComponent<CameraController>().ShowSettings();
	}

	public void EnableSettingsUI () {
		// networkUICanvas may be unassigned, so it is hidden only when present.
		if (networkUICanvas != null) {
			networkUICanvas.SetActive(false);
		}
		settingsUI.gameObject.GetComponent<Settings>().ShowDialog();
		toolbarUI.gameObject.SetActive(true);
		settingsToolbarUI.SetActive(true);
	}

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
