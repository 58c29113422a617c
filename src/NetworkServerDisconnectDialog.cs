/*
 * On exit, hides the dialog, reports the game ended for the local player with false, then loads
 * SplashIntro.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NetworkServerDisconnectDialog : MonoBehaviour
{
    public MatchController matchControl;

    public void ExitButtonPushed()
    {
        gameObject.SetActive(false);
        matchControl.localPlayer.NetGameEnd(matchControl.GetLocalPlayerNum(), false);
        SceneManager.LoadScene("SplashIntro");
    }
}
