using UnityEngine;

/// <summary>
/// Which pinch-hit or normal play the AI picked, as a strategy plus the hand card it applies to.
/// </summary>
public class AIBestPlay
{
    public enum Strategies
    {
        NormalPlay,
        PinchHitToDeckIncreaseOffense,
        PinchHitToOnDeck,
        PinchHitToDeckDefendLead
    }

    public Strategies strategy { get; set; }
    public HandCardController card { get; set; }

    // ref to evaluation to keep track what clone card is the best
    public int bestClone { get; set; }

    public AIBestPlay()
    {
        // Start with default strategy of normal play
        bestClone = -1;
        strategy = Strategies.NormalPlay;
    }
}
