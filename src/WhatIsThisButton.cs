/*
 * Shows the help panel for the game type currently selected on the game type button; the exit
 * button hides all four help panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhatIsThisButton : MonoBehaviour
{
    public GameObject soloStandardGameHelp;
    public GameObject soloAIGameHelp;
    public GameObject hotSeatGameHelp;
    public GameObject networkGameHelp;
    
    public GameObject numPlayersButton;
    public GameObject gameTypeButton;
    
    public void ButtonPressed()
    {
        // Each branch reads gameType again from the same component; a type outside these four
        // opens nothing.
        if (gameTypeButton.GetComponent<GameTypeButton>().gameType == GameTypeButton.GameTypes.SoloStandard)
        {
            soloStandardGameHelp.SetActive(true);
        }
        else if (gameTypeButton.GetComponent<GameTypeButton>().gameType == GameTypeButton.GameTypes.SoloAI)
        {
            soloAIGameHelp.SetActive(true);
        }
        else if (gameTypeButton.GetComponent<GameTypeButton>().gameType == GameTypeButton.GameTypes.Hotseat)
        {
            hotSeatGameHelp.SetActive(true);
        }
        else if (gameTypeButton.GetComponent<GameTypeButton>().gameType == GameTypeButton.GameTypes.Network)
        {
            networkGameHelp.SetActive(true);
        }
    }
    
    public void ExitButtonPressed()
    {
        // All four panels are hidden no matter which one was shown, so none stays open after the
        // game type changes.
        soloStandardGameHelp.SetActive(false);
        hotSeatGameHelp.SetActive(false);
        soloAIGameHelp.SetActive(false);
        networkGameHelp.SetActive(false);
    }
}
