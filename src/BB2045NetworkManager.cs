/*
 * Extends the UNet NetworkManager with matchmaking. Hosting creates an advertised two-player match
 * and starts a host. Joining or reconnecting asks the matchmaker to join and starts a client on
 * success. Listing fetches one page of matches into AvailableMatchesList. Each matchmaker request
 * is asynchronous and completes in one of the Handle/On callbacks, which store the returned
 * MatchInfo and raise a static success or failure event; on failure the reason is kept in
 * errMessage. Reconnect, attribute updates and stop hosting read the stored matchInfo, so they
 * need a successful create or join first. Disconnects on either side go to the base class and are
 * then re-raised as static events.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using System.Collections.Generic;

public class BB2045NetworkManager : NetworkManager
{
    /// <summary>
    /// Password saved by JoinMatch and reused by AttemptToReconnectClient; reset to empty when a
    /// match drop succeeds.
    /// </summary>
    public string matchPassword = string.Empty;
    /// <summary>
    /// Match from the last successful create, join or reconnect, and null after a successful drop;
    /// later calls read its networkId, so they require it to be set.
    /// </summary>
    public MatchInfo matchInfo;
    
    // created general errors
    public static event Action OnMatchCreatedEvent = delegate {};
    public static event Action OnMatchCreateFailedEvent = delegate {};
    
    public static event Action OnMatchJoinedEvent = delegate {};
    public static event Action OnMatchJoinFailEvent = delegate {};
    public static event Action OnMatchReconnectFailEvent = delegate {};
    
    /// <summary>
    /// Reason text from the most recent failed create, join or reconnect; the failure events carry
    /// no arguments, so listeners read it here.
    /// </summary>
    public string errMessage;
    
    // occurs on client and server
    public static event Action<NetworkConnection> OnClientDisconnectEvent = delegate {};
    public static event Action<NetworkConnection> OnServerDisconnectEvent = delegate {};
    
    public override void OnClientError(NetworkConnection conn, int errorCode)
    {
        Debug.Log("Executing BB2045NetworkManager.OnClientError() errorCode = " + errorCode);
        base.OnClientError(conn,errorCode);
    }

    // occurs on the Server
    public override void OnServerDisconnect(NetworkConnection conn)
    {
        Debug.Log(System.DateTime.Now.ToString() + " BB2045NetworkManager.OnServerDisconnect()");
        base.OnServerDisconnect(conn);
        OnServerDisconnectEvent(conn);
    }

    public override void OnClientDisconnect(NetworkConnection conn)
    {
        Debug.Log(System.DateTime.Now.ToString() + " BB2045NetworkManager.OnClientDisconnect()");
        base.OnClientDisconnect(conn);
        OnClientDisconnectEvent(conn);
    }
    
    public void AttemptToReconnectClient()
    {
        Debug.Log("Executing BB2045NetworkManager.AttemptToReconnectClient()");

        // Starts the matchmaker only if it is absent; the join reuses the stored networkId and
        // password and completes in HandleReconnect.
        if (matchMaker == null)
        {
            base.StartMatchMaker ();            
        }
        matchMaker.JoinMatch(matchInfo.networkId, matchPassword, string.Empty, string.Empty, 0, 0, HandleReconnect);
    }

    // occurs on the Server
    public void HandleSetMatchAttributes(bool success, string extendedInfo)
    {
        if( ! success)
        {
            Debug.Log("BB2045NetworkManager.HandleSetMatchAttributes() - unable to set match attributes. Reason: \n + " + extendedInfo);
        }
        else
        {
            Debug.Log("BB2045NetworkManager.HandleSetMatchAttributes() - Match attributes updated.");
        }
    }

    // occurs on the Server
    public void SetMatchAttributes(bool advertiseGame)
    {
        // Toggles whether the current match is advertised in listings; the outcome is only logged,
        // in HandleSetMatchAttributes.
        matchMaker.SetMatchAttributes(matchInfo.networkId, advertiseGame, matchInfo.domain, HandleSetMatchAttributes);
    }
    
    // occurs on the client
    public void HandleJoinedMatch(bool success, string extendedInfo, MatchInfo matchInfo)
    {
        // matchInfo is overwritten only when the join succeeds, so a failed join keeps the
        // previously stored match.
        this.matchInfo = success ? matchInfo : this.matchInfo;
        // On success the join event fires before StartClient begins connecting with the returned
        // match.
        if (success)
        {
            this.matchInfo = matchInfo;
            OnMatchJoinedEvent();
            StartClient (matchInfo);
        }
        else
        {
            Debug.Log("BB2045NetworkManager.HandleJoinedMatch() - Match join failed reason" + extendedInfo);
            errMessage = extendedInfo;
            OnMatchJoinFailEvent();
        }
    }
    
    /// <summary>
    /// Same flow as HandleJoinedMatch, except that a failure raises OnMatchReconnectFailEvent
    /// instead.
    /// </summary>
    public void HandleReconnect(bool success, string extendedInfo, MatchInfo matchInfo)
    {
        this.matchInfo = success ? matchInfo : this.matchInfo;
        if (success)
        {
            this.matchInfo = matchInfo;
            OnMatchJoinedEvent();
            StartClient (matchInfo);
        }
        else
        {
            Debug.Log("BB2045NetworkManager.HandleJoinedMatch() - Match reconnect failed reason:" + extendedInfo);
            errMessage = extendedInfo;
            OnMatchReconnectFailEvent();
        }
    }
    
    // occurs on the client
    public void JoinMatch(MatchInfoSnapshot match, string password)
    {
        if (matchMaker == null)
        {
            base.StartMatchMaker ();            
        }
        // Remembered so a later AttemptToReconnectClient can rejoin with the same password.
        matchPassword = password;
        matchMaker.JoinMatch(match.networkId, password, string.Empty, string.Empty, 0, 0, HandleJoinedMatch);
    }
    
    // occurs on the Server 
    public void OnMatchCreated(bool success, string extendedInfo, MatchInfo matchInfo)
    {
        // On success the host is started with the returned match before OnMatchCreatedEvent fires.
        if (success)
        {
            this.matchInfo = matchInfo;
            StartHost(matchInfo);
            OnMatchCreatedEvent();
        }
        else
        {
            Debug.Log("BB2045NetworkManager.OnMatchCreated() - Match creation failed reason" + extendedInfo);
            errMessage = extendedInfo;
            OnMatchCreateFailedEvent();
        }
    }

    // occurs on the server
    public void StartHosting(string matchName, string matchPassword)
    {
        StartMatchMaker();
        // Size 2 and advertised; the password goes to the matchmaker but is not stored in the
        // matchPassword field, which the parameter hides.
        matchMaker.CreateMatch(matchName, 2, true, matchPassword, string.Empty, string.Empty, 0, 0, OnMatchCreated);
    }

    // occurs on the Server
    public void OnStoppedHosting(bool success, string extendedInfo)
    {
        if (!success)
        {
            Debug.Log("BB2045NetworkManager.OnStoppedHosting() - Match deletion failed reason" + extendedInfo);
        }
        else
        {
            // Shared match state is cleared only after the matchmaker confirms the drop.
            this.matchInfo = null;
            this.matchPassword = string.Empty;
        }
    }

    // occurs on the Server
    public void StopHosting()
    {
        if (matchMaker == null)
        {
            base.StartMatchMaker ();            
        }
        // The drop request completes later in OnStoppedHosting.
        matchMaker.DropConnection(matchInfo.networkId, matchInfo.nodeId, 0, OnStoppedHosting);
        StopMatchMaker();
    }
    

    // occurs on the client
    public void HandleMatchlistComplete(bool success, string extendedInfo, List<MatchInfoSnapshot> matches)
    {
        // Hands the page to AvailableMatchesList, which replaces its list and notifies
        // subscribers.
        AvailableMatchesList.HandleNewMatchList(matches);
    }

    void Start()
    {
        // Points the matchmaker at a fixed host on the base matchPort with SSL enabled.
        SetMatchHost("us1-mm.unet.unity3d.com", base.matchPort, true);
    }

    public void RefreshMatches()
    {
        if (matchMaker == null)
        {
            base.StartMatchMaker ();            
        }
        // Requests page 0 with up to 10 results, no name filter and private matches included; the
        // result arrives in HandleMatchlistComplete.
        matchMaker.ListMatches(0, 10, string.Empty, false, 0, 0, HandleMatchlistComplete);
    }
}
