/*
 * Modal dialog for typing and sending a chat message to the remote player in a network match.
 * ShowDialog clears the text, reports that the local player is typing, shows the dialog over an
 * input-blocking panel and colors the header by team. Update enables Send only while text is
 * present. Send and Cancel both report that typing stopped and hide the dialog and blocking panel;
 * only Send forwards the text through the local NetworkPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkSendChatDialog : MonoBehaviour {
	public InputField textArea;
	public MatchController matchController;
	public GameObject headerPanel;
	public NetworkGameControl networkGameControl;
	public GameObject networkInputBlockingPanel;
	public GameObject sendButton;
	
	public void SendButtonPressed() {
    matchController.localPlayer.NetPlayerStoppedTyping(matchController.GetLocalPlayerNum());
    matchController.localPlayer.GetComponent<NetworkPlayer>().NetSendChat(matchController.GetLocalPlayerNum(), textArea.text);
    networkInputBlockingPanel.SetActive(false);
    gameObject.SetActive(false);
	}

	public void CancelButtonPressed() {
    matchController.localPlayer.NetPlayerStoppedTyping(matchController.GetLocalPlayerNum());
    networkInputBlockingPanel.SetActive(false);
    gameObject.SetActive(false);
	}

  public void ShowDialog(CardController.Teams sendingTeam) {
    matchController.localPlayer.NetPlayerTyping(matchController.GetLocalPlayerNum());
    textArea.text = string.Empty;
    sendButton.GetComponent<Button>().interactable = false;
    gameObject.SetActive(true);
    networkInputBlockingPanel.SetActive(true);
    headerPanel.GetComponent<Image>().color = Scoreboard.GetTeamBackgroundColor(sendingTeam);
    headerPanel.GetComponentInChildren<Text>().color = Scoreboard.GetTeamForegroundColor(sendingTeam);
    headerPanel.GetComponentInChildren<Text>().text = "Message for " + matchController.remotePlayer.playerHandle;
  }
	
	// Update is called once per frame
	void Update () {
    if (textArea.text.Length == 0) {
      sendButton.GetComponent<Button>().interactable = false;
    } else {
      sendButton.GetComponent<Button>().interactable = true;      
    }		
	}
}
