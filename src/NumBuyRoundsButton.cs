/*
 * Selects a difficulty whose label comes from the enum's Description text. What the two buttons do
 * depends on GameTypeButton's current type. In SoloStandard they step through all five values and
 * wrap around at the ends; in any other type they only switch between Normal and Easy. StartButton
 * reads the chosen value when the game is launched.
 */
using UnityEngine;
using UnityEngine.UI;

using System.ComponentModel;


public class NumBuyRoundsButton : MonoBehaviour
{

    /// <summary>
    /// The numbers matter: for SoloStandard, StartButton casts this value to int as numBuyRounds,
    /// so VeryHard gives 0 buy rounds and VeryEasy gives 4.
    /// </summary>
    public enum Difficulty
    {
        [Description("Very Hard")]
        VeryHard = 0,
        Hard = 1,
        Normal = 2,
        Easy = 3,
        [Description("Very Easy")]
        VeryEasy = 4
    }

    public GameObject audioSource;
    public GameObject gameTypeButton;

    Difficulty m_difficulty;

    public Difficulty difficulty
    {
        set
        {
            m_difficulty = value;

            Text txt = GetComponentInChildren<Text>();
            txt.text = GetDifficultyDescription(m_difficulty);
        }
        get
        {
            return m_difficulty;
        }
    }
    public static string GetDifficultyDescription(Difficulty value)
    {
        System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

        DescriptionAttribute[] attrs =
                       (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

        if (attrs != null && attrs.Length > 0)
            return attrs[0].Description;
        else
            return value.ToString();
    }

    public void IncrementButtonPressed()
    {

        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        GameTypeButton gameTypeCtrl = gameTypeButton.GetComponent<GameTypeButton>();

        // Incrementing moves toward harder by lowering the enum value, e.g. Normal (2) becomes
        // Hard (1). VeryHard (0) wraps around to VeryEasy (4).
        if (gameTypeCtrl.gameType == GameTypeButton.GameTypes.SoloStandard)
        {
            if (difficulty == Difficulty.VeryHard)
            {
                difficulty = Difficulty.VeryEasy;
            }
            else
            {
                difficulty--;
            }
        }
        else
        {
            // Outside SoloStandard only Normal and Easy are offered: any value other than Normal
            // becomes Normal, so a Hard value left by the two-player setup turns into Normal on
            // the first press.
            if (difficulty == Difficulty.Normal)
            {
                difficulty = Difficulty.Easy;
            }
            else
            {
                difficulty = Difficulty.Normal;
            }
        }

        
    }

    public void DecrementButtonPressed()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        GameTypeButton gameTypeCtrl = gameTypeButton.GetComponent<GameTypeButton>();

        // Decrementing raises the enum value, e.g. Normal (2) becomes Easy (3). VeryEasy wraps
        // around to VeryHard.
        if (gameTypeCtrl.gameType == GameTypeButton.GameTypes.SoloStandard)
        {
            if (difficulty == Difficulty.VeryEasy)
            {
                difficulty = Difficulty.VeryHard;
            }
            else
            {
                difficulty++;
            }
        }
        else
        {
            // Both buttons do the same thing here, so either one flips between Normal and Easy.
            if (difficulty == Difficulty.Normal)
            {
                difficulty = Difficulty.Easy;
            }
            else
            {
                difficulty = Difficulty.Normal;
            }
        }

    }

    // Use this for initialization
    void Start()
    {
        // Assigning through the property also writes the starting label.
        difficulty = Difficulty.Normal;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
