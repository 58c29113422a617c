/*
 * Switches the quit, settings, team and chat buttons between interactable and not, all together.
 */
using UnityEngine;
using UnityEngine.UI;


public class FreeAgentMenu : MonoBehaviour
{
    public GameObject quitButton;
    public GameObject settingsButton;
    public GameObject teamButton;
    public GameObject chatButton;

    public void EnableAll()
    {
      // EnableAll does nothing in the Tutorial scene, so buttons turned off by DisableAll stay off
      // there. DisableAll applies in every scene.
      if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Tutorial")
      {
        quitButton.GetComponent<Button>().interactable = true;
        settingsButton.GetComponent<Button>().interactable = true;
        teamButton.GetComponent<Button>().interactable = true;
        chatButton.GetComponent<Button>().interactable = true;
      }
    }

    public void DisableAll()
    {
      quitButton.GetComponent<Button>().interactable = false;
      settingsButton.GetComponent<Button>().interactable = false;
      teamButton.GetComponent<Button>().interactable = false;
      chatButton.GetComponent<Button>().interactable = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
