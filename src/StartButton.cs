/*
 * Turns the setup screen choices into GameSettings values and loads the GamePlay scene.
 * ButtonPressed either opens the expansion dialog, whose start button later calls LaunchGame with
 * one flag per expansion, or calls LaunchGame at once with every expansion off. LaunchGame fills
 * in the player count, game type, both teams, buy rounds, skip-preseason and AI difficulty, then
 * the expansion flags. It then hides the setup dialogs, shows the please-wait dialog and requests
 * the scene load; GameSettings marks itself DontDestroyOnLoad, so the values carry into the new
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour
{
    public GameObject numPlayersButton;
    public GameObject gameTypeButton;
    public GameObject player1TeamButton;
    public GameObject player2TeamButton;
    public GameObject gameSettings;
    public GameObject numBuyRoundsButton;
    public GameObject configDialog;
    public GameObject pleaseWaitDialog;
    public GameObject configureToolbarUI;
    public GameObject audioSource;
    public GameObject skipPreseasonToggle;
    public GameObject expansionSelectionDialog;


    public void LaunchGame(bool expansion1Used, bool expansion2Used, bool expansion3Used, bool expansion4Used, bool expansion5Used)
    {

        // All of these writes go to the same GameSettings component on the gameSettings object.
        gameSettings.GetComponent<GameSettings>().launchType = GameSettings.LaunchTypes.StartNew;
        gameSettings.GetComponent<GameSettings>().numPlayers = numPlayersButton.GetComponent<NumPlayersButton>().numPlayers;
        gameSettings.GetComponent<GameSettings>().gameType = gameTypeButton.GetComponent<GameTypeButton>().gameType;

        // In a Network game player 1 has no team chosen here and gets Teams.None.
        if (gameSettings.GetComponent<GameSettings>().gameType != GameTypeButton.GameTypes.Network)
        {
            gameSettings.GetComponent<GameSettings>().player1team = player1TeamButton.GetComponent<TeamButton>().team;
        }
        else
        {
            gameSettings.GetComponent<GameSettings>().player1team = CardController.Teams.None;
        }

        // Player 2's team depends on the type: Hotseat takes the second team button, Network gets
        // None, SoloStandard gets FreeAgents, and SoloAI gets a random opponent.
        if (gameSettings.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.Hotseat)
        {
            gameSettings.GetComponent<GameSettings>().player2team = player2TeamButton.GetComponent<TeamButton>().team;
        }
        else if (gameSettings.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.Network)
        {
            gameSettings.GetComponent<GameSettings>().player2team = CardController.Teams.None;
        }
        else if (gameSettings.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.SoloStandard)
        {
            gameSettings.GetComponent<GameSettings>().player2team = CardController.Teams.FreeAgents;
        }
        else
        {
            // The pool holds every Teams value except None and player 1's team, so FreeAgents can
            // be drawn too. For example, with six values and player 1 on a real team, the pool
            // holds four; the int Random.Range excludes its maximum, so rand runs from 0 to 3.
            System.Collections.ArrayList tmp = new System.Collections.ArrayList();
            foreach (CardController.Teams team in System.Enum.GetValues(typeof(CardController.Teams)))
            {
                if (team != gameSettings.GetComponent<GameSettings>().player1team && team != CardController.Teams.None)
                {
                    tmp.Add(team);
                }
            }
            int rand = Random.Range(0, tmp.Count);
            gameSettings.GetComponent<GameSettings>().player2team = (CardController.Teams)tmp[rand];
        }

        // The default is 0 buy rounds; only the branches below raise it.
        gameSettings.GetComponent<GameSettings>().numBuyRounds = 0;
        if (gameSettings.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.SoloStandard || gameSettings.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.SoloAI)
        {
            if (gameSettings.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.SoloStandard)
            {
                // The difficulty enum value is the buy-round count, e.g. Normal gives 2 and
                // VeryEasy gives 4. Preseason is always skipped for SoloStandard.
                gameSettings.GetComponent<GameSettings>().numBuyRounds = (int)numBuyRoundsButton.GetComponent<NumBuyRoundsButton>().difficulty;
                gameSettings.GetComponent<GameSettings>().skipPreseason = true;
            }
            else
            {
                // Only Normal and Easy are mapped. Any other value, such as a Hard left by the
                // two-player setup, leaves aiDifficulty at whatever GameSettings already held.
                if (numBuyRoundsButton.GetComponent<NumBuyRoundsButton>().difficulty == NumBuyRoundsButton.Difficulty.Normal)
                {
                    gameSettings.GetComponent<GameSettings>().aiDifficulty = GameControlScript.AIDifficulty.Normal;
                }
                else if (numBuyRoundsButton.GetComponent<NumBuyRoundsButton>().difficulty == NumBuyRoundsButton.Difficulty.Easy)
                {
                    gameSettings.GetComponent<GameSettings>().aiDifficulty = GameControlScript.AIDifficulty.Easy;
                }

                // Skipping preseason sets 6 buy rounds; playing it sets 0.
                if (skipPreseasonToggle.GetComponent<Toggle>().isOn)
                {
                    gameSettings.GetComponent<GameSettings>().numBuyRounds = 6;
                    gameSettings.GetComponent<GameSettings>().skipPreseason = true;
                }
                else
                {
                    gameSettings.GetComponent<GameSettings>().numBuyRounds = 0;
                    gameSettings.GetComponent<GameSettings>().skipPreseason = false;
                }
            }
        }
        else if (gameSettings.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.Hotseat && skipPreseasonToggle.GetComponent<Toggle>().isOn)
        {
            // Hotseat with the toggle on gets the same 6 rounds as SoloAI; Network, and Hotseat
            // with the toggle off, fall through to 0 rounds with preseason kept.
            gameSettings.GetComponent<GameSettings>().numBuyRounds = 6;
            gameSettings.GetComponent<GameSettings>().skipPreseason = true;
        }
        else
        {
            gameSettings.GetComponent<GameSettings>().numBuyRounds = 0;
            gameSettings.GetComponent<GameSettings>().skipPreseason = false;
        }

        gameSettings.GetComponent<GameSettings>().expansion1Used = expansion1Used;
        gameSettings.GetComponent<GameSettings>().expansion2Used = expansion2Used;
        gameSettings.GetComponent<GameSettings>().expansion3Used = expansion3Used;
        gameSettings.GetComponent<GameSettings>().expansion4Used = expansion4Used;
        gameSettings.GetComponent<GameSettings>().expansion5Used = expansion5Used;

        // Every setup dialog is hidden and the please-wait dialog is shown before the scene load
        // is requested.
        expansionSelectionDialog.SetActive(false);
        configDialog.gameObject.SetActive(false);
        configureToolbarUI.gameObject.SetActive(false);

        pleaseWaitDialog.gameObject.SetActive(true);

        SceneManager.LoadScene("GamePlay");
    }

    public void ButtonPressed()
    {
        // UserHasExpansions returns true, so only the game type decides: every type except Network
        // goes through the expansion dialog first.
        if (GameSettings.UserHasExpansions() && gameTypeButton.GetComponent<GameTypeButton>().gameType != GameTypeButton.GameTypes.Network)
        {        
            configDialog.gameObject.SetActive(false);
            expansionSelectionDialog.SetActive(true);
        } else
        {
            // A Network game starts with every expansion turned off.
            LaunchGame(false, false, false, false, false);
        }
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
