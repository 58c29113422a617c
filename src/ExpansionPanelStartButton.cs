/*
 * Reads the state of five ExpansionEnabledButton components and passes one flag per expansion to
 * StartButton.LaunchGame, which stores the flags in GameSettings and loads the game scene.
 */
using UnityEngine;

public class ExpansionPanelStartButton : MonoBehaviour
{

    /// <summary>
    /// This object must carry the StartButton whose LaunchGame receives the flags.
    /// </summary>
    public GameObject configStartButton;
    public GameObject expansion1Button;
    public GameObject expansion2Button;
    public GameObject expansion3Button;
    public GameObject expansion4Button;
    public GameObject expansion5Button;

    public void ButtonPressed()
    {
        // Each flag starts false and becomes true only when its button's state is Enabled.
        bool e1Enabled = false;
        if (expansion1Button.GetComponent<ExpansionEnabledButton>().state == ExpansionEnabledButton.ExpansionEnabledStates.Enabled)
        {
            e1Enabled = true;
        }

        bool e2Enabled = false;
        if (expansion2Button.GetComponent<ExpansionEnabledButton>().state == ExpansionEnabledButton.ExpansionEnabledStates.Enabled)
        {
            e2Enabled = true;
        }

        bool e3Enabled = false;
        if (expansion3Button.GetComponent<ExpansionEnabledButton>().state == ExpansionEnabledButton.ExpansionEnabledStates.Enabled)
        {
            e3Enabled = true;
        }

        bool e4Enabled = false;
        if (expansion4Button.GetComponent<ExpansionEnabledButton>().state == ExpansionEnabledButton.ExpansionEnabledStates.Enabled)
        {
            e4Enabled = true;
        }

        bool e5Enabled = false;
        if (expansion5Button.GetComponent<ExpansionEnabledButton>().state == ExpansionEnabledButton.ExpansionEnabledStates.Enabled)
        {
            e5Enabled = true;
        }

        // The arguments go in expansion 1 to 5 order, matching LaunchGame's expansion1Used to
        // expansion5Used parameters.
        configStartButton.GetComponent<StartButton>().LaunchGame(e1Enabled, e2Enabled, e3Enabled, e4Enabled, e5Enabled);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
