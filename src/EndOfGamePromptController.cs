/*
 * Drives the dialog shown after a game ends. Update checks the game state every frame and calls
 * Enable. Enable decides whether the series is over, records online wins or losses, erases the
 * saved game at series end, starts the grow animation and has FillData write the last-game result,
 * series standing, per-game scores and averaged stats into the dialog's texts. ButtonPressed sets
 * dialogDismissed so the dialog isn't reopened, then shrinks it. The series then either closes
 * (rate-app dialog, splash scene or network completion) or moves on to the free-agent buy. Most
 * values are read from GameControlScript, Scoreboard and SeriesScoreboard on the linked objects.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndOfGamePromptController : MonoBehaviour {
	public GameObject gameController;
	public GameObject mainCamera;
	public GameObject scoreboard;
	public GameObject seriesScoreboard;
	public GameObject player1Deck;
	public GameObject player2Deck;
	public bool tapEnabled;

	public GameObject rateAppDlg;

	public GameObject endOfGamePrompt;

	public GameObject endOfGameLastGameResumeTxt;
	public GameObject endOfGameSeriesResumeTxt;

	public GameObject player1ScoresTeamIndicator;
	public GameObject player2ScoresTeamIndicator;
	public GameObject[] player1Scores;
	public GameObject[] player2Scores;

	public GameObject player1StatsTeamIndicator;
	public GameObject player2StatsTeamIndicator;
	public GameObject player1RunsPerGameTxt;
	public GameObject player2RunsPerGameTxt;
	public GameObject player1HitsPerGameTxt;
	public GameObject player2HitsPerGameTxt;
	public GameObject player1HRsPerGameTxt;
	public GameObject player2HRsPerGameTxt;
	public GameObject player1CancelledHitsPerGameTxt;
	public GameObject player2CancelledHitsPerGameTxt;
	public GameObject player1ExtraInningWinsTxt;
	public GameObject player2ExtraInningWinsTxt;
	public GameObject player1SavesTxt;
	public GameObject player2SavesTxt;

	/// <summary>
	/// Games a side must win to take the World Series; Enable, FillData and ButtonPressed all
	/// compare series wins against it. FillData's score loops assume at most seven games, which is
	/// 4+3 with this value.
	/// </summary>
	public static int MaxSeriesWins = 4;
	/// <summary>
	/// Set by ButtonPressed and not cleared in this class; while true, Enable does nothing, which
	/// keeps Update from reopening the dialog every frame after it is closed.
	/// </summary>
	public bool dialogDismissed;

	public void Enable() {
		// Update calls this every frame while its condition holds, so these guards make it act
		// once: not in the Tutorial scene, not while the dialog is already showing, and not after
		// the player has dismissed it.
		if (SceneManager.GetActiveScene().name != "Tutorial" && !endOfGamePrompt.gameObject.activeInHierarchy && !dialogDismissed) {
			
			// A series only ends outside preseason, when either side's games won reaches exactly
			// MaxSeriesWins. Switching to EndOfSeries is what later makes ButtonPressed close the
			// series instead of starting the free-agent buy.
			if (!gameController.GetComponent<GameControlScript> ().preseason && seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1) == MaxSeriesWins) {
				gameController.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.EndOfSeries;

				if (gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.Network) {
					MatchController matchController = gameController.GetComponent<GameControlScript> ().netMatchController;
					// Online records are kept per device: the local player's side decides whether
					// this device counts a win or a loss, so each of the two players stores the
					// opposite result.
					if (matchController.GetComponent<MatchController> ().GetLocalPlayerNum () == GameControlScript.Players.Player1) {
						int onLineWins = PlayerPrefs.GetInt ("onLineWins", 0) + 1;
						PlayerPrefs.SetInt ("onLineWins", onLineWins);
						PlayerPrefs.Save ();
					} else {
						int onLineLosses = PlayerPrefs.GetInt ("onLineLosses", 0) + 1;
						PlayerPrefs.SetInt ("onLineLosses", onLineLosses);
						PlayerPrefs.Save ();
					}
				}
			} else if (!gameController.GetComponent<GameControlScript> ().preseason && seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2) == MaxSeriesWins) {
				gameController.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.EndOfSeries;

				if (gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.Network) {
					MatchController matchController = gameController.GetComponent<GameControlScript> ().netMatchController;
					// Same as the Player1 branch, with Player2 as the series winner.
					if (matchController.GetComponent<MatchController> ().GetLocalPlayerNum () == GameControlScript.Players.Player2) {
						int onLineWins = PlayerPrefs.GetInt ("onLineWins", 0) + 1;
						PlayerPrefs.SetInt ("onLineWins", onLineWins);
						PlayerPrefs.Save ();
					} else {
						int onLineLosses = PlayerPrefs.GetInt ("onLineLosses", 0) + 1;
						PlayerPrefs.SetInt ("onLineLosses", onLineLosses);
						PlayerPrefs.Save ();
					}
				}
			}
				
			// Also true if the state was already EndOfSeries before Enable ran, so a finished
			// series always leaves no save to resume.
			if (gameController.GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.EndOfSeries) {
				gameController.GetComponent<SaveRestoreGame> ().EraseSave ();
			}

			// The prompt is active once its animation has started, so its texts can be found and filled.
			StartCoroutine (endOfGamePrompt.GetComponent<UIPromptAnimations> ().SpinAndGrow ());
			FillData ();
		}
	}
		
	/// <summary>
	/// Hides the dialog at once, without animation and without touching dialogDismissed, so Update
	/// may show it again.
	/// </summary>
	public void Disable() {
		endOfGamePrompt.gameObject.SetActive (false);
	}

	/// <summary>
	/// Fills the dialog's texts in order: last game result, series standing, per-game scores, then
	/// averaged stats.
	/// </summary>
	public void FillData() {
		
		DeckController winningDeckController = null;
		// The winner's score is written first. A tie goes to the else branch, so Player2 is named
		// winner of a tied game, e.g. 3-3 reads "X wins 3-3."
		if (scoreboard.GetComponent<Scoreboard> ().GetPlayer1Score () > scoreboard.GetComponent<Scoreboard> ().GetPlayer2Score ()) {
			winningDeckController = player1Deck.GetComponent<DeckController> ();
			// FreeAgents takes the plural verb ("win" rather than "wins"). Online games add the
			// player's handle in parentheses after the team name, except for FreeAgents.
			if (winningDeckController.team != CardController.Teams.FreeAgents) {
				if (gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.Network) {
					endOfGameLastGameResumeTxt.GetComponentInChildren<Text> ().text = CardController.GetTeamDescription (winningDeckController.team) + " (" + gameController.GetComponent<GameControlScript> ().netMatchController.GetPlayerHandle(GameControlScript.Players.Player1) + ")  wins " + scoreboard.GetComponent<Scoreboard> ().GetPlayer1Score () + "-" + scoreboard.GetComponent<Scoreboard> ().GetPlayer2Score () + ".";
				} else {
					endOfGameLastGameResumeTxt.GetComponentInChildren<Text> ().text = CardController.GetTeamDescription (winningDeckController.team) + " wins " + scoreboard.GetComponent<Scoreboard> ().GetPlayer1Score () + "-" + scoreboard.GetComponent<Scoreboard> ().GetPlayer2Score () + ".";
				}
			} else {
				endOfGameLastGameResumeTxt.GetComponentInChildren<Text> ().text = CardController.GetTeamDescription (winningDeckController.team) + " win " + scoreboard.GetComponent<Scoreboard> ().GetPlayer1Score () + "-" + scoreboard.GetComponent<Scoreboard> ().GetPlayer2Score () + ".";
			}
		} else {
			winningDeckController = player2Deck.GetComponent<DeckController> ();
			if (winningDeckController.team != CardController.Teams.FreeAgents) {
				if (gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.Network) {
					endOfGameLastGameResumeTxt.GetComponentInChildren<Text> ().text = CardController.GetTeamDescription (winningDeckController.team) + " (" + gameController.GetComponent<GameControlScript> ().netMatchController.GetPlayerHandle(GameControlScript.Players.Player2) + ")  wins " + scoreboard.GetComponent<Scoreboard> ().GetPlayer2Score () + "-" + scoreboard.GetComponent<Scoreboard> ().GetPlayer1Score () + ".";
				} else {
					endOfGameLastGameResumeTxt.GetComponentInChildren<Text> ().text = CardController.GetTeamDescription (winningDeckController.team) + " wins " + scoreboard.GetComponent<Scoreboard> ().GetPlayer2Score () + "-" + scoreboard.GetComponent<Scoreboard> ().GetPlayer1Score () + ".";
				}
			} else {
				endOfGameLastGameResumeTxt.GetComponentInChildren<Text> ().text = CardController.GetTeamDescription (winningDeckController.team) + " win " + scoreboard.GetComponent<Scoreboard> ().GetPlayer2Score () + "-" + scoreboard.GetComponent<Scoreboard> ().GetPlayer1Score () + ".";
			}
		}

		// Preseason series are labelled "season", all others "World Series".
		string wsIndicator = "World Series";
		if (gameController.GetComponent<GameControlScript> ().preseason) {
			wsIndicator = "season";
		}

		string winningTeamDescription = string.Empty;
		string losingTeamDescription = string.Empty;
		DeckController losingDeckController;

		// The series leader is picked like the game winner: Player1 only with strictly more games
		// won. An even series therefore picks Player2, whose name the tied message below leaves
		// out.
		if (seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1) > seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2)) {
			winningDeckController = player1Deck.GetComponent<DeckController> ();
			losingDeckController = player2Deck.GetComponent<DeckController> ();
		} else {
			winningDeckController = player2Deck.GetComponent<DeckController> ();
			losingDeckController = player1Deck.GetComponent<DeckController> ();
		}

		winningTeamDescription = CardController.GetTeamDescription(winningDeckController.team);
		losingTeamDescription = CardController.GetTeamDescription(losingDeckController.team);

		if (gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.Network) {
			if (winningDeckController == player1Deck.GetComponent<DeckController>()) {
				winningTeamDescription += " (" + gameController.GetComponent<GameControlScript>().netMatchController.GetPlayerHandle(GameControlScript.Players.Player1) + ") ";
				losingTeamDescription += " (" + gameController.GetComponent<GameControlScript>().netMatchController.GetPlayerHandle(GameControlScript.Players.Player2) + ") ";
			} else {
				winningTeamDescription += " (" + gameController.GetComponent<GameControlScript>().netMatchController.GetPlayerHandle(GameControlScript.Players.Player2) + ") ";
				losingTeamDescription += " (" + gameController.GetComponent<GameControlScript>().netMatchController.GetPlayerHandle(GameControlScript.Players.Player1) + ") ";
			}
		}
			
		// The series counts as won in preseason once either side has 2 wins, otherwise once either
		// reaches MaxSeriesWins. E.g. a World Series at 4-2 gives "Team has won the World Series
		// 4-2 vs. Other.", with Math.Max and Math.Min putting the larger count first.
		if (((gameController.GetComponent<GameControlScript> ().preseason) && ((seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1) >= 2) || (seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2) >= 2))) ||
			((seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1) == MaxSeriesWins) || (seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2) == MaxSeriesWins))) {

			string verbAgreement = " has won the ";
			if (winningDeckController.team == CardController.Teams.FreeAgents) {
				verbAgreement = " have won the ";
			}
			endOfGameSeriesResumeTxt.GetComponentInChildren<Text> ().text =  winningTeamDescription + verbAgreement + wsIndicator+ " " + (Math.Max (seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1), seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2))) + "-" + Math.Min (seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1), seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2)) + " vs. " + losingTeamDescription + ".";
		} else {
			// Leading needs unequal wins and, in preseason, fewer than 3 games played. A preseason
			// split of 3 games with unequal wins already has 2 wins and is caught above. The tie
			// text therefore covers only equal counts, e.g. 1-1 gives "The season is tied 1-1."
			if ((seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1) != seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2)) &&
				((gameController.GetComponent<GameControlScript> ().preseason && (((seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1) + seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2)) < 3))) ||
				(!gameController.GetComponent<GameControlScript>().preseason))) {
				string verbAgreement = " leads the ";
				if (winningDeckController.team == CardController.Teams.FreeAgents) {
					verbAgreement = " lead the ";
				}
				endOfGameSeriesResumeTxt.GetComponentInChildren<Text> ().text =  winningTeamDescription + verbAgreement + wsIndicator + " " + (Math.Max (seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1), seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2))) + "-" + Math.Min (seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1), seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2)) + " vs. " + losingTeamDescription + ".";				
			} else {
				endOfGameSeriesResumeTxt.GetComponentInChildren<Text> ().text = "The " + wsIndicator + " is tied " + seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1) + "-" + seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2) + ".";			
			}
		}

		player1ScoresTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player1Deck.GetComponent<DeckController>().team);
		player2ScoresTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player2Deck.GetComponent<DeckController>().team);

		// All seven slots are blanked first so scores from an earlier fill don't linger past the
		// current game count.
		for (int i = 0; i < 7; i++) {
			player1Scores [i].GetComponentInChildren<Text> ().text = string.Empty;
			player2Scores [i].GetComponentInChildren<Text> ().text = string.Empty;
		}

		// Games played equals total wins, one slot per game, read from the season or World Series
		// array depending on preseason. That is at most 3 preseason games (2+1) or 7 World Series
		// games (4+3), which fits the seven slots.
		int scoreCount = seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1) + seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon(GameControlScript.Players.Player2);
		for (int i = 0; i < scoreCount; i++) {
			if (gameController.GetComponent<GameControlScript> ().preseason) {
				player1Scores [i].GetComponentInChildren<Text> ().text = gameController.GetComponent<GameControlScript> ().player1SeasonScores [i].ToString();
				player2Scores [i].GetComponentInChildren<Text> ().text = gameController.GetComponent<GameControlScript> ().player2SeasonScores [i].ToString();
			} else {
				player1Scores [i].GetComponentInChildren<Text> ().text = gameController.GetComponent<GameControlScript> ().player1WorldSeriesScores [i].ToString();
				player2Scores [i].GetComponentInChildren<Text> ().text = gameController.GetComponent<GameControlScript> ().player2WorldSeriesScores [i].ToString();
			}
		}

		player1StatsTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player1Deck.GetComponent<DeckController>().team);
		player2StatsTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player2Deck.GetComponent<DeckController>().team);

		int totalRuns = 0;
		int totalRuns2 = 0;
		int gameCount = 0;
		// Stats cover both phases: the 3 season and 7 World Series slots are scanned, with -1
		// marking a game not played. A game counts if either side has a score, and each score
		// other than -1 adds to that side's runs.
		for (int i = 0; i < 3; i++) {
			if ((gameController.GetComponent<GameControlScript> ().player1SeasonScores [i] != -1) || (gameController.GetComponent<GameControlScript> ().player2SeasonScores [i] != -1)) {
				gameCount++;
				if (gameController.GetComponent<GameControlScript> ().player1SeasonScores [i] != -1) {
					totalRuns += gameController.GetComponent<GameControlScript> ().player1SeasonScores [i];
				}
				if (gameController.GetComponent<GameControlScript> ().player2SeasonScores [i] != -1) {
					totalRuns2 += gameController.GetComponent<GameControlScript> ().player2SeasonScores [i];
				}
			}
		}

		for (int i = 0; i < 7; i++) {
			if ((gameController.GetComponent<GameControlScript> ().player1WorldSeriesScores [i] != -1) || (gameController.GetComponent<GameControlScript> ().player2WorldSeriesScores [i] != -1)) {
				gameCount++;
			}
			if (gameController.GetComponent<GameControlScript> ().player1WorldSeriesScores[i] != -1) {
				totalRuns += gameController.GetComponent<GameControlScript> ().player1WorldSeriesScores[i];
			}
			if (gameController.GetComponent<GameControlScript> ().player2WorldSeriesScores[i] != -1) {
				totalRuns2 += gameController.GetComponent<GameControlScript> ().player2WorldSeriesScores[i];
			}
		}

		// Averages use float division shown to one decimal, e.g. 18 runs over 4 games gives "4.5".
		// With no scored slot gameCount is 0, and the float division yields NaN or infinity rather
		// than an exception.
		player1RunsPerGameTxt.GetComponentInChildren<Text>().text = ((float)totalRuns / (float)gameCount).ToString ("0.0");
		player2RunsPerGameTxt.GetComponentInChildren<Text>().text = ((float)totalRuns2 / (float)gameCount).ToString ("0.0");
		player1HitsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript> ().player1Hits / (float)gameCount).ToString ("0.0");
		player2HitsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript> ().player2Hits / (float)gameCount).ToString ("0.0");
		player1HRsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript> ().player1HomeRuns / (float)gameCount).ToString ("0.0");
		player2HRsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript> ().player2HomeRuns / (float)gameCount).ToString ("0.0");
		player1CancelledHitsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript> ().player1CancelledHits / (float)gameCount).ToString ("0.0");
		player2CancelledHitsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript> ().player2CancelledHits / (float)gameCount).ToString ("0.0");
		// Extra-inning wins and saves are shown as raw totals, not per game.
		player1ExtraInningWinsTxt.GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript> ().player1ExtraInningWins.ToString();
		player2ExtraInningWinsTxt.GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript> ().player2ExtraInningWins.ToString();
		player1SavesTxt.GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript> ().player1VisitorSaves.ToString();
		player2SavesTxt.GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript> ().player2VisitorSaves.ToString();
	}

	public void ButtonPressed() {
		// Set before the shrink animation starts so Update's calls to Enable stop at once, even
		// while the dialog is still visible.
		dialogDismissed = true;
		GameControlScript gameControlScript = gameController.GetComponent<GameControlScript> ();

		// Handed to SpinAndShrink as a callback; it decides what follows the dialog and then hides
		// it.
		System.Action handler = () => {
			if (gameController.GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.EndOfSeries) {
				int rateAppPromptCount = PlayerPrefs.GetInt ("rateAppPromptCount", 0);
				// The rate-app dialog is offered only after a 4-3 World Series win by Player1 in a
				// one-player game, and at most three times per device. The count is saved before
				// the dialog shows.
				if (!gameController.GetComponent<GameControlScript> ().preseason && seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player1) == MaxSeriesWins && seriesScoreboard.GetComponent<SeriesScoreboard> ().GetGamesWon (GameControlScript.Players.Player2) == (MaxSeriesWins - 1) && gameController.GetComponent<GameControlScript>().numPlayers == 1 && rateAppPromptCount < 3) {
					rateAppPromptCount++;

					PlayerPrefs.SetInt ("rateAppPromptCount", rateAppPromptCount);
					PlayerPrefs.Save ();

					rateAppDlg.gameObject.SetActive(true);
				} else {
					// Otherwise local games return to the SplashIntro scene, and network games
					// tell the local player object that the series is complete for this side.
					if (gameController.GetComponent<GameControlScript> ().gameType != GameTypeButton.GameTypes.Network) {
						SceneManager.LoadScene ("SplashIntro");
					} else {
						MatchController gameControlNetMatchController = gameController.GetComponent<GameControlScript> ().netMatchController;
						gameControlNetMatchController.localPlayer.NetSeriesComplete(gameControlNetMatchController.GetLocalPlayerNum ());
					}
				}
			} else {
				// A game that doesn't end the series leads to the free-agent buy. A single-player
				// SoloStandard game gets one round from the visiting team; all others get two
				// rounds starting with GetFirstRoundFreeAgentTeam. numBuyRounds is reset to 0 in
				// both cases.
				if (gameControlScript.numPlayers == 1 && gameControlScript.gameType == GameTypeButton.GameTypes.SoloStandard) {
					gameControlScript.maxBuyRounds = 1;
					gameControlScript.numBuyRounds = 0;
					StartCoroutine(gameControlScript.SetupForFreeAgentBuy(gameControlScript.visitingTeam));
				} else {
					gameControlScript.maxBuyRounds = 2;
					gameControlScript.numBuyRounds = 0;
					StartCoroutine(gameControlScript.SetupForFreeAgentBuy(gameControlScript.GetFirstRoundFreeAgentTeam()));
				}
			}

			endOfGamePrompt.SetActive (false);
		};

		StartCoroutine (endOfGamePrompt.GetComponent<UIPromptAnimations> ().SpinAndShrink (handler));
	}

	// Use this for initialization
	void Awake () {
	}

	
	void Start () {
		// On non-tablet devices the dialog gets a fixed size and every child text scales to fit
		// it.
		if (!MainMenu.isTablet ()) {
			endOfGamePrompt.GetComponent<RectTransform> ().sizeDelta = new Vector2(913.3f, 474.9f);
			Text[] texts = endOfGamePrompt.GetComponentsInChildren<Text> ();
			foreach (Text text in texts) {
				text.resizeTextForBestFit = true;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// The dialog only opens while the camera shows the Player display.
		if (mainCamera.GetComponent<CameraController> ().displayShown == CameraController.Display.Player) {

			// The prompt opens on the board view once a game has ended (Idle again)
			// with any run on the board, or once the series has ended.
			if ((gameController.GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.Idle) && ((scoreboard.GetComponent<Scoreboard> ().GetPlayer1Score () != 0) || (scoreboard.GetComponent<Scoreboard> ().GetPlayer2Score () != 0)) || 
				(gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.EndOfSeries)) {
				Enable ();
			}
		}
	}
}
