/*
 * Holds the chosen match settings so they outlast the scene load. One static instance is kept:
 * when a second copy is enabled, the older object is destroyed, and Start marks the survivor with
 * DontDestroyOnLoad.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
    public enum LaunchTypes
    {
        StartNew,
        Resume
    }

    public LaunchTypes launchType;
    public int numPlayers;
    public CardController.Teams player1team;
    public CardController.Teams player2team;
    public int numBuyRounds;
    public bool skipPreseason;
    public GameControlScript.AIDifficulty aiDifficulty;

    public bool expansion1Used;
    public bool expansion2Used;
    public bool expansion3Used;
    public bool expansion4Used;
    public bool expansion5Used;
    public GameTypeButton.GameTypes gameType;


    public static GameSettings instance;

    protected virtual void OnEnable()
    {
        // The newest enabled copy wins; the previous instance's whole GameObject is destroyed at
        // once.
        if (instance != null && instance != this)
        {
            Debug.LogWarning("Scene already contains a " + typeof(GameSettings).Name + ", destroying the old one...");
            DestroyImmediate(instance.gameObject);
        }

        instance = this;
    }

    /// <summary>
    /// This returns true, so StartButton offers the expansion dialog for every game type except
    /// Network.
    /// </summary>
    public static bool UserHasExpansions()
    {
        return true;
    }

    // Use this for initialization
    void Start ()
    {
        DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
