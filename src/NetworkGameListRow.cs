using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

/// <summary>
/// Instances of this class are created by NetworkGameListUI from a Prefab whenever the list of matches changes
/// </summary>

public class NetworkGameListRow : MonoBehaviour
{
	public GameObject gameNameText;                     // The Text (not TextMeshPro) display of the name of the game
	public GameObject privateGameText;                  // Used to indicate private (password protected) game
	private MatchInfoSnapshot match;                    // Match info provided by Unity Network API
	public GameObject joinButton;                       // The Join Game button

	/// <summary>
	/// Callback for the join match button
	/// </summary>

	public void JoinMatchButtonPressed()
	{
		// Disable the button. If the match fails due to some reason, this will be re-enabled
		joinButton.GetComponent<Button>().interactable = false;

		// JoinMatch will be called in the NetworkGameListUI class
		FindObjectOfType<NetworkGameListUI>().JoinMatch(match, joinButton.GetComponent<Button>());
	}

	/// <summary>
	/// Called by UI script when the prefab is created for displaying a new row of the match list.
	/// </summary>

    public void Initialize(MatchInfoSnapshot match, Transform panelTransform, int rowIdx)
    {
        // Stored so the Join button can hand this exact snapshot back to the list UI.
        this.match = match;

		// Display an asterisk if it is a private game
		privateGameText.SetActive(false);
		// The marker is reset to hidden first, so a reused row never keeps a stale private flag.
		if (match.isPrivate)
		{
			privateGameText.SetActive(true);
		}

		// Show the game name
		gameNameText.GetComponent<Text>().text = match.name;

		// The UI game will create a Content Panel that has a Vertical Layout Group component attached.
		// That will automatically position the children of the panel in rows.
		// This script was attached to the row prefab, which we just instantiated.
		// The settings below just ensure that the instance is not rotated or scaled, and is positioned in
		// the centered in the row.
		transform.SetParent(panelTransform);
		// Reparenting under a scaled canvas can leave a scale other than one, so scale and
		// rotation are reset after SetParent.
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;

		// Position the instance relative to the panel.
		// Since we're using the vertical layout group many of the things here are not needed but there are a
		// few items that are.
		transform.localPosition = new Vector3(480.725f, -60 - (rowIdx - 1) * 120, 0);
	}
}
