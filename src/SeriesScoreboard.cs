/*
 * Counts the games each player has won in a series and shows one line of summary text on a panel.
 * Every change to the counts goes through UpdateDisplay, which hides the canvas and outline while
 * both counts are zero. Preseason series are decided at 2 wins and other series at 4, and the
 * leader's team colors style the panel. Initialize should set the teams before any win is shown,
 * since the text and colors come from them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SeriesScoreboard : MonoBehaviour {

	public GameObject scoreboardUICanvas;
	public GameObject scoreboardPanel;
	public GameObject scoreboardOutline;
	public GameObject textArea;
	public GameObject gameController;
	private CardController.Teams player1Team;
	private CardController.Teams player2Team;
	private int player1GamesWon = 0;
	private int player2GamesWon = 0;

	/// <summary>
	/// Example: not preseason, player1 3, player2 1, player1Team not Boston gives the player1 team
	/// description plus " leads World Series\n (3 - 1)"; a fourth win switches to " won". The
	/// leader's count is always printed first.
	/// </summary>
	void UpdateDisplay () {
		if (player1GamesWon == 0 && player2GamesWon == 0) {
			scoreboardUICanvas.SetActive(false);
			scoreboardOutline.SetActive(false);
		} else {
			Color textColor = Color.white;
			Color backgroundColor = new Color32(13, 90, 32, 255);
			scoreboardUICanvas.SetActive(true);
			scoreboardOutline.SetActive(true);
			// In preseason a side with 2 or more wins is shown as having won the season.
			if (gameController.GetComponent<GameControlScript>().preseason) {
				// A tie prints one count, since both are equal.
				if (player1GamesWon == player2GamesWon) {
					textArea.GetComponent<TextMeshProUGUI>().text = "Season \ntied at " + player1GamesWon;
				} else if (player1GamesWon > player2GamesWon) {
					textColor = Scoreboard.GetTeamForegroundColor(player1Team);
					backgroundColor = Scoreboard.GetTeamBackgroundColor(player1Team);
					if (player1GamesWon < 2) {
						textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player1Team) + " leads season\n (" + player1GamesWon + " - " + player2GamesWon + ")";
					} else {
						textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player1Team) + " won season\n (" + player1GamesWon + " - " + player2GamesWon + ")";
					}
				} else {
					textColor = Scoreboard.GetTeamForegroundColor(player2Team);
					backgroundColor = Scoreboard.GetTeamBackgroundColor(player2Team);
					if (player2GamesWon < 2) {
						textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player2Team) + " leads season\n (" + player2GamesWon + " - " + player1GamesWon + ")";
					} else {
						textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player2Team) + " won season\n (" + player2GamesWon + " - " + player1GamesWon + ")";
					}
				}
				// A tie keeps white text and the fixed default background, because only the leader
				// branches replace those colors.
				textArea.GetComponent<TextMeshProUGUI>().color = textColor;
				scoreboardPanel.GetComponent<Image>().color = backgroundColor;
			} else {
				if (player1GamesWon == player2GamesWon) {
					textArea.GetComponent<TextMeshProUGUI>().text = "World Series \ntied at " + player1GamesWon;
				} else if (player1GamesWon > player2GamesWon) {
					textColor = Scoreboard.GetTeamForegroundColor(player1Team);
					backgroundColor = Scoreboard.GetTeamBackgroundColor(player1Team);
					if (player1GamesWon < 4) {
						// Boston's description takes "lead" rather than "leads".
						if (player1Team == CardController.Teams.Boston) {
							textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player1Team) + " lead World Series\n (" + player1GamesWon + " - " + player2GamesWon + ")";						
						} else {
							textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player1Team) + " leads World Series\n (" + player1GamesWon + " - " + player2GamesWon + ")";
						}
					} else {
						textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player1Team) + " won World Series\n (" + player1GamesWon + " - " + player2GamesWon + ")";
					}
				} else {
					textColor = Scoreboard.GetTeamForegroundColor(player2Team);
					backgroundColor = Scoreboard.GetTeamBackgroundColor(player2Team);
					if (player2GamesWon < 4) {
						if (player2Team == CardController.Teams.Boston) {
							textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player2Team) + " lead World Series\n (" + player2GamesWon + " - " + player1GamesWon + ")";
						} else {
							textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player2Team) + " leads World Series\n (" + player2GamesWon + " - " + player1GamesWon + ")";
						}
					} else {
						textArea.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(player2Team) + " won World Series\n (" + player2GamesWon + " - " + player1GamesWon + ")";
					}
				}
				textArea.GetComponent<TextMeshProUGUI>().color = textColor;
				scoreboardPanel.GetComponent<Image>().color = backgroundColor;
			}


		}
	}

	/// <summary>
	/// Any value other than Player1 counts for Player2, and there is no cap, so counts past the
	/// threshold keep showing "won".
	/// </summary>
	public void AddGameWon(GameControlScript.Players player) {
		if (player == GameControlScript.Players.Player1) {
			player1GamesWon++;
		} else {
			player2GamesWon++;
		}
		UpdateDisplay();
	}

	public int GetGamesWon (GameControlScript.Players player) {
		int gamesWon = 0;
		if (player == GameControlScript.Players.Player1) {
			gamesWon = player1GamesWon;
		} else {
			gamesWon = player2GamesWon;
		}
		return gamesWon;
	}

	/// <summary>
	/// Sets one side's count directly and redraws; the value is not range-checked.
	/// </summary>
	public void SetGamesWon (GameControlScript.Players player, int gamesWon) {
		if (player == GameControlScript.Players.Player1) {
			player1GamesWon = gamesWon;
		} else {
			player2GamesWon = gamesWon;
		}
		UpdateDisplay();
	}

	public void ResetScores () {
		player1GamesWon = 0;
		player2GamesWon = 0;
		UpdateDisplay();
	}
	
	/// <summary>
	/// Both paths redraw, since ResetScores calls UpdateDisplay itself.
	/// </summary>
	public void Initialize (CardController.Teams player1Team, CardController.Teams player2Team, bool resetScores) {
		this.player1Team = player1Team;
		this.player2Team = player2Team;
		if (resetScores) {
			ResetScores();
		} else {
			UpdateDisplay();
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
