/*
 * Keeps the central state of a two-player card-based baseball game: each player's deck and base
 * objects, season and per-game stat counters, the current game state and the active team, plus
 * helpers that answer rule questions. Setting activeTeam calls SetGameObjects with the new team,
 * and the Hold and Closer coroutines call SetGameObjects themselves before they read the opponent
 * fields. Immediate-action cards are looked up by id in the card dictionary, turned into prompt
 * text by ImmediateActionToString and judged playable by IsImmediateActionUseful, which weighs
 * pawns on base, discard piles, hand sizes and the score shown on scoreboard1. The same score
 * comparisons decide whether Hold and Closer hide the opponent's home-plate pawns, one at a time,
 * with a camera move, a sound and a one-second pause for each.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public partial class GameControlScript : MonoBehaviour
{
    /// <summary>
    /// Buy-round counters for the free-agent phase; preGameBuyRounds and numBuyRounds start at
    /// zero, while maxBuyRounds takes whatever value is assigned before play.
    /// </summary>
    public int preGameBuyRounds = 0;
    public int numBuyRounds = 0;
    public int maxBuyRounds;
    /// <summary>
    /// Read by AIIsVisitor and AIIsHome, which treat the game as one against the AI only when this
    /// equals 1 and gameType is SoloAI.
    /// </summary>
    public int numPlayers = 0;
    public bool useExpansion1 = false;
    public bool useExpansion2 = false;
    public bool useExpansion3 = false;
    public bool useExpansion4 = false;
    public bool useExpansion5 = false;
    public GameTypeButton.GameTypes gameType;
    public GameControlScript.AIDifficulty aiDifficulty;
    public GameObject cardDictionary;
    public GameObject mainCamera;
    public GameObject freeAgentDeck;
    public GameObject freeAgentBuyPointPrompt;
    public GameObject purchasedPlayerDeck;
    public GameObject sentToMinorsDeck;
    /// <summary>
    /// homeTeam and visitingTeam say which player fills each role; BeanBall usefulness and the
    /// Error/Contact extra-innings rule depend on which player holds which role.
    /// </summary>
    public GameControlScript.Players homeTeam;
    public GameControlScript.Players visitingTeam;
    public GameControlScript.Players homeFieldAdvantage;

    // Player1 decks
    public GameObject player1TeamHomePlatePawns;
    public GameObject player1TeamThirdBasePawn;
    public GameObject player1TeamSecondBasePawn;
    public GameObject player1TeamFirstBasePawn;
    public GameObject player1TeamDiscards;
    public GameObject player1TeamDeck;
    public GameObject player1OnDeckCard;
    public GameObject player1Dugout;
    public GameObject player1ReplaceGamble;
    public GameObject player1Clone;
    public bool player1SuperlongExtraInnings;
    /// <summary>
    /// The "next" immediate-action fields for each player start at -1 and exist once per player and
    /// once again under the active* prefix.
    /// </summary>
    public ArrayList player1ImmediateActionNextAllCardIds;
    public int player1ImmediateActionNextCardId = -1;
    public GameObject player1Minors;

    // Player2 decks
    public GameObject player2TeamHomePlatePawns;
    public GameObject player2TeamThirdBasePawn;
    public GameObject player2TeamSecondBasePawn;
    public GameObject player2TeamFirstBasePawn;
    public GameObject player2TeamDiscards;
    public GameObject player2TeamDeck;
    public GameObject player2OnDeckCard;
    public GameObject player2Dugout;
    public GameObject player2ReplaceGamble;
    public GameObject player2Clone;
    public bool player2SuperlongExtraInnings;
    public ArrayList player2ImmediateActionNextAllCardIds;
    public int player2ImmediateActionNextCardId = -1;
    public GameObject player2Minors;

    // Active team decks
    GameObject activeHomePlatePawns;
    GameObject activeThirdBasePawn;
    GameObject activeSecondBasePawn;
    GameObject activeFirstBasePawn;
    public GameObject activeHand;
    GameObject activeDiscards;
    public GameObject activeDeck;
    public GameObject activeOnDeckCard;
    public GameObject activeDugout;
    GameObject activeReplaceGamble;
    GameObject activeClone;
    bool activeSuperlongExtraInnings;
    public ArrayList activeImmediateActionNextAllCardIds;
    public int activeImmediateActionNextCardId = -1;

    // Opponent team decks
    GameObject opponentHomePlatePawns;
    GameObject opponentThirdBasePawn;
    GameObject opponentSecondBasePawn;
    GameObject opponentFirstBasePawn;
    GameObject opponentHand;
    GameObject opponentDiscards;
    public GameObject opponentOnDeckCard;
    GameObject opponentReplaceGamble;
    GameObject opponentMinors;

    public GameObject player1Hud;
    public GameObject player2Hud;

    /// <summary>
    /// Backing field for activeTeam; assigning it directly skips the SetGameObjects call made by
    /// the property setter.
    /// </summary>
    GameControlScript.Players m_activeTeam;

    /// <summary>
    /// Every assignment through this property first copies the old state into previousGameState, so
    /// assigning the same state twice leaves previousGameState equal to the current state.
    /// </summary>
    public GameControlScript.GameStates gameState
    {
        get { return m_gameState; }
        set
        {
            this.previousGameState = this.m_gameState;
            this.m_gameState = value;
        }
    }

    /// <summary>
    /// Only written by the gameState setter; it holds the state from before the most recent
    /// assignment through that property.
    /// </summary>
    public GameControlScript.GameStates previousGameState;

    /// <summary>
    /// Public backing field for gameState; writing it directly changes the state without updating
    /// previousGameState.
    /// </summary>
    public GameControlScript.GameStates m_gameState;

    /// <summary>
    /// Each assignment also calls SetGameObjects with the new team, so assigning the same team
    /// again still reruns that call.
    /// </summary>
    public GameControlScript.Players activeTeam
	{
		get
		{
			return this.m_activeTeam;
		}
		set
		{
			this.m_activeTeam = value;
			// Runs after m_activeTeam is stored, because the getter it passes in reads that field;
			// in the opposite order SetGameObjects would receive the previous team.
			this.SetGameObjects(this.activeTeam);
		}
	}

    public bool cardBeingPlayed = false;

    public bool preseason = false;

    public GameObject audioSource;

    public GameObject gamePlayMenu;

    public GameObject freeAgentMenu;

    /// <summary>
    /// Per-player score arrays for the season and for the World Series, kept apart from the live
    /// per-game score that IsPlayerWinning and IsPlayerLosing read from scoreboard1.
    /// </summary>
    public int[] player1SeasonScores;
    public int[] player2SeasonScores;

    public int[] player1WorldSeriesScores;
    public int[] player2WorldSeriesScores;

    // season stat counters
    public int player1Hits = 0;
    public int player2Hits = 0;
    public int player1CancelledHits = 0;
    public int player2CancelledHits = 0;
    public int player1HomeRuns = 0;
    public int player2HomeRuns = 0;
    public int player1ExtraInningWins = 0;
    public int player2ExtraInningWins = 0;
    public int player1VisitorSaves = 0;
    public int player2VisitorSaves = 0;
    public int player1BuyPoints = 0;
    public int player2BuyPoints = 0;

    // whether a form of defense (or offense) has been played this game
    public bool player1ErrorPlayed;
    public bool player2ErrorPlayed;
    public bool player1ContactPlayed;
    public bool player2ContactPlayed;
    public bool player1GamblerPlayed;
    public bool player2GamblerPlayed;

    // Active versions of the above set of defense or offense booleans for the current team.
    public bool activeErrorPlayed;
    public bool activeContactPlayed;
    public bool activeGamblerPlayed;

    public GameObject cloneSelector;

    /// <summary>
    /// Default pause length in seconds.
    /// </summary>
    public float globalPause = 0.5f;

    public int saveImmActionNext = -1;

    public GameObject selectionDialog;
    public GameObject cardPlayInfoPrompt;

    public GameObject scoreboard1;
    public GameObject scoreboard2;

    public GameObject seriesScoreboard1;
    public GameObject seriesScoreboard2;

    public MatchController netMatchController;
    public NetworkGameControl netGameControl;

    public GameObject networkLobby;

    /// <summary>
    /// Set to false at start, so free-agent buys are not awaited unless other code turns it on.
    /// </summary>
    public bool waitForFreeAgentBuys = false;

    public GameObject extraInningPrompt;

    /// <summary>
    /// Tracks whether the extra-inning prompt has already been displayed.
    /// </summary>
    public bool extraInningPromptShown;

    /// <summary>
    /// Finds which player's hand holds a card by checking Player1's slots first and then Player2's,
    /// stopping at the first active slot whose cardId matches. For example, if the id sits in
    /// Player2's slot 3, the first loop runs through without a match and the second stops at index
    /// 3. Returns false when no active slot in either hand holds the card; player is then Player1,
    /// so callers must check the return value before using it.
    /// </summary>
    public bool PlayerForCard(int cardId, out GameControlScript.Players player)
    {
        bool result = false;
        // Default for the out parameter; it must be set on every path, including the case where
        // the card is not found.
        player = GameControlScript.Players.Player1;
        HandController player1Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        HandController player2Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();
        // Scans all maxHandSize slots and skips disabled ones, so empty slots that still hold an
        // old cardId never match; the !result test ends the loop as soon as a match is found.
        for (int i = 0; i < HandController.maxHandSize && !result; i++)
        {
            if (player1Hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled && player1Hand.cards[i].GetComponent<HandCardController>().cardId == cardId)
            {
                result = true;
                player = GameControlScript.Players.Player1;
            }
        }
        // The !result guard also skips this whole loop once Player1's hand has matched, so a card
        // id found in both hands is credited to Player1.
        for (int i = 0; i < HandController.maxHandSize && !result; i++)
        {
            if (player2Hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled && player2Hand.cards[i].GetComponent<HandCardController>().cardId == cardId)
            {
                result = true;
                player = GameControlScript.Players.Player2;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns true if the game is currently in extra innings; otherwise, false is returned.
    /// </summary>
    public bool IsGameInExtraInnings()
    {
        // Counts as extra innings only in the four ExtraInning* states; any other state returns
        // false.
        bool result = false;
        if (gameState == GameStates.ExtraInningHome || gameState == GameStates.ExtraInningResolve || gameState == GameStates.ExtraInningStart || gameState == GameStates.ExtraInningVisitor)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Each Add*Stat helper below adds one to the matching player's counter and sends every value
    /// other than Player1 to player2.
    /// </summary>
    private void AddHitStat(GameControlScript.Players team)
    {
        if (team == GameControlScript.Players.Player1)
        {
            player1Hits++;
        }
        else
        {
            player2Hits++;
        }
    }

    private void AddHomeRunStat(GameControlScript.Players team)
    {
        if (team == GameControlScript.Players.Player1)
        {
            player1HomeRuns++;
        }
        else
        {
            player2HomeRuns++;
        }
    }

    private void AddCancelledHitStat(GameControlScript.Players team)
    {
        if (team == GameControlScript.Players.Player1)
        {
            player1CancelledHits++;
        }
        else
        {
            player2CancelledHits++;
        }
    }

    private void AddExtraInningWinStat(GameControlScript.Players team)
    {
        if (team == GameControlScript.Players.Player1)
        {
            player1ExtraInningWins++;
        }
        else
        {
            player2ExtraInningWins++;
        }
    }

    private void AddSaveStat(GameControlScript.Players team)
    {
        if (team == GameControlScript.Players.Player1)
        {
            player1VisitorSaves++;
        }
        else
        {
            player2VisitorSaves++;
        }
    }

    /// <summary>
    /// Refreshes the immediate-action markers on both hands and both on-deck slots, whichever team
    /// is active.
    /// </summary>
    public void UpdateImmediateActionIndicators()
    {
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().UpdateImmActionIndicators();
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().UpdateImmActionIndicators();
        player1OnDeckCard.GetComponent<OnDeckController>().UpdateImmActionIndicators();
        player2OnDeckCard.GetComponent<OnDeckController>().UpdateImmActionIndicators();
    }

    /// <summary>
    /// Maps Player1 to Player2 and every other value to Player1.
    /// </summary>
    public GameControlScript.Players OtherTeam(GameControlScript.Players team)
    {
        GameControlScript.Players result = Players.Player1;
        if (team == GameControlScript.Players.Player1)
        {
            return GameControlScript.Players.Player2;
        }
        return result;
    }

    /// <summary>
    /// The AI exists only in one-player vs AI games, where it is always Player2. In every other
    /// game type or player count this returns false.
    /// </summary>
    public bool AIIsVisitor()
    {
        bool result = false;
        if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == GameControlScript.Players.Player2)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// The home-side counterpart of AIIsVisitor: true only in one-player SoloAI games where
    /// Player2, the AI side, is the home team.
    /// </summary>
    public bool AIIsHome()
    {
        bool result = false;
        if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && homeTeam == GameControlScript.Players.Player2)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Generates a concatenated string of all immediate actions available for the given card.
    /// </summary>
    /// <param name="cardId">The ID of the card to examine.</param>
    /// <returns>An immediate action string.</returns>
    public string ImmediateActionToString(int cardId)
    {
        // Stays empty when a card's action type or subtype matches no case below, so callers can
        // get an empty string for cards without a described action.
        string result = string.Empty;
        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        switch (cardDictionaryController.GetImmediateActionType(cardId))
        {
            case CardController.ImmediateActionType.Defensive:
                switch (cardDictionaryController.GetDefensiveImmediateActionType(cardId))
                {
                    case CardController.DefensiveImmediateActionType.CancelHits:
                        // A cancel count of 99 is shown as cancelling all hits, and the pitch name
                        // depends on which player type the card works against; the checks run
                        // Cyborg, then Robot, then Natural, so a card that lists several types is
                        // named after the first one found. If it lists none of the three, the
                        // result stays empty.
                        if (cardDictionaryController.GetNumHitsToCancel(cardId) == 99)
                        {
                            if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Cyborg))
                            {
                                result = "Spitball : Cancel All Hits.";
                            }
                            else if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Robot))
                            {
                                result = "Curveball : Cancel All Hits.";
                            }
                            else if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Natural))
                            {
                                result = "Fastball : Cancel All Hits.";
                            }
                        }
                        else
                        {
                            // Any count other than 99 goes straight into the text, e.g. 2 gives
                            // "Glove: Cancel 2 hits.".
                            result = "Glove: Cancel " + cardDictionaryController.GetNumHitsToCancel(cardId) + " hits.";
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.HitsMinusBase:
                        result = "Knuckleball: Reduce All Hits By 1 Base.";
                        break;
                    case CardController.DefensiveImmediateActionType.HitsToWalks:
                        result = "Walk: Change All Hits To Walks.";
                        break;
                    case CardController.DefensiveImmediateActionType.Pickoff:
                        // As with cancelled hits, a pickoff count of 99 is worded as removing
                        // every baserunner, and other counts are printed as given.
                        if (cardDictionaryController.GetNumRunnersToPickoff(cardId) == 99)
                        {
                            result = "Pickoff: Remove All Baserunners.";
                        }
                        else
                        {
                            result = "Pickoff: Remove " + cardDictionaryController.GetNumRunnersToPickoff(cardId) + " Baserunner(s)";
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.DoublePlay:
                        result = "Double-Play: Remove 2 Baserunners (No Fast)";
                        break;
                    case CardController.DefensiveImmediateActionType.Slider:
                        result = "Slider: Cancel All Hits";
                        break;
                    case CardController.DefensiveImmediateActionType.Hold:
                        result = "Hold: Cancel All Hits";
                        break;
                    case CardController.DefensiveImmediateActionType.Closer:
                        result = "Closer: Cancel All Hits";
                        break;
                    case CardController.DefensiveImmediateActionType.RobotGlove:
                        result = "Glove (Robot): Cancel 1 Hits On Robot Check";
                        break;
                    case CardController.DefensiveImmediateActionType.KillCyborg:
                        result = "Quick Eye: Eliminate Cyborg";
                        break;
                    case CardController.DefensiveImmediateActionType.BeanBall:
                        result = "Bean Ball: Eliminate Batter On Batter Check";
                        break;
                }
                break;
            case CardController.ImmediateActionType.Offensive:
                switch (cardDictionaryController.GetOffensiveImmediateActionType(cardId))
                {
                    case CardController.OffensiveImmediateActionType.Error:
                        result = "Error: No Glove versus threats.";
                        break;
                    case CardController.OffensiveImmediateActionType.Contact:
                        result = "Contact: Single(s) if threats Gloved.";
                        break;
                    case CardController.OffensiveImmediateActionType.WildPitch:
                        result = "Wild Pitch: Advance All base runners 1 base.";
                        break;
                    case CardController.OffensiveImmediateActionType.StolenBase:
                        result = "Stolen Base: Advance All Average and Fast base runners 1 base.";
                        break;
                    case CardController.OffensiveImmediateActionType.Clutch:
                        // Only Double and Single clutch hits get text; any other clutch hit type
                        // leaves the result empty.
                        if (cardDictionaryController.GetClutchHitType(cardId) == CardController.HitTypes.Double)
                        {
                            result = "Clutch: Double";
                        }
                        else if (cardDictionaryController.GetClutchHitType(cardId) == CardController.HitTypes.Single)
                        {
                            result = "Clutch: Single";
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.QuickEye:
                        if (cardDictionaryController.GetQuickEyeHitType(cardId) == CardController.HitTypes.HomeRun)
                        {
                            result = "Quick Eye: Home Run";
                        }
                        else if (cardDictionaryController.GetQuickEyeHitType(cardId) == CardController.HitTypes.Triple)
                        {
                            result = "Quick Eye: Triple";
                        }
                        else if (cardDictionaryController.GetQuickEyeHitType(cardId) == CardController.HitTypes.Double)
                        {
                            result = "Quick Eye: Double";
                        }
                        else if (cardDictionaryController.GetQuickEyeHitType(cardId) == CardController.HitTypes.Single)
                        {
                            result = "Quick Eye: Single";
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.Gambler:
                        result = "Gambler: Threatened Hits From Next Free Agent.";
                        break;
                    case CardController.OffensiveImmediateActionType.Replace:
                        result = "Replace: Replace this card with next Free Agent.";
                        break;
                    case CardController.OffensiveImmediateActionType.TeamworkForEach:
                        // The count is the active team's Natural cards in discards with the flag
                        // set to false, so it is the active team's figure whichever player owns
                        // cardId; with 3 Naturals and a Single type the text reads "Teamwork: 3
                        // Single(s)".
                        result = "Teamwork: " + activeDiscards.GetComponent<DiscardsController>().GetNaturalCount(false);
                        if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Single)
                        {
                            result += " Single(s)";
                        }
                        else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Double)
                        {
                            result += " Double(s)";
                        }
                        else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Triple)
                        {
                            result += " Triple(s)";
                        }
                        else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.HomeRun)
                        {
                            result += " Home Run(s)";
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.TeamworkThreshold:
                        // The threshold version names only the hit type; the threshold itself does
                        // not appear in the text.
                        result = "Teamwork: ";
                        if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Single)
                        {
                            result += "Single";
                        }
                        else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Double)
                        {
                            result += "Double";
                        }
                        else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Triple)
                        {
                            result += "Triple";
                        }
                        else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.HomeRun)
                        {
                            result += "Home Run";
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.TeamworkNext:
                        // Unlike TeamworkForEach, this adds a single named hit to the next batter
                        // rather than a count.
                        result = "Teamwork: Add ";
                        if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Single)
                        {
                            result += "Single";
                        }
                        else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Double)
                        {
                            result += "Double";
                        }
                        else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Triple)
                        {
                            result += "Triple";
                        }
                        else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.HomeRun)
                        {
                            result += "Home Run";
                        }
                        result += " to next batter if Natural.";
                        break;
                    case CardController.OffensiveImmediateActionType.Rally:
                        result = "Rally: ";
                        // GetRallyHits returns a collection that is copied into a typed array with
                        // ToArray; each element adds one hit name and a comma separator between
                        // names, so a list of Single and Double gives "Rally: Single, Double".
                        CardController.HitTypes[] rallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(cardId).ToArray(typeof(CardController.HitTypes));
                        for (int i = 0; i < rallyHits.Length; i++)
                        {
                            if (rallyHits[i] == CardController.HitTypes.Single)
                            {
                                result += "Single";
                            }
                            else if (rallyHits[i] == CardController.HitTypes.Double)
                            {
                                result += "Double";
                            }
                            else if (rallyHits[i] == CardController.HitTypes.Triple)
                            {
                                result += "Triple";
                            }
                            else if (rallyHits[i] == CardController.HitTypes.HomeRun)
                            {
                                result += "Home Run";
                            }
                            // The separator is added only when another element follows, so there
                            // is no trailing comma; an empty list gives just the prefix.
                            if ((i + 1) < rallyHits.Length)
                            {
                                result += ", ";
                            }
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.RallyNext:
                        result = "Rally: Add ";
                        // Reuses the rallyHits variable declared in the Rally case, because all
                        // cases of the switch share one scope; the text matches Rally apart from
                        // the "Add" prefix and the target suffix.
                        rallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(cardId).ToArray(typeof(CardController.HitTypes));
                        for (int i = 0; i < rallyHits.Length; i++)
                        {
                            if (rallyHits[i] == CardController.HitTypes.Single)
                            {
                                result += "Single";
                            }
                            else if (rallyHits[i] == CardController.HitTypes.Double)
                            {
                                result += "Double";
                            }
                            else if (rallyHits[i] == CardController.HitTypes.Triple)
                            {
                                result += "Triple";
                            }
                            else if (rallyHits[i] == CardController.HitTypes.HomeRun)
                            {
                                result += "Home Run";
                            }
                            if ((i + 1) < rallyHits.Length)
                            {
                                result += ", ";
                            }
                        }
                        result += " to next batter.";
                        break;
                    case CardController.OffensiveImmediateActionType.RallyAllNext:
                        result = "Rally: Add ";
                        // Same list-building as RallyNext, ending in "to all batters." instead.
                        rallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(cardId).ToArray(typeof(CardController.HitTypes));
                        for (int i = 0; i < rallyHits.Length; i++)
                        {
                            if (rallyHits[i] == CardController.HitTypes.Single)
                            {
                                result += "Single";
                            }
                            else if (rallyHits[i] == CardController.HitTypes.Double)
                            {
                                result += "Double";
                            }
                            else if (rallyHits[i] == CardController.HitTypes.Triple)
                            {
                                result += "Triple";
                            }
                            else if (rallyHits[i] == CardController.HitTypes.HomeRun)
                            {
                                result += "Home Run";
                            }
                            if ((i + 1) < rallyHits.Length)
                            {
                                result += ", ";
                            }
                        }
                        result += " to all batters.";
                        break;
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Determines whether or not it is useful to play an immediate action at this time.
    /// </summary>
    /// <param name="cardId">The ID of the card to examine.</param>
    /// <param name="preCardPlay">True if this method is called prior to the owning player's card having been placed in the on-deck slot, otherwise it is false.</param>
    /// <param name="ignoreNonClonableCards">True if cards other than straight contact, error and on-deck cards should be ignored in determining if this card is useful.</param>
    /// <param name="requiresCheck">The generated result to indicate if a glove is involved and optional or required.</param>
    /// <returns>True if the immediate action is useful at this time, otherwise false.</returns>
    public bool IsImmediateActionUseful(int cardId, bool preCardPlay, bool ignoreNonClonableCards, out bool requiresCheck)
    {
        // A false result means the card has no visible effect at this moment: its type has no case
        // here, or the board doesn't meet the case's condition.
        bool result = false;
        // requiresCheck is set only in a few cases (RobotGlove, Glove CancelHits against protected
        // pawns, KillCyborg, BeanBall and whatever the Cloning recursion reports); in all other
        // cases it stays false.
        requiresCheck = false;
        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        switch (cardDictionaryController.GetImmediateActionType(cardId))
        {
            case CardController.ImmediateActionType.Defensive:
                switch (cardDictionaryController.GetDefensiveImmediateActionType(cardId))
                {
                    case CardController.DefensiveImmediateActionType.RobotGlove:
                        // Hit-cancelling defences count as useful only when the opponent has at
                        // least one pawn waiting at home plate, meaning hits still to be resolved.
                        if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
                        {
                            result = true;
                            requiresCheck = true;
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.CancelHits:
                        if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
                        {
                            // For cancel-all cards, the opponent's top discard must be of the type
                            // the card works against; types are tried in the order Cyborg, Robot,
                            // Natural, and only the first type in the card's list decides the
                            // outcome.
                            if (cardDictionaryController.GetNumHitsToCancel(cardId) == 99)
                            {
                                int topCardId = opponentDiscards.GetComponent<DiscardsController>().GetTopCardId();
                                if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Cyborg))
                                {
                                    if (cardDictionaryController.GetPlayerType(topCardId) == CardController.PlayerTypes.Cyborg)
                                    {
                                        result = true;
                                    }
                                }
                                else if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Robot))
                                {
                                    if (cardDictionaryController.GetPlayerType(topCardId) == CardController.PlayerTypes.Robot)
                                    {
                                        result = true;
                                    }
                                }
                                else if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Natural))
                                {
                                    if (cardDictionaryController.GetPlayerType(topCardId) == CardController.PlayerTypes.Natural)
                                    {
                                        result = true;
                                    }
                                }
                            }
                            else
                            {
                                // Cards that cancel a fixed number of hits are useful whenever
                                // hits are pending, whatever the type of the batter.
                                result = true;
                            }
                            if (result && cardDictionaryController.IsGlove(cardId))
                            {
                                // Only the first pawn at home plate is checked; if it is protected
                                // by Contact or Error, playing the Glove needs a check.
                                if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().protectedByContact || opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().protectedByError)
                                {
                                    requiresCheck = true;
                                }
                            }
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.HitsToWalks:
                    case CardController.DefensiveImmediateActionType.HitsMinusBase:
                        if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
                        {
                            result = true;
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.Pickoff:
                        // Pickoff needs at least one active opponent runner on any base.
                        if (opponentThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled || opponentSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled || opponentFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                        {
                            result = true;
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.DoublePlay:
                        // A double play needs at least one active runner whose speed is not Fast;
                        // a board holding only Fast runners returns false.
                        if ((opponentThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled && opponentThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed() != CardController.Speed.Fast) ||
                            (opponentSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && opponentSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed() != CardController.Speed.Fast) ||
                            (opponentFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && opponentFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed() != CardController.Speed.Fast))
                        {
                            result = true;
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.Slider:
                        // Slider needs pending hits and more than one Cyborg in the active team's
                        // discards; preCardPlay is passed through so the count can take into
                        // account the card about to be played.
                        if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0 && activeDiscards.GetComponent<DiscardsController>().GetCyborgCount(preCardPlay) > 1)
                        {
                            result = true;
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.Closer:
                        // Closer applies only while the active team leads, and Hold only while it
                        // trails; a tied score makes both useless.
                        if (IsPlayerWinning(activeTeam) && opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
                        {
                            result = true;
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.Hold:
                        if (IsPlayerLosing(activeTeam) && opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
                        {
                            result = true;
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.KillCyborg:
                        // KillCyborg needs a card in the opponent's minors deck and a Cyborg as
                        // the opponent's top discard; a top id of 0 or below skips the type
                        // lookup.
                        if (opponentMinors.GetComponent<MinorsDeckController>().cardCount > 0)
                        {
                            int topCardId = opponentDiscards.GetComponent<DiscardsController>().GetTopCardId();
                            if (topCardId > 0 && cardDictionaryController.GetPlayerType(topCardId) == CardController.PlayerTypes.Cyborg)
                            {
                                result = true;
                                requiresCheck = true;
                            }
                        }
                        break;
                    case CardController.DefensiveImmediateActionType.BeanBall:
                        if (opponentMinors.GetComponent<MinorsDeckController>().cardCount > 0)
                        {
                            HandController hand = activeHand.GetComponent<HandController>();
                            // The home team may always bean-ball; a visiting team may do so only
                            // while its hand is below 6 cards before the play or below 5 after it,
                            // the same point counted with and without the card being played.
                            if (activeTeam == homeTeam || (preCardPlay && hand.cardCount < 6) || (!preCardPlay && hand.cardCount < 5))
                            {
                                result = true;
                                requiresCheck = true;
                            }
                        }
                        break;
                }
                break;
            case CardController.ImmediateActionType.Offensive:
                switch (cardDictionaryController.GetOffensiveImmediateActionType(cardId))
                {
                    case CardController.OffensiveImmediateActionType.StolenBase:
                        // A runner can steal when its speed is on the card's list and the next
                        // base is open: third always qualifies, second only when third is empty,
                        // first only when second is empty. For example, Fast runners on first and
                        // second with third empty qualify through the second-base runner.
                        if ((activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) ||
                            ((activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) && !activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) ||
                            ((activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) && !activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled))
                        {
                            result = true;
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.Clutch:
                        // Clutch needs a runner on second or third base.
                        if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled || activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                        {
                            result = true;
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.QuickEye:
                        // Quick Eye is judged by the opponent's top discard; a top id of 0 or
                        // below skips the type lookup and returns false.
                        int quickEyeTopCardId = opponentDiscards.GetComponent<DiscardsController>().GetTopCardId();
                        if (quickEyeTopCardId > 0 && cardDictionaryController.GetPlayerType(quickEyeTopCardId) == CardController.PlayerTypes.Cyborg)
                        {
                            result = true;
                        }
                        break;
                    // Replace and Gambler are always treated as useful.
                    case CardController.OffensiveImmediateActionType.Replace: // fallthrough
                    case CardController.OffensiveImmediateActionType.Gambler:
                        result = true;
                        break;
                    case CardController.OffensiveImmediateActionType.Error: // fallthrough
                    case CardController.OffensiveImmediateActionType.Contact:
                        // Error and Contact default to useful; the only exception is a card that
                        // sits in the visiting team's hand during extra innings. A card found in
                        // neither hand, for example one in the on-deck slot, stays useful.
                        Players player;
                        result = true;
                        if (PlayerForCard(cardId, out player))
                        {
                            if (visitingTeam == player)
                            {
                                if (IsGameInExtraInnings())
                                {
                                    result = false;
                                }
                            }
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.TeamworkForEach:
                        // TeamworkForEach needs at least one Natural in the active discards;
                        // TeamworkThreshold needs at least the card's own threshold number of
                        // Naturals.
                        if (activeDiscards.GetComponent<DiscardsController>().GetNaturalCount(preCardPlay) >= 1)
                        {
                            result = true;
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.TeamworkThreshold:
                        if (activeDiscards.GetComponent<DiscardsController>().GetNaturalCount(preCardPlay) >= cardDictionaryController.GetTeamworkThreshold(cardId))
                        {
                            result = true;
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.Leadoff:
                        // Leadoff and Cloning are skipped when ignoreNonClonableCards is true,
                        // which is how the Cloning recursion below avoids cloning these two kinds
                        // of card.
                        if (!ignoreNonClonableCards)
                        {
                            HandController hand = activeHand.GetComponent<HandController>();
                            // As with BeanBall, 6 before the play and 5 after it describe the same
                            // hand, so Leadoff is useful only at that exact hand size.
                            if ((preCardPlay && hand.cardCount == 6) || (!preCardPlay && hand.cardCount == 5))
                            {
                                result = true;
                            }
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.Cloning:
                        if (!ignoreNonClonableCards)
                        {
                            // Cloning is useful if any discarded card that has an immediate action
                            // would itself be useful now; the loop stops at the first such card.
                            for (int i = 0; i < activeDiscards.GetComponent<DiscardsController>().cardCount && !result; i++)
                            {
                                if (cardDictionaryController.GetImmediateActionType(activeDiscards.GetComponent<DiscardsController>().cards[i].GetComponent<DiscardsCardController>().cardId) != CardController.ImmediateActionType.None)
                                {
                                    // The recursive call passes true for ignoreNonClonableCards,
                                    // so a discarded Cloning or Leadoff card returns false and the
                                    // recursion goes only one level deep. Each call overwrites
                                    // requiresCheck, so on success it holds the value for the
                                    // matching card and otherwise the value from the last card
                                    // examined.
                                    if (IsImmediateActionUseful(activeDiscards.GetComponent<DiscardsController>().cards[i].GetComponent<DiscardsCardController>().cardId, preCardPlay, true, out requiresCheck))
                                    {
                                        result = true;
                                    }
                                }
                            }
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.TeamworkNext:
                        // TeamworkNext counts Naturals in the active hand rather than in discards
                        // and needs at least two.
                        if (activeHand.GetComponent<HandController>().GetNaturalCount() >= 2)
                        {
                            result = true;
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.Rally:
                        // Rally cards only help a trailing team.
                        if (IsPlayerLosing(activeTeam))
                        {
                            result = true;
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.RallyNext: // fallthrough
                    case CardController.OffensiveImmediateActionType.RallyAllNext:
                        if (IsPlayerLosing(activeTeam))
                        {
                            // The "next" rally cards need a later batter: at least one card left
                            // in hand after the play, or two before it, since the card being
                            // played is still counted then.
                            if ((activeHand.GetComponent<HandController>().cardCount >= 1 && !preCardPlay) || (activeHand.GetComponent<HandController>().cardCount >= 2 && preCardPlay))
                            {
                                result = true;
                            }
                        }
                        break;
                    case CardController.OffensiveImmediateActionType.WildPitch:
                        // Wild Pitch counts only when the opponent's top discard is a Cyborg and
                        // the active team has at least one runner on base to advance.
                        int topCardId = opponentDiscards.GetComponent<DiscardsController>().GetTopCardId();
                        if (topCardId > 0 && cardDictionaryController.GetPlayerType(topCardId) == CardController.PlayerTypes.Cyborg)
                        {
                            if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled || activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled || activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                            {
                                result = true;
                            }
                        }
                        break;
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Compares the two scores on scoreboard1 and returns true only when the given team is strictly
    /// ahead, so a tie gives false here and in IsPlayerLosing. The &amp;&amp; operators bind before
    /// ||, so each team is tested against its own comparison.
    /// </summary>
    public bool IsPlayerWinning(GameControlScript.Players team)
    {
        bool result = false;
        int player1Score = scoreboard1.GetComponent<Scoreboard>().GetPlayer1Score();
        int player2Score = scoreboard1.GetComponent<Scoreboard>().GetPlayer2Score();
        if (team == Players.Player1 && player1Score > player2Score || team == Players.Player2 && player2Score > player1Score)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Mirror of IsPlayerWinning with the comparison reversed; for 2 to 5, Player1 is losing,
    /// Player2 is not, and at 3 to 3 neither is.
    /// </summary>
    public bool IsPlayerLosing(GameControlScript.Players team)
    {
        bool result = false;
        int player1Score = scoreboard1.GetComponent<Scoreboard>().GetPlayer1Score();
        int player2Score = scoreboard1.GetComponent<Scoreboard>().GetPlayer2Score();
        if (team == Players.Player1 && player1Score < player2Score || team == Players.Player2 && player2Score < player1Score)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Coroutine for the Hold effect played by team. It selects that team's objects, re-checks the
    /// score when it runs, and then works through the opponent's home-plate pawns one at a time:
    /// camera pans to the opponent, the pawn's hit is cleared and hidden, a sound plays and a
    /// cancelled hit is logged. If the team is no longer losing when the coroutine starts, it does
    /// nothing.
    /// </summary>
    private IEnumerator DoHold(int cardId, GameControlScript.Players team)
    {
        Debug.Log("Entering DoHold()");
        // Must run before the opponent* fields are read, because those fields are relative to
        // whichever team SetGameObjects was last given.
        this.SetGameObjects(team);
        if (IsPlayerLosing(team))
        {
            int pawnNumber = 0;
            // The pawn count is read again on every pass, so the loop follows the count at each
            // step rather than a value fixed at the start.
            while (pawnNumber < 99 && pawnNumber < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount)
            {
                // Waits for the camera animation to finish before this pawn is changed, so each
                // removal happens in view of the opponent.
                yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(this.OtherTeam(team), null));
                print("Hiding Pawn #" + (pawnNumber + 1));
                GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[pawnNumber];
                // Setting hitType to None removes the hit; turning off the Renderer only hides the
                // pawn and leaves the object and the pawn count in place.
                pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
                pawn.GetComponent<Renderer>().enabled = false;
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
                // The cancelled hit is credited to team, the defender who played Hold, not to the
                // batting side.
                this.AddCancelledHitStat(team);
                // One-second pause between pawns so each removal is seen and heard separately.
                yield return new WaitForSeconds(1f);
                pawnNumber++;
            }
        }
    }

    /// <summary>
    /// Same pawn-hiding sequence as DoHold, but it runs only while team is strictly ahead, as
    /// checked when the coroutine starts.
    /// </summary>
    private IEnumerator DoCloser(int cardId, GameControlScript.Players team)
    {
        Debug.Log("Entering DoCloser()");
        this.SetGameObjects(team);
        if (IsPlayerWinning(team))
        {
            int pawnNumber = 0;
            while (pawnNumber < 99 && pawnNumber < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount)
            {
                // As in DoHold, the camera moves to the opponent before each pawn's hit is cleared
                // and hidden, and each cancellation is credited to the team that played the card.
                yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(this.OtherTeam(team), null));
                print("Hiding Pawn #" + (pawnNumber + 1));
                GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[pawnNumber];
                pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
                pawn.GetComponent<Renderer>().enabled = false;
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
                this.AddCancelledHitStat(team);
                yield return new WaitForSeconds(1f);
                pawnNumber++;
            }
        }
    }
}
