/*
 * Every lookup takes a card id and returns one fact about that card: a CardController enum, an int
 * count or threshold, or an ArrayList of values. The interface keeps no state, so what an unknown
 * id returns is up to each implementation.
 */
using System.Collections;

/// <summary>
/// The card lookups the AI's position evaluation reads, so it can be run without the scene's
/// CardDictionary object.
/// </summary>
public interface CardDictionaryControllerIFace {
	CardController.Speed GetSpeed(int cardId);
	/// <summary>
	/// The ArrayList results are untyped, so a caller must cast each element to whatever type the
	/// implementation stored; this interface does not fix that type.
	/// </summary>
	ArrayList GetThreats(int cardId);
	CardController.ImmediateActionType GetImmediateActionType(int cardId);
	CardController.OffensiveImmediateActionType GetOffensiveImmediateActionType(int cardId);
	CardController.DefensiveImmediateActionType GetDefensiveImmediateActionType(int cardId);
	CardController.PlayerTypes GetPlayerType(int cardId);
	ArrayList GetCancelHitsVersusTypes(int cardId);
	ArrayList GetStolenBaseRunnerSpeeds(int cardId);
	ArrayList GetPickOffRunnerSpeeds(int cardId);
	ArrayList GetLeadOffHitTypes(int cardId);
	ArrayList GetQuickEyeHitAgainst(int cardId);
	ArrayList GetRallyHits(int cardId);
	int GetNumHitsToCancel(int cardId);
	int GetNumRunnersToPickoff(int cardId);
	int GetTeamworkThreshold(int cardId);
	CardController.HitTypes GetQuickEyeHitType(int cardId);
	CardController.HitTypes GetTeamworkHitType(int cardId);
	CardController.HitTypes GetClutchHitType(int cardId);
}
