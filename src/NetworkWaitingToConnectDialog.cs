/*
 * Cancel stops hosting, hides this waiting dialog and brings the network lobby UI back.
 */
using UnityEngine;

public class NetworkWaitingToConnectDialog : MonoBehaviour {
	public GameObject networkLobbyUI;
	public BB2045NetworkManager networkManager;

	public void CancelButtonPressed() {
    networkManager.StopHosting();
		gameObject.SetActive(false);
		networkLobbyUI.SetActive(true);		
	}
}
