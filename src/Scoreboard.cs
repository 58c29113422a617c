/*
 * Keeps the home and visiting run totals for one game and draws them on two score counters and two
 * team panels. Player1 and Player2 are mapped onto the home and visiting sides by comparing with
 * GameControlScript.homeTeam, read from gameController on every call. Each score change updates
 * the int field first and then starts the matching Counter.SetValue coroutine with the new total,
 * so the display follows the field. The static color lookups style this board's panels and are
 * also used by SeriesScoreboard.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Scoreboard : MonoBehaviour {
	public GameObject visitingTeamPanel;
	public GameObject homeTeamPanel;
	public GameObject visitingTeamText;
	public GameObject homeTeamText;
	public GameObject homeTeamScoreIndicator;
	public GameObject visitingTeamScoreIndicator;
	public GameObject gameController;
	public int homeScore;
	public int visitorScore;
	/// <summary>
	/// If homeTeam is Player1, Player1 owns homeScore; otherwise Player1 is the visitor. Example:
	/// homeTeam Player2, home 3, visitor 5 gives 5.
	/// </summary>
	public int GetPlayer1Score() {
		int score = 0;
		if (gameController.GetComponent<GameControlScript>().homeTeam == GameControlScript.Players.Player1) {
			score = homeScore;
		} else {
			score = visitorScore;
		}
		return score;
	}
	/// <summary>
	/// The mirror of GetPlayer1Score: with homeTeam Player1 and home 3, visitor 5, Player2 gets 5.
	/// </summary>
	public int GetPlayer2Score() {
		int score = 0;
		if (gameController.GetComponent<GameControlScript>().homeTeam == GameControlScript.Players.Player1) {
			score = visitorScore;
		} else {
			score = homeScore;
		}
		return score;
	}
	/// <summary>
	/// Any value other than Player1 is treated as Player2.
	/// </summary>
	public int GetPlayerScore(GameControlScript.Players team) {
		int score = 0;
		if (team == GameControlScript.Players.Player1) {
			score = GetPlayer1Score();
		} else {
			score = GetPlayer2Score();
		}
		return score;
	}
	/// <summary>
	/// Each listed team gets one opaque color; a team outside these cases keeps the default
	/// Color32, whose components, alpha included, are all zero.
	/// </summary>
	public static Color32 GetTeamBackgroundColor (CardController.Teams team) {
		Color32 backgroundColor = new Color32();
		switch (team) {
		case CardController.Teams.Boston:
			backgroundColor = new Color32(220, 51, 26, 255); // BL Red background
			break;
		case CardController.Teams.LosAngeles:
			backgroundColor = new Color32(72, 107, 155, 255); // TP background
			break;
		case CardController.Teams.NewYork:
			backgroundColor = new Color32(85, 81, 94, 255); // RR background
			break;
		case CardController.Teams.FreeAgents:
			backgroundColor = new Color32(255, 255, 255, 255); // FA background
			break;
		case CardController.Teams.SanFrancisco:
			backgroundColor = new Color32(40, 37, 33, 255); // JP background
			break;
		case CardController.Teams.None:
			backgroundColor = new Color32(0, 0, 0, 255);
			break;
		}
		return backgroundColor;
	}
	/// <summary>
	/// Built as Color32 but returned as Color, so Unity's implicit conversion scales each 0–255
	/// component to 0–1 (255 becomes 1.0).
	/// </summary>
	public static Color GetTeamForegroundColor (CardController.Teams team) {
		Color32 foregroundColor = new Color32();
		switch (team) {
		case CardController.Teams.Boston:
			foregroundColor = new Color32(41, 40, 56, 255); // BL Red foreground
			break;
		case CardController.Teams.LosAngeles:
			foregroundColor = new Color32(254, 253, 251, 255); // TP foreground
			break;
		case CardController.Teams.NewYork:
			foregroundColor = new Color32(255, 255, 255, 255); // RR foreground
			break;
		case CardController.Teams.FreeAgents:
			foregroundColor = new Color32(0, 0, 0, 255); // FA foreground
			break;
		case CardController.Teams.SanFrancisco:
			foregroundColor = new Color32(234, 90, 50, 255); // JP foreground
			break;
		case CardController.Teams.None:
			foregroundColor = new Color32(0, 0, 0, 255);
			break;
		}
		return foregroundColor;
	}
	/// <summary>
	/// Adds to whichever side team plays, then animates that counter to the new total, not to the
	/// delta. Example: homeScore 2, AddRuns(home side, 3) makes 5 and calls SetValue(5). numRuns is
	/// not checked, so a negative value lowers the score.
	/// </summary>
	public void AddRuns (GameControlScript.Players team, int numRuns) {
		if (team == gameController.GetComponent<GameControlScript>().homeTeam) {
			homeScore = homeScore + numRuns;
			StartCoroutine(homeTeamScoreIndicator.GetComponent<Counter>().SetValue(homeScore));
		} else {
			visitorScore = visitorScore + numRuns;
			StartCoroutine(visitingTeamScoreIndicator.GetComponent<Counter>().SetValue(visitorScore));
		}
	}
	/// <summary>
	/// Like AddRuns but replaces the total instead of adding to it.
	/// </summary>
	public void SetScore (GameControlScript.Players team, int value) {
		if (team == gameController.GetComponent<GameControlScript>().homeTeam) {
			homeScore = value;
			StartCoroutine(homeTeamScoreIndicator.GetComponent<Counter>().SetValue(homeScore));
		} else {
			visitorScore = value;
			StartCoroutine(visitingTeamScoreIndicator.GetComponent<Counter>().SetValue(visitorScore));
		}
	}
	/// <summary>
	/// Takes scores by player and routes them to home and visiting by homeTeam; both counters are
	/// restarted even if a value did not change.
	/// </summary>
	public void SetScores (int player1Score, int player2Score) {
		if (gameController.GetComponent<GameControlScript>().homeTeam == GameControlScript.Players.Player1) {
			homeScore = player1Score;
			visitorScore = player2Score;
		} else {
			homeScore = player2Score;
			visitorScore = player1Score;
		}
		StartCoroutine(homeTeamScoreIndicator.GetComponent<Counter>().SetValue(homeScore));
		StartCoroutine(visitingTeamScoreIndicator.GetComponent<Counter>().SetValue(visitorScore));
	}
	/// <summary>
	/// The player fills the home side when it matches homeTeam and the visiting side otherwise. Both totals
	/// are zeroed, but only that one side's counter is reset.
	/// </summary>
	public void Initialize (GameControlScript.Players player, CardController.Teams team) {
		visitorScore = 0;
		homeScore = 0;
		if (player != gameController.GetComponent<GameControlScript>().homeTeam) {
			visitingTeamText.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(team);
			visitingTeamPanel.GetComponent<Image>().color = GetTeamBackgroundColor(team);
			visitingTeamText.GetComponent<TextMeshProUGUI>().color = GetTeamForegroundColor(team);
			StartCoroutine(visitingTeamScoreIndicator.GetComponent<Counter>().SetValue(0));
		} else {
			homeTeamText.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(team);
			homeTeamPanel.GetComponent<Image>().color = GetTeamBackgroundColor(team);
			homeTeamText.GetComponent<TextMeshProUGUI>().color = GetTeamForegroundColor(team);
			StartCoroutine(homeTeamScoreIndicator.GetComponent<Counter>().SetValue(0));
		}
	}
	/// <summary>
	/// Labels and colors are always set for both sides; scores and counters are zeroed only when
	/// resetScores is true, so a resumed game keeps its totals.
	/// </summary>
	public void Initialize (CardController.Teams visitingTeam, CardController.Teams homeTeam, bool resetScores) {
		visitingTeamText.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(visitingTeam);
		homeTeamText.GetComponent<TextMeshProUGUI>().text = CardController.GetTeamDescription(homeTeam);
		homeTeamPanel.GetComponent<Image>().color = GetTeamBackgroundColor(homeTeam);
		visitingTeamPanel.GetComponent<Image>().color = GetTeamBackgroundColor(visitingTeam);
		homeTeamText.GetComponent<TextMeshProUGUI>().color = GetTeamForegroundColor(homeTeam);
		visitingTeamText.GetComponent<TextMeshProUGUI>().color = GetTeamForegroundColor(visitingTeam);
		if (resetScores) {
			visitorScore = 0;
			homeScore = 0;
			StartCoroutine(homeTeamScoreIndicator.GetComponent<Counter>().SetValue(0));
			StartCoroutine(visitingTeamScoreIndicator.GetComponent<Counter>().SetValue(0));
		}
	}
}
