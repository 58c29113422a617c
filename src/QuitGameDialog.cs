/*
 * Handles the quit confirmation dialog, which reads the game type and network match from the
 * GameControlScript on the same object. Yes leaves for the splash scene, and No only closes the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitGameDialog : MonoBehaviour
{
    public GameObject quitGameDialog;

    public void YesButtonPressed()
    {
        // The end-of-game message is sent only in a network game that has both a match controller
        // and a local player, with the local player number and false as arguments.
        if (GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network
            && GetComponent<GameControlScript>().netMatchController != null
            && GetComponent<GameControlScript>().netMatchController.localPlayer != null)
        {
            GetComponent<GameControlScript>().netMatchController.localPlayer.NetGameEnd(GetComponent<GameControlScript>().netMatchController.GetComponent<MatchController>().GetLocalPlayerNum(), false);
        }
        // The scene loads even when no network message was sent.
        UnityEngine.SceneManagement.SceneManager.LoadScene("SplashIntro");
    }
    public void NoButtonPressed()
    {
        quitGameDialog.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Resize the dialog for bigger phones and tablets
        if (!MainMenu.isTablet())
        {
            // Scales the dialog 1.6 times wider and 1.7 times taller, then lets every child text
            // shrink to fit.
            quitGameDialog.GetComponent<RectTransform>().sizeDelta = new Vector2(quitGameDialog.GetComponent<RectTransform>().rect.width * 1.6f, quitGameDialog.GetComponent<RectTransform>().rect.height * 1.7f);
            Text[] text = quitGameDialog.GetComponentsInChildren<Text>();
            foreach (Text t in text)
            {
                t.resizeTextForBestFit = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
