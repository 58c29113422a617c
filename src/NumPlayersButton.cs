/*
 * Switches between one and two players. The numPlayers setter shows the player areas, gives player
 * 2 a default team that differs from player 1's, writes the count on the label, and passes the
 * count to GameTypeButton, which resets the game type and its panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumPlayersButton : MonoBehaviour {
    public GameObject gameTypeButton;
    public GameObject player1Area;
    public GameObject player2Area;
    public GameObject player1TeamButton;
    public GameObject audioSource;

    int p_numPlayers;

    public int numPlayers
    {
        set
        {
            print("Old p_numPlayers = " + p_numPlayers);
            print("Setting p_numPlayers to " + value);
            p_numPlayers = value;
            print("New p_numPlayers = " + p_numPlayers);
            if (p_numPlayers == 1)
            {
                player1Area.SetActive(true);
                player2Area.SetActive(false); 
            } else
            {
                player2Area.SetActive(true);
                // Player 2 defaults to LosAngeles, or to Boston when player 1 already has
                // LosAngeles, so the two teams never start out the same.
                if (player1TeamButton.GetComponent<TeamButton>().team != CardController.Teams.LosAngeles)
                {
                    player2Area.GetComponentInChildren<TeamButton>().team = CardController.Teams.LosAngeles;
                } else
                {
                    player2Area.GetComponentInChildren<TeamButton>().team = CardController.Teams.Boston;
                }
            }
            Text txt = GetComponentInChildren<Text>();
            txt.text = p_numPlayers.ToString();
            // This is passed on last, so GameTypeButton's panel changes win: for two players it
            // picks Network and hides both player areas, including the player2Area activated just
            // above.
            gameTypeButton.GetComponent<GameTypeButton>().numPlayers = p_numPlayers;
        }
        get
        {
            return (p_numPlayers);
        }
    }

    public void ButtonPushed()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        if (numPlayers == 1)
        {
            numPlayers = 2;
        } else
        {
            numPlayers = 1;
        }
    }

    // Use this for initialization
    void Start () {
        // Going through the setter makes the first label, panel and game type setup match one
        // player.
        numPlayers = 1;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
