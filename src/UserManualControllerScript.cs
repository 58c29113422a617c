using UnityEngine;

/// <summary>
/// The rulebook: its pages lie flat in the world, each a picture with a collider on the
/// ManualPages layer that PinchZoom pans and zooms.
/// </summary>
public class UserManualControllerScript : MonoBehaviour
{
	public GameObject mainCamera;
	public GameObject[] pages;

	/// <summary>
	/// Shows the first page alone and puts the camera over its centre, keeping the camera's height.
	/// </summary>
	public void ShowFirstPage() {
		for (int i = 0; i < pages.Length; i++)
			pages[i].SetActive(i == 0);
		Vector3 cameraPosition = mainCamera.transform.position;
		mainCamera.transform.position = new Vector3(pages[0].transform.position.x, cameraPosition.y, pages[0].transform.position.z);
	}
}
