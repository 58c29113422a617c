/*
 * Sets up a match when the gameplay scene starts and handles free-agent purchases and sends to the
 * minors. Start reads an optional GameSettings object to choose one of three paths: a new game, a
 * resumed save, or built-in solo defaults. Each path then either opens the pre-game free-agent buy
 * rounds or begins the first mini-game; network games defer to the lobby or to synced decks
 * instead. BuyFreeAgent and SendPlayerToTheMinors change the shared decks, hand counts and point
 * budget, save the game, and, in network play, notify the opponent only for moves made by the
 * local player.
 */
using UnityEngine;
using System.Collections;
using System;
using Random = UnityEngine.Random;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Networking;

public partial class GameControlScript : MonoBehaviour {
    /// <summary>
    /// The set of phases the match moves through; gameState holds the current one and
    /// previousGameState the one before it.
    /// </summary>
    public enum GameStates {Idle, VisitorOnDeck, HomeOnDeck, NormalPlay, SelectPinchHitter, VisitorSave, ExtraInningStart, ExtraInningHome, ExtraInningVisitor, ExtraInningResolve, GameOver, VisitorDiscardOnDeck, HomeDiscardOnDeck,
        FreeAgentBuy1, FreeAgentBuy2, FreeAgentSendToMinors1, FreeAgentSendToMinors2, ProcessingFreeAgentBuys, Tutorial, TutorialCardMove, TutorialCardMovePinchHitter, TutorialVisitorSave, TutorialExtraInningStart, EndOfSeries, TwoPlayerDeviceTransfer};

    /// <summary>
    /// Declared in this order, so Player2 has the underlying value 0 and Player1 has the value 1.
    /// </summary>
    public enum Players {Player2, Player1};   

    public enum AIDifficulty {Easy, Normal};

	/// <summary>
	/// Runs the whole match setup once, and only in the GamePlay scene; in any other scene it does
	/// nothing.
	/// </summary>
	void Start() {
		// Both per-player lists of immediate-action card ids start empty on every launch,
		// including a resumed one, before any branch below can fill them.
		player1ImmediateActionNextAllCardIds = new System.Collections.ArrayList ();
		player2ImmediateActionNextAllCardIds = new System.Collections.ArrayList ();

		if ( SceneManager.GetActiveScene().name == "GamePlay" ) {

            // The scoreboards first show Player1's team as the first team; the Resume path
            // initializes them again once the saved game is loaded.
            seriesScoreboard1.GetComponent<SeriesScoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, true);
            seriesScoreboard2.GetComponent<SeriesScoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, true);

