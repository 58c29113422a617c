/*
 * Holds the chosen visitor-save strategy; a new instance starts at NotNeeded until a caller
 * assigns another member.
 */
using UnityEngine;

public class AIBestVisitorSavePlay
{
    public enum Strategies
    {
        NotNeeded,
        NotNeededWin,
        OnDeckPreserveWin,
        OnDeckImproveExtraInningPosition,
        DeckPreserveWin,
        OnDeckPreserveTie,
        DeckPreserveTie,
        DeckImproveExtraInningPosition
    }

    public Strategies strategy { get; set; }

    public AIBestVisitorSavePlay()
    {
        // Start with default strategy of normal play
        strategy = Strategies.NotNeeded;
    }
}
