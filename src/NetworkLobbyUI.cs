using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host screen. It collects game options and the handle, then asks the network manager to create
/// and join a match.
/// </summary>
public class NetworkLobbyUI : MonoBehaviour
{
	public BB2045NetworkManager networkManager;             // Match management
	public GameObject matchNameTextfield;                   // Name of the new game
	public GameObject matchPasswordTextfield;               // Password (if the matc is private)

	public GameObject privateMatchToggle;                   // Flags the new game as private
	public GameObject errorDialog;
	public GameObject networkGameListUI;                    // The panel that shows all the matches
	public GameObject waitingForConnectionDialog;           // Displayed after the match is created
	public GameObject startGameButton;                      // Goes to next panel for more match setup info
	public GameObject configureNetworkGameDialog;
	public GameControlScript gameControl;
	public GameObject userHandleDialog;			// Dialog to collect user handle

	/// <summary>
	/// Callback for Close button
	/// </summary>

	public void CloseButtonPressed()
	{
		SceneManager.LoadScene("SplashIntro");
	}

	/// <summary>
	/// Create the match with the Unity Network API and go to gameplay
	/// </summary>

	public IEnumerator CreateGameButtonRoutine()
	{
		// Hiding this panel stops its Update loop; the routine keeps running because it is started
		// on gameControl.
		gameObject.SetActive(false);

		// Display the configureNetworkGameDialog.
		configureNetworkGameDialog.GetComponent<NetworkClientConfigureGameDialog>().ShowDialog(true, CardController.Teams.None);
		// Waits until the configure dialog deactivates itself.
		while (configureNetworkGameDialog.activeInHierarchy)
		{
			yield return null;
		}

		// Set team affiliation
		gameControl.SetTeam(GameControlScript.Players.Player1, configureNetworkGameDialog.GetComponent<NetworkClientConfigureGameDialog>().team);

		// Set game play options
		gameControl.preseason = false;
		// Skipping the preseason means 6 buy rounds before the game; playing it sets them to 0.
		gameControl.preGameBuyRounds = 6;
		if (!configureNetworkGameDialog.GetComponent<NetworkClientConfigureGameDialog>().skipSeasonToggle.GetComponent<Toggle>().isOn)
		{
			gameControl.preseason = true;
			gameControl.preGameBuyRounds = 0;
		}
		
		if (configureNetworkGameDialog.GetComponent<NetworkClientConfigureGameDialog>().useExpansionsToggle.GetComponent<Toggle>().isOn)
		{

			// Let the user use expansion cards if he/she has purchased them.
			if (PlayerPrefs.GetInt(Purchaser.expansion1) == 1)
			{
				gameControl.useExpansion1 = true;
			}
			if (PlayerPrefs.GetInt(Purchaser.expansion2) == 1)
			{
				gameControl.useExpansion2 = true;
			}
			if (PlayerPrefs.GetInt(Purchaser.expansion3) == 1)
			{
				gameControl.useExpansion3 = true;
			}
		}

		// Get the match name and password
		string password = matchPasswordTextfield.GetComponent<InputField>().text;
		// Wins and losses default to 0, so a new player's match is named, for example, "Ace
		// (0-0)".
		string userHandle = PlayerPrefs.GetString("onLineHandle", string.Empty);
		int userOnLineWins = PlayerPrefs.GetInt("onLineWins", 0);
		int userOnLineLosses = PlayerPrefs.GetInt("onLineLosses", 0);

		// Display the dialog if necessary
		// The match name is the user's on-line handle
		if (userHandle.Length == 0)
		{
			userHandleDialog.SetActive(true);
			while (userHandleDialog.activeInHierarchy)
			{
				// Dialog button callback turns off the dialog
				yield return null;
			}
			// The dialog's field is read directly here, unlike the join flow.
			userHandle = userHandleDialog.GetComponent<NetworkUserHandleDialog>().userHandleField.GetComponent<InputField>().text;
		}

		// On-line match name contains the user's handle and win/loss record
		string matchName = userHandle + " (" + userOnLineWins + "-" + userOnLineLosses + ")";

		// This next call will tell the Matchmaking realm server to create a match and then join it.
		// Either success or failure will eventually cause a callback to occur, which will
		// respectively go to gameplay or display an error message.
		if (matchName != string.Empty)
		{
			// The result arrives later through OnMatchCreated or OnMatchCreateFailed.
			networkManager.StartHosting(matchName, password);
		}
	}

