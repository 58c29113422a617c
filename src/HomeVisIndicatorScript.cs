/*
 * Every frame, sets this marker's texture from the team of the assigned player's deck and from
 * whether that player is currently the home team. Home uses the even entries of textures and
 * visiting uses the odd ones, so eight textures are needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeVisIndicatorScript : MonoBehaviour
{
    public GameControlScript.Players player;
    public GameObject gameController;
    public Texture[] textures;
    public GameObject player1Deck;
	public GameObject player2Deck;

	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (player == gameController.GetComponent<GameControlScript>().homeTeam)
        {
            // Player1 reads player1Deck. Any other value reads player2Deck.
            DeckController deck = player == GameControlScript.Players.Player1 ? player1Deck.GetComponent<DeckController>() : player2Deck.GetComponent<DeckController>();
            // Home textures: Boston 0, LosAngeles 2, NewYork 4, SanFrancisco 6, and any other team
            // falls back to Boston's 0.
            switch (deck.team)
            {
                case CardController.Teams.Boston:
                    GetComponent<Renderer>().material.mainTexture = textures[0];
                    break;
                case CardController.Teams.LosAngeles:
                    GetComponent<Renderer>().material.mainTexture = textures[2];
                    break;
                case CardController.Teams.NewYork:
                    GetComponent<Renderer>().material.mainTexture = textures[4];
                    break;
                case CardController.Teams.SanFrancisco:
                    GetComponent<Renderer>().material.mainTexture = textures[6];
                    break;
                default:
                    GetComponent<Renderer>().material.mainTexture = textures[0];
                    break;
            }
        }
        else
        {
            DeckController deck = player == GameControlScript.Players.Player1 ? player1Deck.GetComponent<DeckController>() : player2Deck.GetComponent<DeckController>();
            // Visiting textures are the home index plus one. For example, Player2 visiting as
            // NewYork gets textures[5], and unlisted teams get textures[1].
            switch (deck.team)
            {
                case CardController.Teams.Boston:
                    GetComponent<Renderer>().material.mainTexture = textures[1];
                    break;
                case CardController.Teams.LosAngeles:
                    GetComponent<Renderer>().material.mainTexture = textures[3];
                    break;
                case CardController.Teams.NewYork:
                    GetComponent<Renderer>().material.mainTexture = textures[5];
                    break;
                case CardController.Teams.SanFrancisco:
                    GetComponent<Renderer>().material.mainTexture = textures[7];
                    break;
                default:
                    GetComponent<Renderer>().material.mainTexture = textures[1];
                    break;
            }
        }
    }
}
