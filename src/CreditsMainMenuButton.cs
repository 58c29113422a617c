using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsMainMenuButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Leaves the credits for SplashIntro, which must be in the build's scene list.
	/// </summary>
	public void ButtonPressed()
	{
		SceneManager.LoadScene("SplashIntro");
	}
}
