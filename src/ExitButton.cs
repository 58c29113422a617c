using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitButton : MonoBehaviour
{
  public void ButtonPressed()
  {
    // Loads SplashIntro by name, so that scene must be in the build settings.
    SceneManager.LoadScene("SplashIntro");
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