	/// <summary>
	/// This sets up a coroutine.
	/// </summary>

	public void CreateGameButtonPressed()
	{
		// Runs on gameControl because this panel deactivates itself in the routine, which would
		// stop a coroutine started on it.
		gameControl.StartCoroutine(CreateGameButtonRoutine());
	}

	/// <summary>
	/// Transition to the display of games to join
	/// </summary>

	public void FindGamesButtonPressed()
	{
		gameObject.SetActive(false);
		networkGameListUI.SetActive(true);
	}

	/// <summary>
	/// If the private match toggle switch is on add a password
	/// </summary>

	public void PrivateGameToggleValueChanged()
	{
		if (privateMatchToggle.GetComponent<Toggle>().isOn)
		{
			// Let user enter password
			matchPasswordTextfield.GetComponent<InputField>().interactable = true;
		}
		else
		{
			// Clearing the field on switch-off makes a public match host with an empty password.
			matchPasswordTextfield.GetComponent<InputField>().text = string.Empty;
			matchPasswordTextfield.GetComponent<InputField>().interactable = false;
		}
	}

	/// <summary>
	/// Called when a match is successfully created on the matchmaking server.
	/// </summary>
    
	private void OnMatchCreated()
	{
		waitingForConnectionDialog.SetActive(true);
	}

	private void OnMatchCreateFailed()
	{
		// The lobby is hidden so that only the error dialog remains visible.
		gameObject.SetActive(false);

		// Catch a special error condition
		if (networkManager.errMessage.Contains("CCU exceeded"))
		{
			errorDialog.GetComponent<NetworkConfirmDialog>().ShowDialog("Could not create game.\nServer limit exceeded. Try again later.");
		}
		else
		{
			string details = networkManager.errMessage;
			// Keeps at most 100 characters of the server message, and "..." is always appended.
			if (details.Length > 100)
			{
				details = details.Substring(0, 100);
			}
			errorDialog.GetComponent<NetworkConfirmDialog>().ShowDialog("Could not create game. Error: \n" + details + "...");
		}
	}

	/// <summary>
	/// Callback from Unity when this game object transitions to "active in hierarchy" status.
	/// </summary>

	private void OnEnable()
	{
		// The form resets every time the panel is shown.
		privateMatchToggle.GetComponent<Toggle>().isOn = false;
		matchNameTextfield.GetComponent<InputField>().text = string.Empty;
		matchPasswordTextfield.GetComponent<InputField>().text = string.Empty;
		matchPasswordTextfield.GetComponent<InputField>().interactable = false;
	}

	/// <summary>
	/// Unsubscribe from the network manager events.
	/// </summary>

	private void OnDestroy()
	{
		BB2045NetworkManager.OnMatchCreatedEvent -= OnMatchCreated;
		BB2045NetworkManager.OnMatchCreateFailedEvent -= OnMatchCreateFailed;
	}

	/// <summary>
	/// First call in initialization.
	/// </summary>

	private void Awake()
	{
		// Events are static, so they are subscribed here and removed in OnDestroy.
		BB2045NetworkManager.OnMatchCreatedEvent += OnMatchCreated;
		BB2045NetworkManager.OnMatchCreateFailedEvent += OnMatchCreateFailed;

		startGameButton.GetComponent<Button>().interactable = false;
	}

	/// <summary>
	/// This just checks the status of the private/public toggle switch and can set the startGameButton active state.
	/// </summary>

	private void Update()
	{
		// Hosting is allowed when the match is public or when a password has been typed.
		if (!privateMatchToggle.GetComponent<Toggle>().isOn ||
			matchPasswordTextfield.GetComponent<InputField>().text.Length > 0)
		{
			startGameButton.GetComponent<Button>().interactable = true;
		}
		else
		{
			startGameButton.GetComponent<Button>().interactable = false;
		}
	}
}
