/*
 * Toggles the camera between the free-agent display and the last player's view, playing the whoosh
 * sound either way.
 */
using UnityEngine;

public class ShowFreeAgentButton : MonoBehaviour {

	public GameObject audioSource;
	public GameObject mainCamera;

	public void ButtonPressed () {
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.Whoosh);		
		if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.FreeAgent) {
			mainCamera.GetComponent<CameraController>().AnimateToLastPlayer();
		} else {
			mainCamera.GetComponent<CameraController>().AnimateToFreeAgent();
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
