/*
 * Shows a network error message and lets the player either return to the SplashIntro scene or hide
 * the dialog and retry the client connection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NetworkReconnectDialog : MonoBehaviour {
	public Text messageField;
	public BB2045NetworkManager networkManager;

	public void ShowDialog(string message) {
		messageField.text = message;
		gameObject.SetActive(true);
	}

	public void OkButtonPressed() {
		gameObject.SetActive(false);
		SceneManager.LoadScene("SplashIntro");
	}

	public void RetryButtonPressed() {
		gameObject.SetActive(false);
		networkManager.AttemptToReconnectClient();
	}	
}
