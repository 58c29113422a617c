/*
 * Lets the player pick a team with up and down buttons that step through four teams in a loop.
 * Each button knows the other team button and the player-count button. When two players are
 * selected, a step that would land on the other button's team skips one further, so the two never
 * match. Setting team also rewrites the button's child Text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamButton : MonoBehaviour {

	/// <summary>
	/// The setter also updates the child label, so every assignment in this class, including the
	/// ones in Start, refreshes the text.
	/// </summary>
	public CardController.Teams team
	{
		get
		{
			return m_team;
		}
		set
		{
			m_team = value;
			GetComponentInChildren<Text>().text = CardController.GetTeamDescription(team);
		}
	}

	public GameObject otherTeamButton;
	public GameObject numPlayersButton;

	CardController.Teams m_team;
	public GameObject audioSource;

	public void IncrementButtonPressed()
	{
		// Two players count as tournament mode, the only mode in which a duplicate team is
		// skipped.
		bool isTournamentMode = (numPlayersButton.GetComponent<NumPlayersButton>().numPlayers == 2);
		CardController.Teams otherTeam = otherTeamButton.GetComponent<TeamButton>().team;

		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);

		// Forward order is Boston, Los Angeles, New York, San Francisco, then back to Boston. For
		// example, from New York with the other button on San Francisco in tournament mode, the
		// step lands on San Francisco and then skips to Boston.
		switch(team)
		{
			case CardController.Teams.Boston:
			{
				team = CardController.Teams.LosAngeles;
				if (isTournamentMode && otherTeam == CardController.Teams.LosAngeles )
				{
					team = CardController.Teams.NewYork;
				}
				break;
			}
			case CardController.Teams.LosAngeles:
			{
				team = CardController.Teams.NewYork;
				if (isTournamentMode && otherTeam == CardController.Teams.NewYork )
				{
					team = CardController.Teams.SanFrancisco;
				}
				break;
			}
			case CardController.Teams.NewYork:
			{
				team = CardController.Teams.SanFrancisco;
				if (isTournamentMode && otherTeam == CardController.Teams.SanFrancisco )
				{
					team = CardController.Teams.Boston;
				}
				break;
			}
			case CardController.Teams.SanFrancisco:
			{
				team = CardController.Teams.Boston;
				if (isTournamentMode && otherTeam == CardController.Teams.Boston )
				{
					team = CardController.Teams.LosAngeles;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Same as IncrementButtonPressed in the reverse order. For example, from Los Angeles with the
	/// other button on Boston in tournament mode, the step goes to Boston and then skips on to San
	/// Francisco.
	/// </summary>
	public void DecrementButtonPressed()
	{
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
		bool isTournamentMode = (numPlayersButton.GetComponent<NumPlayersButton>().numPlayers == 2);
		CardController.Teams otherTeam = otherTeamButton.GetComponent<TeamButton>().team;

		switch(team)
		{
			case CardController.Teams.Boston:
			{
				team = CardController.Teams.SanFrancisco;
				if (isTournamentMode && otherTeam == CardController.Teams.SanFrancisco )
				{
					team = CardController.Teams.NewYork;
				}
				break;
			}
			case CardController.Teams.LosAngeles:
			{
				team = CardController.Teams.Boston;
				if (isTournamentMode && otherTeam == CardController.Teams.Boston )
				{
					team = CardController.Teams.SanFrancisco;
				}
				break;
			}
			case CardController.Teams.NewYork:
			{
				team = CardController.Teams.LosAngeles;
				if (isTournamentMode && otherTeam == CardController.Teams.LosAngeles )
				{
					team = CardController.Teams.Boston;
				}
				break;
			}
			case CardController.Teams.SanFrancisco:
			{
				team = CardController.Teams.NewYork;
				if (isTournamentMode && otherTeam == CardController.Teams.NewYork )
				{
					team = CardController.Teams.LosAngeles;
				}
				break;
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Defaults to Boston, or Los Angeles if the other button already holds Boston. This
		// applies in any player count. If the other button's Start has not run yet, its team is
		// whatever m_team holds by default.
		team = CardController.Teams.Boston;
		CardController.Teams otherTeam = otherTeamButton.GetComponent<TeamButton>().team;
		if (otherTeam == CardController.Teams.Boston)
		{
			team = CardController.Teams.LosAngeles;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
