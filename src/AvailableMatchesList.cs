/*
 * Holds the latest matchmaker match list and raises OnAvailableMatchesChanged with it each time a
 * new list is handed in.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;

public static class AvailableMatchesList
{
    private static List<MatchInfoSnapshot> matches = new List<MatchInfoSnapshot>();
    /// <summary>
    /// Starts with an empty delegate, so raising it with no subscribers does not throw.
    /// </summary>
    public static event Action<List<MatchInfoSnapshot>> OnAvailableMatchesChanged = delegate {};
    public static void HandleNewMatchList(List<MatchInfoSnapshot> matchList)
    {
        matches = matchList;
        OnAvailableMatchesChanged(matches);
    }
}
