/*
 * Picks the full-size screen layout at startup and gives other scripts access to its objects.
 * Awake activates the normal free-agent deck, free-agent hand and both player hands, and
 * deactivates their small-screen versions. The getters return only the full-size objects and
 * highlighters. The small-screen fields are switched off in Awake and are not otherwise used in
 * this class. HandController uses GetHand to reach Player2's hand when updating its card count.
 */
using UnityEngine;

public class LayoutManager : MonoBehaviour
{
    public GameObject freeAgentBuyDeck;
    public GameObject smallScreenFreeAgentBuyDeck;
    public GameObject freeAgentHand;
    public GameObject smallScreenFreeAgentHand;
    public GameObject player1Hand;
    public GameObject player1SmallScreenHand;
    public GameObject player2Hand;
    public GameObject player2SmallScreenHand;
    public GameObject handCard3ImmediateActionHighlighter;
    public GameObject handCard3PlayerTypeHighlighter;
    public GameObject player1Card1PinchHitterHighlighter;
    public GameObject revenueHighlighter;
    public GameObject costHighlighter;
    public GameObject smallHandCard3ImmediateActionHighlighter;
    public GameObject smallHandCard3PlayerTypeHighlighter;
    public GameObject smallHandPlayer1Card1PinchHitterHighlighter;
    public GameObject smallRevenueHighlighter;
    public GameObject smallCostHighlighter;

    public GameObject GetCostHighlighter()
    {
        return this.costHighlighter;
    }

    public GameObject GetRevenueHighlighter()
    {
        return this.revenueHighlighter;
    }

    public GameObject GetPlayer1Card1PinchHitterHighlighter()
    {
        return this.player1Card1PinchHitterHighlighter;
    }

    public GameObject GetHandCard3ImmediateActionHighlighter()
    {
        return this.handCard3ImmediateActionHighlighter;
    }

    public GameObject GetHandCard3PlayerTypeHighlighter()
    {
        return this.handCard3PlayerTypeHighlighter;
    }

    public GameObject GetFreeAgentBuyDeck()
    {
        return this.freeAgentBuyDeck;
    }

    public GameObject GetFreeAgentHand()
    {
        return this.freeAgentHand;
    }

    /// <summary>
    /// Player1 gets player1Hand, and every other value gets player2Hand.
    /// </summary>
    public GameObject GetHand(GameControlScript.Players player)
    {
        if (player == GameControlScript.Players.Player1)
        {
            return this.player1Hand;
        }
        else
        {
            return this.player2Hand;
        }
    }

    /// <summary>
    /// Runs before Start, so the full-size objects are active and the small-screen ones inactive
    /// before other scripts look them up.
    /// </summary>
    void Awake()
    {
        freeAgentBuyDeck.SetActive(true);
        freeAgentHand.SetActive(true);
        player1Hand.SetActive(true);
        player2Hand.SetActive(true);
        smallScreenFreeAgentBuyDeck.SetActive(false);
        smallScreenFreeAgentHand.SetActive(false);
        player1SmallScreenHand.SetActive(false);
        player2SmallScreenHand.SetActive(false);
    }

    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
	{
	}
}
