using UnityEngine;

public class ShowOtherPlayerButton : MonoBehaviour {

	public GameObject audioSource;
	public GameObject mainCamera;

	public void ButtonPressed () {
		// Only acts when the camera shows the Display enum's default (zero) value. From any other
		// view the press does nothing, not even play a sound.
		if (mainCamera.GetComponent<CameraController>().displayShown == default(CameraController.Display)) {
			audioSource.GetComponent<Audio>().Play(Audio.Sounds.Whoosh);		
			mainCamera.GetComponent<CameraController>().AnimateToOtherPlayer();
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