            scoreboard1.GetComponent<Scoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, true);
            scoreboard2.GetComponent<Scoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, true);
            // Both fields start at Idle, so nothing reads a stale previous phase before the setup
            // coroutines change the state.
            previousGameState = GameStates.Idle;
            gameState = GameStates.Idle;

            // If gameSettings exists, we've launched from the main menu. Otherwise this is the first launch and we
            // should apply our solo defaults.
            GameObject gameSettings = GameObject.Find("GameSettings");
            // Only logs the launch settings for debugging; none of these prints changes any state.
            if(gameSettings != null)
            {
                print("Launch Type = " + gameSettings.GetComponent<GameSettings>().launchType);
                print("Number of players = " + gameSettings.GetComponent<GameSettings>().numPlayers);
                print("Game Type = " + gameSettings.GetComponent<GameSettings>().gameType);
                print("Player 1 Team = " + gameSettings.GetComponent<GameSettings>().player1team);
                print("Player 2 Team = " + gameSettings.GetComponent<GameSettings>().player2team);
                print("Num Buy Rounds  = " + gameSettings.GetComponent<GameSettings>().numBuyRounds);
                print("Skip Preseason = " + gameSettings.GetComponent<GameSettings>().skipPreseason);
                print("AI difficulty " + gameSettings.GetComponent<GameSettings>().aiDifficulty);
                print("Use Expansion 1 " + gameSettings.GetComponent<GameSettings>().expansion1Used);
                print("Use Expansion 2 " + gameSettings.GetComponent<GameSettings>().expansion2Used);
                print("Use Expansion 3 " + gameSettings.GetComponent<GameSettings>().expansion3Used);
                print("Use Expansion 4 " + gameSettings.GetComponent<GameSettings>().expansion4Used);
                print("Use Expansion 5 " + gameSettings.GetComponent<GameSettings>().expansion5Used);
            }


            // The chat buttons are hidden for any game type other than Network; the gameplay
            // menu's chat button may be absent, so it is null-checked, while the free-agent menu's
            // is not.
            if ( gameType != GameTypeButton.GameTypes.Network ) {
                if ( gamePlayMenu.GetComponent<GameplayMenu>().chatButton != null ) {
                    gamePlayMenu.GetComponent<GameplayMenu>().chatButton.SetActive(false);
                }
                freeAgentMenu.GetComponent<FreeAgentMenu>().chatButton.SetActive(false);
            }

            // All expansions default to off, so a launch without GameSettings plays with the base
            // cards only.
            useExpansion1 = false;
            useExpansion2 = false;
            useExpansion3 = false;
            useExpansion4 = false;
            useExpansion5 = false;

            if( gameSettings != null )
            {
                useExpansion1 = gameSettings.GetComponent<GameSettings>().expansion1Used;
                useExpansion2 = gameSettings.GetComponent<GameSettings>().expansion2Used;
                useExpansion3 = gameSettings.GetComponent<GameSettings>().expansion3Used;
                useExpansion4 = gameSettings.GetComponent<GameSettings>().expansion4Used;
                useExpansion5 = gameSettings.GetComponent<GameSettings>().expansion5Used;
            }

            // With any expansion in use the free-agent hand holds up to 10 cards, otherwise up to
            // 6.
            if ( UsingAnyExpansions() ) {
				Debug.Log ("MaxHandSize set to 10.");
				GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ().maxHandSize = 10;
			} else {
				Debug.Log ("MaxHandSize set to 6.");
                GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ().maxHandSize = 6;
            }

            // New-game path: the player count, game type and number of buy rounds all come from
            // GameSettings.
            if(gameSettings != null && gameSettings.GetComponent<GameSettings>().launchType == GameSettings.LaunchTypes.StartNew)
            {
                if(gameSettings != null)
                {
                    numPlayers = gameSettings.GetComponent<GameSettings>().numPlayers;
                }
                else
                {
                    numPlayers = 2;
                }

                if(gameSettings != null)
                {
                    gameType = gameSettings.GetComponent<GameSettings>().gameType;
                }
                else
                {
                    gameType = GameTypeButton.GameTypes.Hotseat;
                }

                if(gameSettings != null)
                {
                    preGameBuyRounds = gameSettings.GetComponent<GameSettings>().numBuyRounds;
                }
                else
                {
                    preGameBuyRounds = 0;
                }

                // The AI difficulty is read only for solo AI games; other game types keep the
                // field's existing value.
                if(gameType == GameTypeButton.GameTypes.SoloAI)
                {
                    aiDifficulty = gameSettings.GetComponent<GameSettings>().aiDifficulty;
                }

                // In a new game Player1 always bats first as the visitor and is the first active
                // team, with Player2 at home.
                visitingTeam = Players.Player1;
				homeTeam = Players.Player2;
				activeTeam = visitingTeam;
                // Preseason runs only when there are two players or an AI opponent and the
                // settings do not ask to skip it; a single player in any other mode never gets
                // one.
                if ( numPlayers == 2 || gameType == GameTypeButton.GameTypes.SoloAI ) {
                    if(gameSettings != null && !gameSettings.GetComponent<GameSettings>().skipPreseason)
                    {
                        preseason = true;
                    }
                    else
                    {
                        preseason = false;
                    }
				} else {
					preseason = false;
				}
                if ( gameType == GameTypeButton.GameTypes.SoloAI ) {
                    // Card values for the AI are computed before any buy round or mini-game
                    // begins.
                    GetComponent<AI>().CalculateCardValues();
                }
                // Both team decks are shuffled before play, as the network game does once the teams are synced.
                if ( gameType != GameTypeButton.GameTypes.Network ) {
                    StartCoroutine(player1TeamDeck.GetComponent<DeckController>().Shuffle());
                    StartCoroutine(player2TeamDeck.GetComponent<DeckController>().Shuffle());
                }
				// With buy rounds requested, the round counter restarts at 0 against a limit of
				// preGameBuyRounds; for example, 3 requested rounds gives maxBuyRounds 3 and
				// numBuyRounds 0.
				if ( preGameBuyRounds > 0 ) {
					maxBuyRounds = preGameBuyRounds;
					numBuyRounds = 0;
					mainCamera.GetComponent<CameraController>().ShowFreeAgent();
                    if ( gameType != GameTypeButton.GameTypes.Network ) {
                        // The visiting team gets the first chance to buy free agents.
                        StartCoroutine(SetupForFreeAgentBuy(visitingTeam));
                    }
				} else {
                    if ( gameType != GameTypeButton.GameTypes.Network ) {
                        StartCoroutine(StartNewMiniGame());
                    } else {
                        // With no buy rounds, a network game does not start a mini-game here; it
                        // opens the lobby instead.
                        networkLobby.SetActive(true);
                    }
				}
			} else if (gameSettings != null && gameSettings.GetComponent<GameSettings>().launchType == GameSettings.LaunchTypes.Resume) {
				// Resume path: the saved state is loaded first, because everything after it reads
				// fields that LoadGame may set, such as gameType and visitingTeam.
				SaveRestoreGame sr = gameObject.GetComponent<SaveRestoreGame>();
				sr.LoadGame ();
                // The game-type check for hiding chat is made again here, now against the game
                // type in effect after loading.
                if ( gameType != GameTypeButton.GameTypes.Network ) {
                    if ( gamePlayMenu.GetComponent<GameplayMenu>().chatButton != null ) {
                        gamePlayMenu.GetComponent<GameplayMenu>().chatButton.SetActive(false);
                    }
                    freeAgentMenu.GetComponent<FreeAgentMenu>().chatButton.SetActive(false);
                }
                // Passing false instead of true here re-initializes the boards after a load,
                // whereas the new-game and default paths pass true.
                seriesScoreboard1.GetComponent<SeriesScoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, false);
                seriesScoreboard2.GetComponent<SeriesScoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, false);

                // The scoreboards list the visiting team first, so when Player2 is visiting the
                // two decks' teams are passed in swapped order.
                if( visitingTeam == Players.Player1 ) {
                    scoreboard1.GetComponent<Scoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, false);
                    scoreboard2.GetComponent<Scoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, false);
                } else {
                    scoreboard1.GetComponent<Scoreboard>().Initialize(player2TeamDeck.GetComponent<DeckController>().team, player1TeamDeck.GetComponent<DeckController>().team, false);
                    scoreboard2.GetComponent<Scoreboard>().Initialize(player2TeamDeck.GetComponent<DeckController>().team, player1TeamDeck.GetComponent<DeckController>().team, false);
                }
                // Immediate-action indicators are refreshed after the hands have been rebuilt from
                // the save.
                UpdateImmediateActionIndicators();
                if (gameType == GameTypeButton.GameTypes.SoloAI) {
                    GetComponent<AI>().CalculateCardValues();
                }
			} else {
                // No GameSettings object, or an unhandled launch type: this builds a solo game
                // against a Normal AI with 6 buy rounds and a 6-card free-agent hand, and
                // preseason always on.
                numPlayers = 1;
                gameType = GameTypeButton.GameTypes.SoloAI;
                aiDifficulty = AIDifficulty.Normal;
                preGameBuyRounds = 6;

                scoreboard1.GetComponent<Scoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, true);
                scoreboard2.GetComponent<Scoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, true);
                GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ().maxHandSize = 6;
                visitingTeam = Players.Player1;
                homeTeam = Players.Player2;
                activeTeam = visitingTeam;
                preseason = true;
                if ( gameType == GameTypeButton.GameTypes.SoloAI ) {
                    GetComponent<AI>().CalculateCardValues();
                }
                // Because preGameBuyRounds was just set to 6, this path goes straight into the
                // free-agent buy for Player1, with maxBuyRounds 6 and numBuyRounds 0.
                if ( preGameBuyRounds > 0 ) {
                    maxBuyRounds = preGameBuyRounds;
                    numBuyRounds = 0;
                    mainCamera.GetComponent<CameraController>().ShowFreeAgent();
                    if ( gameType != GameTypeButton.GameTypes.Network ) {
                        StartCoroutine(SetupForFreeAgentBuy(visitingTeam));
                    }
                } else {
                    if ( gameType != GameTypeButton.GameTypes.Network ) {
                        StartCoroutine(StartNewMiniGame());
                    } else {
                        networkLobby.SetActive(true);
                    }
                }
            }

            // The stored flag defaults to 0 when it was never set, which gives normal animation
            // speed; any non-zero value turns fast animations on.
            ApplyAnimationSpeed(PlayerPrefs.GetInt("fastAnimations", 0) != 0);

		}// End if ( SceneManager.GetActiveScene().name == "GamePlay" ) {
    }

    void Update() {
    }

    /// <summary>
    /// Assigns the two teams and rebuilds both decks, then resets the in-game and series
    /// scoreboards for the new pairing.
    /// </summary>
    public void SetTeams(CardController.Teams player1Team, CardController.Teams player2Team) {
		Debug.Log ("Executing GameControlScript.SetTeams() player1Team = " + player1Team + "player2Team" + player2Team);
        scoreboard1.GetComponent<Scoreboard>().Initialize(player1Team, player2Team, true);
        scoreboard2.GetComponent<Scoreboard>().Initialize(player1Team, player2Team, true);

        seriesScoreboard1.GetComponent<SeriesScoreboard>().Initialize(player1Team, player2Team, true);
        seriesScoreboard2.GetComponent<SeriesScoreboard>().Initialize(player1Team, player2Team, true);

        // Each deck's team must be set before BuildDeck, because the rebuild uses the team that is
        // assigned at that point.
        player1TeamDeck.GetComponent<DeckController>().team = player1Team;
        player2TeamDeck.GetComponent<DeckController>().team = player2Team;
        player1TeamDeck.GetComponent<DeckController>().BuildDeck();
        player2TeamDeck.GetComponent<DeckController>().BuildDeck();
    }

    /// <summary>
    /// Moves a free-agent card into the active team's purchased deck, charges its cost, refills the
    /// hand and saves. In network play the purchase is sent before the local changes and the wait
    /// notice after the save.
    /// </summary>
    public void BuyFreeAgent(int cardId) {
        // Only notify opponent if this is a network game and the active team is the local player.
        // Otherwise we'll receive a notification back from the opponent (if non-local)
        if ( gameType == GameTypeButton.GameTypes.Network && activeTeam == netMatchController.GetLocalPlayerNum() ) {
            Debug.Log("GameControlScript.BuyFreeAgent() - Posting PurchasedFreeAgent notification for network game");
            netMatchController.localPlayer.NetPurchasedFreeAgent(activeTeam, cardId);
        }
        mainCamera.GetComponent<CameraController>().ShowFreeAgent();
        // The purchased deck's collider is turned off while the purchase is processed, so it
        // cannot be clicked in the meantime.
        purchasedPlayerDeck.gameObject.GetComponent<BoxCollider>().enabled = false;
		PurchasedPlayersDeckController purchasedDeck = purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>();
		purchasedDeck.AddCard(cardId);
		GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ().GetCard (cardId).HideCard ();
		// The hand's card count is lowered by hand, because hiding a card does not change it.
		GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ().cardCount--;
		// The card's cost from the dictionary is subtracted from the active player's remaining buy
		// points; for example, 5 points minus a 3-point card leaves 2.
		GetComponent<FreeAgentBuyPointPromptController> ().pointsToSpend -= cardDictionary.GetComponent<CardDictionaryController> ().GetCost (cardId);
		// A replacement card is dealt into the free-agent hand to fill the emptied slot.
		freeAgentDeck.GetComponent<FreeAgentDeckController> ().DealToFreeAgentHand ();
		// The save is written after the deal, so a resumed game sees the refilled hand and the
		// reduced points.
		GetComponent<SaveRestoreGame> ().SaveGame ();
        // Only notify opponent if this is a network game and the active team is the local player.
        // Otherwise we'll receive a notification back from the opponent (if non-local)
        if ( gameType == GameTypeButton.GameTypes.Network && activeTeam == netMatchController.GetLocalPlayerNum() ) {
            Debug.Log("GameControlScript.BuyFreeAgent() - Posting WaitForCardBuys notification for network game");
            netMatchController.localPlayer.NetWaitForCardBuys(activeTeam);
        }
    }

    /// <summary>
    /// Moves a card from the free-agent buy deck into the sent-to-minors deck, hides it, saves, and
    /// may tell a network opponent to wait.
    /// </summary>
    public void SendPlayerToTheMinors(int cardId) {
        mainCamera.GetComponent<CameraController>().ShowFreeAgent();

        // Only notify opponent if this is a network game and the active team is the local player.
        // Otherwise we'll receive a notification back from the opponent (if non-local)
        if ( gameType == GameTypeButton.GameTypes.Network && activeTeam == netMatchController.GetLocalPlayerNum() ) {
            Debug.Log("GameControlScript.SendPlayerToTheMinors() - Posting SentToMinors notification for network game");
            netMatchController.localPlayer.NetSentToMinors(activeTeam, cardId);
        }
        // As with the purchase, the collider on the destination deck is turned off during the
        // move.
        sentToMinorsDeck.gameObject.GetComponent<BoxCollider>().enabled = false;
        SentToMinorsDeckController sentToMinorsDeckController = sentToMinorsDeck.GetComponent<SentToMinorsDeckController>();
        sentToMinorsDeckController.AddCard(cardId, true);
        // The card is hidden and the buy deck's count is lowered separately, mirroring the
        // purchase path.
        GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>().GetCard(cardId).HideCard(true);
        GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>().cardCount--;
		// Only the small-screen layout has this component; it re-arranges the remaining buy-deck
		// cards once one has been removed.
		if (GetComponent<LayoutManager> ().GetFreeAgentBuyDeck ().GetComponent<SmallScreenFreeAgentBuyDeckController> () != null) {
			GetComponent<LayoutManager> ().GetFreeAgentBuyDeck ().GetComponent<SmallScreenFreeAgentBuyDeckController> ().AdjustAFterCardPlay ();
		}

        GetComponent<SaveRestoreGame>().SaveGame();
        // Only notify opponent if this is a network game, the active team is the local player, and he just sent his second player to the minors.
        // Otherwise we'll receive a notification back from the opponent (if non-local)
        if ( gameType == GameTypeButton.GameTypes.Network && activeTeam == netMatchController.GetLocalPlayerNum() &&
             purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>().cardCount != sentToMinorsDeck.GetComponent<SentToMinorsDeckController>().cardCount ) {
            Debug.Log("GameControlScript.SendPlayerToTheMinors() - Posting WaitForSendToMinors notification for network game");
            netMatchController.localPlayer.NetWaitForSendToMinors(activeTeam);
        }
    }

    /// <summary>
    /// Returns true when any of useExpansion1 to useExpansion4 is set; useExpansion5 is not part of
    /// the result.
    /// </summary>
    public bool UsingAnyExpansions() {
		bool result = false;
		result = useExpansion1 || useExpansion2 || useExpansion3 || useExpansion4;
		return result;
	}
}
