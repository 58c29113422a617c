/*
 * A batter's speed and the hit types it threatens, either given directly or looked up by card id
 * in the card dictionary.
 */
using UnityEngine;
using UnityEngine.UI;


public class Batter
{
    public CardController.Speed speed { get; set; }
    public CardController.HitTypes[] threatenedHits { get; set; }

    public Batter(CardController.Speed speed, CardController.HitTypes[] threatenedHits)
    {
        this.speed = speed;
        this.threatenedHits = threatenedHits;
    }

    public Batter(int cardId, CardDictionaryControllerIFace cardDictionary)
    {

        speed = cardDictionary.GetSpeed(cardId);
        // The threats come back as a list and are turned into a HitTypes array; the cast fails if
        // an element is of another type.
        threatenedHits = (CardController.HitTypes[])cardDictionary.GetThreats(cardId).ToArray(typeof(CardController.HitTypes));
    }

}
