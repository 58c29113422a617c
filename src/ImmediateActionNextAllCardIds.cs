/// <summary>
/// Holds two card ids, a played card and an immediate-action card, and both default to -1 when
/// built without arguments.
/// </summary>
public class ImmediateActionNextAllCardIds
{
    public ImmediateActionNextAllCardIds()
    {
        this.playedCardId = -1;
        this.immActionCardId = -1;
    }
    public ImmediateActionNextAllCardIds(int playedCardId, int immActionCardId)
    {
        this.playedCardId = playedCardId;
        this.immActionCardId = immActionCardId;
    }
    public int playedCardId { get; set; }
    public int immActionCardId { get; set; }
}
