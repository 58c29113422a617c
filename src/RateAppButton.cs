using UnityEngine;

/// <summary>
/// Opens the app's store page through the market scheme.
/// </summary>
public class RateAppButton : MonoBehaviour {
     

    public void ButtonPressed()
    {
        Application.OpenURL("market://details?id=com.EvriBex.BBall2045");
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
