/*
 * Runs one device's side of a two-player network card game. It reacts to notifications posted
 * under "MatchController.Ready" and "NetworkPlayer.*" names, and to disconnect and
 * reconnect-failure events from BB2045NetworkManager. Most handlers first check whether the notice
 * concerns the opponent. If so, a coroutine polls each frame until the shared networkGameState
 * field reaches the "WaitFor..." value that an earlier notice set, replays the opponent's action
 * on GameControlScript, and returns the state to ActivePlayer. Setup runs as a chain: match ready,
 * player info exchange, host asks the client for a team, client answers, host settles settings and
 * sends decks, client applies them and confirms, and the host starts play.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class NetworkGameControl : MonoBehaviour
{
	/// <summary>
	/// Per-device handshake state. A "WaitFor..." value is set when this device learns the opponent
	/// must act. Handlers for the opponent's result poll until they see that value, so a result
	/// that arrives before its wait notice is held back instead of being applied early. A
	/// "Received..." value tells a polling coroutine that the data it waited for has been stored.
	/// </summary>
	public enum NetworkGameStates
	{
		ActivePlayer = 0,
		WaitForPlay = 1,
		WaitForOnDeckSelect = 2,
		WaitForVisitorSave = 3,
		WaitForOnDeckDiscard = 4,
		WaitForPinchHit = 5,
		WaitForFreeAgentBuy = 6,
		BuyingFreeAgent = 7,
		RefuseBuy = 8,
		WaitForSendToMinors = 9,
		SendingToMinors = 10,
		RequestPlayerInfo = 11,
		ReceivedPlayerInfo = 12,
		/// <summary>
		/// WaitForCloneCardId and ReceivedCloneCardId bracket the exchange that fills cloneCardId.
		/// WaitForMinorLeagueCardId and ReceivedMinorLeagueCardId do the same for
		/// minorLeagueCardId.
		/// </summary>
		WaitForCloneCardId = 13,
		ReceivedCloneCardId = 14,
		WaitForMinorLeagueCardId = 15,
		ReceivedMinorLeagueCardId = 16
	}

	/// <summary>
	/// Sent to the opponent in OnRequestPlayerInfo. VersionCheck compares it with the value the
	/// opponent sends back. Any difference shows the version mismatch dialog.
	/// </summary>
	public static int networkingVersion = 6;

	/// <summary>
	/// The single gate shared by every coroutine in this class. Each handler that changes it
	/// assumes the previous step has finished. Changing the order in which values are set can leave
	/// a coroutine polling forever.
	/// </summary>
	public NetworkGameStates networkGameState;

	public const string DidBeginGameNotification  = "NetworkGameControl.DidBeginGameNotification";
	public const string DidEndGameNotification = "NetworkGameControl.DidEndGameNotification";
	public const string DidChangeControlNotification = "NetworkGameControl.DidChangeControlNotification";
	
	public MatchController matchController;
	public GameControlScript gameControl;

	public GameObject networkMessageDialog;
	public GameObject networkConnectionMessageDialog;
	public GameObject networkManager;
	public GameObject waitingForConnectionDialog;
	public GameObject configureNetworkGameDialog;
	public GameObject mainScreenNetworkChatButton;
	public GameObject freeAgentScreenNetworkChatButton;

	/// <summary>
	/// Counts WaitToStartFreeAgentBuys notices from either player. The second notice resets it to 0
	/// and clears gameControl.waitForFreeAgentBuys.
	/// </summary>
	int playersWaitingForFreeAgentBuys;	// used to prevent miniGameStart from being called twice
	/// <summary>
	/// Counts SeriesComplete notices in the same way. It is reset to 0 on the second notice.
	/// </summary>
	int playersWaitingForGameEnd;

	public GameObject viewChatDialog;

	/// <summary>
	/// Set on the first MatchController.Ready seen by the device whose clientPlayer is local. A
	/// later Ready on that device is treated as a reconnect.
	/// </summary>
	public bool gameInProgress;
	/// <summary>
	/// Taken from the GameEnd arguments. When it is true, OnClientDisconnect and OnServerDisconnect
	/// show no dialogs.
	/// </summary>
	public bool gameComplete;   // the game being played is complete (happens on disconnect)

	public GameObject networkServerDisconnectDialog;
	public GameObject networkGameKilledDialog;
	public GameObject networkReconnectDialog;
	public GameObject networkInputBlockingPanel;
	public GameObject networkGameMessageDialog;

	public NetworkChatButton mainChatButton;
	public NetworkChatButton freeAgentChatButton;

	public GameObject versionMismatchDialog;
	public GameObject cardCloseUpDialog;
	public GameObject cardDictionary;

	/// <summary>
	/// OnWaitForCloneCardId resets this to 0 and OnCloneCardIdRoutine overwrites it. Whether an id
	/// has arrived is shown by networkGameState reaching ReceivedCloneCardId, not by this value.
	/// </summary>
	public int cloneCardId;
	/// <summary>
	/// OnWaitForMinorLeagueCardId resets this to 0. It is filled only after the opponent's choice
	/// has been shown in the close-up dialog.
	/// </summary>
	public int minorLeagueCardId;

	/// <summary>
	/// True from the moment an opponent's refusal notice arrives until its 2-second message has
	/// finished. OnWaitForSendToMinorsRoutine keeps waiting while it is true.
	/// </summary>
	public bool refuseActive;

	#region Network Initialization Routines
	/// <summary>
	/// Runs at the start of RequestClientTeamRoutine, after OnPlayerInfo has stored the remote
	/// version. Equal versions show nothing. For example, local 6 and remote 5 shows
	/// OpponentVersionOlder, while local 6 and remote 7 shows OpponentVersionNewer. The check only
	/// shows a dialog and does not stop the setup that follows.
	/// </summary>
	public void VersionCheck()
	{
		Debug.Log("NetworkGameControl.VersionCheck() local netPlay Version = " + matchController.GetLocalPlayerNetPlayVersion() + " remote netPlay Version = " + matchController.GetRemotePlayerNetPlayVersion());

		if (matchController.GetLocalPlayerNetPlayVersion() > matchController.GetRemotePlayerNetPlayVersion())
		{// local player has a newer version
			versionMismatchDialog.GetComponent<NetworkVersionMismatchDialog>().ShowDialog(NetworkVersionMismatchDialog.MismatchType.OpponentVersionOlder);
		}
		else if (matchController.GetLocalPlayerNetPlayVersion() < matchController.GetRemotePlayerNetPlayVersion())
		{
			versionMismatchDialog.GetComponent<NetworkVersionMismatchDialog>().ShowDialog(NetworkVersionMismatchDialog.MismatchType.OpponentVersionNewer);
		}
	}

	/// <summary>
	/// Picks the deck by the local player number. Player1 reads player1TeamDeck, and any other
	/// value reads player2TeamDeck, so the initial None is always replaced.
	/// </summary>
	public CardController.Teams GetLocalTeam()
	{
		CardController.Teams team = CardController.Teams.None;

		GameControlScript.Players locPlayer = matchController.GetLocalPlayerNum();
		if (locPlayer == GameControlScript.Players.Player1)
		{
			team = gameControl.player1TeamDeck.GetComponent<DeckController>().team;
		}
		else
		{
			team = gameControl.player2TeamDeck.GetComponent<DeckController>().team;
		}

		return team;
	}

	/// <summary>
	/// Mirror of GetLocalTeam using the remote player number. OnChatSent uses it to label incoming
	/// chat.
	/// </summary>
	public CardController.Teams GetRemoteTeam()
	{
		CardController.Teams team = CardController.Teams.None;

		GameControlScript.Players remotePlayer = matchController.GetRemotePlayerNum();
		if (remotePlayer == GameControlScript.Players.Player1)
		{
			team = gameControl.player1TeamDeck.GetComponent<DeckController>().team;
		}
		else
		{
			team = gameControl.player2TeamDeck.GetComponent<DeckController>().team;
		}

		return team;
	}

	/// <summary>
	/// Input is unblocked at once. Only the message stays up for 2 seconds before it is hidden.
	/// </summary>
	IEnumerator ShowConnectionRestablished()
	{
		networkConnectionMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog("Reconnected! Play ball!");
		networkInputBlockingPanel.SetActive(false);

		yield return new WaitForSeconds(2.0f);
		networkConnectionMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
	}
	#endregion

#region MatchController Events Subscription
	/// <summary>
	/// Runs on every match ready, including after a reconnect. It first clears all waiting and
	/// disconnect UI on both devices.
	/// </summary>
	void OnMatchReady(object sender, object args)
    {
		mainScreenNetworkChatButton.SetActive(true);
		freeAgentScreenNetworkChatButton.SetActive(true);

		waitingForConnectionDialog.SetActive(false);
		
		networkConnectionMessageDialog.SetActive(false);
		networkServerDisconnectDialog.SetActive(false);
		networkInputBlockingPanel.SetActive(false);

		// Only the host plays the sound. The game-start step below is gated separately.
		if (matchController.IsLocalPlayerHost())
		{
			gameControl.audioSource.GetComponent<Audio>().Play (Audio.Sounds.PlayBall);
		}

		// Only the device where clientPlayer is the local player starts the game. This means
		// NetGameStart is sent once per match, not once from each side.
		if (matchController.clientPlayer.isLocalPlayer) // is the local player
		{
			if (gameInProgress == false) // game hasn't started yet
			{
	    		Debug.Log ("Executing NetworkGameControl.OnMatchReady() - starting new game");
				gameInProgress = true;
				matchController.clientPlayer.NetGameStart();
			}
			else // game had been in progress (restart after disconnect)
			{
				Debug.Log ("Executing NetworkGameControl.OnMatchReady() - restart after disconnect");
				StartCoroutine (ShowConnectionRestablished());
			}
		}
    }

	/// <summary>
	/// Shows the configuration dialog and polls each frame until the player closes it. Its choices
	/// are then read straight from the dialog's fields.
	/// </summary>
	IEnumerator RequestClientTeamRoutine (CardController.Teams hostTeam)
	{
		VersionCheck();

		// let the client pick a team
		if (matchController.IsLocalPlayerClient())
		{
			configureNetworkGameDialog.GetComponent<NetworkClientConfigureGameDialog>().ShowDialog(false, hostTeam);
			while (configureNetworkGameDialog.activeInHierarchy)
			{
				yield return null;
			}
	
			// Arguments in order: chosen team, preseason vote (the inverse of the skip-season
			// toggle), use-expansions vote, then ownership of each expansion, counted as owned
			// when PlayerPrefs holds 1.
			matchController.localPlayer.NetClientTeamSelected(configureNetworkGameDialog.GetComponent<NetworkClientConfigureGameDialog>().team
				                                              , !configureNetworkGameDialog.GetComponent<NetworkClientConfigureGameDialog>().skipSeasonToggle.GetComponent<Toggle>().isOn
				                                              , configureNetworkGameDialog.GetComponent<NetworkClientConfigureGameDialog>().useExpansionsToggle.GetComponent<Toggle>().isOn
															  , PlayerPrefs.GetInt(Purchaser.expansion1) == 1, PlayerPrefs.GetInt(Purchaser.expansion2) == 1, PlayerPrefs.GetInt (Purchaser.expansion3) == 1);
		}
	}

	/// <summary>
	/// The argument is the host's team, which OnGameStartRoutine sends from the player1 deck. The
	/// coroutine is started on gameControl rather than on this component, so its lifetime follows
	/// gameControl.
	/// </summary>
	void OnRequestClientTeam (object sender, object args)
	{
		CardController.Teams hostTeam = (CardController.Teams)args;

		gameControl.StartCoroutine(RequestClientTeamRoutine (hostTeam));
	}

	// gamecontrol needs to create the hands and decks
	void OnClientTeamSelected (object sender, object args)
	{
		// Host only. It resolves the two players' votes, fixes which expansions are in use,
		// prepares the free agent deck and sends every deck to the client.
		if (matchController.IsLocalPlayerHost())
		{
			CardController.Teams clientTeam = (CardController.Teams)((Hashtable)args)["team"];
			bool preseason = (bool)((Hashtable)args)["preseason"];

			// let's do this logic to handle the case where the host doesn't have expansions and the client has them.
			bool useExpansions = false;
			// A missing key leaves its flag false, so a message without these entries counts as no
			// vote for expansions and no expansions owned.
			if (((Hashtable)args).ContainsKey ("useExpansions"))
			{
				useExpansions = (bool)((Hashtable)args)["useExpansions"];
			}

			bool hasExpansion1 = false;
			if (((Hashtable)args).ContainsKey ("hasExpansion1"))
			{
				hasExpansion1 = (bool)((Hashtable)args)["hasExpansion1"];
			}

			bool hasExpansion2 = false;
			if (((Hashtable)args).ContainsKey ("hasExpansion2"))
			{
				hasExpansion2 = (bool)((Hashtable)args)["hasExpansion2"];
			}

			bool hasExpansion3 = false;
			if (((Hashtable)args).ContainsKey ("hasExpansion3"))
			{
				hasExpansion3 = (bool)((Hashtable)args)["hasExpansion3"];
			}
		
			// GetLocalTeam reads the host's current deck team before SetTeams is called. The
			// host's team is passed first and the client's second.
			gameControl.SetTeams (GetLocalTeam(), clientTeam);

			// When the votes match, the host's own preseason and preGameBuyRounds are kept as they
			// are. When they differ, Random.Range(0, 2) returns 0 or 1, so each outcome has an
			// even chance. A result of 1 gives preseason true with 0 buy rounds, and a result of 0
			// gives preseason false with 6.
			if (preseason != gameControl.preseason)
			{
				Debug.Log ("OnClientTeamSelected - selecting random preseason setting");
				gameControl.preseason = true;
				gameControl.preGameBuyRounds = 0;

				if (Random.Range (0, 2) == 0)
				{
					gameControl.preseason = false;
					gameControl.preGameBuyRounds = 6;
				}
			}
			else
			{
				Debug.Log ("OnClientTeamSelected - both teams voted for same preseason setting.");
			}

			Debug.Log ("opponentUseExpansions = " + useExpansions + " - gameControl.UsingAnyExpansions() = " + gameControl.UsingAnyExpansions());
			bool iUseExpansions = GameSettings.UserHasExpansions();
			bool opponentUseExpansions = (hasExpansion1 || hasExpansion2 || hasExpansion3);

			// Starts from the client's vote. It is re-drawn only when both sides own expansions
			// and the votes differ, and then half the time it flips to the opposite of the
			// client's vote. For example, the client votes true while UsingAnyExpansions is false:
			// a 0 gives false and a 1 keeps true.
			bool resultUseExpansions = useExpansions;

			if (iUseExpansions && opponentUseExpansions)
			{
				if (gameControl.UsingAnyExpansions() != useExpansions)
				{
					Debug.Log ("OnClientTeamSelected - selecting random use expansions setting");
					if (Random.Range (0, 2) == 0)
					{
						resultUseExpansions = !useExpansions;
					}
				}
				else
				{
					Debug.Log ("OnClientTeamSelected - both teams voted for same use expansions setting.");
				}
			}
			else
			{
				Debug.Log ("OnClientTeamSelected - at least one player doesn't own any expansions.");
			}

			// Even when the vote is true, an expansion is enabled only if the client reported
			// owning it and this device's PlayerPrefs marks it as 1. If either side owns none, all
			// three therefore end up false.
			if (resultUseExpansions)
			{
				GameObject g = GameObject.Find ("GameSettings");

				gameControl.useExpansion1 = hasExpansion1 && (PlayerPrefs.GetInt(Purchaser.expansion1) == 1);
				gameControl.useExpansion2 = hasExpansion2 && (PlayerPrefs.GetInt(Purchaser.expansion2) == 1);
				gameControl.useExpansion3 = hasExpansion3 && (PlayerPrefs.GetInt(Purchaser.expansion3) == 1);
			
				// The same flags are copied to the GameSettings object found by name, so
				// GameSettings and gameControl agree.
				g.GetComponent<GameSettings>().expansion1Used = gameControl.useExpansion1;
				g.GetComponent<GameSettings>().expansion2Used = gameControl.useExpansion2;
				g.GetComponent<GameSettings>().expansion3Used = gameControl.useExpansion3;
			}
			else
			{
				GameObject g = GameObject.Find ("GameSettings");

				gameControl.useExpansion1 = false;
				gameControl.useExpansion2 = false;
				gameControl.useExpansion3 = false;
				g.GetComponent<GameSettings>().expansion1Used = false;
				g.GetComponent<GameSettings>().expansion2Used = false;
				g.GetComponent<GameSettings>().expansion3Used = false;
			}

			Debug.Log ("this.gameControl.useExpansion1  = " + gameControl.useExpansion1);
			Debug.Log ("this.gameControl.useExpansion2  = " + gameControl.useExpansion2);
			Debug.Log ("this.gameControl.useExpansion3  = " + gameControl.useExpansion3);

			// Ten free agent hand slots with any expansion, six without. The client derives the
			// same size in OnSyncTeams from the free agent deck count instead.
			if (gameControl.UsingAnyExpansions() == true)
			{
				gameControl.gameObject.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().maxHandSize = 10;	
			}
			else
			{
				gameControl.gameObject.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().maxHandSize = 6;	
			}
			
			// Prepared only after the expansion flags are settled and before its ids are read for
			// NetSyncTeams.
			gameControl.freeAgentDeck.GetComponent<FreeAgentDeckController>().PrepareDeck();

			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Sending decks to client");

			DeckController player1teamDeck = gameControl.player1TeamDeck.GetComponent<DeckController>();
			DeckController player2teamDeck = gameControl.player2TeamDeck.GetComponent<DeckController>();
			FreeAgentDeckController freeAgentDeck = gameControl.freeAgentDeck.GetComponent<FreeAgentDeckController>();

			// Sends preseason, both teams and every card id list to the client, which applies them
			// in OnSyncTeams. preGameBuyRounds is not sent; the client rebuilds it from preseason
			// as 0 or 6.
			matchController.hostPlayer.NetSyncTeams(gameControl.preseason, player1teamDeck.team, player2teamDeck.team, player1teamDeck.GetCardIds(), player2teamDeck.GetCardIds(), freeAgentDeck.GetCardIds());
		}
	}

	IEnumerator OnGameStartRoutine(object sender, object args)
	{
		// The state is set before the request goes out, so a fast reply's ReceivedPlayerInfo is
		// not overwritten afterwards.
		networkGameState = NetworkGameStates.RequestPlayerInfo;

		matchController.localPlayer.NetRequestPlayerInfo(matchController.GetLocalPlayerNum());

		// OnPlayerInfo sets ReceivedPlayerInfo once the opponent's handle, record and version are
		// stored. Until then this keeps polling each frame.
		while (networkGameState != NetworkGameStates.ReceivedPlayerInfo)
		{
			yield return null;
		}

		networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog("Setting Up Network Game\n" + matchController.GetLocalPlayerHandle() + " " + matchController.GetLocalPlayerRecord() + " vs.\n" + matchController.GetRemotePlayerHandle() + " " + matchController.GetRemotePlayerRecord());

		// Only the host updates the match attributes and asks the client for its team. That
		// request starts the chain through OnRequestClientTeam and OnClientTeamSelected.
		if (matchController.IsLocalPlayerHost())
		{
			networkManager.GetComponent<BB2045NetworkManager>().SetMatchAttributes(false);
			matchController.hostPlayer.NetRequestClientTeam(gameControl.player1TeamDeck.GetComponent<DeckController>().team);
		}
	}

	void OnGameStart (object sender, object args)
	{
		StartCoroutine (OnGameStartRoutine(sender, args));
	}

	/// <summary>
	/// Both roles drop their server connection, and the host also stops hosting. gameComplete is
	/// stored first because the disconnect handlers read it to decide whether to offer a reconnect.
	/// </summary>
	void OnGameEnd (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		gameComplete = (bool)((Hashtable)args)["gameComplete"];

		Debug.Log ("Executing NetworkGameControl.OnGameEnd()");

		// Need to disconnect
		if (matchController.GetComponent<MatchController>().IsLocalPlayerClient())
		{
			matchController.localPlayer.connectionToServer.Disconnect();
		}
		else
		{
			matchController.localPlayer.connectionToServer.Disconnect();
			networkManager.GetComponent<BB2045NetworkManager>().StopHosting();
		}

		// An unfinished game ended by the other player blocks input and shows the killed dialog.
		// The disconnect handlers also check that dialog and stay silent while it is visible.
		if ((gameComplete == false) && (player != matchController.GetComponent<MatchController>().GetLocalPlayerNum()))
		{
			networkInputBlockingPanel.SetActive(true);
			networkGameKilledDialog.SetActive(true);
		}
	}

	/// <summary>
	/// Each device counts both players' SeriesComplete notices. If the local player's notice
	/// arrives first, menus are disabled and a wait message is shown. The second notice, from
	/// either player, re-enables both menus and hides the message. If the remote notice comes
	/// first, nothing changes until the second arrives.
	/// </summary>
	void OnSeriesComplete(object sender, object args)
	{
		Debug.Log("Executing NetworkGameControl.OnSeriesComplete()");

		GameControlScript.Players player = (GameControlScript.Players)args;

		playersWaitingForGameEnd++;

		if (playersWaitingForGameEnd == 2)
		{
			playersWaitingForGameEnd = 0;

			gameControl.gamePlayMenu.GetComponent<GameplayMenu>().EnableAll();
			gameControl.freeAgentMenu.GetComponent<FreeAgentMenu>().EnableAll();
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
		}
		else if (matchController.GetLocalPlayerNum() == player)
		{
			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog("Please wait for opponent to end game.");
			
			gameControl.gamePlayMenu.GetComponent<GameplayMenu>().DisableAll();
			gameControl.freeAgentMenu.GetComponent<FreeAgentMenu>().DisableAll();
		}
	}

	/// <summary>
	/// Client only. It is the counterpart of the host's NetSyncTeams call in OnClientTeamSelected.
	/// </summary>
	void OnSyncTeams (object sender, object args)
	{
		if (matchController.IsLocalPlayerClient())
		{
			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Client receiving teams");
			Debug.Log ("Executing NetworkGameControl.OnSyncTeams()");

		
			gameControl.preseason = (bool)((Hashtable)args)["preseason"];

			// Rebuilds preGameBuyRounds from preseason with the same mapping the host uses: true
			// gives 0 and false gives 6.
			if (gameControl.preseason)
			{
				gameControl.preGameBuyRounds = 0;
			}
			else
			{
				gameControl.preGameBuyRounds = 6;
			}

			CardController.Teams player1Team = (CardController.Teams)((Hashtable)args)["player1team"];
			CardController.Teams player2Team = (CardController.Teams)((Hashtable)args)["player2team"];
		
			gameControl.SetTeams (player1Team, player2Team);

			DeckController player1teamDeck = gameControl.player1TeamDeck.GetComponent<DeckController>();
			DeckController player2teamDeck = gameControl.player2TeamDeck.GetComponent<DeckController>();
			FreeAgentDeckController freeAgentDeck = gameControl.freeAgentDeck.GetComponent<FreeAgentDeckController>();

			// Ids travel as keys "player1DeckCard0", "player1DeckCard1" and so on. Reading stops
			// at the first missing index or at DeckController.deckSize. If keys 0, 1 and 3 are
			// present, only two ids are kept.
			List<int> cardIds = new List<int>();

			bool moreCards = true;
			for (int i = 0; i < DeckController.deckSize && moreCards; i++)
			{
				string keyName = "player1DeckCard" + i;

				if (((Hashtable)args).ContainsKey(keyName))
				{
					cardIds.Add ((int)((Hashtable)args)[keyName]);
				}
				else
				{
					moreCards = false;
				}
			}
		
			player1teamDeck.SetCardIds (cardIds.ToArray());

			cardIds = new List<int>();

			moreCards = true;
			for (int i = 0; i < DeckController.deckSize && moreCards; i++)
			{
				string keyName = "player2DeckCard" + i;
				
				if (((Hashtable)args).ContainsKey(keyName))
				{
					cardIds.Add ((int)((Hashtable)args)[keyName]);
				}
				else
				{
					moreCards = false;
				}
			}
		
			player2teamDeck.SetCardIds (cardIds.ToArray());

			cardIds = new List<int>();

			moreCards = true;
			// The free agent list is capped by the length of this deck's cards array rather than
			// by deckSize.
			for (int i = 0; i < freeAgentDeck.cards.Length && moreCards; i++)
			{
				string keyName = "freeAgentDeckCard" + i;
				
				if (((Hashtable)args).ContainsKey(keyName))
				{
					cardIds.Add ((int)((Hashtable)args)[keyName]);
				}
				else
				{
					moreCards = false;
				}
			}
			
			// cardCount is set from the number of ids received before SetCardIds is called.
			freeAgentDeck.cardCount = cardIds.Count;
			freeAgentDeck.SetCardIds (cardIds.ToArray());

			// Guesses the hand size from the deck size. More than 60 free agents gives 10 slots,
			// otherwise 6, matching the host's choice based on expansions.
			if (freeAgentDeck.cardCount > 60)
			{
				gameControl.gameObject.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().maxHandSize = 10;	
			}
			else
			{
				gameControl.gameObject.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().maxHandSize = 6;	
			}

			// Confirms to the host. The host's OnTeamsSynced then sends NetStartGame.
			matchController.clientPlayer.NetTeamsSynced();
		}
	}
	
	void OnTeamsSynced (object sender, object args)
	{
		Debug.Log ("Executing NetworkGameControl.OnTeamsSynced()");
		networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Teams Synced");

		// Only the host starts play, so StartGame is sent once.
		if (matchController.IsLocalPlayerHost())
		{
			matchController.hostPlayer.NetStartGame();
		}
	}

	/// <summary>
	/// Shuffles both team decks one after the other, finishing each before the next. Then it
	/// branches on preGameBuyRounds.
	/// </summary>
	IEnumerator OnStartGameCoroutine(object sender, object args)
	{
		Debug.Log ("Executing NetworkGameControl.OnStartGameCoroutine()");
		networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();

		yield return StartCoroutine (gameControl.player1TeamDeck.GetComponent<DeckController>().Shuffle());
		yield return StartCoroutine (gameControl.player2TeamDeck.GetComponent<DeckController>().Shuffle());

		// With buy rounds (6 when there is no preseason), the buy round limit is set and the
		// camera moves to the free agent view for the visiting team. With 0 rounds, a mini game
		// starts at once.
		if (gameControl.preGameBuyRounds > 0)
		{
			gameControl.maxBuyRounds = gameControl.preGameBuyRounds;
			gameControl.numBuyRounds = 0;

			gameControl.mainCamera.GetComponent<CameraController>().ShowFreeAgent();
			yield return StartCoroutine ( gameControl.SetupForFreeAgentBuy (gameControl.visitingTeam) );
		}
		else
		{
			yield return StartCoroutine (gameControl.StartNewMiniGame());
		}
	}

	void OnStartGame (object sender, object args)
	{
		StartCoroutine (OnStartGameCoroutine (sender, args));
	}

	/// <summary>
	/// Runs only on the device that is not acting. It first waits until the local game reaches
	/// HomeOnDeck or VisitorOnDeck, then sets WaitForOnDeckSelect, which
	/// OnChooseOnDeckCardCompleteCoroutine waits for.
	/// </summary>
	IEnumerator OnChooseOnDeckCardCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;

		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnChooseOnDeckCardCoroutine()");
			while ((gameControl.gameState != GameControlScript.GameStates.HomeOnDeck) &&
			       (gameControl.gameState != GameControlScript.GameStates.VisitorOnDeck))
			{
				yield return null;
			}

			Debug.Log ("NetworkGameControl.OnChooseOnDeckCardCoroutine() - executing main logic");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Waiting for opponent to choose On Deck card");
			networkGameState = NetworkGameStates.WaitForOnDeckSelect;
		}
	}

	void OnChooseOnDeckCard (object sender, object args)
	{
		StartCoroutine (OnChooseOnDeckCardCoroutine(sender, args));
	}

	/// <summary>
	/// A cardId of -1 means the opponent refused an On Deck card, which is applied with
	/// RefuseOnDeckPlayer. Any other id is saved into the active hand.
	/// </summary>
	IEnumerator OnChooseOnDeckCardCompleteCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		int cardId = (int)((Hashtable)args)["cardId"];

		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnChooseOnDeckCardCompleteCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForOnDeckSelect)
			{
				yield return null;
			}

			Debug.Log ("NetworkGameControl.OnChooseOnDeckCardCompleteCoroutine() - executing main logic");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
			networkGameState = NetworkGameStates.ActivePlayer;

			if (cardId != -1)
			{
				gameControl.activeHand.GetComponent<HandController>().SaveOnDeckCard (cardId);
			}
			else
			{
				gameControl.RefuseOnDeckPlayer(player);
			}
		}
	}

	void OnChooseOnDeckCardComplete (object sender, object args)
	{
		StartCoroutine(OnChooseOnDeckCardCompleteCoroutine(sender, args));
	}

	/// <summary>
	/// Unlike most wait handlers, this sets WaitForPlay immediately without waiting on the local
	/// game state. Both OnMadeMoveCoroutine and OnPlayForPinchHitCoroutine wait for this value.
	/// </summary>
	void OnWaitForMove (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;

		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnWaitForMove()");

			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Waiting for opponent to play");
			networkGameState = NetworkGameStates.WaitForPlay;
		}
	}

	/// <summary>
	/// Replays the opponent's normal play. The card is removed from the active hand before PlayCard
	/// runs, and this coroutine waits for PlayCard to finish.
	/// </summary>
	IEnumerator OnMadeMoveCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		int cardId = (int)((Hashtable)args)["cardId"];

		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnMadeMoveCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForPlay)
			{
				yield return null;
			}

			Debug.Log ("NetworkGameControl.OnMadeMoveCoroutine() - executing main logic");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
			Debug.Log ("NetworkGameControl.OnMadeMoveCoroutine() - gameControl.gameState = " + gameControl.gameState);

			Debug.Log ("NetworkGameControl.OnMadeMoveCoroutine() - setting network game state to NetworkGameStates.ActivePlayer");
			// ActivePlayer is set before PlayCard runs. Handlers waiting for ActivePlayer, such as
			// the card buy and minors waits, can therefore go ahead while the play is still
			// animating.
			networkGameState = NetworkGameStates.ActivePlayer;

			// at this point we can skip the execution of IEnumerator PlayCard() since we know the other player's choice

			gameControl.activeHand.GetComponent<HandController>().RemoveCard (cardId);
			yield return StartCoroutine (gameControl.PlayCard (cardId, player, false, false));

			Debug.Log ("Exiting NetworkGameControl.OnMadeMoveCoroutine()");
		}
	}
	
	void OnMadeMove (object sender, object args)
	{
		StartCoroutine (OnMadeMoveCoroutine(sender, args));
	}

	/// <summary>
	/// Waits until the local game reaches VisitorSave, then sets WaitForVisitorSave. The refuse,
	/// save-from-on-deck and save-from-deck handlers all wait for this value.
	/// </summary>
	IEnumerator OnWaitForVisitorSaveCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnWaitForVisitorSaveCoroutine()");
			while (gameControl.gameState != GameControlScript.GameStates.VisitorSave)
			{
				yield return null;
			}

			Debug.Log ("NetworkGameControl.OnWaitForVisitorSaveCoroutine() - executing main logic");
			networkGameState = NetworkGameStates.WaitForVisitorSave;
			
			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Waiting for opponent to play Visitor Save");
			networkGameState = NetworkGameStates.WaitForVisitorSave;
		}
	}

	void OnWaitForVisitorSave (object sender, object args)
	{
		StartCoroutine(OnWaitForVisitorSaveCoroutine(sender, args));
	}

	/// <summary>
	/// The opponent declined the visitor save. The local game is told to skip it.
	/// </summary>
	IEnumerator OnRefuseVisitorSaveCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnRefuseVisitorSaveCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForVisitorSave)
			{
				yield return null;
			}
			
			Debug.Log ("NetworkGameControl.OnRefuseVisitorSaveCoroutine() - executing main logic");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();

			networkGameState = NetworkGameStates.ActivePlayer;

			gameControl.RefuseVisitorSave();
		}
	}

	void OnRefuseVisitorSave (object sender, object args)
	{
		StartCoroutine(OnRefuseVisitorSaveCoroutine(sender, args));
	}

	/// <summary>
	/// Plays the named card from the active On Deck slot as the visitor save. That coroutine is
	/// started but not awaited.
	/// </summary>
	IEnumerator OnVisitorSaveFromOnDeckCoroutine (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		int cardId = (int)((Hashtable)args)["cardId"];
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnVisitorSaveFromOnDeckCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForVisitorSave)
			{
				yield return null;
			}
			
			Debug.Log ("NetworkGameControl.OnVisitorSaveFromOnDeckCoroutine() - executing main logic");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
			networkGameState = NetworkGameStates.ActivePlayer;

			StartCoroutine(gameControl.activeOnDeckCard.GetComponent<OnDeckController>().PlayCardAsVisitorSave (cardId));
		}
	}

	void OnVisitorSaveFromOnDeck (object sender, object args)
	{
		StartCoroutine(OnVisitorSaveFromOnDeckCoroutine(sender, args));
	}

	/// <summary>
	/// No card id is sent for this case. The top card of the local active deck is played.
	/// </summary>
	IEnumerator OnVisitorSaveFromDeckCoroutine (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnVisitorSaveFromDeckCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForVisitorSave)
			{
				yield return null;
			}
			
			Debug.Log ("NetworkGameControl.OnVisitorSaveFromDeckCoroutine() - executing main logic");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
			networkGameState = NetworkGameStates.ActivePlayer;

			StartCoroutine(gameControl.activeDeck.GetComponent<DeckController>().PlayTopCardAsVisitorSave());
		}
	}

	void OnVisitorSaveFromDeck (object sender, object args)
	{
		StartCoroutine(OnVisitorSaveFromDeckCoroutine(sender, args));
	}

	/// <summary>
	/// A pinch hit request arrives in place of a normal move, so it waits for the same WaitForPlay
	/// value. It then moves the card to the dugout, hides it in the hand and lowers the hand count
	/// directly instead of calling RemoveCard. It ends in WaitForPinchHit for the follow-up notice.
	/// </summary>
	IEnumerator OnPlayForPinchHitCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		int cardId = (int)((Hashtable)args)["cardId"];
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnPlayForPinchHitCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForPlay)
			{
				yield return null;
			}
			
			Debug.Log ("NetworkGameControl.OnPlayForPinchHitCoroutine() - executing main logic");
			// only the dugout and the hand changes need happen since the on deck deck and hand are handled locally
			
			gameControl.activeDugout.GetComponent<DugoutController>().AddCard(cardId);
			gameControl.activeHand.GetComponent<HandController>().GetCard(cardId).HideCard();
			gameControl.activeHand.GetComponent<HandController>().cardCount--;

			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Opponent is bringing in a pinch hitter.");
			networkGameState = NetworkGameStates.WaitForPinchHit;
		}
	}
	
	void OnPlayForPinchHit (object sender, object args)
	{
		StartCoroutine(OnPlayForPinchHitCoroutine(sender, args));
	}

	/// <summary>
	/// The follow-up to OnPlayForPinchHitCoroutine when the pinch hitter comes from the On Deck
	/// slot. It waits for WaitForPinchHit.
	/// </summary>
	IEnumerator OnPinchHitFromOnDeckCoroutine (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		int cardId = (int)((Hashtable)args)["cardId"];
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnPinchHitFromOnDeckCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForPinchHit)
			{
				yield return null;
			}

			Debug.Log ("NetworkGameControl.OnPinchHitFromOnDeckCoroutine() - executing main logic");
			networkGameState = NetworkGameStates.ActivePlayer;

			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();

			StartCoroutine(gameControl.activeOnDeckCard.GetComponent<OnDeckController>().PlayCard (cardId));
		}
	}

	void OnPinchHitFromOnDeck (object sender, object args)
	{
		StartCoroutine(OnPinchHitFromOnDeckCoroutine(sender, args));
	}

	/// <summary>
	/// The follow-up when the pinch hitter is the top card of the active deck. No card id is
	/// carried.
	/// </summary>
	IEnumerator OnPinchHitFromDeckCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnPinchHitFromDeckCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForPinchHit)
			{
				yield return null;
			}
			
			Debug.Log ("NetworkGameControl.OnPinchHitFromDeckCoroutine() - executing main logic");
			networkGameState = NetworkGameStates.ActivePlayer;

			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();

			StartCoroutine(gameControl.activeDeck.GetComponent<DeckController>().PlayTopCard());
		}
	}

	void OnPinchHitFromDeck (object sender, object args)
	{
		StartCoroutine(OnPinchHitFromDeckCoroutine(sender, args));
	}

	/// <summary>
	/// Waits until the local game reaches HomeDiscardOnDeck or VisitorDiscardOnDeck, then sets
	/// WaitForOnDeckDiscard for the two discard result handlers.
	/// </summary>
	IEnumerator OnWaitForDiscardOnDeckCardCoroutine (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnWaitForDiscardOnDeckCardCoroutine()");
			while ((gameControl.gameState != GameControlScript.GameStates.HomeDiscardOnDeck) &&
				(gameControl.gameState != GameControlScript.GameStates.VisitorDiscardOnDeck))
			{
				yield return null;
			}
			
			Debug.Log ("NetworkGameControl.OnWaitForDiscardOnDeckCardCoroutine() - executing main logic");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Waiting for opponent to discard On Deck card.");
			networkGameState = NetworkGameStates.WaitForOnDeckDiscard;
		}
	}

	void OnWaitForDiscardOnDeckCard (object sender, object args)
	{
		StartCoroutine(OnWaitForDiscardOnDeckCardCoroutine(sender, args));
	}

	/// <summary>
	/// Sends the discarded On Deck card to the active deck.
	/// </summary>
	IEnumerator OnDiscardOnDeckToDeckCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnDiscardOnDeckToDeckCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForOnDeckDiscard)
			{
				yield return null;
			}
			
			Debug.Log ("NetworkGameControl.OnDiscardOnDeckToDeckCoroutine() - executing main logic");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
			networkGameState = NetworkGameStates.ActivePlayer;

			StartCoroutine(gameControl.DiscardPinchHitter (gameControl.activeDeck));
		}
	}

	void OnDiscardOnDeckToDeck (object sender, object args)
	{
		StartCoroutine(OnDiscardOnDeckToDeckCoroutine(sender, args));
	}

	/// <summary>
	/// Sends the discarded On Deck card to the active dugout.
	/// </summary>
	IEnumerator OnDiscardOnDeckToDugoutCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnDiscardOnDeckToDugoutCoroutine()");
			while (networkGameState != NetworkGameStates.WaitForOnDeckDiscard)
			{
				yield return null;
			}
			
			Debug.Log ("NetworkGameControl.OnDiscardOnDeckToDugoutCoroutine() - executing main logic");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
			networkGameState = NetworkGameStates.ActivePlayer;

			StartCoroutine(gameControl.DiscardPinchHitter (gameControl.activeDugout));
		}
	}

	void OnDiscardOnDeckToDugout (object sender, object args)
	{
		StartCoroutine(OnDiscardOnDeckToDugoutCoroutine(sender, args));
	}

	/// <summary>
	/// Public, so other code can start the same wait. Both devices act on each notice, one in each
	/// branch.
	/// </summary>
	public IEnumerator OnWaitForCardBuyRoutine(object sender, object args)
	{
		Debug.Log ("Executing NetworkGameControl.OnWaitForCardBuyRoutine()");
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		// The opponent is buying. This waits for ActivePlayer or for ReceivedPlayerInfo, the state
		// left behind by setup, so the first pre-game buy round can begin before any card has been
		// played.
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("this.networkGameState = " + networkGameState);
			while ((networkGameState != NetworkGameStates.ActivePlayer) && (networkGameState != NetworkGameStates.ReceivedPlayerInfo))
			{
				yield return null;
			}
			
			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Waiting for opponent to purchase free agent.");
			networkGameState = NetworkGameStates.WaitForFreeAgentBuy;
		}
		else
		{
			// The local player is buying. This waits while the previous opponent purchase or
			// minors send is still being shown, so the new turn does not start over it.
			while ((networkGameState == NetworkGameStates.BuyingFreeAgent) || 
				(networkGameState == NetworkGameStates.SendingToMinors))
			{
				yield return null;
			}
			
			networkGameState = NetworkGameStates.ActivePlayer;
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
		}
		
		Debug.Log ("Exiting NetworkGameControl.OnWaitForCardBuyRoutine()");
	}


	void OnWaitForCardBuy (object sender, object args)
	{
		StartCoroutine(OnWaitForCardBuyRoutine(sender, args));
	}

	IEnumerator OnPurchasedFreeAgentRoutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		int purchasedCardId = (int)((Hashtable)args)["purchasedCardId"];
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnPurchasedFreeAgentRoutine()");
			Debug.Log ("this.networkGameState = " + networkGameState);
			while (networkGameState != NetworkGameStates.WaitForFreeAgentBuy)
			{
				yield return null;
			}

			networkGameState = NetworkGameStates.BuyingFreeAgent;
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();

			string textStr = "I'm buying " + cardDictionary.GetComponent<CardDictionaryController>().GetPlayerName(purchasedCardId) 
			+ " for " + cardDictionary.GetComponent<CardDictionaryController>().GetCost(purchasedCardId) + " points.";
			cardCloseUpDialog.GetComponent<CardCloseUpDialog>().ShowDialog(purchasedCardId, textStr, matchController.GetRemotePlayerHandle());
			
			while (cardCloseUpDialog.activeInHierarchy)
			{
				yield return null;
			}

			gameControl.BuyFreeAgent(purchasedCardId);
			networkGameState = NetworkGameStates.ActivePlayer;
			
			Debug.Log ("Exiting NetworkGameControl.OnPurchasedFreeAgentRoutine()");
		}
	}

	void OnPurchasedFreeAgent (object sender, object args)
	{
		StartCoroutine(OnPurchasedFreeAgentRoutine(sender, args));
	}

	/// <summary>
	/// Shows the pass for 2 seconds, then tells the buy prompt to pass. networkGameState is not
	/// changed here.
	/// </summary>
	IEnumerator OnPassCardBuyCoroutine()
	{	
		networkGameMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Opponent has passed his turn.");
		
		yield return new WaitForSeconds(2);

		networkGameMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
		
		gameControl.GetComponent<FreeAgentBuyPointPromptController>().PassFreeAgentBuy();
	}

	/// <summary>
	/// Only the opponent's pass is shown. Unlike the other buy handlers, it does not wait on
	/// networkGameState.
	/// </summary>
	void OnPassCardBuy (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;

		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnPassCardBuy()");
			StartCoroutine(OnPassCardBuyCoroutine());
		}
	}

	/// <summary>
	/// refuseActive is raised before waiting, so a minors wait notice that arrives during this wait
	/// or the 2-second message is held back. State moves WaitForFreeAgentBuy to RefuseBuy to
	/// ActivePlayer.
	/// </summary>
	IEnumerator OnRefuseCardBuyCoroutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;

		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnRefuseCardBuy()");

			refuseActive = true;

			while (networkGameState != NetworkGameStates.WaitForFreeAgentBuy)
			{
				yield return null;
			}

			networkGameState = NetworkGameStates.RefuseBuy;

			networkGameMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Opponent has refused to buy more free agents.");
			
			yield return new WaitForSeconds(2);
			
			networkGameMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
			
			gameControl.GetComponent<FreeAgentBuyPointPromptController>().RefuseFreeAgentBuy();

			refuseActive = false;

			networkGameState = NetworkGameStates.ActivePlayer;
		}
	}

	void OnRefuseCardBuy (object sender, object args)
	{
		StartCoroutine(OnRefuseCardBuyCoroutine(sender, args));
	}
	/// <summary>
	/// Proceeds only when the state is ActivePlayer or WaitForFreeAgentBuy and no refusal is in
	/// progress. With WaitForFreeAgentBuy and refuseActive true it keeps waiting. Once refuseActive
	/// clears and the state is ActivePlayer, it sets WaitForSendToMinors.
	/// </summary>
	IEnumerator OnWaitForSendToMinorsRoutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnWaitForSendToMinorsRoutine()");
			while (((networkGameState != NetworkGameStates.ActivePlayer) && (networkGameState != NetworkGameStates.WaitForFreeAgentBuy)) || (refuseActive == true))
			{
				yield return null;
			}

			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Waiting for opponent to send player to the minors.");
			networkGameState = NetworkGameStates.WaitForSendToMinors;
			
			Debug.Log ("Exiting NetworkGameControl.OnWaitForSendToMinorsRoutine()");
		}
	}

	void OnWaitForSendToMinors (object sender, object args)
	{
		StartCoroutine(OnWaitForSendToMinorsRoutine(sender, args));
	}


	/// <summary>
	/// Holds SendingToMinors while the close-up dialog shows the opponent's choice. It applies
	/// SendPlayerToTheMinors only after the dialog closes, then returns to ActivePlayer.
	/// </summary>
	IEnumerator OnSentToMinorsRoutine(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		int cardId = (int)((Hashtable)args)["cardId"];
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnSentToMinorsRoutine()");
			Debug.Log ("this.networkGameState = " + networkGameState);
			while (networkGameState != NetworkGameStates.WaitForSendToMinors)
			{
				yield return null;
			}

			Debug.Log ("NetworkGameControl.OnSentToMinorsRoutine() - hiding Network message dialog.");
			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
			networkGameState = NetworkGameStates.SendingToMinors;

			string textStr = "I'm sending " + cardDictionary.GetComponent<CardDictionaryController>().GetPlayerName(cardId) + " down to the minors.";
			cardCloseUpDialog.GetComponent<CardCloseUpDialog>().ShowDialog(cardId, textStr, matchController.GetRemotePlayerHandle());
			
			while (cardCloseUpDialog.activeInHierarchy)
			{
				yield return null;
			}

			gameControl.SendPlayerToTheMinors(cardId);
			networkGameState = NetworkGameStates.ActivePlayer;
			
			Debug.Log ("Exiting NetworkGameControl.OnSentToMinorsRoutine(");
		}
	}
	
	void OnSentToMinors (object sender, object args)
	{
		StartCoroutine(OnSentToMinorsRoutine(sender, args));
	}

	/// <summary>
	/// Clears any wait message on both devices. The state is left unchanged.
	/// </summary>
	void OnAllBuysComplete(object sender, object args)
	{
		Debug.Log ("Executing NetworkGameControl.OnAllBuysComplete()");
		networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();
	}

	/// <summary>
	/// The client rebuilds the named player's deck from "deckCardId0", "deckCardId1" and so on,
	/// stopping at the first gap or at deckSize, and marks it synced. On the host the same notice
	/// clears the pending-sync flag that OnWaitToSyncDeck set. Any player value other than Player1
	/// maps to the player2 deck.
	/// </summary>
	void OnSyncDeck (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];

		DeckController player1deckController = gameControl.player1TeamDeck.GetComponent<DeckController> ();
		DeckController player2deckController = gameControl.player2TeamDeck.GetComponent<DeckController> ();

		if (matchController.IsLocalPlayerClient())
		{
			Debug.Log ("Executing NetworkGameControl.OnSyncDeck() for player " + player);
			List<int> cardIds = new List<int>();
			
			bool moreCards = true;
			for (int i = 0; i < DeckController.deckSize && moreCards; i++)
			{
				string keyName = "deckCardId" + i;
				
				if (((Hashtable)args).ContainsKey(keyName))
				{
					cardIds.Add ((int)((Hashtable)args)[keyName]);
				}
				else
				{
					moreCards = false;
				}
			}

			if (player == GameControlScript.Players.Player1)
			{
				player1deckController.SetCardIds (cardIds.ToArray());
				player1deckController.deckIsUnsynced = false;

				Debug.Log ("NetworkGameControl.OnSyncDeck() player1 deck is now synced");
			}
			else
			{
				player2deckController.SetCardIds (cardIds.ToArray());
				player2deckController.deckIsUnsynced = false;

				Debug.Log ("NetworkGameControl.OnSyncDeck() player2 deck is now synced");
			}
		}
		else if (matchController.IsLocalPlayerHost())
		{
			if (player == GameControlScript.Players.Player1)
			{
				player1deckController.clientRequestedSync = false;
			}
			else
			{
				player2deckController.clientRequestedSync = false;
			}
		}
	}

	/// <summary>
	/// Host only. It marks that player's deck as needing to be sent to the client. OnSyncDeck
	/// clears the mark once the sync notice comes back.
	/// </summary>
	void OnWaitToSyncDeck(object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;

		if (matchController.IsLocalPlayerHost())
		{
			Debug.Log ("NetworkGameControl.OnWaitToSyncDeck() - Marking client requested update on deck for " + player);

			if (player == GameControlScript.Players.Player1)
			{
				gameControl.player1TeamDeck.GetComponent<DeckController>().clientRequestedSync = true;
			}
			else
			{
				gameControl.player2TeamDeck.GetComponent<DeckController>().clientRequestedSync = true;
			}
		}
	}

	// gamecontrol can start the pre game rounds of free agent buys
	void OnWaitToStartFreeAgentBuys (object sender, object args)
	{
		// If the local player's notice arrives first, "Waiting for opponent..." is shown. The
		// second notice, from either player, resets the count and releases gameControl. This
		// handler does not hide the message.
		Debug.Log ("Executing NetworkGameControl.OnWaitToStartFreeAgentBuys()");
		GameControlScript.Players player = (GameControlScript.Players)args;
		playersWaitingForFreeAgentBuys++;

		if (playersWaitingForFreeAgentBuys == 2)
		{
			playersWaitingForFreeAgentBuys = 0;
			gameControl.waitForFreeAgentBuys = false;
		}
		else if (matchController.GetLocalPlayerNum() == player)
		{	
			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog("Waiting for opponent...");
		}
	}

	/// <summary>
	/// Only the opponent's messages are shown, labelled with the opponent's team.
	/// </summary>
	void OnChatSent (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		string message = (string)((Hashtable)args)["message"];

		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnChatSent()");
			viewChatDialog.GetComponent<NetworkViewChatDialog>().ShowDialog(GetRemoteTeam(), message);
		}
	}

	/// <summary>
	/// Both chat buttons show the typing indicator, one on the main screen and one on the free
	/// agent screen.
	/// </summary>
	void OnPlayerTyping (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnPlayerTyping()");
			mainChatButton.OpponentTyping();
			freeAgentChatButton.OpponentTyping();
		}
	}

	void OnPlayerStoppedTyping (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;

		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnPlayerStoppedTyping()");
			mainChatButton.OpponentStoppedTyping();
			freeAgentChatButton.OpponentStoppedTyping();
		}
	}

	/// <summary>
	/// Answers a request sent by the other player number, the one OnGameStartRoutine sends, with
	/// this device's handle, record and networkingVersion.
	/// </summary>
	void OnRequestPlayerInfo (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;

		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnRequestPlayerInfo()");
			matchController.localPlayer.NetPlayerInfo(matchController.GetLocalPlayerNum(), matchController.localPlayer.playerHandle, matchController.localPlayer.playerRecord, NetworkGameControl.networkingVersion);
		}
	}

	/// <summary>
	/// The arguments are unboxed before the player check, so they must be present in every
	/// PlayerInfo notice. Only the opponent's info is stored, and ReceivedPlayerInfo then releases
	/// OnGameStartRoutine.
	/// </summary>
	void OnPlayerInfo (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		string playerHandle = (string)((Hashtable)args)["playerHandle"];
		string playerRecord = (string)((Hashtable)args)["playerRecord"];
		int playerNetPlayVersion = (int)((Hashtable)args)["playerNetPlayVersion"];
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			Debug.Log ("Executing NetworkGameControl.OnPlayerInfo()");
			matchController.remotePlayer.playerHandle = playerHandle;
			matchController.remotePlayer.playerRecord = playerRecord;
			matchController.remotePlayer.netPlayVersion = playerNetPlayVersion;

			networkGameState = NetworkGameStates.ReceivedPlayerInfo;
		}
	}

	/// <summary>
	/// Unlike most handlers, this runs on the device named in the arguments, which is the one
	/// waiting while the opponent chooses.
	/// </summary>
	void OnWaitForCloneCardId (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() == player)
		{
			cloneCardId = 0;
			networkGameState = NetworkGameStates.WaitForCloneCardId;
			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Waiting for opponent to choose clone action.");
		}
	}

	/// <summary>
	/// The dialog is hidden on both devices. Only the waiting device stores the id and moves to
	/// ReceivedCloneCardId, and only after its wait state has been set.
	/// </summary>
	IEnumerator OnCloneCardIdRoutine (object sender, object args)
	{
		networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();

		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		int cardId = (int)((Hashtable)args)["cardId"];
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			while (networkGameState != NetworkGameStates.WaitForCloneCardId)
			{
				yield return null;
			}
			
			cloneCardId = cardId;
			networkGameState = NetworkGameStates.ReceivedCloneCardId;
		}
	}

	void OnCloneCardId (object sender, object args)
	{
		StartCoroutine(OnCloneCardIdRoutine(sender, args));
	}

	/// <summary>
	/// As with the clone wait, the named player is the one waiting. The id is reset to 0 and the
	/// wait state is set.
	/// </summary>
	void OnWaitForMinorLeagueCardId (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)args;
		
		if (matchController.GetLocalPlayerNum() == player)
		{
			minorLeagueCardId = 0;
			networkGameState = NetworkGameStates.WaitForMinorLeagueCardId;
			networkMessageDialog.GetComponent<NetworkMessageDialog>().ShowDialog ("Waiting for opponent to choose replacement player.");
		}
	}

	/// <summary>
	/// The receiving device shows the chosen replacement in the close-up dialog first.
	/// ReceivedMinorLeagueCardId is set only after that dialog closes, so code waiting on it
	/// resumes after the player has seen the choice.
	/// </summary>
	IEnumerator OnMinorLeagueCardIdRoutine (object sender, object args)
	{
		GameControlScript.Players player = (GameControlScript.Players)((Hashtable)args)["player"];
		int cardId = (int)((Hashtable)args)["cardId"];
		
		if (matchController.GetLocalPlayerNum() != player) // we are not active
		{
			while (networkGameState != NetworkGameStates.WaitForMinorLeagueCardId)
			{
				yield return null;
			}

			networkMessageDialog.GetComponent<NetworkMessageDialog>().HideDialog();

			minorLeagueCardId = cardId;
						
			string textStr = "I'm choosing " + cardDictionary.GetComponent<CardDictionaryController>().GetPlayerName(minorLeagueCardId) + " as a replacement.";
			cardCloseUpDialog.GetComponent<CardCloseUpDialog>().ShowDialog(minorLeagueCardId, textStr, matchController.GetRemotePlayerHandle());
			
			while (cardCloseUpDialog.activeInHierarchy)
			{
				yield return null;
			}

			networkGameState = NetworkGameStates.ReceivedMinorLeagueCardId;
		}
	}

	void OnMinorLeagueCardId (object sender, object args)
	{
		StartCoroutine(OnMinorLeagueCardIdRoutine(sender, args));
	}
	#endregion

#region BB2045NetworkManager Events Subscription
	/// <summary>
	/// Leaves the reconnect dialog up with a retry prompt.
	/// </summary>
	void OnReconnectFailed()
	{
		networkReconnectDialog.GetComponent<NetworkReconnectDialog>().ShowDialog ("Could not reconnect. Press Connect to retry.\n");
	}

	/// <summary>
	/// Offers a reconnect and blocks input, unless the game is complete or the killed dialog is
	/// already up.
	/// </summary>
	void OnClientDisconnect(NetworkConnection conn)
	{
		Debug.Log ("Executing NetworkGameControl.OnClientDisconnect()");
		
		if (gameComplete == false && networkGameKilledDialog.activeInHierarchy == false)
		{
			networkInputBlockingPanel.SetActive(true);
			networkReconnectDialog.GetComponent<NetworkReconnectDialog>().ShowDialog ("Connection lost. Press Connect to try to reconnect to your opponent.\n");
		}
	}
	
	/// <summary>
	/// Applies the same conditions as OnClientDisconnect but shows the server disconnect dialog
	/// instead.
	/// </summary>
	void OnServerDisconnect(NetworkConnection conn)
	{
		Debug.Log ("Executing NetworkGameControl.OnServerDisconnect()");
		
		if (gameComplete == false && networkGameKilledDialog.activeInHierarchy == false)
		{
			networkServerDisconnectDialog.SetActive(true);
			networkInputBlockingPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Drops the local player's server connection in either role. StopHosting is not called here.
	/// </summary>
	public void Disconnect()
	{
		if (matchController.IsLocalPlayerClient())
		{
			matchController.localPlayer.connectionToServer.Disconnect();
		}
		else
		{
			matchController.localPlayer.connectionToServer.Disconnect();
		}
	}
	#endregion

	#region GUI Utility Routines
	void OnGUI()
    {
    }
	#endregion

#region MonoBehaviour
	/// <summary>
	/// The names must match the strings the notices are posted under. Each name added here is
	/// removed in OnDisable, so the two lists must stay in step.
	/// </summary>
	void OnEnable()
    {
		NotificationExtensions.AddObserver (this, OnMatchReady, "MatchController.Ready");

		NotificationExtensions.AddObserver (this, OnGameStart, "NetworkPlayer.GameStart");
		NotificationExtensions.AddObserver (this, OnGameEnd, "NetworkPlayer.GameEnd");

		NotificationExtensions.AddObserver (this, OnRequestClientTeam, "NetworkPlayer.RequestClientTeam");
		NotificationExtensions.AddObserver (this, OnClientTeamSelected, "NetworkPlayer.ClientTeamSelected");
		NotificationExtensions.AddObserver (this, OnSyncTeams, "NetworkPlayer.SyncTeams");
		NotificationExtensions.AddObserver (this, OnTeamsSynced, "NetworkPlayer.TeamsSynced");

		NotificationExtensions.AddObserver (this, OnStartGame, "NetworkPlayer.StartGame");
		NotificationExtensions.AddObserver (this, OnChooseOnDeckCard, "NetworkPlayer.ChooseOnDeckCard");
		NotificationExtensions.AddObserver (this, OnChooseOnDeckCardComplete, "NetworkPlayer.ChooseOnDeckCardComplete");

		NotificationExtensions.AddObserver (this, OnWaitForMove, "NetworkPlayer.WaitForMove");
		NotificationExtensions.AddObserver (this, OnMadeMove, "NetworkPlayer.MadeMove");

		NotificationExtensions.AddObserver (this, OnWaitForVisitorSave, "NetworkPlayer.WaitForVisitorSave");
		NotificationExtensions.AddObserver (this, OnRefuseVisitorSave, "NetworkPlayer.RefuseVisitorSave");
		NotificationExtensions.AddObserver (this, OnVisitorSaveFromOnDeck, "NetworkPlayer.VisitorSaveFromOnDeck");
		NotificationExtensions.AddObserver (this, OnVisitorSaveFromDeck, "NetworkPlayer.VisitorSaveFromDeck");

		NotificationExtensions.AddObserver (this, OnPlayForPinchHit, "NetworkPlayer.PlayForPinchHit");
		NotificationExtensions.AddObserver (this, OnPinchHitFromOnDeck, "NetworkPlayer.PinchHitFromOnDeck");
		NotificationExtensions.AddObserver (this, OnPinchHitFromDeck, "NetworkPlayer.PinchHitFromDeck");

		NotificationExtensions.AddObserver (this, OnWaitForDiscardOnDeckCard, "NetworkPlayer.WaitForDiscardOnDeckCard");
		NotificationExtensions.AddObserver (this, OnDiscardOnDeckToDeck, "NetworkPlayer.DiscardOnDeckToDeck");
		NotificationExtensions.AddObserver (this, OnDiscardOnDeckToDugout, "NetworkPlayer.DiscardOnDeckToDugout");

		NotificationExtensions.AddObserver (this, OnWaitForCardBuy, "NetworkPlayer.WaitForCardBuy");
		NotificationExtensions.AddObserver (this, OnPurchasedFreeAgent, "NetworkPlayer.PurchasedFreeAgent");

		NotificationExtensions.AddObserver (this, OnPassCardBuy, "NetworkPlayer.PassCardBuy");
		NotificationExtensions.AddObserver (this, OnRefuseCardBuy, "NetworkPlayer.RefuseCardBuy");

		NotificationExtensions.AddObserver (this, OnWaitForSendToMinors, "NetworkPlayer.WaitForSendToMinors");
		NotificationExtensions.AddObserver (this, OnSentToMinors, "NetworkPlayer.SentToMinors");

		NotificationExtensions.AddObserver (this, OnWaitToSyncDeck, "NetworkPlayer.WaitToSyncDeck");
		NotificationExtensions.AddObserver (this, OnSyncDeck, "NetworkPlayer.SyncDeck");
		NotificationExtensions.AddObserver (this, OnAllBuysComplete, "NetworkPlayer.AllBuysComplete");

		NotificationExtensions.AddObserver (this, OnWaitToStartFreeAgentBuys, "NetworkPlayer.WaitToStartFreeAgentBuys");

		NotificationExtensions.AddObserver (this, OnChatSent, "NetworkPlayer.ChatSent");
		NotificationExtensions.AddObserver (this, OnPlayerTyping, "NetworkPlayer.PlayerTyping");
		NotificationExtensions.AddObserver (this, OnPlayerStoppedTyping, "NetworkPlayer.PlayerStoppedTyping");

		NotificationExtensions.AddObserver (this, OnRequestPlayerInfo, "NetworkPlayer.RequestPlayerInfo");
		NotificationExtensions.AddObserver (this, OnPlayerInfo, "NetworkPlayer.PlayerInfo");
		NotificationExtensions.AddObserver (this, OnSeriesComplete, "NetworkPlayer.SeriesComplete");

		NotificationExtensions.AddObserver (this, OnWaitForCloneCardId, "NetworkPlayer.WaitForCloneCardId");
		NotificationExtensions.AddObserver (this, OnCloneCardId, "NetworkPlayer.CloneCardId");

		NotificationExtensions.AddObserver (this, OnWaitForMinorLeagueCardId, "NetworkPlayer.WaitForMinorLeagueCardId");
		NotificationExtensions.AddObserver (this, OnMinorLeagueCardId, "NetworkPlayer.MinorLeagueCardId");
    }

	void OnDisable()
    {
		NotificationExtensions.RemoveObserver (this, OnMatchReady, "MatchController.Ready");
		
		NotificationExtensions.RemoveObserver (this, OnGameStart, "NetworkPlayer.GameStart");
		NotificationExtensions.RemoveObserver (this, OnGameEnd, "NetworkPlayer.GameEnd");
		
		NotificationExtensions.RemoveObserver (this, OnRequestClientTeam, "NetworkPlayer.RequestClientTeam");
		NotificationExtensions.RemoveObserver (this, OnClientTeamSelected, "NetworkPlayer.ClientTeamSelected");
		NotificationExtensions.RemoveObserver (this, OnSyncTeams, "NetworkPlayer.SyncTeams");
		NotificationExtensions.RemoveObserver (this, OnTeamsSynced, "NetworkPlayer.TeamsSynced");
		
		NotificationExtensions.RemoveObserver (this, OnStartGame, "NetworkPlayer.StartGame");
		NotificationExtensions.RemoveObserver (this, OnChooseOnDeckCard, "NetworkPlayer.ChooseOnDeckCard");
		NotificationExtensions.RemoveObserver (this, OnChooseOnDeckCardComplete, "NetworkPlayer.ChooseOnDeckCardComplete");
		
		NotificationExtensions.RemoveObserver (this, OnWaitForMove, "NetworkPlayer.WaitForMove");
		NotificationExtensions.RemoveObserver (this, OnMadeMove, "NetworkPlayer.MadeMove");
		
		NotificationExtensions.RemoveObserver (this, OnWaitForVisitorSave, "NetworkPlayer.WaitForVisitorSave");
		NotificationExtensions.RemoveObserver (this, OnRefuseVisitorSave, "NetworkPlayer.RefuseVisitorSave");
		NotificationExtensions.RemoveObserver (this, OnVisitorSaveFromOnDeck, "NetworkPlayer.VisitorSaveFromOnDeck");
		NotificationExtensions.RemoveObserver (this, OnVisitorSaveFromDeck, "NetworkPlayer.VisitorSaveFromDeck");
		
		NotificationExtensions.RemoveObserver (this, OnPinchHitFromOnDeck, "NetworkPlayer.PinchHitFromOnDeck");
		NotificationExtensions.RemoveObserver (this, OnPlayForPinchHit, "NetworkPlayer.PlayForPinchHit");
		NotificationExtensions.RemoveObserver (this, OnPinchHitFromDeck, "NetworkPlayer.PinchHitFromDeck");
		
		NotificationExtensions.RemoveObserver (this, OnWaitForDiscardOnDeckCard, "NetworkPlayer.WaitForDiscardOnDeckCard");
		NotificationExtensions.RemoveObserver (this, OnDiscardOnDeckToDeck, "NetworkPlayer.DiscardOnDeckToDeck");
		NotificationExtensions.RemoveObserver (this, OnDiscardOnDeckToDugout, "NetworkPlayer.DiscardOnDeckToDugout");
		
		NotificationExtensions.RemoveObserver (this, OnWaitForCardBuy, "NetworkPlayer.WaitForCardBuy");
		NotificationExtensions.RemoveObserver (this, OnPurchasedFreeAgent, "NetworkPlayer.PurchasedFreeAgent");
		
		NotificationExtensions.RemoveObserver (this, OnPassCardBuy, "NetworkPlayer.PassCardBuy");
		NotificationExtensions.RemoveObserver (this, OnRefuseCardBuy, "NetworkPlayer.RefuseCardBuy");
		
		NotificationExtensions.RemoveObserver (this, OnWaitForSendToMinors, "NetworkPlayer.WaitForSendToMinors");
		NotificationExtensions.RemoveObserver (this, OnSentToMinors, "NetworkPlayer.SentToMinors");
		
		NotificationExtensions.RemoveObserver (this, OnWaitToSyncDeck, "NetworkPlayer.WaitToSyncDeck");
		NotificationExtensions.RemoveObserver (this, OnSyncDeck, "NetworkPlayer.SyncDeck");
		NotificationExtensions.RemoveObserver (this, OnAllBuysComplete, "NetworkPlayer.AllBuysComplete");

		NotificationExtensions.RemoveObserver (this, OnWaitToStartFreeAgentBuys, "NetworkPlayer.WaitToStartFreeAgentBuys");
		
		NotificationExtensions.RemoveObserver (this, OnChatSent, "NetworkPlayer.ChatSent");
		NotificationExtensions.RemoveObserver (this, OnPlayerTyping, "NetworkPlayer.PlayerTyping");
		NotificationExtensions.RemoveObserver (this, OnPlayerStoppedTyping, "NetworkPlayer.PlayerStoppedTyping");
		
		NotificationExtensions.RemoveObserver (this, OnRequestPlayerInfo, "NetworkPlayer.RequestPlayerInfo");
		NotificationExtensions.RemoveObserver (this, OnPlayerInfo, "NetworkPlayer.PlayerInfo");

		NotificationExtensions.RemoveObserver (this, OnSeriesComplete, "NetworkPlayer.SeriesComplete");

		NotificationExtensions.RemoveObserver (this, OnWaitForCloneCardId, "NetworkPlayer.WaitForCloneCardId");
		NotificationExtensions.RemoveObserver (this, OnCloneCardId, "NetworkPlayer.CloneCardId");
		
		NotificationExtensions.RemoveObserver (this, OnWaitForMinorLeagueCardId, "NetworkPlayer.WaitForMinorLeagueCardId");
		NotificationExtensions.RemoveObserver (this, OnMinorLeagueCardId, "NetworkPlayer.MinorLeagueCardId");
    }

	/// <summary>
	/// The events are static, so they would keep a reference to this component after it is gone.
	/// Removing the handlers here stops calls into a destroyed object.
	/// </summary>
	void OnDestroy()
	{
		BB2045NetworkManager.OnServerDisconnectEvent -= OnServerDisconnect;
		BB2045NetworkManager.OnClientDisconnectEvent -= OnClientDisconnect;

		BB2045NetworkManager.OnMatchReconnectFailEvent -= OnReconnectFailed;
	}

	/// <summary>
	/// Subscribed in Awake rather than OnEnable, so disconnect and reconnect failures are still
	/// handled while this component is disabled.
	/// </summary>
	void Awake()
	{
		BB2045NetworkManager.OnServerDisconnectEvent += OnServerDisconnect;
		BB2045NetworkManager.OnClientDisconnectEvent += OnClientDisconnect;

		BB2045NetworkManager.OnMatchReconnectFailEvent += OnReconnectFailed;
	}
			
	void Update()
	{
		
	}
	#endregion
}
