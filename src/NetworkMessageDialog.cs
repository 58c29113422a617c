using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is a component attached to the NetworkMessageDialog UI component.
/// </summary>

public class NetworkMessageDialog : MonoBehaviour
{
	/// <summary>
	/// It must carry a Text component, because ShowDialog fetches one.
	/// </summary>
	public GameObject textArea;					// Game object will be attachec in Inspector

	/// <summary>
	/// Show the network message dialog with the provided message
	/// </summary>

	public void ShowDialog(string text)
	{
		// The message is logged to help trace network messages in the player log.
		Debug.Log("NetworkMessageDialog.ShowDialog() - text = " + text);
		textArea.GetComponent<Text>().text = text;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Hide the network message dialog. This is useful at the end of animation sequences.
	/// </summary>

	public void HideDialog()
	{
		// Deactivating the dialog only hides it; the text stays until the next ShowDialog call.
		gameObject.SetActive(false);
	}
}
