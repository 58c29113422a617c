using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ErrorDialog : MonoBehaviour {


	/// <summary>
	/// Dismisses the dialog by deactivating its GameObject. Reactivating it shows it again.
	/// </summary>
	public void OnButtonPushed()
	{
		this.gameObject.SetActive (false);
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
