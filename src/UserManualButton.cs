using UnityEngine;

public class UserManualButton : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public GameObject settingsUI;
	public GameObject settingsToolbar;
	public GameObject cameraController;
	public GameObject userManual;
	public GameObject userManualToolbar;

	/// <summary>
	/// Hides the settings screens and switches the camera to the size used while the manual is
	/// shown before opening its first page.
	/// </summary>
	public void ButtonPressed() {
		settingsUI.gameObject.SetActive(false);
		settingsToolbar.gameObject.SetActive(false);
		cameraController.GetComponent<CameraController>().mainCamera.GetComponent<Camera>().orthographicSize = 23.7f;
		userManual.GetComponent<UserManualControllerScript>().ShowFirstPage();
		userManualToolbar.SetActive(true);
	}

}
