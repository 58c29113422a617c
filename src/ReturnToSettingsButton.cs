/*
 * Leaves the user manual for the settings screen. The camera's orthographic size is reset to its
 * normal value before the settings view is shown, then the manual toolbar is hidden.
 */
using UnityEngine;
using DG.Tweening;

public class ReturnToSettingsButton : MonoBehaviour
{
    public GameObject settingsUI;
    public GameObject settingsToolbar;
    public GameObject cameraController;
    public GameObject userManual;
    public GameObject userManualToolbar;

    public void ButtonPressed()
    {
        settingsUI.gameObject.SetActive(true);
        settingsToolbar.gameObject.SetActive(true);
        // Resets any zoom the camera had, so the settings view opens at its standard size.
        cameraController.GetComponent<CameraController>().mainCamera.GetComponent<Camera>().orthographicSize = cameraController.GetComponent<CameraController>().normalCameraSize;
        cameraController.GetComponent<CameraController>().ShowSettings();
        userManualToolbar.SetActive(false);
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
