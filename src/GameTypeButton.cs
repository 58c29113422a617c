/*
 * Selects the game type and rearranges the setup panels to match it. NumPlayersButton sets
 * numPlayers, which picks a default type and shows or hides the buy-rounds area, the
 * skip-preseason toggle and the player areas. ButtonPushed then switches between SoloAI and
 * SoloStandard for one player, or between Network and Hotseat for two. Setting gameType refreshes
 * the label from the enum's Description text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.ComponentModel;

public class GameTypeButton : MonoBehaviour
{
    public GameObject numBuyRoundsArea;
    public GameObject audioSource;
    public GameObject skipPreseasonToggle;
    public GameObject player1Area;
    public GameObject player2Area;
    public enum GameTypes
    {
        [Description("vs AI")]
        SoloAI = 0,
        [Description("Standard")]
        SoloStandard = 1,
        Hotseat = 2,
        [Description("Online")]
        Network = 3
    }

    int m_numBuyRounds;
    int m_numPlayers;
    GameTypes m_gameType;

    public int numPlayers
    {
        set
        {
            m_numPlayers = value;
            // With one player the type starts as SoloAI, with the difficulty area shown and set to
            // Normal. Any count other than 1 or 2 only stores the number.
            if (m_numPlayers == 1)
            {
                gameType = GameTypes.SoloAI;
                numBuyRoundsArea.SetActive(true);
                numBuyRoundsArea.GetComponentInChildren<NumBuyRoundsButton>().difficulty = NumBuyRoundsButton.Difficulty.Normal;
                skipPreseasonToggle.SetActive(true);
            }
            else if (m_numPlayers == 2)
            {
                // With two players the type starts as Network, and the difficulty area, skip
                // toggle and both player areas are hidden.
                gameType = GameTypes.Network;
                numBuyRoundsArea.GetComponentInChildren<NumBuyRoundsButton>().difficulty = NumBuyRoundsButton.Difficulty.Hard;
                numBuyRoundsArea.SetActive(false);
                skipPreseasonToggle.SetActive(false);
                player1Area.SetActive(false);
                player2Area.SetActive(false); 
            }
        }
        get
        {
            return m_numPlayers;
        }
    }

    public GameTypes gameType
    {
        set
        {
            m_gameType = value;

            Text txt = GetComponentInChildren<Text>();
            txt.text = GetGameTypeDescription(gameType);
        }
        get
        {
            return m_gameType;
        }
    }
    public static string GetGameTypeDescription(GameTypes gameType)
    {
        // Finds the enum field by name and reads its DescriptionAttribute, falling back to the
        // name itself. For example, SoloAI shows "vs AI", while Hotseat has no attribute and shows
        // "Hotseat".
        System.Reflection.FieldInfo fi = gameType.GetType().GetField(gameType.ToString());

        DescriptionAttribute[] attrs =
                       (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

        if (attrs != null && attrs.Length > 0)
            return attrs[0].Description;
        else
            return gameType.ToString();
    }

    public void ButtonPushed()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        if (numPlayers == 1)
        {
            if (gameType == GameTypes.SoloStandard)
            {
                // Going back to SoloAI resets the difficulty to Normal; the difficulty area is
                // already active from the one-player setup.
                gameType = GameTypes.SoloAI;
                numBuyRoundsArea.GetComponentInChildren<NumBuyRoundsButton>().difficulty = NumBuyRoundsButton.Difficulty.Normal;
                skipPreseasonToggle.SetActive(true);
            } else
            {
                // The skip toggle is hidden because StartButton sets skipPreseason to true for
                // SoloStandard whatever the toggle says.
                gameType = GameTypes.SoloStandard;
                numBuyRoundsArea.SetActive(true);
                numBuyRoundsArea.GetComponentInChildren<NumBuyRoundsButton>().difficulty = NumBuyRoundsButton.Difficulty.Normal;
                skipPreseasonToggle.SetActive(false); 
            }
        } else if (numPlayers == 2)
        {
            if (gameType == GameTypes.Network)
            {
                // Hotseat needs both team areas. Network hides them again, since StartButton gives
                // both players Teams.None there.
                gameType = GameTypes.Hotseat;
                skipPreseasonToggle.SetActive(true);
                player1Area.SetActive(true);
                player2Area.SetActive(true);
            } else
            {
                gameType = GameTypes.Network;
                skipPreseasonToggle.SetActive(false);
                player1Area.SetActive(false);
                player2Area.SetActive(false);
            }
        }

    }

    // Use this for initialization
    void Start()
    {
        // Shows the SoloAI label at start; a later numPlayers assignment sets the type again.
        gameType = GameTypes.SoloAI;
    }
}
