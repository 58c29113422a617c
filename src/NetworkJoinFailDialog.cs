using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is a component attached to the dialog that reports failures to join a match.
/// </summary>

public class NetworkJoinFailDialog : MonoBehaviour
{
	/// <summary>
	/// The caller supplies the full text, including any line breaks.
	/// </summary>
	public Text messageField;				// Game object will be attachec in Inspector

	/// <summary>
	/// Show the network message dialog with the provided message
	/// </summary>

	public void ShowDialog(string message)
	{
		messageField.text = message;
		// The text is set before the dialog is activated, so it never shows stale text.
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Called when the OK button is pressed
	/// </summary>

	public void OkButtonPressed()
	{
		gameObject.SetActive(false);
	}
}
