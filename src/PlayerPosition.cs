/*
 * Simulates one player's side of the board for the AI: runs, hand and discard card ids, the last
 * card played, the on-deck card, and a PlayerBoard holding three base slots and a batter.
 * ProcessHit is the core step that advances runners and adds runs for one hit; ResolveHits,
 * CalculateRunsPotential and the teamwork, lead-off, quick-eye and rally effects feed hit types
 * into it. Defensive effects instead rewrite or clear batter.threatenedHits or remove runners, so
 * they take effect only if applied before ResolveHits turns the remaining threatened hits into
 * runs. GetScore folds runs and occupied bases into one number, and every card property is read
 * through the cardDictionary given to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerPosition
{
	private CardDictionaryControllerIFace cardDictionary;
	/// <summary>
	/// handCards and discardCards are stored as the given array references, not copied, so the
	/// caller and this position share them.
	/// </summary>
	public PlayerPosition(BaseRunner thirdBaseRunner, BaseRunner secondBaseRunner, BaseRunner firstBaseRunner, Batter batter, int runs, int[] handCards, int[] discardCards, int lastCardPlayed, int cardOnDeck, CardDictionaryControllerIFace cardDictionary) 
	{
		this.runs = runs;
		this.lastCardPlayed = lastCardPlayed;
		this.cardOnDeck = cardOnDeck;
		this.handCards = handCards;
		this.discardCards = discardCards;
		this.cardDictionary = cardDictionary;
		board = new PlayerBoard (thirdBaseRunner, secondBaseRunner, firstBaseRunner, batter);
	}

	/// <summary>
	/// A null base slot means the base is empty; the effects below test slots for null before
	/// moving a runner.
	/// </summary>
	public PlayerBoard board
	{
		get;
		set;
	}

	public int runs
	{
		get;
		set;
	}

	public int[] handCards
	{
		get;
		set;
	}

	public int[] discardCards
	{
		get;
		set;
	}

	/// <summary>
	/// Zero means no card; the effects that look at the last card skip themselves when it is 0.
	/// </summary>
	public int lastCardPlayed
	{
		get;
		set;
	}

	public int cardOnDeck
	{
		get;
		set;
	}
	//Call after pitches have been dealt with, handles hits and runs.
	public void ResolveHits()
	{
		// Each threatened hit is resolved in array order using the batter's speed; entries set to
		// None by defensive effects match no case in ProcessHit and change nothing. Example:
		// [Single, None] with empty bases leaves just the batter on first.
		if (board.batter != null && board.batter.threatenedHits != null) 
		{
			for(int i = 0; i < board.batter.threatenedHits.Length; i++)
			{
				ProcessHit (board.batter.threatenedHits [i], board.batter.speed);
			}
		}
		if (board.batter != null) 
		{
			// Clearing the list makes a second call add no further runs.
			board.batter.threatenedHits = null;
		}
	}

	public float GetScore()
	{
		// Example: 2 runs with a runner only on third gives 2 + AI.AI_K_VALUE_RUNNER_THIRD; an
		// empty board gives exactly runs.
		float scoreValues = runs;
		// a possible score of runs is 1-4. to differntine between these we add a numerical representation of the runner
		// on base. We know there is only one of these so the numbers will not affect each other.


		if (board.firstBase != null) 
		{
			scoreValues += AI.AI_K_VALUE_RUNNER_FIRST;
		}
		if (board.secondBase != null) 
		{
			scoreValues += AI.AI_K_VALUE_RUNNER_SECOND;
		}
		if (board.thirdBase != null) 
		{
			scoreValues += AI.AI_K_VALUE_RUNNER_THIRD;
		}
		return scoreValues;

	}

	public override string ToString()
	{
		string ourString = string.Empty;
		ourString += "Runs = " + runs + "\nlastCardPlayed = " + lastCardPlayed + "\ncardOnDeck = " + cardOnDeck + "\nhandCards = " + handCards + "\ndiscardCards = " + discardCards +"\nBoard = " + board + "\n";
		return ourString;
	}

	
	//Utility functions--------------------------------------------------------
	private int GetCyborgCountInDiscards()
	{
		// Counts discard ids whose player type is Cyborg; an empty discard array gives 0.
		int cyborgCount = 0;
		for (int i = 0; i < discardCards.Length; i++) 
		{
			if (cardDictionary.GetPlayerType(discardCards[i]) == CardController.PlayerTypes.Cyborg) {
				cyborgCount++;
			}
		}
		return cyborgCount;
	}
	private int GetNaturalCountInDiscards()
	{
		// Same count for the Natural player type, used by both teamwork effects.
		int naturalCount = 0;
		for (int i = 0; i < discardCards.Length; i++) {
			if (cardDictionary.GetPlayerType(discardCards[i]) == CardController.PlayerTypes.Natural) {
				naturalCount++;
			}
		}
		return naturalCount;
	}

	//Threatened Hit:
	public int CalculateRunsPotential()
	{
		// The current batter's threatened hits are resolved first, then each hand card in turn
		// becomes the batter and all its threatened hits are applied on top, so the returned runs
		// sum every hand card played in sequence. This rewrites board and runs on this object.
		// Example: empty bases and two hand cards each threatening one Single with non-Fast
		// batters: the first puts a runner on first, the second moves that runner to second and
		// the new batter to first, 0 runs.
		if (board.batter != null && board.batter.threatenedHits != null) 
		{
			for(int i = 0; i < board.batter.threatenedHits.Length; i++)
			{
				ProcessHit (board.batter.threatenedHits [i], board.batter.speed);
			}
			board.batter.threatenedHits = null;
		}
		//consider the best pitch available
		for (int i = 0; i < handCards.Length; i++) 
		{
			board.batter = new Batter (handCards[i], cardDictionary);
			// Unlike the first loop, this one needs every Batter built from a hand card to have
			// non-null threatenedHits.
			for(int j = 0; j < board.batter.threatenedHits.Length; j++)
			{
				ProcessHit (board.batter.threatenedHits [j], board.batter.speed);
			}
		}

		return runs;
	}

	//Helper Utility
	public int NumBaseRunners()
	{
		// Returns 0 to 3, one per occupied base.
		int numRunners = 0;
		if (board.firstBase != null) {
			numRunners++;
		}
		if (board.secondBase != null) {
			numRunners++;
		}
		if (board.thirdBase != null) {
			numRunners++;
		}
		return numRunners;
	}

	//Card Effects
	public void ProcessTeamworkForEach(int cardId)
	{
		// Applies one teamwork hit per Natural card in the discards; with 3 Naturals the hit is
		// processed three times, with none nothing happens.
		int naturalsInDiscards = GetNaturalCountInDiscards ();
		if (naturalsInDiscards > 0) {
			for (int i = 0; i < naturalsInDiscards; i++) {
				ProcessHit (cardDictionary.GetTeamworkHitType (cardId), cardDictionary.GetSpeed (cardId));
			}
		}
	}

	public void ProcessTeamworkThreshold(int cardId)
	{
		int naturalsInDiscards = GetNaturalCountInDiscards ();

		// A single hit, only when the Natural count reaches the card's threshold; a threshold of 2
		// with one Natural does nothing.
		if (naturalsInDiscards >= cardDictionary.GetTeamworkThreshold(cardId)) 
		{
			ProcessHit (cardDictionary.GetTeamworkHitType (cardId), cardDictionary.GetSpeed (cardId));

		}
	}

	public void ProcessSlider(int cardId){
		//See if there are at least two cyborgs in discards
		int numCyborgsInDiscards = GetCyborgCountInDiscards ();
		// When the count is above 1, every threatened hit becomes None; the loop is also capped at
		// 99 entries.
		if (numCyborgsInDiscards > 1 && board.batter != null && board.batter.threatenedHits != null) 
		{
			for (int i = 0; i < 99 && i < board.batter.threatenedHits.Length; i++) {
				//Remove hits
				board.batter.threatenedHits [i] = CardController.HitTypes.None; 
			}
		}
	}


	public void ProcessCancelHits(int cardId)
	{
		// Runs only when a last card exists, its player type is in this card's cancel-against
		// list, and the batter threatens at least one hit.
		if (lastCardPlayed != 0 && cardDictionary.GetCancelHitsVersusTypes (cardId).Contains (cardDictionary.GetPlayerType (lastCardPlayed)) && board.batter != null && board.batter.threatenedHits != null && board.batter.threatenedHits.Length > 0) {

			// Both arrays are sized to HomePlatePawnController.maxPawnCount, so threatenedHits may
			// hold at most that many entries; slots past its length stay 0 with index 0 and are
			// sorted along with the rest.
			int[] unsortedHitList = new int[HomePlatePawnController.maxPawnCount];
			int[] indexList = new int[HomePlatePawnController.maxPawnCount];; 
			for (int i = 0; i < board.batter.threatenedHits.Length; i++) {
				unsortedHitList [i] = (int)board.batter.threatenedHits [i];
				indexList [i] = i;
			}


			IComparer myComparer = new ReverseComparer ();
			// Array.Sort reorders indexList in step with the hit values under ReverseComparer, so
			// the front of indexList names which original hit positions get cancelled.
			System.Array.Sort (unsortedHitList, indexList, myComparer);

			// Cancels at most GetNumHitsToCancel entries and never more than
			// threatenedHits.Length.
			for (int i = 0; i < cardDictionary.GetNumHitsToCancel (cardId) && i < board.batter.threatenedHits.Length; i++) {
				//cancel the hits
				board.batter.threatenedHits [indexList [i]] = CardController.HitTypes.None;
			}
		}
	}

	public void ProcessHitsMinusBase(int cardId)
	{
		if (board.batter != null && board.batter.threatenedHits != null)
		{
			// Each threatened hit drops one step: Double to Single, Triple to Double, HomeRun to
			// Triple, while Walk and Single are removed. Example: [HomeRun, Walk] becomes [Triple,
			// None]; None entries match no case and stay.
			for (int i = 0; i < board.batter.threatenedHits.Length; i++)
			{
				switch (board.batter.threatenedHits [i])
				{
				case CardController.HitTypes.Walk:
				case CardController.HitTypes.Single:
					board.batter.threatenedHits [i] = CardController.HitTypes.None;
					break;
				case CardController.HitTypes.Double:
					board.batter.threatenedHits [i] = CardController.HitTypes.Single;
					break;
				case CardController.HitTypes.Triple:
					board.batter.threatenedHits [i] = CardController.HitTypes.Double;
					break;
				case CardController.HitTypes.HomeRun:
					board.batter.threatenedHits [i] = CardController.HitTypes.Triple;
					break;
				}
			}
		}
	}

	public void ProcessHitsToWalks(int cardId)
	{
		if (board.batter != null && board.batter.threatenedHits != null)
		{
			// Every entry is replaced with Walk regardless of its previous hit type, so when
			// resolved each one only pushes runners forward as a walk.
			for (int i = 0; i < board.batter.threatenedHits.Length; i++)
			{
				board.batter.threatenedHits [i] = CardController.HitTypes.Walk;
			}
		}
	}

	//Pick a runner on base to remove if there are any
	public void ProcessPickoff(int cardId)
	{
		//Pick off runners closest to home first
		for (int i = 0; i < cardDictionary.GetNumRunnersToPickoff (cardId); i++) {
			//Third Base
			if (board.thirdBase != null && cardDictionary.GetPickOffRunnerSpeeds (cardId).Contains (board.thirdBase.speed)) {
				// Each pass of the loop removes at most one runner: the one nearest home whose
				// speed the card lists. Example: two pickoffs with Slow listed, a Slow runner on
				// third, a Fast one on second and a Slow one on first removes third, then first.
				board.thirdBase = null;
			//Second Base
			} else if (board.secondBase != null && cardDictionary.GetPickOffRunnerSpeeds (cardId).Contains (board.secondBase.speed)) {
				board.secondBase = null;
			//First Base
			} else if (board.firstBase != null && cardDictionary.GetPickOffRunnerSpeeds (cardId).Contains (board.firstBase.speed)) {
				board.firstBase = null;

			}
		}

	}

	/// <summary>
	/// Clears every threatened hit only when the flag is true; otherwise the batter keeps them.
	/// </summary>
	public void ProcessCloser(int cardId, bool otherPlayerWinning)
	{
		//remove hits and walks
		if (otherPlayerWinning && board.batter != null && board.batter.threatenedHits != null) {
			for (int i = 0; i < board.batter.threatenedHits.Length; i++) {
				//Remove hits
				board.batter.threatenedHits [i] = CardController.HitTypes.None; 
			}
		}
	}

	/// <summary>
	/// Same clearing as ProcessCloser, gated on its own flag.
	/// </summary>
	public void ProcessHold(int cardId, bool otherPlayerLosing)
	{
		//remove hits and walks
		if (otherPlayerLosing && board.batter != null && board.batter.threatenedHits != null) {
			for (int i = 0; i < board.batter.threatenedHits.Length; i++) {
				//Remove hits
				board.batter.threatenedHits [i] = CardController.HitTypes.None; 
			}
		}
	}

	public void ProcessKillCyborg(int cardId)
	{
		// Acts only when lastCardPlayed is a Cyborg; it then cancels threatened hits through the
		// sorted index list, up to threatenedHits.Length of them and at most 99.
		if (lastCardPlayed != 0 &&
			cardDictionary.GetPlayerType (lastCardPlayed) == CardController.PlayerTypes.Cyborg && board.batter != null && board.batter.threatenedHits != null && board.batter.threatenedHits.Length > 0) {

			int[] unsortedHitList = new int[HomePlatePawnController.maxPawnCount];
			int[] indexList = new int[HomePlatePawnController.maxPawnCount];; 
			for (int i = 0; i < board.batter.threatenedHits.Length; i++) {
				unsortedHitList [i] = (int)board.batter.threatenedHits [i];
				indexList [i] = i;
			}


			IComparer myComparer = new ReverseComparer ();
			System.Array.Sort (unsortedHitList, indexList, myComparer);

			//Remove all hits of the opponent is a cyborg
			for (int i = 0; i < 99 && i < board.batter.threatenedHits.Length; i++) {
				//cancel the hits
				board.batter.threatenedHits [indexList [i]] = CardController.HitTypes.None;
			}
		}
	}

	public void ProcessBeanBall(int cardId)
	{
		// Needs any last card and at least one threatened hit; the cancel count comes from
		// GetNumHitsToCancel and is capped at 99, not by threatenedHits.Length.
		if (lastCardPlayed != 0 && board.batter != null && board.batter.threatenedHits != null && board.batter.threatenedHits.Length > 0) {

			int[] unsortedHitList = new int[HomePlatePawnController.maxPawnCount];
			int[] indexList = new int[HomePlatePawnController.maxPawnCount];; 
			for (int i = 0; i < board.batter.threatenedHits.Length; i++) {
				unsortedHitList [i] = (int)board.batter.threatenedHits [i];
				indexList [i] = i;
			}


			IComparer myComparer = new ReverseComparer ();
			System.Array.Sort (unsortedHitList, indexList, myComparer);

			for (int i = 0; i <  cardDictionary.GetNumHitsToCancel(cardId) && i < 99; i++) {
				//cancel the hits
				board.batter.threatenedHits [indexList [i]] = CardController.HitTypes.None;
			}
		}
	}

	//This will just cancel the best hit on the board
	public void ProcessRobotGlove(int cardId)
	{
		// Cancels exactly one entry, the one whose index sorts to the front of indexList under
		// ReverseComparer.
		if (lastCardPlayed != 0 && board.batter != null && board.batter.threatenedHits != null && board.batter.threatenedHits.Length > 0) {

			//Find the best hit and cancel just that one...
			int[] unsortedHitList = new int[HomePlatePawnController.maxPawnCount];
			int[] indexList = new int[HomePlatePawnController.maxPawnCount];; 
			for (int i = 0; i < board.batter.threatenedHits.Length; i++) {
				unsortedHitList [i] = (int)board.batter.threatenedHits [i];
				indexList [i] = i;
			}

			IComparer myComparer = new ReverseComparer ();
			System.Array.Sort (unsortedHitList, indexList, myComparer);


			//Cancel the best hit threatened
			board.batter.threatenedHits [indexList [0]] = CardController.HitTypes.None;
		}
	}

	public void ProcessDefensiveImmediateAction(int cardId, bool otherPlayerWinning, bool otherPlayerLosing)
	{
		// Acts only for cards whose immediate action type is Defensive; defensive types without a
		// case here change nothing.
		if (cardDictionary.GetImmediateActionType (cardId) == CardController.ImmediateActionType.Defensive) {
			switch (cardDictionary.GetDefensiveImmediateActionType (cardId)) {
			case CardController.DefensiveImmediateActionType.CancelHits:
				{
					UnityEngine.Debug.Log("Verifying effects of CancelHits");
					ProcessCancelHits (cardId);
					break;
				}		
			case CardController.DefensiveImmediateActionType.HitsMinusBase:
				{
					UnityEngine.Debug.Log("Verifying effects of HitsMinusBase");
					ProcessHitsMinusBase (cardId);
					break;
				}
			case CardController.DefensiveImmediateActionType.HitsToWalks:
				{
					UnityEngine.Debug.Log("Verifying effects of HitsToWalks");
					ProcessHitsToWalks (cardId);
					break;
				}
			case CardController.DefensiveImmediateActionType.Pickoff:
			// Pickoff and DoublePlay share one routine; the card's pickoff count and eligible
			// speeds decide how many runners go.
			case CardController.DefensiveImmediateActionType.DoublePlay:
				{
					UnityEngine.Debug.Log("Verifying effects of Pickoff");
					ProcessPickoff (cardId);
					break;
				}
			case CardController.DefensiveImmediateActionType.Slider:
				{
					UnityEngine.Debug.Log("Verifying effects of Slider");
					ProcessSlider (cardId);
					break;
				}
			case CardController.DefensiveImmediateActionType.Closer:
				{
					UnityEngine.Debug.Log("Verifying effects of Closer");
					ProcessCloser (cardId, otherPlayerLosing);
					break;
				}
			case CardController.DefensiveImmediateActionType.Hold:
				{
					UnityEngine.Debug.Log("Verifying effects of Hold");
					ProcessHold (cardId, otherPlayerWinning);
					break;
				}
			case CardController.DefensiveImmediateActionType.KillCyborg:
				{
					UnityEngine.Debug.Log("Verifying effects of KillCyborg");
					ProcessKillCyborg (cardId);
					break;
				}
			case CardController.DefensiveImmediateActionType.BeanBall:
				{
					UnityEngine.Debug.Log("Verifying effects of KillCyborg");
					ProcessBeanBall (cardId);
					break;
				}
			case CardController.DefensiveImmediateActionType.RobotGlove:
				{
					UnityEngine.Debug.Log("Verifying effects of RobotGlove");
					ProcessRobotGlove (cardId);
					break;
				}
			}

		}
	}

	public void ProcessClutch(int cardId)
	{
		// Does nothing unless a runner is on second or third. Runners on third and second score; a
		// runner on first moves to third on a Single clutch hit and scores otherwise. The batter
		// then takes first on Single or second on Double; other hit types place no batter.
		// Example: runners on first and third with a Single: one run, the first-base runner on
		// third, the batter on first.
		if (board.thirdBase != null || board.secondBase != null)
		{
			//remove third
			if (board.thirdBase != null)
			{
				board.thirdBase = null;
				//increase runs
				runs++;
			}

			//remove second
			if (board.secondBase != null)
			{
				board.secondBase = null;
				runs++;
			}
			//if first was a runner - we handled the hit card (hit type) below.
			if (board.firstBase != null)
			{
				//AI doesn't move the player base runners up one in the two out with bases loaded situation.
				if (cardDictionary.GetClutchHitType (cardId) == CardController.HitTypes.Single)
				{
					board.thirdBase = new BaseRunner(board.firstBase.speed);
					board.firstBase = null;
				}
				else
				{
					board.firstBase = null;
					runs++;
				}
			}
			//Finally add the runner in the correct spot based on the hit type
			switch (cardDictionary.GetClutchHitType (cardId))
			{
			case CardController.HitTypes.Single:
				{
					board.firstBase = new BaseRunner(board.batter.speed);
					break;
				}
			case CardController.HitTypes.Double:
				{
					board.secondBase = new BaseRunner(board.batter.speed);
					break;
				}
			}
				
		}
	}

	public void ProcessLeadOff(int cardId)
	{
		//Should only happen if it's the second card played (hand card size 5)
		if (handCards.Length == 5)
		{
			// The list from GetLeadOffHitTypes is converted with ToArray(Type) into a typed array,
			// and its hits are processed in order; this needs a batter on the board.
			CardController.HitTypes [] hitTypes = (CardController.HitTypes[])cardDictionary.GetLeadOffHitTypes (cardId).ToArray (typeof(CardController.HitTypes));
			for (int i = 0; i < hitTypes.Length; i++) {
				ProcessHit (hitTypes [i], board.batter.speed);
			}
		}
	}

	public void ProcessQuickEye(int cardId, int lastCardPlayedByOpponent)
	{
		if (lastCardPlayedByOpponent != 0
			&& cardDictionary.GetQuickEyeHitAgainst (cardId).Contains (cardDictionary.GetPlayerType (lastCardPlayedByOpponent))) {
			// One hit of the card's quick-eye type, only when the opponent's last card has a
			// player type on the card's list; a last card of 0 never qualifies.
			ProcessHit (cardDictionary.GetQuickEyeHitType (cardId), cardDictionary.GetSpeed (cardId));
		}
	}

	public void ProcessStolenBase(int cardId)
	{
		// Runners try to advance from third backwards. A runner who stays on third blocks the one
		// on second, and a runner who stays on second blocks the one on first; an empty base
		// blocks nothing. Example with only Fast eligible: Slow on third, Fast on second and first
		// means nobody moves; Fast on all three scores one run and moves the others up a base.
		bool noFirstAndSecondBase = false;
		bool noSecondBase = false;

		//Third base first
		if (board.thirdBase != null)
		{
			if (cardDictionary.GetStolenBaseRunnerSpeeds (cardId).Contains (board.thirdBase.speed))
			{
				board.thirdBase = null;
				runs++;
			}
			else
			{
				noFirstAndSecondBase = true;
			}
		}
		//Second base to third base
		if (board.secondBase != null)
		{
			if (cardDictionary.GetStolenBaseRunnerSpeeds (cardId).Contains (board.secondBase.speed) && !noFirstAndSecondBase)
			{
				board.thirdBase = new BaseRunner (board.secondBase.speed);
				board.secondBase = null;
			}
			else
			{
				noSecondBase = true;
			}
		}
		//First base to second base
		if (board.firstBase != null)
		{
			if (cardDictionary.GetStolenBaseRunnerSpeeds (cardId).Contains (board.firstBase.speed) && !noSecondBase)
			{
				board.secondBase = board.firstBase.Clone();
				board.firstBase = null;
			}
		}
	}

	public void ProcessWildPitch(int cardId, int lastCardPlayedByOpponent)
	{
		//cyborg played?
		if (lastCardPlayedByOpponent != 0) {
			// Only after a Cyborg by the opponent: every runner moves up one base, third scoring.
			// Moving third first, then second, then first keeps each runner from landing on an
			// occupied base.
			if (cardDictionary.GetPlayerType (lastCardPlayedByOpponent) == CardController.PlayerTypes.Cyborg) {
				if (board.thirdBase != null) {
					board.thirdBase = null;
					runs++;
				}
				if (board.secondBase != null) {
					board.thirdBase = new BaseRunner (board.secondBase.speed);
					board.secondBase = null;
				}
				if (board.firstBase != null) {
					board.secondBase = board.firstBase.Clone();
					board.firstBase = null;
				}
			}
		}
	}

	public void ProcessRally(int cardId, bool playerLosing)
	{
		if (playerLosing){
			// Only while playerLosing is true; each rally hit from the card is processed in order.
			CardController.HitTypes [] hitTypes = (CardController.HitTypes[])cardDictionary.GetRallyHits (cardId).ToArray (typeof(CardController.HitTypes));
			for (int i = 0; i < hitTypes.Length; i++) 
			{
				ProcessHit (hitTypes [i], cardDictionary.GetSpeed (cardId));
			}
		}
	}
		

	public void ProcessOffensiveImmediateAction(int cardId, int lastCardPlayedByOpponent, bool playerLosing)
	{
		// Acts only for cards whose immediate action type is Offensive; offensive types without a
		// case here change nothing.
		if (cardDictionary.GetImmediateActionType (cardId) == CardController.ImmediateActionType.Offensive){
			switch (cardDictionary.GetOffensiveImmediateActionType (cardId)) {
			case CardController.OffensiveImmediateActionType.Clutch:
				{
					UnityEngine.Debug.Log("Verifying effects of Clutch");
					ProcessClutch (cardId);
					break;
				}		
			case CardController.OffensiveImmediateActionType.Leadoff:
				{
					UnityEngine.Debug.Log("Verifying effects of Leadoff");
					ProcessLeadOff (cardId);
					break;
				}
			case CardController.OffensiveImmediateActionType.QuickEye:
				{
					UnityEngine.Debug.Log("Verifying effects of QuickEye");
					ProcessQuickEye (cardId, lastCardPlayedByOpponent);
					break;
				}
			case CardController.OffensiveImmediateActionType.StolenBase:
				{
					UnityEngine.Debug.Log("Verifying effects of StolenBase");
					ProcessStolenBase (cardId);
					break;
				}
			case CardController.OffensiveImmediateActionType.TeamworkForEach:
				{
					UnityEngine.Debug.Log("Verifying effects of TeamworkForEach");
					ProcessTeamworkForEach (cardId);
					break;
				}
			case CardController.OffensiveImmediateActionType.TeamworkThreshold:
				{
					UnityEngine.Debug.Log("Verifying effects of TeamworkThreshold");
					ProcessTeamworkThreshold (cardId);
					break;
				}
			case CardController.OffensiveImmediateActionType.Rally:
				{
					UnityEngine.Debug.Log("Verifying effects of Rally");
					ProcessRally (cardId, playerLosing);
					break;
				}
			case CardController.OffensiveImmediateActionType.WildPitch:
				{
					UnityEngine.Debug.Log("Verifying effects of Rally");
					ProcessWildPitch (cardId, lastCardPlayedByOpponent);
					break;
				}
			}
				
		}
	}

	//Process hit assumes a batter has been added to the board
	public void ProcessHit(CardController.HitTypes hitType, CardController.Speed speed)
	{
		// Set only when a Slow runner moves from second to third on a Single; it stops a Fast
		// runner on first from also taking third.
		bool firstBasePathBlocked = false;
		// Hit types without a case, such as None, leave the board and runs unchanged.
		switch (hitType)
		{
		// A walk only pushes forced runners: third scores only when bases are loaded, second moves
		// only when first is also taken. Example: runners on first and third: first goes to
		// second, third stays, batter on first, no run.
		case CardController.HitTypes.Walk:
			{
				//full
				if(board.thirdBase != null && board.secondBase != null && board.firstBase != null)
				{
					//Walk, all on base, third scores
					board.thirdBase = null;
					runs += 1;
				}
				if(board.secondBase != null && board.firstBase != null)
				{
					//Walk, second, first on base
					board.thirdBase = board.secondBase.Clone();
					board.secondBase = null;
				}
				if(board.firstBase != null)
				{
					//Walk, first on base
					board.secondBase = board.firstBase.Clone();
					board.firstBase = null;
				}
				//Always get on base due to hit
				board.firstBase = new BaseRunner(board.batter.speed);

				break;
			}
		// Third always scores; Fast or Average on second score, Slow on second stops at third; a
		// Fast runner on first reaches third unless blocked, any other goes to second. Example:
		// Slow on second, Fast on first: Slow to third, Fast to second, batter on first, no runs.
		case CardController.HitTypes.Single:
			{
				if(board.thirdBase != null)
				{
					//anyone gets home with a single
					board.thirdBase = null;
					runs += 1;
				}

				if(board.secondBase != null)
				{
					//fast and average speeds get home on singles
					if (board.secondBase.speed == CardController.Speed.Fast || board.secondBase.speed == CardController.Speed.Average) 
					{
						board.secondBase = null;
						runs += 1;
					}
				}
				//slow has to go to third (unless third is filled by this point...)
				if(board.secondBase != null && board.secondBase.speed == CardController.Speed.Slow)
				{
					//slow has to go to third
					board.thirdBase = new BaseRunner(board.secondBase.speed);
					board.secondBase = null;
					firstBasePathBlocked = true;
				}

				if(board.firstBase != null)
				{
					//Single and First base is fast
					if(board.firstBase.speed == CardController.Speed.Fast && !firstBasePathBlocked)
					{
						board.thirdBase = new BaseRunner(board.firstBase.speed);
						board.firstBase = null;
					}
					else
					{
						board.secondBase = new BaseRunner(board.firstBase.speed);
						board.firstBase = null;
					}
				}
				//on the single the batter has to occupy first
				board.firstBase = new BaseRunner(board.batter.speed);

				break;
			}
		// Third and second score, a Fast runner on first scores and a slower one stops at third,
		// and the batter takes second. Example: bases loaded with Average on first: 2 runs,
		// runners on second and third.
		case CardController.HitTypes.Double:
			{
				//Double everyone scores but you...singles on the board
				if(board.thirdBase != null)
				{
					//Double everyone scores but you...singles on the board
					board.thirdBase = null;
					runs += 1;
				}
				if(board.secondBase != null)
				{
					//Double everyone scores but you...second on the board
					board.secondBase = null;
					runs += 1;
				}
				if(board.firstBase != null && board.firstBase.speed == CardController.Speed.Fast)
				{
					//people on first that are fast speed score on a double
					board.firstBase = null;
					runs += 1;
				}
				if(board.firstBase != null && board.firstBase.speed != CardController.Speed.Fast)
				{
					//average and slow take third on a double
					board.thirdBase = new BaseRunner(board.firstBase.speed);
					board.firstBase = null;
				}
				//on all doubles you have to get to second
				board.secondBase = new BaseRunner(board.batter.speed);
				break;
			}
		case CardController.HitTypes.Triple:
			{
				// Every runner scores and the batter lands on third; bases loaded gives 3 runs.
				if(board.thirdBase != null)
				{
					board.thirdBase = null;
					runs += 1;
				}
				if(board.secondBase != null)
				{
					board.secondBase = null;
					runs += 1;
				}
				if(board.firstBase != null)
				{
					board.firstBase = null;
					runs += 1;
				}
				//on a triple you get to third for sure
				board.thirdBase = new BaseRunner(board.batter.speed);
				break;
			}
		case CardController.HitTypes.HomeRun:
			{
				if(board.thirdBase != null)
				{
					board.thirdBase = null;
					runs += 1;
				}
				if(board.secondBase != null)
				{
					board.secondBase = null;
					runs += 1;
				}
				if(board.firstBase != null)
				{
					board.firstBase = null;
					runs += 1;
				}
				// The batter's own run; bases loaded gives 4 in total.
				runs += 1;
				break;
			}
		}

	}

}
