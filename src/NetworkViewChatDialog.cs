/*
 * Shows a received chat message under a team-colored header naming the remote player, blocking
 * other input while open. Reply closes this dialog and opens the send dialog for the local team;
 * Close only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkViewChatDialog : MonoBehaviour {
	public Text textArea;
	public GameObject sendChatDialog;
	public NetworkGameControl networkGameControl;
	public GameObject headerPanel;
	public GameObject networkInputBlockingPanel;
	public MatchController matchController;

	public void ReplyButtonPressed() {
    // Hidden first, then the send dialog's ShowDialog turns the blocking panel back on, so it ends
    // up active on Reply.
    networkInputBlockingPanel.SetActive(false);
    gameObject.SetActive(false);
    sendChatDialog.GetComponent<NetworkSendChatDialog>().ShowDialog(networkGameControl.GetLocalTeam());
	}

	public void CloseButtonPressed() {
    networkInputBlockingPanel.SetActive(false);
    gameObject.SetActive(false);
	}

  public void ShowDialog(CardController.Teams sendingTeam, string message) {
    textArea.text = message;
    gameObject.SetActive(true);
    networkInputBlockingPanel.SetActive(true);
    headerPanel.GetComponent<Image>().color = Scoreboard.GetTeamBackgroundColor(sendingTeam);
    headerPanel.GetComponentInChildren<Text>().color = Scoreboard.GetTeamForegroundColor(sendingTeam);
    headerPanel.GetComponentInChildren<Text>().text = "Message from " + matchController.remotePlayer.playerHandle;
  }
}
