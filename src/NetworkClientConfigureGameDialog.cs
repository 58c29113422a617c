/*
 * Lets the joining player pick a team that differs from the host's and enables the game option
 * toggles. ShowDialog stores the host team, picks a default team and opens the dialog. The
 * increment and decrement buttons step through the four teams and skip the host's. Setting team
 * always rewrites the team button label, so the label follows every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkClientConfigureGameDialog : MonoBehaviour
{
    public MatchController matchController;
    
    public GameObject skipSeasonToggle;
    public GameObject teamButton;
    public Text titleText;
    public GameObject useExpansionsToggle;

    /// <summary>
    /// The team the host picked; the cycling below never lands on it.
    /// </summary>
    private CardController.Teams hostTeam;
    
	public GameObject audioSource;

    private CardController.Teams m_team;

    /// <summary>
    /// The setter updates both the stored value and the button caption through
    /// CardController.GetTeamDescription.
    /// </summary>
    public CardController.Teams team
    {
        get { return m_team; }
        set
        {
            m_team = value;
            teamButton.GetComponentInChildren<Text>(true).text = CardController.GetTeamDescription(team);
        }
    }
    
    public void IncrementButtonPressed()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        // Forward order is Boston, Los Angeles, New York, San Francisco, then back to Boston,
        // going one step further when the next team is the host's; e.g. from Boston with the host
        // on Los Angeles, the result is New York.
        switch(team)
        {
            case CardController.Teams.Boston:
                team = CardController.Teams.LosAngeles;
                if (hostTeam == CardController.Teams.LosAngeles)
                    team = CardController.Teams.NewYork;
                break;
            case CardController.Teams.LosAngeles:
                team = CardController.Teams.NewYork;
                if (hostTeam == CardController.Teams.NewYork)
                    team = CardController.Teams.SanFrancisco;
                break;
            case CardController.Teams.NewYork:
                team = CardController.Teams.SanFrancisco;
                if (hostTeam == CardController.Teams.SanFrancisco)
                    team = CardController.Teams.Boston;
                break;
            case CardController.Teams.SanFrancisco:
                team = CardController.Teams.Boston;
                if (hostTeam == CardController.Teams.Boston)
                    team = CardController.Teams.LosAngeles;
                break;
        }
    }

    public void DecrementButtonPressed()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        // Reverse of the increment order with the same skip; e.g. from Boston with the host on San
        // Francisco, the result is New York.
        switch(team)
        {
            case CardController.Teams.Boston:
                team = CardController.Teams.SanFrancisco;
                if (hostTeam == CardController.Teams.SanFrancisco)
                    team = CardController.Teams.NewYork;
                break;
            case CardController.Teams.LosAngeles:
                team = CardController.Teams.Boston;
                if (hostTeam == CardController.Teams.Boston)
                    team = CardController.Teams.SanFrancisco;
                break;
            case CardController.Teams.NewYork:
                team = CardController.Teams.LosAngeles;
                if (hostTeam == CardController.Teams.LosAngeles)
                    team = CardController.Teams.Boston;
                break;
            case CardController.Teams.SanFrancisco:
                team = CardController.Teams.NewYork;
                if (hostTeam == CardController.Teams.NewYork)
                    team = CardController.Teams.LosAngeles;
                break;
        }
    }
    
    public void ShowDialog(bool host, CardController.Teams hostTeam)
    {
        // Only the client's title shows both players' handles and records, read from
        // matchController, which must already hold both players.
        if( ! host)
        {
            titleText.text =
                matchController.localPlayer.playerHandle + " " + matchController.localPlayer.playerRecord + " vs. " +
                matchController.remotePlayer.playerHandle + " " + matchController.remotePlayer.playerRecord;
        }
        this.hostTeam = hostTeam;
        // The default is Boston, or Los Angeles when the host already has Boston.
        team = CardController.Teams.Boston;
        if (this.hostTeam == CardController.Teams.Boston)
            team = CardController.Teams.LosAngeles;
        
        skipSeasonToggle.GetComponent<Toggle>().interactable = true;
        // enable if the user has the expansions
        if (GameSettings.UserHasExpansions())
        {
            // The toggle is only ever enabled here and never disabled, so it keeps its earlier
            // state for users without expansions.
            useExpansionsToggle.GetComponent<Toggle>().interactable = true;
        }
        
        this.gameObject.SetActive(true);
    }
    
    public void OKButtonPressed()
    {
        // Only hides the dialog; the chosen team stays readable through the team property.
        this.gameObject.SetActive(false);
    }
}
