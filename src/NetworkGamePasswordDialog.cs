using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The list UI reads passwordField after this dialog closes.
/// </summary>
public class NetworkGamePasswordDialog : MonoBehaviour
{
	public GameObject passwordField;			// Text entered by the user

	public void OKButtonPressed()
	{
		// Closing is the signal that ends the join coroutine's wait loop.
		gameObject.SetActive(false);
	}
}
