/*
 * Tracks the two NetworkPlayer objects of a two-player match by listening for player start,
 * local-start and destroy notifications. Every started player goes into players. The local-start
 * handler also fills in the local player's handle, win-loss record and net play version from saved
 * preferences. Once the local player is known and at least two players have started, Configure
 * picks the remote player, decides host and client from which side is the server, and posts
 * MatchReady. The getters map the host to Player1 and the client to Player2. They dereference the
 * stored players, so they need a configured match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class MatchController : MonoBehaviour
{
    /// <summary>
    /// Notification name that Configure posts once the local, remote, host and client players are
    /// all assigned.
    /// </summary>
    public const string MatchReady = "MatchController.Ready";
    
    public NetworkPlayer localPlayer;
    public NetworkPlayer remotePlayer;
    
    // Only set on HOST
    public NetworkPlayer hostPlayer;    
    // Only set on client
    public NetworkPlayer clientPlayer;

    /// <summary>
    /// Every player that posted its start notification, the local one included; Configure searches
    /// it for the remote player.
    /// </summary>
    public List<NetworkPlayer> players = new List<NetworkPlayer>();
    
    /// <summary>
    /// True once Configure has found a remote player while the local one is present; destroying
    /// either makes it false again.
    /// </summary>
    public bool IsReady 
    {
        get
        {
            return localPlayer != null && remotePlayer != null;
        }
    }

    public int GetLocalPlayerNetPlayVersion()
    {
        return localPlayer.netPlayVersion;
    }

    public int GetRemotePlayerNetPlayVersion()
    {
        return remotePlayer.netPlayVersion;
    }

    public string GetPlayerHandle(GameControlScript.Players player)
    {
        string playerHandle = string.Empty;
        
        // Returns the local handle when the requested slot is the local player's slot, otherwise
        // the remote one; e.g. on the client (local is Player2), asking for Player1 gives the
        // host's handle.
        if (player == GameControlScript.Players.Player1 &&
            GetLocalPlayerNum() == GameControlScript.Players.Player1)
        {
            playerHandle = GetLocalPlayerHandle();
        }
        else if (player == GameControlScript.Players.Player2 &&
                 GetLocalPlayerNum() == GameControlScript.Players.Player2)
        {
            playerHandle = GetLocalPlayerHandle();
        }
        else
        {
            playerHandle = GetRemotePlayerHandle();
        }
        
        return playerHandle;
    }
    
    public string GetLocalPlayerHandle()
    {
        return localPlayer.playerHandle;
    }
    
    public string GetRemotePlayerHandle()
    {
        return remotePlayer.playerHandle;
    }
    
    public string GetLocalPlayerRecord()
    {
        return localPlayer.playerRecord;
    }

    public string GetRemotePlayerRecord()
    {
        return remotePlayer.playerRecord;
    }
    
    public GameControlScript.Players GetLocalPlayerNum()
    {
        // The host is Player1 and the client Player2; a local player that is not the client counts
        // as Player1.
        GameControlScript.Players localPlayerNum = GameControlScript.Players.Player1;
        if (IsLocalPlayerClient())
        {
            localPlayerNum = GameControlScript.Players.Player2;
        }
        
        return localPlayerNum;
    }
    
    public GameControlScript.Players GetRemotePlayerNum()
    {
        // Mirror of GetLocalPlayerNum: the remote side is Player2 only when the local player is
        // the host.
        GameControlScript.Players remotePlayerNum = GameControlScript.Players.Player1;
        if (IsLocalPlayerHost())
        {
            remotePlayerNum = GameControlScript.Players.Player2;
        }
        
        return remotePlayerNum;
    }
    
    public bool IsLocalPlayerClient()
    {
        bool localIsClient = false;
        
        // Reference comparison against the role fields assigned by Configure.
        if (localPlayer == clientPlayer)
        {
            localIsClient = true;
        }
        
        return localIsClient;
    }
    
    public bool IsLocalPlayerHost()
    {
        bool localIsHost = false;
        
        if (localPlayer == hostPlayer)
        {
            localIsHost = true;
        }

        return localIsHost;
    }
    void OnPlayerStarted(object sender, object args)
    {
        Debug.Log("Executing MatchCOntroller.OnPlayerStarted()");
        // There is no duplicate check, so a second notification from the same player would add it
        // twice.
        players.Add(sender as NetworkPlayer);
        // Both start handlers call Configure, so setup completes on whichever of the two needed
        // events arrives last.
        Configure();
    }
    
    void OnPlayerStartedLocal(object sender, object args)
    {
        Debug.Log("Executing MatchCOntroller.OnPlayerStartedLocal()");
        localPlayer = sender as NetworkPlayer;
        // Handle and record come from saved preferences, defaulting to empty and zero; e.g. 3 wins
        // and 1 loss give the record "(3 - 1)".
        localPlayer.playerHandle = PlayerPrefs.GetString("onLineHandle", String.Empty);
        int playerWins = PlayerPrefs.GetInt("onLineWins", 0);
        int playerLosses = PlayerPrefs.GetInt("onLineLosses", 0);
        localPlayer.playerRecord = "(" + playerWins + " - " + playerLosses + ")";
        // Stamps this build's networking version, exposed through GetLocalPlayerNetPlayVersion
        // alongside the remote player's value.
        localPlayer.netPlayVersion = NetworkGameControl.networkingVersion;
        Configure();
    }

    void OnPlayerDestroyed(object sender, object args)
    {
        // Clears every slot that referenced the destroyed player, so IsReady turns false and
        // Configure again needs two started players.
        NetworkPlayer networkPlayer = sender as NetworkPlayer;
        if (localPlayer == networkPlayer)
        {
            localPlayer = null;
        }
        if (remotePlayer == networkPlayer)
        {
            remotePlayer = null;
        }
        if (hostPlayer == networkPlayer)
        {
            hostPlayer = null;
        }
        if (clientPlayer == networkPlayer)
        {
            clientPlayer = null;
        }
        if (players.Contains(networkPlayer))
        {
            players.Remove(networkPlayer);
        }
    }
    void Configure()
    {
        if (localPlayer == null || players.Count < 2)
        {
            return;
        }
        // The first listed player that is not the local one becomes remote; any further entries
        // are ignored.
        for (int i=0; i< players.Count; i++)
        {
            if (players[i] != localPlayer)
            {
                remotePlayer = players[i];
                break;
            }
        }
        // If the local player is the server, it is the host and the remote player is the client;
        // otherwise the roles swap.
        hostPlayer = localPlayer.isServer ? localPlayer : remotePlayer;
        clientPlayer = localPlayer.isServer ? remotePlayer : localPlayer;
        this.PostNotification(MatchReady);
    }
    
    /// <summary>
    /// Subscriptions exist only while enabled; OnDisable removes the same three handler and name
    /// pairs.
    /// </summary>
    void OnEnable()
    {
        this.AddObserver(OnPlayerStarted, "NetworkPlayer.Start");
        this.AddObserver(OnPlayerStartedLocal, "NetworkPlayer.StartedLocal");
        this.AddObserver(OnPlayerDestroyed, "NetworkPlayer.Destroyed");
    }
    
    void OnDisable()
    {
        this.RemoveObserver(OnPlayerStarted, "NetworkPlayer.Start");
        this.RemoveObserver(OnPlayerStartedLocal, "NetworkPlayer.StartedLocal");
        this.RemoveObserver(OnPlayerDestroyed, "NetworkPlayer.Destroyed");
    }
}
