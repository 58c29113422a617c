/*
 * Opens the chat dialog for the local team, and while the opponent types, disables the button and
 * pulses its scale with a DOTween loop.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class NetworkChatButton : MonoBehaviour
{
    public GameObject sendChatDialog;
    public NetworkGameControl networkGameControl;
    
    private Tweener activeTween;
    
    public void ChatButtonPressed()
    {
        sendChatDialog.GetComponent<NetworkSendChatDialog>().ShowDialog(networkGameControl.GetLocalTeam());
    }
    
    public void OpponentTyping()
    {
        this.gameObject.GetComponent<Button>().interactable = false;
        
        // Loops endlessly (-1), scaling to 1.2 and back every half second.
        activeTween = this.gameObject.transform.DOScale(1.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        activeTween.Play();
    }

    public void OpponentStoppedTyping()
    {
        this.gameObject.GetComponent<Button>().interactable = true;

        // Rewind restores the starting scale before Kill discards the tween; this needs
        // OpponentTyping to have created it first.
        activeTween.Rewind();
        activeTween.Kill();
    }
}
