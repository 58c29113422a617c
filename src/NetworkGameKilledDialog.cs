using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Script for the killed game dialog.
/// When Exit button is pressed, goto main menu.
/// </summary>

public class NetworkGameKilledDialog : MonoBehaviour
{
    /// <summary>
    /// Deactivating first hides the dialog at once; the scene load itself only takes effect at the
    /// end of the frame.
    /// </summary>
    public void ExitButtonPressed()
    {
        gameObject.SetActive(false);
        SceneManager.LoadScene("SplashIntro");
    }
}
