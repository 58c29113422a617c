/*
 * Edits the online handle kept in PlayerPrefs under onLineHandle; OK stays disabled while the
 * field is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkUserHandleDialog : MonoBehaviour {
	public GameObject userHandleField;
	public GameObject okButton;

	public void OKButtonPressed() {
		PlayerPrefs.SetString ("onLineHandle", userHandleField.GetComponent<InputField> ().text);
		gameObject.SetActive (false);
	}

	void  OnEnable() {
		// Each time the dialog is enabled the field is refilled from the saved handle, or left
		// empty if none was saved.
		userHandleField.GetComponent<InputField> ().text = PlayerPrefs.GetString("onLineHandle", string.Empty);
		if (userHandleField.GetComponent<InputField> ().text.Length == 0) {
			okButton.GetComponent<Button>().interactable = false;
		}

	}

	void Update() {
		if(userHandleField.GetComponent<InputField>().text.Length==0) {
			okButton.GetComponent<Button>().interactable = false;
		} else {
			okButton.GetComponent<Button>().interactable = true;
		}
	}
}
