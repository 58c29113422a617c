/*
 * Stores one baseball card's data and derives the numbers an AI uses to rate it.
 * CalculateAiOffensiveValues simulates the card's own hits through Batter and PlayerPosition and
 * stores five offensive scores. The defensive and offensive dispatchers then route on the card's
 * immediate-action kind to one formula each. Each formula writes aiDefImmActionValue or
 * aiOffImmActionValue from deck-wide averages and from player-type or speed counts that the caller
 * passes in. CalculateAiErrorImmActionValue reads the card's own offensive scores, so
 * CalculateAiOffensiveValues must run first. Cloning, Replace and CalculateAiRevenueValue take
 * averages of action values across cards, so those averages must be computed before these methods
 * are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class CardController : MonoBehaviour
{
    /// <summary>
    /// Each member has an explicit integer, so reordering the members does not change their numeric
    /// values or any casts from int. Members with a Description attribute show that text through
    /// GetTeamDescription; Boston has no attribute and shows its member name.
    /// </summary>
    public enum Teams
    {
        [Description("All Stars")]
        FreeAgents = 0,
        Boston = 1,
        [Description("Los Angeles")]
        LosAngeles = 2,
        [Description("New York")]
        NewYork = 3,
        [Description("San Francisco")]
        SanFrancisco = 4,
        [Description("")]
        None = 5
    }

    /// <summary>
    /// Uses reflection to look up the enum field named by value.ToString() and returns the first
    /// DescriptionAttribute's text, or the member name when the field has no such attribute. For
    /// example, LosAngeles returns "Los Angeles" and Boston returns "Boston". For an integer with
    /// no matching member, such as (Teams)9, ToString gives "9", so GetField finds no field and
    /// returns null, and the next line throws a NullReferenceException.
    /// </summary>
    public static string GetTeamDescription(Teams value)
    {
        FieldInfo fi = value.GetType().GetField(value.ToString());

        // Passing false means inherited attributes are not searched. Enum fields carry only the
        // attributes written on them, so this has no effect on which descriptions are found.
        DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

        if (attributes != null && attributes.Length > 0)
        {
            return attributes[0].Description;
        }
        else
        {
            return value.ToString();
        }
    }

    /// <summary>
    /// These enums have no explicit numbers, so each member's integer is its position. HitTypes
    /// runs from None = 0 to HomeRun = 5. CalculateAiOffensiveValues sorts on those integers, so
    /// reordering HitTypes changes which hit it removes.
    /// </summary>
    public enum Speed { Slow, Average, Fast };
    public enum HitTypes { None, Walk, Single, Double, Triple, HomeRun };
    public enum PlayerTypes { Natural, Cyborg, Robot };
    public enum ImmediateActionType { None, Offensive, Defensive };
    public enum OffensiveImmediateActionType { None, StolenBase, Leadoff, Clutch, QuickEye, TeamworkThreshold, TeamworkForEach, Replace, Cloning, Gambler, TeamworkNext, Rally, RallyNext, RallyAllNext, WildPitch, Error, Contact };
    public enum DefensiveImmediateActionType { None, CancelHits, HitsToWalks, Pickoff, HitsMinusBase, DoublePlay, Slider, Hold, Closer, KillCyborg, BeanBall, RobotGlove };

    /// <summary>
    /// These are public fields on a MonoBehaviour, so Unity serializes them and their values
    /// normally come from the inspector or a prefab. Renaming one drops the value stored under the
    /// old name.
    /// </summary>
    public Teams teamId;
    public int cardId;
    public Texture face;
    public string playerName;
    public PlayerTypes playerType;
    /// <summary>
    /// Every simulation in CalculateAiOffensiveValues copies this array into arrays of length
    /// HomePlatePawnController.maxPawnCount. A card with more threats than that would index past
    /// the end. CalculateAiContactImmActionValue reads only the array's length, and None entries
    /// count toward it.
    /// </summary>
    public HitTypes[] threats;
    public Speed speed;
    public bool pinchHittable;
    /// <summary>
    /// The class itself never reads cost. Revenue uses value instead, divided by the average
    /// free-agent cost.
    /// </summary>
    public int cost;
    public int value;
    /// <summary>
    /// Selects which dispatcher does anything. The defensive dispatcher acts only on Defensive, and
    /// the offensive dispatcher acts only on Offensive. With None, both leave the action values as
    /// they were.
    /// </summary>
    public ImmediateActionType immediateActionType;

    public DefensiveImmediateActionType defensiveImmediateActionType;
    /// <summary>
    /// CalculateAiCancelHitsImmActionValue acts only on 1, 2 or 99. With 99 it rates the card by
    /// cancelHitsVersusTypes; any other number leaves aiDefImmActionValue unchanged.
    /// </summary>
    public int numHitsToCancel;
    public PlayerTypes[] cancelHitsVersusTypes;
    /// <summary>
    /// CalculateAiPickOffImmActionValue handles 1, 2 and 3 as separate formulas. Any other count
    /// leaves aiDefImmActionValue unchanged.
    /// </summary>
    public int numRunnersToPickoff;
    public Speed[] pickOffRunnerSpeeds;

    public OffensiveImmediateActionType offensiveImmediateActionType;
    public Speed[] stolenBaseRunnerSpeeds;
    /// <summary>
    /// CalculateAiLeadoffImmActionValue simulates these hit types as a single batter.
    /// </summary>
    public HitTypes[] leadoffHitTypes;
    /// <summary>
    /// Only Single, Double, Triple and HomeRun give CalculateAiQuickEyeImmActionValue a value. Walk
    /// or None leaves the field as it was.
    /// </summary>
    public HitTypes quickEyeHitType;
    public PlayerTypes[] quickEyeHitAgainst;
    /// <summary>
    /// CalculateAiClutchImmActionValue has formulas only for Single and Double.
    /// </summary>
    public HitTypes clutchHitType;
    /// <summary>
    /// Read only by CalculateAiTeamworkThresholdImmActionValue, which handles 1, 2 and 3.
    /// </summary>
    public int teamworkThreshold;
    /// <summary>
    /// Both teamwork-per-natural methods and the threshold method use this as the repeated hit they
    /// simulate or value.
    /// </summary>
    public HitTypes teamworkHitType;
    public HitTypes[] rallyHitTypes;

    public bool appearedInGame;

    /// <summary>
    /// CalculateAiOffensiveValues fills this field and the four below it.
    /// CalculateAiReplaceImmActionValue overwrites this one, so running CalculateAiOffensiveValues
    /// afterwards restores the simulated score.
    /// </summary>
    public float aiOffensiveValue;
    public float aiOffensiveValueMinusOneHit;
    public float aiOffensiveValueMinusTwoHits;
    public float aiOffensiveValueHitsToWalks;
    public float aiOffensiveValueHitsMinusBase;

    /// <summary>
    /// Most formulas assign this field outright. CalculateAiLeadoffImmActionValue adds to it
    /// instead, so the value it holds before that call carries into the result.
    /// </summary>
    public float aiOffImmActionValue;
    public float aiDefImmActionValue;

    public float aiRevenueValue;
    public float aiTotalValue;

    /// <summary>
    /// Scores the card's batting five ways and stores each score in its own field. The five runs
    /// are the threats as they are, with the top-sorted hit removed, with the top two removed, with
    /// every hit turned into a walk, and with every hit dropped one base. Each variant builds a
    /// fresh Batter and a PlayerPosition with the same fixed arguments, calls ResolveHits, then
    /// reads GetScore. Defensive formulas elsewhere subtract these variants from the plain score to
    /// value an effect.
    /// </summary>
    public void CalculateAiOffensiveValues()
    {
        // GetComponentInParent searches this GameObject and then its ancestors. If none of them
        // has a CardDictionaryController, it returns null, and that null is passed to every
        // PlayerPosition built below.
        CardDictionaryController cardDictionaryController = gameObject.GetComponentInParent<CardDictionaryController>();

        Batter ab = new Batter(speed, threats);
        PlayerPosition pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();
        aiOffensiveValue = pp.GetScore();
        // Only aiOffensiveValue is scaled for slow runners. The four variant scores below are
        // stored unscaled. For example, a slow card scoring 2.0 keeps 1.48 here.
        if (speed == Speed.Slow)
        {
            aiOffensiveValue = aiOffensiveValue * .74f;
        }

        // Remove one hit
        HitTypes[] newHitTypes = new HitTypes[HomePlatePawnController.maxPawnCount];
        // The arrays have maxPawnCount slots and only the first threats.Length are filled. The
        // unused slots keep the enum default of None, or 0, and still take part in the sort.
        int[] sortedValues = new int[HomePlatePawnController.maxPawnCount];
        int[] sortedIndices = new int[HomePlatePawnController.maxPawnCount];

        // Loads each threat's integer as the sort key and its slot as the paired item, so the sort
        // reorders slot numbers together with the values.
        for (int i = 0; i < threats.Length; i++)
        {
            newHitTypes[i] = threats[i];
            sortedValues[i] = (int)threats[i];
            sortedIndices[i] = i;
        }

        IComparer myComparer = new ReverseComparer();

        // Array.Sort with a keys array and an items array applies the same reordering to both
        // arrays. Afterwards, sortedIndices[0] is the slot whose hit the comparer places first. If
        // ReverseComparer orders larger values first, {Single, HomeRun, Double} gives keys {2, 5,
        // 3, 0, …}, and slot 1, the home run, is removed.
        Array.Sort(sortedValues, sortedIndices, myComparer);

        // Only the chosen slot is blanked, and the other hits keep their positions. A card with no
        // hits still runs this and blanks a None slot, so its minus-one score equals its plain
        // score.
        newHitTypes[sortedIndices[0]] = HitTypes.None;

        ab = new Batter(speed, newHitTypes);
        pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();
        aiOffensiveValueMinusOneHit = pp.GetScore();

        // Remove two hits
        newHitTypes = new HitTypes[HomePlatePawnController.maxPawnCount];
        sortedValues = new int[HomePlatePawnController.maxPawnCount];
        sortedIndices = new int[HomePlatePawnController.maxPawnCount];

        for (int i = 0; i < threats.Length; i++)
        {
            newHitTypes[i] = threats[i];
            sortedValues[i] = (int)threats[i];
            sortedIndices[i] = i;
        }

        // This block repeats the sort from scratch on new arrays because the first sort reordered
        // the old key and index arrays.
        myComparer = new ReverseComparer();

        Array.Sort(sortedValues, sortedIndices, myComparer);

        // Blanks the two slots the comparer places first. With a single real hit, the second slot
        // blanked is an empty one.
        newHitTypes[sortedIndices[0]] = HitTypes.None;
        newHitTypes[sortedIndices[1]] = HitTypes.None;

        ab = new Batter(speed, newHitTypes);
        pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();
        aiOffensiveValueMinusTwoHits = pp.GetScore();

        // Convert each hit to a walk
        newHitTypes = new HitTypes[HomePlatePawnController.maxPawnCount];

        // Any non-None entry becomes a walk, and None slots stay None by default. For example,
        // {Double, None, HomeRun} becomes {Walk, None, Walk}.
        for (int i = 0; i < threats.Length; i++)
        {
            if (threats[i] != HitTypes.None)
            {
                newHitTypes[i] = HitTypes.Walk;
            }
        }

        ab = new Batter(speed, newHitTypes);
        pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();
        aiOffensiveValueHitsToWalks = pp.GetScore();

        // Shift all hits down one
        newHitTypes = new HitTypes[HomePlatePawnController.maxPawnCount];

        // and reduce base count by 1
        for (int i = 0; i < threats.Length; i++)
        {
            // Each hit drops by one base. A Walk matches no branch, so its slot keeps the array
            // default of None and the walk disappears. For example, {HomeRun, Walk, Single}
            // becomes {Triple, None, None}.
            if (threats[i] != HitTypes.None)
            {
                if (threats[i] == HitTypes.HomeRun)
                {
                    newHitTypes[i] = HitTypes.Triple;
                }
                else if (threats[i] == HitTypes.Triple)
                {
                    newHitTypes[i] = HitTypes.Double;
                }
                else if (threats[i] == HitTypes.Double)
                {
                    newHitTypes[i] = HitTypes.Single;
                }
                else if (threats[i] == HitTypes.Single)
                {
                    newHitTypes[i] = HitTypes.None;
                }
            }
        }

        ab = new Batter(speed, newHitTypes);
        pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();
        aiOffensiveValueHitsMinusBase = pp.GetScore();
    }

    /// <summary>
    /// Routes on defensiveImmediateActionType to one formula that sets aiDefImmActionValue. Types
    /// with no case here, such as KillCyborg, BeanBall and None, leave the field unchanged;
    /// KillCyborg and BeanBall have their own methods that need averages this method does not
    /// receive. Pickoff and DoublePlay both go to the same pick-off formula.
    /// </summary>
    public void CalculateAiDefensiveImmActionValue(float aveOffensiveValue, float aveOffensiveValueMinusOneHit, float aveOffensiveValueMinusTwoHits, float aveOffensiveValueHitsToWalks, float aveOffensiveValueHitsMinusBase, int numRobots, int numCyborgs, int numNaturals, int numSlow, int numAverage, int numFast, float aveCyborgOffensiveValue, float aveRobotOffensiveValue, float aveNaturalOffensiveValue)
    {
        if (immediateActionType == ImmediateActionType.Defensive)
        {
            switch (defensiveImmediateActionType)
            {
                case DefensiveImmediateActionType.CancelHits:
                    CalculateAiCancelHitsImmActionValue(aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, numRobots, numCyborgs, numNaturals, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue);
                    break;
                case DefensiveImmediateActionType.HitsToWalks:
                    CalculateAiHitsToWalksImmActionValue(aveOffensiveValue, aveOffensiveValueHitsToWalks);
                    break;
                case DefensiveImmediateActionType.Pickoff:
                    CalculateAiPickOffImmActionValue(numSlow, numAverage, numFast);
                    break;
                case DefensiveImmediateActionType.HitsMinusBase:
                    CalculateAiHitsMinusBaseImmActionValue(aveOffensiveValue, aveOffensiveValueHitsMinusBase);
                    break;
                case DefensiveImmediateActionType.DoublePlay:
                    CalculateAiPickOffImmActionValue(numSlow, numAverage, numFast);
                    break;
                case DefensiveImmediateActionType.Slider:
                    CalculateAiSliderImmActionValue(aveOffensiveValue, numRobots, numCyborgs, numNaturals);
                    break;
                case DefensiveImmediateActionType.Closer:
                    CalculateAiCloserImmActionValue(aveOffensiveValue);
                    break;
                case DefensiveImmediateActionType.Hold:
                    CalculateAiHoldImmActionValue(aveOffensiveValue);
                    break;
                case DefensiveImmediateActionType.RobotGlove:
                    CalculateAiRobotGloveImmActionValue(aveOffensiveValue, aveOffensiveValueMinusOneHit, numRobots, numCyborgs, numNaturals);
                    break;
            }
        }
    }

    /// <summary>
    /// Multiplies the cyborg share of the pool, the average cyborg offensive value, the robot
    /// share, and three times the product of the two passed-in averages. For example, 5 robots, 3
    /// cyborgs and 2 naturals give shares of 0.3 and 0.5. If the pool is empty, 0f/0 yields NaN and
    /// the result is NaN.
    /// </summary>
    public void CalculateAiKillCyborgImmActionValue(int numRobots, int numCyborgs, int numNaturals, float aveCyborgOffensiveValue, float aveFreeAgentCyborgValue, float aveStartingTeamPlayerValue)
    {
        float cyborgProb = (float)numCyborgs / (numRobots + numCyborgs + numNaturals);
        float offensiveProb = aveCyborgOffensiveValue * cyborgProb;

        float robotProb = (float)numRobots / (numRobots + numCyborgs + numNaturals);

        float defensiveCost = 3 * aveFreeAgentCyborgValue * aveStartingTeamPlayerValue;

        aiDefImmActionValue = offensiveProb * robotProb * defensiveCost;
    }

    public void CalculateAiBeanBallImmActionValue(int numRobots, int numCyborgs, int numNaturals, float aveFreeAgentOffensiveValue, float aveFreeAgentValue, float aveStartingTeamPlayerValue)
    {
        float robotProb = (float)numRobots / (numRobots + numCyborgs + numNaturals);
        float naturalProb = (float)numNaturals / (numRobots + numCyborgs + numNaturals);
        float cyborgProb = (float)numCyborgs / (numRobots + numCyborgs + numNaturals);

        // The three shares add up to 1 whenever the pool is non-empty, so this factor is 1/3. The
        // 3 in defensiveCost cancels it, and the result is the product of the three passed-in
        // averages.
        float valueOfFreeAgentInjuryInAllStarGame = (robotProb + naturalProb + cyborgProb) / 3;
        float offensiveProb = aveFreeAgentOffensiveValue;

        float defensiveCost = 3 * aveFreeAgentValue * aveStartingTeamPlayerValue;

        aiDefImmActionValue = offensiveProb * valueOfFreeAgentInjuryInAllStarGame * defensiveCost;
    }

    public void CalculateAiRobotGloveImmActionValue(float aveOffensiveValue, float aveOffensiveValueMinusOneHit, int numRobots, int numCyborgs, int numNaturals)
    {

        // The value of one hit is the drop in average score when the top hit is removed. It is
        // weighted by how often the batter is a robot. For example, averages of 2.0 and 1.4 with 4
        // robots out of 10 give 0.6 × 0.4 = 0.24.
        float valOfRobotPower = aveOffensiveValue - aveOffensiveValueMinusOneHit;
        float robotProb = (((float)numRobots) / ((float)(numRobots + numCyborgs + numNaturals)));
        aiDefImmActionValue = valOfRobotPower * robotProb;

    }


    /// <summary>
    /// The Closer formula is identical to the Hold formula below: 0.4 of the average offensive
    /// value. For example, 2.0 gives 0.8.
    /// </summary>
    public void CalculateAiCloserImmActionValue(float aveOffensiveValue)
    {
        float holdEffectivenessRating = 4.0f / 10.0f;
        aiDefImmActionValue = aveOffensiveValue * holdEffectivenessRating;
    }

    public void CalculateAiHoldImmActionValue(float aveOffensiveValue)
    {
        float holdEffectivenessRating = 4.0f / 10.0f;
        aiDefImmActionValue = aveOffensiveValue * holdEffectivenessRating;
    }

    /// <summary>
    /// Picks the average-score variant that matches how many hits are cancelled and stores the
    /// difference. For example, with averages 2.0 and 1.4 and numHitsToCancel == 1, the result is
    /// 0.6. Any count other than 1, 2 or 99 leaves aiDefImmActionValue unchanged.
    /// </summary>
    public void CalculateAiCancelHitsImmActionValue(float aveOffensiveValue, float aveOffensiveValueMinusOneHit, float aveOffensiveValueMinusTwoHits, int numRobots, int numCyborgs, int numNaturals, float aveCyborgOffensiveValue, float aveRobotOffensiveValue, float aveNaturalOffensiveValue)
    {
        if (numHitsToCancel == 1)
        {
            aiDefImmActionValue = aveOffensiveValue - aveOffensiveValueMinusOneHit;
        }
        else if (numHitsToCancel == 2)
        {
            aiDefImmActionValue = aveOffensiveValue - aveOffensiveValueMinusTwoHits;
        }
        else if (numHitsToCancel == 99)
        {
            // In the 99 case, the first player type found, checked in the order Cyborg, Natural,
            // Robot, decides the branch, even when the list names several types. The result is
            // that type's average offensive value times its share of the pool. A null
            // cancelHitsVersusTypes makes the ArrayList constructor throw. A list naming none of
            // the three types leaves the field unchanged.
            ArrayList typeList = new ArrayList(cancelHitsVersusTypes);

            float probCardType = 0f;

            if (typeList.Contains(CardController.PlayerTypes.Cyborg))
            {
                probCardType = (float)numCyborgs / (numRobots + numCyborgs + numNaturals);
                aiDefImmActionValue = aveCyborgOffensiveValue * probCardType;
            }
            else if (typeList.Contains(CardController.PlayerTypes.Natural))
            {
                probCardType = (float)numNaturals / (numRobots + numCyborgs + numNaturals);
                aiDefImmActionValue = aveNaturalOffensiveValue * probCardType;
            }
            else if (typeList.Contains(CardController.PlayerTypes.Robot))
            {
                probCardType = (float)numRobots / (numRobots + numCyborgs + numNaturals);
                aiDefImmActionValue = aveRobotOffensiveValue * probCardType;
            }
        }
    }

    /// <summary>
    /// Stores the score lost when every average hit becomes a walk. The averages come from
    /// aiOffensiveValue and aiOffensiveValueHitsToWalks across cards.
    /// </summary>
    public void CalculateAiHitsToWalksImmActionValue(float aveOffensiveValue, float aveOffensiveValueHitsToWalks)
    {
        aiDefImmActionValue = aveOffensiveValue - aveOffensiveValueHitsToWalks;
    }

    /// <summary>
    /// Stores the score lost when every average hit drops one base.
    /// </summary>
    public void CalculateAiHitsMinusBaseImmActionValue(float aveOffensiveValue, float aveOffensiveValueHitsMinusBase)
    {
        aiDefImmActionValue = aveOffensiveValue - aveOffensiveValueHitsMinusBase;
    }

    /// <summary>
    /// Values removing runners by summing, over base states, each state's probability times a
    /// runner value from AI. The one-runner case and the three-runner case use fixed sums. The
    /// three-runner case pairs each state with the value of all its runners. The two-runner case
    /// weights each term by how likely the runners involved are to be non-fast.
    /// </summary>
    public void CalculateAiPickOffImmActionValue(int numSlow, int numAverage, int numFast)
    {
        if (numRunnersToPickoff == 1)
        {
            aiDefImmActionValue =
                AI.AI_K_PROB_RUNNER_FIRST * AI.AI_K_VALUE_RUNNER_FIRST +
                AI.AI_K_PROB_RUNNER_SECOND * AI.AI_K_VALUE_RUNNER_SECOND +
                AI.AI_K_PROB_RUNNER_THIRD * AI.AI_K_VALUE_RUNNER_THIRD +
                AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND * AI.AI_K_VALUE_RUNNER_SECOND +
                AI.AI_K_PROB_RUNNER_FIRST_AND_THIRD * AI.AI_K_VALUE_RUNNER_THIRD +
                AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD * AI.AI_K_VALUE_RUNNER_THIRD +
                AI.AI_K_PROB_BASES_LOADED * AI.AI_K_VALUE_RUNNER_THIRD;
        }
        else if (numRunnersToPickoff == 2)
        {
            // Non-fast runners are slow plus average. For example, 2 slow, 3 average and 5 fast
            // give 0.5 non-fast and 0.5 fast. If all three counts are zero, the result is NaN and
            // so is aiDefImmActionValue.
            float ratioNonFastRunners = (float)(numSlow + numAverage) / (numSlow + numAverage + numFast);
            float ratioFastRunners = 1 - ratioNonFastRunners;

            // Writes to the Unity console every time the two-runner case is evaluated.
            Debug.Log("ratioNonFastRunners = " + ratioNonFastRunners);

            // Runners

            float valueOfOnRunner = (
                AI.AI_K_PROB_RUNNER_FIRST * AI.AI_K_VALUE_RUNNER_FIRST +
                AI.AI_K_PROB_RUNNER_SECOND * AI.AI_K_VALUE_RUNNER_SECOND +
                AI.AI_K_PROB_RUNNER_THIRD * AI.AI_K_VALUE_RUNNER_THIRD) * ratioNonFastRunners;

            // Terms with two runners use the non-fast ratio squared, or one non-fast and one fast
            // factor. Bases-loaded terms use three such factors. With a ratio of 0.5, every
            // two-runner weight is 0.25 and every three-runner weight is 0.125.
            float valueOfOnRunner12 = (AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND * AI.AI_K_VALUE_RUNNER_FIRST_AND_SECOND) * (float)Math.Pow(ratioNonFastRunners, 2);
            float valueOfOnRunner13 = AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND * AI.AI_K_VALUE_RUNNER_FIRST * ratioNonFastRunners * ratioFastRunners;
            float valueOfOnRunner23 = AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND * AI.AI_K_VALUE_RUNNER_SECOND * ratioNonFastRunners * ratioFastRunners;

            float valueOfOnRunner1213 = (AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD * AI.AI_K_VALUE_RUNNER_SECOND_AND_THIRD) * (float)Math.Pow(ratioNonFastRunners, 2);
            float valueOfOnRunner1223 = AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD * AI.AI_K_VALUE_RUNNER_SECOND * ratioNonFastRunners * ratioFastRunners;
            float valueOfOnRunner1323 = AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD * AI.AI_K_VALUE_RUNNER_THIRD * ratioNonFastRunners * ratioFastRunners;

            // Bases Loaded

            float valueOfBasesLoaded = AI.AI_K_PROB_BASES_LOADED * AI.AI_K_VALUE_RUNNER_SECOND_AND_THIRD * (float)Math.Pow(ratioNonFastRunners, 3);
            float valueOfBasesLoaded12 = AI.AI_K_PROB_BASES_LOADED * AI.AI_K_VALUE_RUNNER_FIRST_AND_SECOND * (float)Math.Pow(ratioNonFastRunners, 2) * ratioFastRunners;
            float valueOfBasesLoaded13 = AI.AI_K_PROB_BASES_LOADED * AI.AI_K_VALUE_RUNNER_FIRST_AND_THIRD * (float)Math.Pow(ratioNonFastRunners, 2) * ratioFastRunners;
            float valueOfBasesLoaded23 = AI.AI_K_PROB_BASES_LOADED * AI.AI_K_VALUE_RUNNER_FIRST * (float)Math.Pow(ratioFastRunners, 2) * ratioNonFastRunners;
            float valueOfBasesLoaded1213 = AI.AI_K_PROB_BASES_LOADED * AI.AI_K_VALUE_RUNNER_SECOND_AND_THIRD * (float)Math.Pow(ratioNonFastRunners, 2) * ratioFastRunners;
            float valueOfBasesLoaded1223 = AI.AI_K_PROB_BASES_LOADED * AI.AI_K_VALUE_RUNNER_SECOND * (float)Math.Pow(ratioFastRunners, 2) * ratioNonFastRunners;
            float valueOfBasesLoaded1323 = AI.AI_K_PROB_BASES_LOADED * AI.AI_K_VALUE_RUNNER_THIRD * (float)Math.Pow(ratioFastRunners, 2) * ratioNonFastRunners;

            // First-and-third combines two outcomes under one state probability: both runners
            // non-fast, with the pair's value, or one of each, with the sum of both single values.
            float valueOfOnRunnerFirstAndThird = AI.AI_K_PROB_RUNNER_FIRST_AND_THIRD * (AI.AI_K_VALUE_RUNNER_FIRST_AND_THIRD * (float)Math.Pow(ratioNonFastRunners, 2) + (AI.AI_K_VALUE_RUNNER_FIRST + AI.AI_K_VALUE_RUNNER_THIRD) * ratioNonFastRunners * ratioFastRunners);

            // The total is the sum of all fifteen weighted terms, and it replaces any earlier
            // aiDefImmActionValue.
            aiDefImmActionValue = valueOfOnRunner + valueOfOnRunner12 + valueOfOnRunner13 + valueOfOnRunner23 + valueOfOnRunnerFirstAndThird +
                valueOfOnRunner1213 + valueOfOnRunner1223 + valueOfOnRunner1323 +
                valueOfBasesLoaded + valueOfBasesLoaded12 + valueOfBasesLoaded13 + valueOfBasesLoaded23 +
                valueOfBasesLoaded1213 + valueOfBasesLoaded1223 + valueOfBasesLoaded1323;
        }
        else if (numRunnersToPickoff == 3)
        {
            aiDefImmActionValue =
                AI.AI_K_PROB_RUNNER_FIRST * AI.AI_K_VALUE_RUNNER_FIRST +
                AI.AI_K_PROB_RUNNER_SECOND * AI.AI_K_VALUE_RUNNER_SECOND +
                AI.AI_K_PROB_RUNNER_THIRD * AI.AI_K_VALUE_RUNNER_THIRD +
                AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND * AI.AI_K_VALUE_RUNNER_FIRST_AND_SECOND +
                AI.AI_K_PROB_RUNNER_FIRST_AND_THIRD * AI.AI_K_VALUE_RUNNER_FIRST_AND_THIRD +
                AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD * AI.AI_K_VALUE_RUNNER_SECOND_AND_THIRD +
                AI.AI_K_PROB_BASES_LOADED * AI.AI_K_VALUE_RUNNER_BASES_LOADED;
        }
    }

    /// <summary>
    /// Uses the cyborg share c of the pool. It computes the binomial chance of no cyborg among five
    /// batters, (1−c)^5, and of exactly one, 5(1−c)^4·c, and weights the average offensive value by
    /// what remains of 1. With c = 0.2, that is 0.32768 and 0.4096, leaving 0.26272.
    /// </summary>
    public void CalculateAiSliderImmActionValue(float aveOffensiveValue, int numRobots, int numCyborgs, int numNaturals)
    {
        float batterHomeRunPercentage = ((float)numCyborgs) / ((float)(numRobots + numCyborgs + numNaturals));
        float batterHomeRunAverage = 1 - batterHomeRunPercentage;

        float prob5Cyborgs = (float)Math.Pow(batterHomeRunAverage, 5);
        float prob4Cyborgs = (float)Math.Pow(batterHomeRunAverage, 4) * (float)Math.Pow(batterHomeRunPercentage, 1) * 5;
        float prob1or2Cyborgs = 1 - prob5Cyborgs - prob4Cyborgs;


        aiDefImmActionValue = aveOffensiveValue * prob1or2Cyborgs;
    }

    /// <summary>
    /// Routes on offensiveImmediateActionType to one formula that sets aiOffImmActionValue.
    /// StolenBase, Leadoff and the others listed each have a case. Types with no case, including
    /// None, Replace and Cloning, leave the value unchanged; Replace and Cloning need averages of
    /// other cards' action values and are called separately. The Error case reads this card's own
    /// offensive scores, so CalculateAiOffensiveValues must have run first.
    /// </summary>
    public void CalculateAiOffensiveImmActionValue(float aveOffensiveValue, float aveOffensiveValueMinusOneHit, float aveOffensiveValueMinusTwoHits, float aveOffensiveValueHitsToWalks, float aveOffensiveValueHitsMinusBase, int numRobots, int numCyborgs, int numNaturals, int numSlow, int numAverage, int numFast, float aveCyborgOffensiveValue, float aveRobotOffensiveValue, float aveNaturalOffensiveValue, float aveFreeAgentsOffensiveValue)
    {
        if (immediateActionType == ImmediateActionType.Offensive)
        {
            switch (offensiveImmediateActionType)
            {
                case OffensiveImmediateActionType.Clutch:
                    CalculateAiClutchImmActionValue();
                    break;
                case OffensiveImmediateActionType.Gambler:
                    CalculateAiGamblerImmActionValue(aveFreeAgentsOffensiveValue);
                    break;
                case OffensiveImmediateActionType.Leadoff:
                    CalculateAiLeadoffImmActionValue();
                    break;
                case OffensiveImmediateActionType.QuickEye:
                    CalculateAiQuickEyeImmActionValue(numRobots, numCyborgs, numNaturals);
                    break;
                case OffensiveImmediateActionType.StolenBase:
                    CalculateAiStolenBaseImmActionValue(numSlow, numAverage, numFast);
                    break;
                case OffensiveImmediateActionType.TeamworkForEach:
                    CalculateAiTeamworkForEachImmActionValue(numRobots, numCyborgs, numNaturals);
                    break;
                case OffensiveImmediateActionType.TeamworkThreshold:
                    CalculateAiTeamworkThresholdImmActionValue(numRobots, numCyborgs, numNaturals);
                    break;
                case OffensiveImmediateActionType.Rally:
                    CalculateAiRallyImmActionValue();
                    break;
                case OffensiveImmediateActionType.RallyAllNext:
                    CalculateAiRallyAllNextImmActionValue();
                    break;
                case OffensiveImmediateActionType.RallyNext:
                    CalculateAiRallyNextImmActionValue();
                    break;
                case OffensiveImmediateActionType.TeamworkNext:
                    CalculateAiTeamworkNextImmActionValue(numRobots, numCyborgs, numNaturals);
                    break;
                case OffensiveImmediateActionType.WildPitch:
                    CalculateAiWildPitchImmActionValue(numRobots, numCyborgs, numNaturals);
                    break;
                case OffensiveImmediateActionType.Error:
                    CalculateAiErrorImmActionValue(numRobots, numCyborgs, numNaturals);
                    break;
                case OffensiveImmediateActionType.Contact:
                    CalculateAiContactImmActionValue();
                    break;
            }
        }
    }

    /// <summary>
    /// Each term is the value gained by moving every runner up one base in a given state, times
    /// that state's probability. A runner scoring from third counts as 1, the same scale as the
    /// HomeRun value of 1f elsewhere in this class. The sum is weighted by the cyborg share of the
    /// pool.
    /// </summary>
    public void CalculateAiWildPitchImmActionValue(int numRobots, int numCyborgs, int numNaturals)
    {
        float runnerThirdProb = (1 - AI.AI_K_VALUE_RUNNER_THIRD) * AI.AI_K_PROB_RUNNER_THIRD;
        float runnerSecondProb = (AI.AI_K_VALUE_RUNNER_THIRD - AI.AI_K_VALUE_RUNNER_SECOND) * AI.AI_K_PROB_RUNNER_SECOND;
        float runnerFirstProb = (AI.AI_K_VALUE_RUNNER_SECOND - AI.AI_K_VALUE_RUNNER_FIRST) * AI.AI_K_PROB_RUNNER_FIRST;

        float runnerFirstAndSecondProb = (AI.AI_K_VALUE_RUNNER_THIRD - AI.AI_K_VALUE_RUNNER_FIRST) * AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND;
        float runnerSecondAndThirdProb = (1 - AI.AI_K_VALUE_RUNNER_SECOND) * AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD;
        float basesLoadedProb = (1 - AI.AI_K_VALUE_RUNNER_FIRST) * AI.AI_K_PROB_BASES_LOADED;

        float baseOnConditionalProb = (runnerThirdProb + runnerSecondProb + runnerFirstProb + runnerFirstAndSecondProb + runnerSecondAndThirdProb + basesLoadedProb);

        float probOfTwoOutsAndBaseRunning = ((float)numCyborgs) / ((float)(numRobots + numCyborgs + numNaturals));

        aiOffImmActionValue = baseOnConditionalProb * probOfTwoOutsAndBaseRunning;
    }

    /// <summary>
    /// Adds the score of the top hit to the score of the top two hits. Both come from this card's
    /// own offensive fields, not from averages. The sum is weighted by the chance the batter is not
    /// natural. For example, scores of 2.0, 1.4 and 0.9 give 0.6 + 1.1 = 1.7, and 3 naturals out of
    /// 10 make it 1.7 × 0.7 = 1.19.
    /// </summary>
    public void CalculateAiErrorImmActionValue(int numRobots, int numCyborgs, int numNaturals)
    {
        float valueOfOneHit = aiOffensiveValue - aiOffensiveValueMinusOneHit;
        float valueOfTwoHits = aiOffensiveValue - aiOffensiveValueMinusTwoHits;
        float combinedOffensiveValue = valueOfOneHit + valueOfTwoHits;

        float probOfCardType = 1 - (((float)numNaturals) / ((float)(numRobots + numCyborgs + numNaturals)));

        aiOffImmActionValue = probOfCardType * combinedOffensiveValue;
    }

    /// <summary>
    /// Resetting to 0 first means a card whose threats array has a length other than 1, 2 or 3 ends
    /// at 0 instead of keeping an earlier value. Only the array's length counts, not which hits it
    /// holds.
    /// </summary>
    public void CalculateAiContactImmActionValue()
    {
        aiOffImmActionValue = 0;
        if (threats.Length == 1)
        {
            aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_FIRST;
        }
        else if (threats.Length == 2)
        {
            aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_FIRST_AND_SECOND;
        }
        else if (threats.Length == 3)
        {
            aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_BASES_LOADED;
        }
    }

    /// <summary>
    /// Simulates rallyHitTypes as one batter and takes 0.4 of its score.
    /// CalculateAiRallyNextImmActionValue calls this method, so both types get the same value.
    /// </summary>
    public void CalculateAiRallyImmActionValue ()
    {
        CardDictionaryController cardDictionaryController = gameObject.GetComponentInParent<CardDictionaryController>();

        float assumedProbabilityOfTwoOuts = 4f / 10;

        Batter ab = new Batter(speed, rallyHitTypes);
        PlayerPosition pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] {  }, -1, -1, cardDictionaryController);
        pp.ResolveHits();
        aiOffImmActionValue = assumedProbabilityOfTwoOuts * pp.GetScore();
    }

    public void CalculateAiRallyAllNextImmActionValue()
    {
        // 0.4 × 2.5 is exactly 1, so the result equals AI.AI_K_VALUE_RUNNER_FIRST.
        float probTwoOutsAndBaseRunning = 4.0f / 10.0f;
        float probOfHittingACycle = 2.5f;
        aiOffImmActionValue = probTwoOutsAndBaseRunning * probOfHittingACycle * AI.AI_K_VALUE_RUNNER_FIRST;
    }

    /// <summary>
    /// Delegates entirely to CalculateAiRallyImmActionValue, so changing the Rally formula also
    /// changes this one.
    /// </summary>
    public void CalculateAiRallyNextImmActionValue()
    {
        CalculateAiRallyImmActionValue();
    }

    /// <summary>
    /// Takes the chance that at least one of five batters is natural, 1 − (1 − p)^5, and multiplies
    /// it by the score of a batter holding one teamworkHitType. With p = 0.3, 0.7^5 = 0.16807, so
    /// the weight is 0.83193.
    /// </summary>
    public void CalculateAiTeamworkNextImmActionValue(int numRobots, int numCyborgs, int numNaturals)
    {
        CardDictionaryController cardDictionaryController = gameObject.GetComponentInParent<CardDictionaryController>();

        float probOfNatural = ((float)numNaturals) / ((float)(numRobots + numCyborgs + numNaturals));
        float probOfNonNatural = 1f - probOfNatural;

        float probOfNoNaturals = (float)Math.Pow(probOfNonNatural, 5);
        float probOfOneOrMoreNaturals = 1 - probOfNoNaturals;

        HitTypes[] newHitTypes = new HitTypes[1];
        newHitTypes[0] = teamworkHitType;
        Batter ab = new Batter(speed, newHitTypes);
        PlayerPosition pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();

        // Store the value of teamwork for each dock player

        aiOffImmActionValue = probOfOneOrMoreNaturals * pp.GetScore();
    }

    /// <summary>
    /// Overwrites both action values with half of the averages passed in. Any value a dispatcher
    /// set earlier for this card is lost.
    /// </summary>
    public void CalculateAiCloningImmActionValue(float aveDefensiveImmActionValue, float aveOffensiveImmActionValue)
    {
        aiOffImmActionValue = aveOffensiveImmActionValue / 2;
        aiDefImmActionValue = aveDefensiveImmActionValue / 2;
        // for my own values doing this doens't really make sense in terms of relative value
        // because there are not a lot of values that are obvious half value results.
        // In terms of AI - it will only select this if the results are equivalent or better
        // so in terms of what I need to do - it comes down to the question of how the values are
        // amortized into the card score.  If it is simply a math median, then this works great.
    }

    /// <summary>
    /// Makes the card take on the averages passed in for all three values. Calling
    /// CalculateAiOffensiveValues afterwards would replace aiOffensiveValue with the card's own
    /// simulated score again.
    /// </summary>
    public void CalculateAiReplaceImmActionValue(float aveDefensiveImmActionValue, float aveOffensiveImmActionValue, float aveFreeAgentsOffensiveValue)
    {
        aiOffensiveValue = aveFreeAgentsOffensiveValue;
        aiOffImmActionValue = aveOffensiveImmActionValue;
        aiDefImmActionValue = aveDefensiveImmActionValue;
        // again this looks at the averages so it should be a really fair calculation.
    }

    public void CalculateAiClutchImmActionValue()
    {
        // It is nice to weight the offensive cost differently based on hit
        // This really should be integrated with the actual CalculateAiBallInPlayImmActionValue function
        // because it is redundant.

        if (clutchHitType == HitTypes.Single)
        {
            // The whole-number terms in each line are added directly to AI constants, on the same
            // scale as the 1f used for a home run elsewhere. Each is then weighted by one base
            // state's probability. Any clutchHitType other than Single or Double leaves
            // aiOffImmActionValue as it was.
            float valueOfWalkOnly = (1f + AI.AI_K_VALUE_RUNNER_FIRST) * AI.AI_K_PROB_RUNNER_SECOND;
            float valueOfWalkOnlyConditional = (1f + AI.AI_K_VALUE_RUNNER_FIRST + AI.AI_K_VALUE_RUNNER_THIRD) * AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND;
            float valueOfWalkOnlyRunner1 = (1f + AI.AI_K_VALUE_RUNNER_FIRST) * AI.AI_K_PROB_RUNNER_THIRD;
            float valueOfWalkOnlyConditionalRunner1 = (1f + AI.AI_K_VALUE_RUNNER_FIRST + AI.AI_K_VALUE_RUNNER_THIRD) * AI.AI_K_PROB_RUNNER_FIRST_AND_THIRD;
            float valueOfWalkOnlyRunners23 = (2f + AI.AI_K_VALUE_RUNNER_FIRST) * AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD;
            float valueOfWalkOnlyBasesLoaded = (2f + AI.AI_K_VALUE_RUNNER_FIRST + AI.AI_K_VALUE_RUNNER_THIRD) * AI.AI_K_PROB_BASES_LOADED;

            aiOffImmActionValue = valueOfWalkOnly + valueOfWalkOnlyConditional + valueOfWalkOnlyRunner1 + valueOfWalkOnlyConditionalRunner1 +
                valueOfWalkOnlyRunners23 + valueOfWalkOnlyBasesLoaded;
        }
        else if (clutchHitType == HitTypes.Double)
        {
            // The Double branch uses the same base states as the Single branch but pairs each with
            // AI_K_VALUE_RUNNER_SECOND and larger whole-number terms. Bases loaded adds 3 here,
            // where the Single branch adds 2.
            float valueOfWalkOnly = (1f + AI.AI_K_VALUE_RUNNER_SECOND) * AI.AI_K_PROB_RUNNER_SECOND;
            float valueOfWalkOnlyConditional = (2f + AI.AI_K_VALUE_RUNNER_SECOND) * AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND;
            float valueOfWalkOnlyRunner1 = (1f + AI.AI_K_VALUE_RUNNER_SECOND) * AI.AI_K_PROB_RUNNER_THIRD;
            float valueOfWalkOnlyConditionalRunner1 = (2f + AI.AI_K_VALUE_RUNNER_SECOND) * AI.AI_K_PROB_RUNNER_FIRST_AND_THIRD;
            float valueOfWalkOnlyRunners23 = (2f + AI.AI_K_VALUE_RUNNER_SECOND) * AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD;
            float valueOfWalkOnlyBasesLoaded = (3f + AI.AI_K_VALUE_RUNNER_SECOND) * AI.AI_K_PROB_BASES_LOADED;

            aiOffImmActionValue = valueOfWalkOnly + valueOfWalkOnlyConditional + valueOfWalkOnlyRunner1 + valueOfWalkOnlyConditionalRunner1 +
                valueOfWalkOnlyRunners23 + valueOfWalkOnlyBasesLoaded;
        }
    }

    /// <summary>
    /// Values the card at the average offensive value of the free agents passed in.
    /// </summary>
    public void CalculateAiGamblerImmActionValue (float aveFreeAgentsOffensiveValue)
    {
        aiOffImmActionValue = aveFreeAgentsOffensiveValue;
    }

    /// <summary>
    /// Adds the simulated score of leadoffHitTypes to whatever aiOffImmActionValue already holds,
    /// then scales the whole total for slow runners. For example, a prior 0.2 plus a score of 0.5
    /// on a slow card gives 0.7 × 0.74 = 0.518. Calling this twice counts the score twice.
    /// </summary>
    public void CalculateAiLeadoffImmActionValue ()
    {
        CardDictionaryController cardDictionaryController = gameObject.GetComponentInParent<CardDictionaryController>();

        Batter ab = new Batter(speed, leadoffHitTypes);
        PlayerPosition pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();
        aiOffImmActionValue += pp.GetScore();
        if (speed == Speed.Slow)
        {
            aiOffImmActionValue = aiOffImmActionValue * .74f;
        }
        // because leadoff covers one person and the amortized value is spread amongst 25 players
        // the expected value of this card is lower only because it is the average of the basic card
        // value and also because it could be cancelled out by other unlucky slots in the lineup.
    }

    /// <summary>
    /// Weights a per-hit value by the cyborg share of the pool: first-base value for a single,
    /// second for a double, third for a triple, and 1 for a home run. With 2 cyborgs out of 10, a
    /// home run gives 0.2. A Walk or None leaves the field unchanged.
    /// </summary>
    public void CalculateAiQuickEyeImmActionValue(int numRobots, int numCyborgs, int numNaturals)
    {
        float probOfCardType = (((float)numCyborgs) / ((float)(numRobots + numCyborgs + numNaturals)));

        if (quickEyeHitType == HitTypes.Single)
        {
            aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_FIRST * probOfCardType;
        }
        else if (quickEyeHitType == HitTypes.Double)
        {
            aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_SECOND * probOfCardType;
        }
        else if (quickEyeHitType == HitTypes.Triple)
        {
            aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_THIRD * probOfCardType;
        }
        else if (quickEyeHitType == HitTypes.HomeRun)
        {
            aiOffImmActionValue = 1f * probOfCardType;
        }
    }

    public void CalculateAiStolenBaseImmActionValue(int numSlow, int numAverage, int numFast)
    {
        // Here we need to calculate how a speed combination might change the outcome of the probability of runs scored.
        // The formula I am using is : current probability with slow runners on then adjusted probability with slow runners
        // when you pitch to a outfield hit and a value of "runners second and third" player causes "runner first" to steal second then "runner second and third" becomes "runner second to home and runner third"
        // the probability of a slow runner on is the probability of a slow runner / (slow runner, average runner and fast runner)

        // I have to calculate this one case by case.
        // first I calculate the cardprobability times the card probability of success
        // then I calculate the new probabilty under the card effect times the failture rate

        float probOfOneTwoSlowRunners = ((float)numSlow) / ((float)(numSlow + numAverage + numFast));
        // The slow share and its complement weight every outcome below. For example, 2 slow, 3
        // average and 5 fast runners give 0.2 slow and 0.8 not slow. If all three counts are zero,
        // every term is NaN.
        float probOfNoSlowRunners = 1 - probOfOneTwoSlowRunners;

        // Outcome 1 - Go from Base One to Base Three on a Single
        // Earned 0 Runs

        float valueOfSingleFromNoneToThird = 1 - AI.AI_K_VALUE_RUNNER_THIRD;
        // Each outcome follows the same pattern: the gain between two runner values, times a base
        // state's probability, times one factor per runner of either the slow share or its
        // complement.
        float probBeforeStolen = AI.AI_K_PROB_RUNNER_THIRD * (probOfNoSlowRunners);
        float probOfSingleFromNoneToThirdWithoutStolenBases = valueOfSingleFromNoneToThird * probBeforeStolen;

        // Outcome 2 - Go from Base Two to Base Three on a Single
        // Earned 0 Runs

        float valueOfSingleFromNoneToThirdWithBaseSteal = (AI.AI_K_VALUE_RUNNER_THIRD - AI.AI_K_VALUE_RUNNER_SECOND);
        float probOfSingleFromNoneToThirdWithBaseSteal = AI.AI_K_PROB_RUNNER_SECOND * (probOfNoSlowRunners);

        float probOfSingleFromNoneToThirdWithBaseStealsChanged = valueOfSingleFromNoneToThirdWithBaseSteal * probOfSingleFromNoneToThirdWithBaseSteal;

        // Outcome 3 - Go from Base One to Base Two on a Single
        // Earned 0 Runs

        float valueOfSingleFromNoneToSecond = (AI.AI_K_VALUE_RUNNER_SECOND - AI.AI_K_VALUE_RUNNER_FIRST);
        float probOfSingleFromNoneToSecond = AI.AI_K_PROB_RUNNER_FIRST * (probOfNoSlowRunners);

        float probOfSingleFromNoneToSecondWithBaseSteal = valueOfSingleFromNoneToSecond * probOfSingleFromNoneToSecond;

        // Outcome 4 - Go from Base One to Base Three on a single
        // Earned 0 Runs
        // But note that the occurance of this outcome the prob of a double play became less rather than zero
        // because failure to steal a base reduces the chance of a DP because it would have to ground out instead

        float valueOfSingleFromFirstToThird = (AI.AI_K_VALUE_RUNNER_THIRD - AI.AI_K_VALUE_RUNNER_FIRST);
        // Two runners both not slow gives the complement squared. With 0.8, that is 0.64 of the
        // first-and-second state probability.
        float probOfSingleFromFirstToThird = AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND * (float)Math.Pow(probOfNoSlowRunners, 2);

        float probOfSingleFromFirstToThirdWithBaseSteal = valueOfSingleFromFirstToThird * probOfSingleFromFirstToThird;

        // Outcome 5 - Go from Base Two to Home on a Single
        // Earned 0 Runs
        // But note that the occurance of this outcome the prob of a double play became less rather than zero
        // because failure to steal a base reduces the chance of a DP because it would have to ground out instead

        float valueOfSingleFromSecondToHome = (AI.AI_K_VALUE_RUNNER_THIRD - AI.AI_K_VALUE_RUNNER_SECOND);
        // One runner slow and one not gives 0.2 × 0.8 = 0.16 for the same state in the example
        // counts.
        float probOfSingleFromSecondToHome = AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND * probOfNoSlowRunners * probOfOneTwoSlowRunners;

        float probOfSingleFromSecondToHomeWithBaseSteal = valueOfSingleFromSecondToHome * probOfSingleFromSecondToHome;

        // Outcome 6 - Go from Second - Third to Players On Third and Home on a Single

        float valueOfSingleFromSecondToHomeWalkRunner13 = (1 - AI.AI_K_VALUE_RUNNER_SECOND);
        // Second-and-third with both runners not slow uses the complement squared, paired with the
        // gain from second base to a run.
        float probOfSingleFromSecondToHomeWalkRunner13 = AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD * (float)Math.Pow(probOfNoSlowRunners, 2);

        float probOfSingleFromSecondToHomeWalkRunner13WithBaseSteal = valueOfSingleFromSecondToHomeWalkRunner13 * probOfSingleFromSecondToHomeWalkRunner13;

        // Outcome 7 - Go from Second - Third to Player On Third Earn 1 Run on a Single
        // Seond runner steals base and scores under stolen base

        float valueOfSingleFromSecondToHomeWalkRunner3 = (1 - AI.AI_K_VALUE_RUNNER_THIRD);
        float probOfSingleFromSecondToHomeWalkRunner3 = AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD * probOfNoSlowRunners * probOfOneTwoSlowRunners;

        float probOfSingleFromSecondToHomeWalkRunner3WithBaseSteal = valueOfSingleFromSecondToHomeWalkRunner3 * probOfSingleFromSecondToHomeWalkRunner3;

        // Outcome 8 - Go from Bases Loaded to Bases Loaded and Home on a Double
        // Earned 0 Runs

        float valueOfSingleFromBasesLoadedToReplaceRunners = (1 - AI.AI_K_VALUE_RUNNER_FIRST);
        // Bases loaded with no slow runner uses the complement cubed: 0.8^3 = 0.512 in the
        // example.
        float probOfSingleFromBasesLoadedToReplaceRunners = AI.AI_K_PROB_BASES_LOADED * (float)Math.Pow(probOfNoSlowRunners, 3);

        float probOfSingleFromBasesLoadedToReplaceRunnersWithBaseSteal = valueOfSingleFromBasesLoadedToReplaceRunners * probOfSingleFromBasesLoadedToReplaceRunners;

        // Outcome 9 - Go from Bases Loaded to Bases Loaded and Home on a Double
        // Earned 1 Runs
        // Earns one run because of the stolen base

        float valueOfSingleFromBasesLoadedToReplaceWithRunStealOneRun = (1 - AI.AI_K_VALUE_RUNNER_THIRD);
        // One runner not slow and two slow gives 0.8 × 0.04 = 0.032 of the bases-loaded
        // probability.
        float probOfSingleFromBasesLoadedToReplaceWithRunStealOneRun = AI.AI_K_PROB_BASES_LOADED * (probOfNoSlowRunners) * (float)Math.Pow(probOfOneTwoSlowRunners, 2);

        float probOfSingleFromBasesLoadedToReplaceWithRunStealOneRunWithBaseSteal = valueOfSingleFromBasesLoadedToReplaceWithRunStealOneRun * probOfSingleFromBasesLoadedToReplaceWithRunStealOneRun;

        // Outcome 10 - Go from Bases Loaded to Bases Loaded and Home on a Double
        // Earned 0 Runs
        // Note this is one of the cases when the probability of a DP is no longer 0

        float valueOfDoubleFromBasesLoadedToReplaceRunners = (1 - AI.AI_K_VALUE_RUNNER_SECOND);
        // Outcomes 10 and 11 use the same weight, the slow share times the complement squared,
        // 0.128 in the example, but pair it with different gains.
        float probOfDoubleFromBasesLoadedToReplaceRunners = AI.AI_K_PROB_BASES_LOADED * (probOfOneTwoSlowRunners) * (float)Math.Pow(probOfNoSlowRunners, 2);

        float probOfDoubleFromBasesLoadedToReplaceRunnersWithBaseSteal = valueOfDoubleFromBasesLoadedToReplaceRunners * probOfDoubleFromBasesLoadedToReplaceRunners;

        // Outcome 11 - Go from Bases Loaded to Bases Loaded and Home on a Double
        // Earned 0 Runs
        // Note this is one of the cases when the probability of a DP is no longer 0

        float valueOfDoubleFromBasesLoadedToReplaceRunnersSlow13 = (1 - AI.AI_K_VALUE_RUNNER_THIRD);
        float probOfDoubleFromBasesLoadedToReplaceRunnersSlow13 = AI.AI_K_PROB_BASES_LOADED * (float)Math.Pow(probOfNoSlowRunners, 2) * probOfOneTwoSlowRunners;

        float probOfDoubleFromBasesLoadedToReplaceRunnersSlow13WithBaseSteal = valueOfDoubleFromBasesLoadedToReplaceRunnersSlow13 * probOfDoubleFromBasesLoadedToReplaceRunnersSlow13;

        // The eleven weighted outcomes are summed, and the total replaces any earlier
        // aiOffImmActionValue.
        aiOffImmActionValue = probOfSingleFromNoneToThirdWithoutStolenBases + probOfSingleFromNoneToThirdWithBaseStealsChanged +
            probOfSingleFromNoneToSecondWithBaseSteal + probOfSingleFromFirstToThirdWithBaseSteal + probOfSingleFromSecondToHomeWithBaseSteal +
            probOfSingleFromSecondToHomeWalkRunner13WithBaseSteal + probOfSingleFromSecondToHomeWalkRunner3WithBaseSteal +
            probOfSingleFromBasesLoadedToReplaceRunnersWithBaseSteal + probOfSingleFromBasesLoadedToReplaceWithRunStealOneRunWithBaseSteal
            + probOfDoubleFromBasesLoadedToReplaceRunnersWithBaseSteal + probOfDoubleFromBasesLoadedToReplaceRunnersSlow13WithBaseSteal;
    }

    /// <summary>
    /// Gives the expected teamwork score when k of five batters are natural and the card then holds
    /// k teamworkHitType hits. Each term is the binomial probability of exactly k naturals, with
    /// coefficients 5, 10, 10, 5 and 1. It is multiplied by the simulated score of a batter with k
    /// such hits, for k from 1 to 5. The zero-naturals case is not added because it adds no hits.
    /// </summary>
    public void CalculateAiTeamworkForEachImmActionValue(int numRobots, int numCyborgs, int numNaturals)
    {
        CardDictionaryController cardDictionaryController = gameObject.GetComponentInParent<CardDictionaryController>();

        float probOfNatural = ((float)numNaturals) / ((float)(numRobots + numCyborgs + numNaturals));
        float probOfNonNatural = 1f - probOfNatural;

        // This is p(1−p)^4·5, the chance of exactly one natural, and it pairs with a one-hit
        // batter. With p = 0.5 it is 0.15625. The five weights at p = 0.5 are 0.15625, 0.3125,
        // 0.3125, 0.15625 and 0.03125.
        float probOfTwoOrMoreNaturals = probOfNatural * (float)Math.Pow(probOfNonNatural, 4) * 5;

        HitTypes[] newHitTypes = new HitTypes[1];
        newHitTypes[0] = teamworkHitType;
        Batter ab = new Batter(speed, newHitTypes);
        PlayerPosition pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();

        // Store the value of teamwork for each dock player

        float teamworkForeEachTwoNaturals = probOfTwoOrMoreNaturals * pp.GetScore();

        float probOfThreeOrMoreNaturals = (float)Math.Pow(probOfNatural, 2) * (float)Math.Pow(probOfNonNatural, 3) * 10;

        newHitTypes = new HitTypes[2];
        newHitTypes[0] = teamworkHitType;
        newHitTypes[1] = teamworkHitType;
        ab = new Batter(speed, newHitTypes);
        pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();

        // Store the value of teamwork for each dock player
        float teamworkForeEachThreeNaturals = probOfThreeOrMoreNaturals * pp.GetScore();

        float probOfFourOrMoreNaturals = (float)Math.Pow(probOfNatural, 3) * (float)Math.Pow(probOfNonNatural, 2) * 10;

        newHitTypes = new HitTypes[3];
        newHitTypes[0] = teamworkHitType;
        newHitTypes[1] = teamworkHitType;
        newHitTypes[2] = teamworkHitType;
        ab = new Batter(speed, newHitTypes);
        pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();

        // Store the value of teamwork for each dock player
        float teamworkForeEachFourNaturals = probOfFourOrMoreNaturals * pp.GetScore();

        float probOfFiveOrMoreNaturals = (float)Math.Pow(probOfNatural, 4) * probOfNonNatural * 5;

        // This array has maxPawnCount slots and four are filled, so maxPawnCount must be at least
        // 4. Any extra slots stay None. The other batters here use arrays sized exactly to their
        // hit count.
        newHitTypes = new HitTypes[HomePlatePawnController.maxPawnCount];
        newHitTypes[0] = teamworkHitType;
        newHitTypes[1] = teamworkHitType;
        newHitTypes[2] = teamworkHitType;
        newHitTypes[3] = teamworkHitType;
        ab = new Batter(speed, newHitTypes);
        pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();

        // Store the value of teamwork for each dock player
        float teamworkForeEachFiveNaturals = probOfFiveOrMoreNaturals * pp.GetScore();

        float probOfSixOrMoreNaturals = (float)Math.Pow(probOfNatural, 5);

        newHitTypes = new HitTypes[5];
        newHitTypes[0] = teamworkHitType;
        newHitTypes[1] = teamworkHitType;
        newHitTypes[2] = teamworkHitType;
        newHitTypes[3] = teamworkHitType;
        newHitTypes[4] = teamworkHitType;
        ab = new Batter(speed, newHitTypes);
        pp = new PlayerPosition(null, null, null, ab, 0, new int[] { }, new int[] { }, -1, -1, cardDictionaryController);
        pp.ResolveHits();

        // Store the value of teamwork for each dock player
        float teamworkForeEachSixNaturals = probOfSixOrMoreNaturals * pp.GetScore();
        
        // The sum of the five weighted scores replaces aiOffImmActionValue.
        aiOffImmActionValue = teamworkForeEachTwoNaturals + teamworkForeEachThreeNaturals + teamworkForeEachFourNaturals +
            teamworkForeEachFiveNaturals + teamworkForeEachSixNaturals;
    }

    /// <summary>
    /// Builds binomial probabilities over five batters with natural share p, then picks one by
    /// teamworkThreshold and scales it by a per-hit value. That value is first base for a single,
    /// second for a double, third for a triple, and 1 for a home run. With p = 0.5, the chance of
    /// none is 0.03125 and of at least one is 0.96875. At least two is 0.96875 − 0.15625 = 0.8125,
    /// and at least three is 0.8125 − 0.3125 = 0.5.
    /// </summary>
    public void CalculateAiTeamworkThresholdImmActionValue (int numRobots, int numCyborgs, int numNaturals)
    {
        float probOfNatural = ((float)numNaturals) / ((float)(numRobots + numCyborgs + numNaturals));
        float probOfNonNatural = 1f - probOfNatural;

        float probOfNoNaturals = (float)Math.Pow(probOfNonNatural, 5);
        float probOfOneOrMoreNaturals = 1 - probOfNoNaturals;

        // The prob of one natural = probOfNatural * (probOfNonNatural)^4 * 5
        float probOfOneNatural = probOfNatural * ((float)Math.Pow(probOfNonNatural, 4)) * ((float)5.0f);

        // Each "or more" value is the previous one minus the exact term, so a change to one
        // binomial term carries into every higher threshold.
        float probOfTwoOrMoreNaturals = probOfOneOrMoreNaturals - probOfOneNatural;

        // The prob of two naturals = (probOfNatural)^2 * (probOfNonNatural)^3 * 10
        float probOfTwoNaturals = ((float)Math.Pow(probOfNatural, 2)) * ((float)Math.Pow(probOfNonNatural, 3)) * ((float)10.0f);

        float probOfThreeOrMoreNaturals = probOfTwoOrMoreNaturals - probOfTwoNaturals;

        // These six lines write to the Unity console on every call.
        Debug.Log("probOfNoNaturals = " + probOfNoNaturals);
        Debug.Log("probOfOneOrMoreNaturals = " + probOfOneOrMoreNaturals);
        Debug.Log("probOfOneNatural = " + probOfOneNatural);
        Debug.Log("probOfTwoOrMoreNaturals = " + probOfTwoOrMoreNaturals);
        Debug.Log("probOfTwoNaturals = " + probOfTwoNaturals);
        Debug.Log("probOfThreeOrMoreNaturals = " + probOfThreeOrMoreNaturals);

        // A threshold other than 1, 2 or 3, or a hit type of None or Walk, matches no branch and
        // leaves aiOffImmActionValue unchanged.
        if (teamworkThreshold == 1)
        {
            if (teamworkHitType == HitTypes.Single)
            {
                aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_FIRST * probOfOneOrMoreNaturals;
            }
            else if (teamworkHitType == HitTypes.Double)
            {
                aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_SECOND * probOfOneOrMoreNaturals;
            }
            else if (teamworkHitType == HitTypes.Triple)
            {
                aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_THIRD * probOfOneOrMoreNaturals;
            }
            else if (teamworkHitType == HitTypes.HomeRun)
            {
                aiOffImmActionValue = 1f * probOfOneOrMoreNaturals;
            }
        }
        else if (teamworkThreshold == 2)
        {
            if (teamworkHitType == HitTypes.Single)
            {
                aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_FIRST * probOfTwoOrMoreNaturals;
            }
            else if (teamworkHitType == HitTypes.Double)
            {
                aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_SECOND * probOfTwoOrMoreNaturals;
            }
            else if (teamworkHitType == HitTypes.Triple)
            {
                aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_THIRD * probOfTwoOrMoreNaturals;
            }
            else if (teamworkHitType == HitTypes.HomeRun)
            {
                aiOffImmActionValue = 1f * probOfTwoOrMoreNaturals;
            }
        }
        else if (teamworkThreshold == 3)
        {
            if (teamworkHitType == HitTypes.Single)
            {
                aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_FIRST * probOfThreeOrMoreNaturals;
            }
            else if (teamworkHitType == HitTypes.Double)
            {
                aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_SECOND * probOfThreeOrMoreNaturals;
            }
            else if (teamworkHitType == HitTypes.Triple)
            {
                aiOffImmActionValue = AI.AI_K_VALUE_RUNNER_THIRD * probOfThreeOrMoreNaturals;
            }
            else if (teamworkHitType == HitTypes.HomeRun)
            {
                aiOffImmActionValue = 1f * probOfThreeOrMoreNaturals;
            }
        }
    }

    public void CalculateAiRevenueValue(float aveFreeAgentCost, float aveFreeAgentsOffensiveValue, float aveDefensiveImmActionValue, float aveOffensiveImmActionValue)
    {
        // The card's value field divided by the average free-agent cost gives a cost ratio. For
        // example, 6 over 4 gives 1.5. If aveFreeAgentCost is 0, the ratio is infinite, or NaN
        // when value is also 0, because the division is in float.
        float costFactor = (float)value / aveFreeAgentCost;
        // Right now I calculate the value of an immediate action card as 1/2 the value of 
        // the immediate action over the average of all the immediate action values.  This weights
        // the revenue calculation towards immediate action cards rewarding the users for higher
        // quality immediate actions many times over than higher quality basic cards.

        float convolutedValue = aveFreeAgentsOffensiveValue + ((aveDefensiveImmActionValue + aveOffensiveImmActionValue) / 2);

        // Only the cost ratio differs from card to card, because the other inputs are averages
        // passed in, not this card's own AI fields. Continuing the example, 2 + (0.4 + 0.6) / 2 =
        // 2.5, times 1.5, gives 3.75.
        aiRevenueValue = convolutedValue * costFactor;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
