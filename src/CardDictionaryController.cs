/*
 * Looks up per-card data by card id. Awake fills dict with every direct child Transform, keyed by
 * its name, and each per-card method rebuilds the key "Card <id>", finds that child and reads or
 * writes a field on its CardController. The aggregate methods loop over all cards and average
 * their stored AI values, producing outputs with the same names as the arguments that the per-card
 * Calculate wrappers pass on to CardController. The aggregates read whatever values the cards
 * currently hold. CalculateAggregateValuesForPlayerKills reads the aiTotalValue that
 * CalculateAiTotalPlayerValues writes, so that method must run first for the averages to reflect
 * current totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardDictionaryController : MonoBehaviour, CardDictionaryControllerIFace {
	/// <summary>
	/// Texture for a card's back; CardSelectionCardController.ShowBack puts it on a card slot.
	/// </summary>
	public Texture back;
	/// <summary>
	/// Texture that CardSelectionCardController.ShowOutline puts on a card slot.
	/// </summary>
	public Texture outline;
	/// <summary>
	/// Keys are the child names as they were when Awake ran. Per-card methods look up "Card " plus
	/// the id, so a child with any other name can't be reached by id, but the loops over dict still
	/// include it.
	/// </summary>
	public Dictionary<string, Transform> dict = new Dictionary<string, Transform>(); // dictionary of all the transforms in this gameObject

	/// <summary>
	/// Every per-card method uses this lookup: id 46 becomes the key "Card 46". An id with no such
	/// child makes the dictionary indexer throw KeyNotFoundException.
	/// </summary>
	public Texture GetFace(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.face;
	}

	/// <summary>
	/// Returns a new ArrayList filled from the card's threats array. Adding or removing entries in
	/// the result leaves the card's own array unchanged, though the elements are the same values.
	/// </summary>
	public ArrayList GetThreats(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return new ArrayList(cardController.threats);
	}

	public CardController.Speed GetSpeed(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.speed;
	}

    public CardController.ImmediateActionType GetImmediateActionType(int cardId)
    {
        string cardName = "Card " + cardId.ToString();
        Transform transform = dict[cardName];
        CardController cardController = transform.GetComponent<CardController>();

        return cardController.immediateActionType;
    }

    public CardController.OffensiveImmediateActionType GetOffensiveImmediateActionType(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.offensiveImmediateActionType;
	}

	public CardController.DefensiveImmediateActionType GetDefensiveImmediateActionType(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.defensiveImmediateActionType;
	}

	/// <summary>
	/// Returns a copy in a new ArrayList, like GetThreats, so callers can't resize the card's array
	/// through it.
	/// </summary>
	public ArrayList GetStolenBaseRunnerSpeeds(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return new ArrayList (cardController.stolenBaseRunnerSpeeds);
	}

	public int GetNumHitsToCancel(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.numHitsToCancel;
	}

    public ArrayList GetCancelHitsVersusTypes(int cardId)
    {
        string cardName = "Card " + cardId.ToString();
        Transform transform = dict[cardName];
        CardController cardController = transform.GetComponent<CardController>();

        // Returns a copy; IsGlove checks the length of the underlying array directly.
        return new ArrayList(cardController.cancelHitsVersusTypes);
    }

    /// <summary>
    /// Reports a card as a glove in two cases: it cancels 1 or 2 hits against exactly three hit
    /// types, or its defensive immediate action is RobotGlove.
    /// </summary>
    public bool IsGlove(int cardId) {
		bool isGlove = false;
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		// && binds tighter than ||, so this reads as (1 or 2 hits and three types) or RobotGlove.
		// For example, numHitsToCancel 2 with three types gives true, and numHitsToCancel 3 with
		// three types gives false unless the action is RobotGlove.
		if ((cardController.numHitsToCancel == 1 || cardController.numHitsToCancel == 2) && cardController.cancelHitsVersusTypes.Length == 3 || cardController.defensiveImmediateActionType == CardController.DefensiveImmediateActionType.RobotGlove) {
			isGlove = true;
		}

		return isGlove;
	}

	public CardController.PlayerTypes GetPlayerType(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.playerType;
	}
	public int GetNumRunnersToPickoff(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.numRunnersToPickoff;

	}

	public ArrayList GetPickOffRunnerSpeeds(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return new ArrayList(cardController.pickOffRunnerSpeeds);
	}

	public bool IsPinchHitter(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.pinchHittable;
	}

	public ArrayList GetLeadOffHitTypes(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return new ArrayList(cardController.leadoffHitTypes);
	}

	public ArrayList GetQuickEyeHitAgainst(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return new ArrayList(cardController.quickEyeHitAgainst);
	}

	public CardController.HitTypes GetQuickEyeHitType(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.quickEyeHitType;
	}

	public CardController.HitTypes GetTeamworkHitType(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.teamworkHitType;
	}

	public int GetTeamworkThreshold(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.teamworkThreshold;
	}

	public CardController.HitTypes GetClutchHitType(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.clutchHitType;
	}

    public ArrayList GetRallyHits(int cardId)
    {
        string cardName = "Card " + cardId.ToString();
        Transform transform = dict[cardName];
        CardController cardController = transform.GetComponent<CardController>();

        return new ArrayList(cardController.rallyHitTypes);
    }

    public int GetValue(int cardId)
    {
        string cardName = "Card " + cardId.ToString();
        Transform transform = dict[cardName];
        CardController cardController = transform.GetComponent<CardController>();

        return cardController.value;
    }

    public int GetCost(int cardId)
    {
        string cardName = "Card " + cardId.ToString();
        Transform transform = dict[cardName];
        CardController cardController = transform.GetComponent<CardController>();

        return cardController.cost;
    }

    public CardController.Teams GetTeamId(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.teamId;
	}

	public string GetPlayerName(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.playerName;
	}

	/// <summary>
	/// The flag lives on each card's CardController and persists until SetAppearedInGame or
	/// ResetAppearedInGame changes it.
	/// </summary>
	public bool GetAppearedInGame(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.appearedInGame;
	}

	public void SetAppearedInGame(int cardId, bool appearedInGame) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		cardController.appearedInGame = appearedInGame;
	}

	/// <summary>
	/// Clears the flag on every child in dict, including children whose names don't follow the
	/// "Card &lt;id&gt;" pattern.
	/// </summary>
	public void ResetAppearedInGame() {
		foreach (KeyValuePair<string, Transform> kvp in dict) {
			CardController cardController = kvp.Value.GetComponent<CardController>();
			cardController.appearedInGame = false;
		}
	}

	/// <summary>
	/// Returns nothing, so any result stays on the card's CardController, where getters such as
	/// GetAiOffensiveValue read it.
	/// </summary>
	public void CalculateAiOffensiveValue(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		cardController.CalculateAiOffensiveValues ();
	}

	public float GetAiOffensiveValue(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.aiOffensiveValue;
	}

	public float GetAiDefImmActionValue(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.aiDefImmActionValue;
	}

	public float GetAiOffImmActionValue(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.aiOffImmActionValue;
	}

	public float GetAiRevenueValue(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.aiRevenueValue;
	}

	/// <summary>
	/// aiTotalValue is written by CalculateAiTotalPlayerValues; until that runs, it holds whatever
	/// the card already had.
	/// </summary>
	public float GetAiTotalValue(int cardId) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		return cardController.aiTotalValue;
	}

	/// <summary>
	/// Averages the cards' stored offensive values overall, per player type and for free agents,
	/// and counts cards by type and speed. It also averages the cost of free agents. Each output is
	/// assigned on every path, as out parameters require.
	/// </summary>
	public void CalculateAggregateValues(out float aveOffensiveValue, out float aveOffensiveValueMinusOneHit, out float aveOffensiveValueMinusTwoHits, out float aveOffensiveValueHitsToWalks, out float aveOffensiveValueHitsMinusBase, out float aveCyborgOffensiveValue,
		out float aveRobotOffensiveValue, out float aveNaturalOffensiveValue, out float aveFreeAgentsOffensiveValue, out int numRobots, out int numCyborgs, out int numNaturals, out int numSlow, out int numAverage, out int numFast, out float aveFreeAgentCost) {
		int count = 0;
		float totalOffensiveValue = 0.0f;
		float totalOffensiveValueMinusOneHit = 0.0f;
		float totalOffensiveValueMinusTwoHits = 0.0f;
		float totalOffensiveValueHitsToWalks = 0.0f;
		float totalOffensiveValueHitsMinusBase = 0.0f;

		float totalRobotOffensiveValue = 0.0f;
		float totalCyborgOffensiveValue = 0.0f;
		float totalNaturalOffensiveValue = 0.0f;
		float totalFreeAgentsOffensiveValue = 0.0f;

		numRobots = 0;
		numCyborgs = 0;
		numNaturals = 0;
		numSlow = 0;
		numAverage = 0;
		numFast = 0;

		int countRobot = 0;
		int countCyborg = 0;
		int countNatural = 0;
		int countFreeAgent = 0;

		int totalCost = 0;

		foreach (KeyValuePair<string, Transform> kvp in dict) {
			CardController cardController = kvp.Value.GetComponent<CardController>();

        	// A card whose aiOffensiveValue is exactly 0.0 is left out of the overall and per-type
        	// averages, including the MinusOneHit and other variants. For example, values 2.0, 0.0
        	// and 4.0 give count 2 and aveOffensiveValue 3.0.
        	if (cardController.aiOffensiveValue != 0.0f) {
				count++;
				totalOffensiveValue += cardController.aiOffensiveValue;
				totalOffensiveValueMinusOneHit += cardController.aiOffensiveValueMinusOneHit;
				totalOffensiveValueMinusTwoHits += cardController.aiOffensiveValueMinusTwoHits;
				totalOffensiveValueHitsToWalks += cardController.aiOffensiveValueHitsToWalks;
				totalOffensiveValueHitsMinusBase += cardController.aiOffensiveValueHitsMinusBase;
        	}

			// The type counts include every card, even zero-value ones. Only the averages use the
			// nonzero filter, and a type other than these three is counted in neither.
			if (cardController.playerType == CardController.PlayerTypes.Robot) {
				numRobots = numRobots + 1;
        		if (cardController.aiOffensiveValue != 0.0f) {
					countRobot++;
					totalRobotOffensiveValue += cardController.aiOffensiveValue;
				}
			} else if (cardController.playerType == CardController.PlayerTypes.Cyborg) {
				numCyborgs = numCyborgs + 1;
        		if (cardController.aiOffensiveValue != 0.0f) {
					countCyborg++;
					totalCyborgOffensiveValue += cardController.aiOffensiveValue;
				}
			} else if (cardController.playerType == CardController.PlayerTypes.Natural) {
				numNaturals = numNaturals + 1;
        		if (cardController.aiOffensiveValue != 0.0f) {
					countNatural++;
					totalNaturalOffensiveValue += cardController.aiOffensiveValue;
				}
			}

			// Speed counts cover all cards, with no value filter; a speed other than these three
			// is not counted.
			if (cardController.speed == CardController.Speed.Slow) {
				numSlow = numSlow + 1;
			} else if (cardController.speed == CardController.Speed.Average) {
				numAverage = numAverage + 1;
			} else if (cardController.speed == CardController.Speed.Fast) {
				numFast = numFast + 1;
			}

			// A free agent is any card with teamId None. Unlike the other averages, zero-value
			// cards are included here in both the count and the total.
			if (cardController.teamId == CardController.Teams.None) {
				countFreeAgent++;
				totalFreeAgentsOffensiveValue += cardController.aiOffensiveValue;
				totalCost += cardController.cost;
			}
		}

		// These divisions are float by int. When a count is 0, its total is also 0, so the average
		// comes out NaN instead of throwing, and that NaN is passed on to whoever reads it.
		aveOffensiveValue                = totalOffensiveValue / count;
		aveCyborgOffensiveValue           = totalCyborgOffensiveValue / countCyborg;
		aveRobotOffensiveValue            = totalRobotOffensiveValue / countRobot;
		aveNaturalOffensiveValue          = totalNaturalOffensiveValue / countNatural;
		aveFreeAgentsOffensiveValue      = totalFreeAgentsOffensiveValue / countFreeAgent;
		aveOffensiveValueMinusOneHit     = totalOffensiveValueMinusOneHit / count;
		aveOffensiveValueMinusTwoHits    = totalOffensiveValueMinusTwoHits / count;
		aveOffensiveValueHitsToWalks     = totalOffensiveValueHitsToWalks / count;
		aveOffensiveValueHitsMinusBase   = totalOffensiveValueHitsMinusBase / count;
		// Both operands are cast so the int cost total isn't divided as integers. For example, a
		// total cost of 7 over 2 free agents gives 3.5, not 3.
		aveFreeAgentCost                 = (float)totalCost / (float)countFreeAgent;
	}

	/// <summary>
	/// Averages the defensive and offensive immediate-action values of cards that have an immediate
	/// action. Cloning and Leadoff cards are excluded, so those values don't feed the averages
	/// passed to CalculateCloningImmActionValue.
	/// </summary>
	public void CalculateAggregateValuesForCloning(out float aveDefensiveImmActionValue, out float aveOffensiveImmActionValue) {
		int offensiveImmActionCount = 0;
		int defensiveImmActionCount = 0;
		float totalOffensiveImmActionValue = 0.0f;
		float totalDefensiveImmActionValue = 0.0f;

		foreach (KeyValuePair<string, Transform> kvp in dict) {
			CardController cardController = kvp.Value.GetComponent<CardController>();

        	// Skips cards with no immediate action, and cards whose offensive action type is
        	// Cloning or Leadoff.
        	if (cardController.immediateActionType != CardController.ImmediateActionType.None &&
			    cardController.offensiveImmediateActionType != CardController.OffensiveImmediateActionType.Cloning &&
			    cardController.offensiveImmediateActionType != CardController.OffensiveImmediateActionType.Leadoff) {
			    
			    // Which value is summed depends on immediateActionType. Any type other than
			    // Defensive or Offensive that passes the filter is not counted.
			    if (cardController.immediateActionType == CardController.ImmediateActionType.Defensive) {
					defensiveImmActionCount++;
					totalDefensiveImmActionValue += cardController.aiDefImmActionValue;
				} else if(cardController.immediateActionType == CardController.ImmediateActionType.Offensive) {
					offensiveImmActionCount++;
					totalOffensiveImmActionValue += cardController.aiOffImmActionValue;
				}
			}
		}
		// A zero count gives NaN here as well, because its total is then 0.
		aveDefensiveImmActionValue	 = totalDefensiveImmActionValue / defensiveImmActionCount;
		aveOffensiveImmActionValue   = totalOffensiveImmActionValue / offensiveImmActionCount;
	}

	/// <summary>
	/// Splits the cards by teamId into free agents (None) and starting-team players. It averages
	/// aiTotalValue for each group, plus aiOffensiveValue for free agents and aiTotalValue for
	/// free-agent cyborgs.
	/// </summary>
	public void CalculateAggregateValuesForPlayerKills(out float aveFreeAgentCyborgValue, out float aveStartingTeamPlayerValue, out float aveFreeAgentOffensiveValue, out float aveFreeAgentValue) {
		float totalFreeAgentCyborgValue = 0.0f;
		float totalStartingTeamPlayerValue = 0.0f;
		float totalFreeAgentOffensiveValue = 0.0f;
		float totalFreeAgentValue = 0.0f;

		int countFreeAgentCyborg = 0;
		int countFreeAgentPlayer = 0;
		int countStartingTeamPlayer = 0;

		foreach (KeyValuePair<string, Transform> kvp in dict) {
			CardController cardController = kvp.Value.GetComponent<CardController>();

        	// Every card lands in exactly one of the two groups, so countFreeAgentPlayer plus
        	// countStartingTeamPlayer equals dict.Count.
        	if (cardController.teamId == CardController.Teams.None) {
				countFreeAgentPlayer++;
				totalFreeAgentOffensiveValue += cardController.aiOffensiveValue;
				totalFreeAgentValue += cardController.aiTotalValue;
				// Cyborg free agents are counted a second time in their own subset, which is why
				// they're also included in the free-agent totals above.
				if (cardController.playerType == CardController.PlayerTypes.Cyborg) {
					countFreeAgentCyborg++;
					totalFreeAgentCyborgValue += cardController.aiTotalValue;
				}
			} else {
				countStartingTeamPlayer++;
				totalStartingTeamPlayerValue += cardController.aiTotalValue;
			}
		}

		// A group with no members gives NaN, because its total is then 0.
		aveFreeAgentCyborgValue = totalFreeAgentCyborgValue / countFreeAgentCyborg;
		aveStartingTeamPlayerValue = totalStartingTeamPlayerValue / countStartingTeamPlayer;
		aveFreeAgentOffensiveValue = totalFreeAgentOffensiveValue / countFreeAgentPlayer;
		aveFreeAgentValue = totalFreeAgentValue / countFreeAgentPlayer;
	}

	/// <summary>
	/// Pure pass-through: it finds the card and forwards every argument unchanged to
	/// CardController.CalculateAiDefensiveImmActionValue.
	/// </summary>
	public void CalculateAiDefensiveImmActionValue(int cardId, float aveOffensiveValue, float aveOffensiveValueMinusOneHit, float aveOffensiveValueMinusTwoHits, float aveOffensiveValueHitsToWalks, float aveOffensiveValueHitsMinusBase, int numRobots, int numCyborgs, int numNaturals, int numSlow, int numAverage, int numFast, float aveCyborgOffensiveValue,
		float aveRobotOffensiveValue, float aveNaturalOffensiveValue) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		cardController.CalculateAiDefensiveImmActionValue (aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, numRobots, numCyborgs, numNaturals, numSlow, numAverage, numFast, aveCyborgOffensiveValue,
			aveRobotOffensiveValue, aveNaturalOffensiveValue);
	}

	/// <summary>
	/// Same pass-through as the defensive version, with the free-agent offensive average as one
	/// extra argument.
	/// </summary>
	public void CalculateAiOffensiveImmActionValue(int cardId, float aveOffensiveValue, float aveOffensiveValueMinusOneHit, float aveOffensiveValueMinusTwoHits, float aveOffensiveValueHitsToWalks, float aveOffensiveValueHitsMinusBase, int numRobots, int numCyborgs, int numNaturals, int numSlow, int numAverage, int numFast, float aveCyborgOffensiveValue,
		float aveRobotOffensiveValue, float aveNaturalOffensiveValue, float aveFreeAgentsOffensiveValue) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		cardController.CalculateAiOffensiveImmActionValue (aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, numRobots, numCyborgs, numNaturals, numSlow, numAverage, numFast, aveCyborgOffensiveValue,
			aveRobotOffensiveValue, aveNaturalOffensiveValue, aveFreeAgentsOffensiveValue);
	}

	public void CalculateCloningImmActionValue(int cardId, float aveDefensiveImmActionValue, float aveOffensiveImmActionValue) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		cardController.CalculateAiCloningImmActionValue (aveDefensiveImmActionValue, aveOffensiveImmActionValue);
	}

	public void CalculateReplaceImmActionValue(int cardId, float aveDefensiveImmActionValue, float aveOffensiveImmActionValue, float aveFreeAgentsOffensiveValue) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		cardController.CalculateAiReplaceImmActionValue (aveDefensiveImmActionValue, aveOffensiveImmActionValue, aveFreeAgentsOffensiveValue);
	}

	/// <summary>
	/// Forwards the type counts and the free-agent and starting-team averages, which come from
	/// CalculateAggregateValues and CalculateAggregateValuesForPlayerKills, to
	/// CardController.CalculateAiBeanBallImmActionValue.
	/// </summary>
	public void CalculateBeanBallImmActionValue(int cardId, int numRobots, int numCyborgs, int numNaturals,
		float aveFreeAgentOffensiveValue, float aveFreeAgentValue, float aveStartingTeamPlayerValue) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		cardController.CalculateAiBeanBallImmActionValue (numRobots, numCyborgs, numNaturals,
			aveFreeAgentOffensiveValue, aveFreeAgentValue, aveStartingTeamPlayerValue);
	}

	/// <summary>
	/// Forwards to CardController.CalculateAiKillCyborgImmActionValue; the wrapper's name and the
	/// called method's name differ.
	/// </summary>
	public void CalculateCyborgKillImmActionValue(int cardId, int numRobots, int numCyborgs, int numNaturals,
		float aveCyborgOffensiveValue, float aveFreeAgentCyborgValue, float aveStartingTeamPlayerValue) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		cardController.CalculateAiKillCyborgImmActionValue (numRobots, numCyborgs, numNaturals,
			aveCyborgOffensiveValue, aveFreeAgentCyborgValue, aveStartingTeamPlayerValue);
	}

	public void CalculateAiRevenueValue(int cardId, float aveFreeAgentCost, float aveFreeAgentsOffensiveValue, float aveDefensiveImmActionValue, float aveOffensiveImmActionValue) {
		string cardName = "Card " + cardId.ToString ();
		Transform transform = dict [cardName];
		CardController cardController = transform.GetComponent<CardController> ();

		cardController.CalculateAiRevenueValue (aveFreeAgentCost, aveFreeAgentsOffensiveValue, aveDefensiveImmActionValue, aveOffensiveImmActionValue);
	}

	/// <summary>
	/// Sums each card's four stored components into aiTotalValue. Defensive-action cards that have
	/// at least one threat count their defensive value twice.
	/// </summary>
	public void CalculateAiTotalPlayerValues() {
		foreach (KeyValuePair<string, Transform> kvp in dict) {
			CardController cardController = kvp.Value.GetComponent<CardController>();
			// For example, offensive 1.0, offensive action 0.0, defensive action 2.0 and revenue
			// 0.5 give 1 + 0 + 4 + 0.5 = 5.5 for a defensive card with threats, and 3.5 otherwise.
			if (cardController.immediateActionType == CardController.ImmediateActionType.Defensive && cardController.threats.Length > 0) {
				cardController.aiTotalValue = cardController.aiOffensiveValue + cardController.aiOffImmActionValue
					+ 2 * cardController.aiDefImmActionValue + cardController.aiRevenueValue;
			} else {
				cardController.aiTotalValue = cardController.aiOffensiveValue + cardController.aiOffImmActionValue
					+ cardController.aiDefImmActionValue + cardController.aiRevenueValue;
			}
		}
	}

	/// <summary>
	/// Counts every child added in Awake, whatever its name.
	/// </summary>
	public int GetCardCount() {
		return dict.Count;
	}

	// Use this for initialization
	void Awake () {
		// populate the dictionary with all the child Transforms
		// this assumes the cards are named "Card <id>" (e.g., "Card 46"), which we do
		foreach (Transform child in this.transform) {
			// Dictionary.Add throws ArgumentException on a duplicate key, so two children with the
			// same name stop Awake partway. Children added after Awake are never indexed.
			this.dict.Add (child.name, child);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
