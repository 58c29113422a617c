using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

/// <summary>
/// Match browser. It refreshes the list every 15 seconds while active and runs the password and
/// handle prompts before joining.
/// </summary>
public class NetworkGameListUI : MonoBehaviour
{
	public BB2045NetworkManager networkManager;             // Use this to refresh match list (periodically)
	public GameObject networkJoinFailDialog;                // Used to display "cannot join match" errors
	public GameObject passwordDialog;                       // Asks for joining password before going to gameplay
	public GameObject networkLobbyUI;                       // The panel that was before this screen
    float nextRefreshTime;                                  // Used to periodically refresh the match list

    /// <summary>
    /// Remembered so a failed join can re-enable the row's button that was pressed.
    /// </summary>
    Button joinButton;                                      // The Join button being displayed on a row in the match list

    [SerializeField]
    NetworkGameListRow networkGameListRowPrefab;            // Used to created each row in the match list
    public GameObject gameListContentPanel;                 // Parent of all the the match list rows
    public GameObject userHandleDialog;                     // Dialog to collect user handle

	/// <summary>
	/// Callback for Cancel button.
	/// Return to the panel that was visible before this one
	/// </summary>

	public void CloseButtonPressed()
	{
		gameObject.SetActive(false);
		networkLobbyUI.SetActive(true);
	}

	/// <summary>
	/// Called by Unity Network API when the match list form the matchmaking server
	/// has been received
	/// </summary>

    private void OnAvailableMatchesChanged(List<MatchInfoSnapshot> matches)
    {
        // Old rows are destroyed before new ones are built, so a refresh never shows duplicates.
        ClearExistingRows();
        CreateNewJoinGameRows(matches);
    }

	/// <summary>
	/// Remove all rows from the game list content panel
	/// </summary>

    private void ClearExistingRows()
    {
        // Destroy is deferred to the end of the frame, so the old rows still exist while the new
        // ones are created in the same call.
        var rows = GetComponentsInChildren<NetworkGameListRow>();
        foreach (var row in rows)
        {
            Destroy(row.gameObject);
        }
    }

	/// <summary>
	/// Create all rows of the match list.
	/// Rows are created as children of the content panel.
	/// Do NOT try to position these with specific x, y coordinates because they will be automatically
	/// repositioned by the Unity layout manager.
	/// </summary>

    private void CreateNewJoinGameRows(List<MatchInfoSnapshot> matches)
    {
		int rowIdx = 0;

		RectTransform rectTransform = gameListContentPanel.GetComponent<RectTransform>();
		// The height matches the 120-unit row spacing, e.g. 5 matches give a height of 600; zero
		// matches collapse it to 0.
		rectTransform.sizeDelta = new Vector2(0, 120 * matches.Count);

		foreach (MatchInfoSnapshot match in matches)
        {
			// Incremented before use, so rows are numbered from 1, as Initialize expects.
			rowIdx++;
			NetworkGameListRow row = Instantiate(networkGameListRowPrefab);
			row.Initialize(match, gameListContentPanel.transform, rowIdx);
        }
    }

	/// <summary>
	/// Notification that a match was successfully join.
	/// Clean up and go to gameplay.
	/// </summary>

    private void OnMatchJoined()
    {
		gameObject.SetActive(false);
        // Cleared so a later fail event cannot re-enable a button from this join.
        joinButton = null;
    }
    
	/// <summary>
	/// Callback for when the Unity Network API fails to join a match/
	/// </summary>

	private void OnMatchJoinFailed()
	{
		networkJoinFailDialog.GetComponent<NetworkJoinFailDialog>().ShowDialog("Could not join game. Possible reasons: \n"
			+ "• If this is a private game, the password may not be correct.\n"
			+ "• Someone else may have entered game just in front of you.\n"
			+ "• Matchmaking server may be down. \n");

		// The button may already be cleared by an earlier callback, or no join may have been
		// started from this screen.
		if (joinButton != null)
		{
			joinButton.interactable = true;
			joinButton = null;
		}
	}

	/// <summary>
	/// This is a coroutine to insure that the password and user handle are collected before joining a match.
	/// It also determines whether or not to display the password prompt.
	/// </summary>

	public IEnumerator JoinMatchRoutine(MatchInfoSnapshot match)
	{
		string password = string.Empty;

		// Display the password prompt dialog if private game selected
		if (match.isPrivate)
		{
			passwordDialog.gameObject.SetActive(true);
			// Waits one frame at a time until the dialog's OK callback deactivates it.
			while (passwordDialog.gameObject.activeInHierarchy)
			{
				// Dialog button callback turns off the dialog
				yield return null;
			}
			// Don't forget this - the get the password.
			password = passwordDialog.GetComponent<NetworkGamePasswordDialog>().passwordField.GetComponent<InputField>().text;
		}

		// Get the user handle and display the dialog if necessary
		string userHandle = PlayerPrefs.GetString("onLineHandle", string.Empty);
		// An empty handle means none has been stored yet, so the handle dialog is shown before the
		// join proceeds.
		if (userHandle.Length == 0)
		{
			userHandleDialog.SetActive(true);
			while (userHandleDialog.activeInHierarchy)
			{
				// Dialog button callback turns off the dialog
				yield return null;
			}
		}

		// A public match joins with the empty password.
		networkManager.JoinMatch(match, password);
	}

	/// <summary>
	/// Callback when the Join button is pressed.
	/// </summary>

    public void JoinMatch(MatchInfoSnapshot match, Button joinButton)
    {
        // Stored before the coroutine starts, so the join callbacks can reach the button.
        this.joinButton = joinButton;
		StartCoroutine(JoinMatchRoutine(match));
	}

    private void OnDestroy()
    {
        // Events are static, so they must be removed here or they would still call this destroyed
        // object.
        AvailableMatchesList.OnAvailableMatchesChanged -= OnAvailableMatchesChanged;
        BB2045NetworkManager.OnMatchJoinedEvent -= OnMatchJoined;
        BB2045NetworkManager.OnMatchJoinFailEvent -= OnMatchJoinFailed;
    }

    private void Awake()
    {
        AvailableMatchesList.OnAvailableMatchesChanged += OnAvailableMatchesChanged;
        BB2045NetworkManager.OnMatchJoinedEvent += OnMatchJoined;
        BB2045NetworkManager.OnMatchJoinFailEvent += OnMatchJoinFailed;
        
        // The first refresh happens here, before the first Update runs.
        networkManager.RefreshMatches();
    }

    private void Update()
    {
        if (Time.time >= nextRefreshTime)
        {
			networkManager.RefreshMatches();
			// With nextRefreshTime starting at 0, the first Update also refreshes, and then every
			// 15 seconds after that.
			nextRefreshTime = Time.time + 15.0f;
        }
    }
}
