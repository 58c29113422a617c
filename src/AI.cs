/*
 * Runs the computer opponent, which plays as Player2. It reads the live board from pawn, hand,
 * discard, on-deck and scoreboard components and copies it into PlayerPosition snapshots. It then
 * runs Evaluation simulations on those copies to choose a card to play, a pinch hitter, an on-deck
 * save, a visitor's save, free agents to buy and players to send down. Most choices are chains of
 * "first matching card" or "best by value" scans over hand slots, tried in a fixed fallback order
 * until one returns a card. The public coroutines turn each choice into prompt text, timed pauses
 * and calls into the hand, deck and free-agent controllers. Start must run before the scans, and
 * CalculateCardValues fills the AI values that many scans compare.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Expects a LayoutManager and a GameControlScript on the same GameObject, because Start and many
/// methods fetch them with GetComponent on this object rather than through a field.
/// </summary>
public class AI : MonoBehaviour 
{
	/// <summary>
	/// These four are filled from the LayoutManager in Start. They stay null until Start has run,
	/// so every hand and free-agent scan below depends on Start having happened first.
	/// </summary>
	private GameObject player2Hand;
	private GameObject player1Hand;
	private GameObject freeAgentHand;
	private GameObject freeAgentBuyDeck;
	/// <summary>
	/// Public references read directly by the board-reading helpers. Each must point at an object
	/// that carries the component fetched from it here: DiscardsController, DeckController,
	/// OnDeckController, MinorsDeckController or Scoreboard.
	/// </summary>
	public GameObject player2Discards;
	public GameObject player2Deck;
	public GameObject player2OnDeck;
	public GameObject player1OnDeck;
	public GameObject player2Dugout;
	public GameObject player2Minors;
	public GameObject audioSource;
	public GameObject cardDictionary;
	/// <summary>
	/// A base pawn counts as an occupied base when its PawnController is active and enabled. The
	/// home-plate objects hold the pending batters, called threats, in a HomePlatePawnController
	/// whose pawnCount says how many are waiting.
	/// </summary>
	public GameObject player1TeamHomePlatePawns;
	public GameObject player1TeamThirdBasePawn;
	public GameObject player1TeamSecondBasePawn;
	public GameObject player1TeamFirstBasePawn;
	public GameObject player1Discards;
	public GameObject player2TeamHomePlatePawns;
	public GameObject player2TeamThirdBasePawn;
	public GameObject player2TeamSecondBasePawn;
	public GameObject player2TeamFirstBasePawn;
	/// <summary>
	/// Every lead, trail and tie test, and each simulation's starting score, reads this Scoreboard,
	/// with Player1 as the human side and Player2 as the AI.
	/// </summary>
	public GameObject scoreboard;

	public GameObject cameraController;
	/// <summary>
	/// This shared speech bubble is used by every coroutine in the same way: set its child Text,
	/// show it, wait, then hide it. Most coroutines hide it again on exit so that it does not stay
	/// on screen after an early branch.
	/// </summary>
	public GameObject aiInfoPrompt;
	/// <summary>
	/// The close-up dialog is shown for each free-agent purchase and send-down, and FreeAgentBuy
	/// waits each frame until the dialog is no longer active in the hierarchy.
	/// </summary>
	public GameObject cardCloseUpDialog;

	/// <summary>
	/// Eight public static floats, one named for each base-occupancy state. Being public and
	/// static, they are shared by every AI instance and can be read or changed from other classes
	/// at runtime.
	/// </summary>
	public static float AI_K_PROB_BASES_EMPTY = 0.262f;
	public static float AI_K_PROB_RUNNER_FIRST = 0.219f;
	public static float AI_K_PROB_RUNNER_SECOND = 0.085f;
	public static float AI_K_PROB_RUNNER_THIRD = 0.037f;
	public static float AI_K_PROB_RUNNER_FIRST_AND_SECOND = 0.181f;
	public static float AI_K_PROB_RUNNER_FIRST_AND_THIRD = 0.095f;
	public static float AI_K_PROB_RUNNER_SECOND_AND_THIRD = 0.091f;
	public static float AI_K_PROB_BASES_LOADED = 0.043f; 

	/// <summary>
	/// Runner values are given in eighths: first is 1/8, second is 3/8 and third is 4/8. The
	/// combined values below are sums of these, so first-and-third is 5/8 and bases loaded is 1/8 +
	/// 3/8 + 4/8 = 1.0.
	/// </summary>
	public static float AI_K_VALUE_RUNNER_FIRST = 1f/8f;
	public static float AI_K_VALUE_RUNNER_SECOND = 3f/8f;
	public static float AI_K_VALUE_RUNNER_THIRD = 4f/8f;

	/// <summary>
	/// Static field initializers run in textual order, so these sums read the single-base values
	/// already set above. Moving them above those fields would make them add default zeros.
	/// </summary>
	public static float AI_K_VALUE_RUNNER_FIRST_AND_SECOND = AI_K_VALUE_RUNNER_FIRST + AI_K_VALUE_RUNNER_SECOND;
	public static float AI_K_VALUE_RUNNER_FIRST_AND_THIRD = AI_K_VALUE_RUNNER_FIRST + AI_K_VALUE_RUNNER_THIRD;
	public static float AI_K_VALUE_RUNNER_SECOND_AND_THIRD = AI_K_VALUE_RUNNER_SECOND + AI_K_VALUE_RUNNER_THIRD;
	public static float AI_K_VALUE_RUNNER_BASES_LOADED = AI_K_VALUE_RUNNER_FIRST + AI_K_VALUE_RUNNER_SECOND + AI_K_VALUE_RUNNER_THIRD;
		
	// Use this for initialization
	void Start () 
	{
		// The hands and free-agent areas are looked up once. Player1's hand is kept as well,
		// because GetPlayerPosition and ShowFavoriteMessage read it.
		player2Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2);
		freeAgentHand = GetComponent<LayoutManager>().GetFreeAgentHand();
		freeAgentBuyDeck = GetComponent<LayoutManager>().GetFreeAgentBuyDeck();
		player1Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// The AI plays as Player2, so it is losing when Player1's score is strictly higher. For any
	/// pair of scores, exactly one of IsAiLosing, IsAiWinning and IsAiTied returns true.
	/// </summary>
	public bool IsAiLosing()
	{
		bool isAiLosing = false;
		
		if (scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() > scoreboard.GetComponent<Scoreboard>().GetPlayer2Score())
		{
			isAiLosing = true;
		}

		return isAiLosing;
	}

	/// <summary>
	/// The AI is winning when Player2's score is strictly higher than Player1's. For example, 5 to
	/// 3 in Player2's favour returns true and 4 to 4 returns false.
	/// </summary>
	public bool IsAiWinning()
	{
		bool isAiWinning = false;
		
		if (scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() < scoreboard.GetComponent<Scoreboard>().GetPlayer2Score())
		{
			isAiWinning = true;
		}

		return isAiWinning;
	}

	/// <summary>
	/// The tie test reads the scoreboard again on each call, so it reflects any run scored since
	/// the previous check.
	/// </summary>
	public bool IsAiTied()
	{
		bool isAiTied = false;
		
		if (scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() == scoreboard.GetComponent<Scoreboard>().GetPlayer2Score())
		{
			isAiTied = true;
		}

		return isAiTied;
	}



	/// <summary>
	/// Builds fresh snapshots of both sides and lets Evaluation choose the clone action for
	/// Player2. The -1 start value is always replaced by whatever Evaluation.GetBestCloneAction
	/// returns.
	/// </summary>
	public int GetBestCloneAction()
	{
		int correctId = -1;

		PlayerPosition p1 = GetPlayerPosition(GameControlScript.Players.Player1);
		PlayerPosition p2 = GetPlayerPosition(GameControlScript.Players.Player2);		
		// The third argument names Player2 as the side being evaluated. GetFirstCardWhichScores is
		// the only place in this class that passes Player1 instead.
		Evaluation eval = new Evaluation(p1, p2, GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());

		correctId = eval.GetBestCloneAction();

		return correctId;
	}

	/// <summary>
	/// Places cardId as Player2's batter on a snapshot Evaluation and resolves only its immediate
	/// action. The live board is not touched, because both positions are newly built by
	/// GetPlayerPosition.
	/// </summary>
	private Evaluation SimulateImmediateActionPlay(int cardId)
	{
		PlayerPosition p1 = GetPlayerPosition(GameControlScript.Players.Player1);
		PlayerPosition p2 = GetPlayerPosition(GameControlScript.Players.Player2);		
		Evaluation eval = new Evaluation(p1, p2, GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());
			
		// The batter is replaced before the action resolves, so the action sees cardId as the
		// player at the plate rather than whatever pawn was there.
		eval.player2Position.board.batter = new Batter(cardId, cardDictionary.GetComponent<CardDictionaryController>());
		eval.ResolveImmediateAction(cardId);

		return eval;
	}

	/// <summary>
	/// Simulates a full play of cardId by Player2 on a snapshot. It records the card as last
	/// played, removes it from the snapshot hand, makes it the batter and then runs
	/// Evaluation.PlayCard. GetBestNormalPlay uses the result to compare Player2's run potential
	/// with Player1's forecast runs.
	/// </summary>
	private Evaluation SimulateCardPlay(int cardId)
	{
		PlayerPosition p1 = GetPlayerPosition(GameControlScript.Players.Player1);
		PlayerPosition p2 = GetPlayerPosition(GameControlScript.Players.Player2);		
		Evaluation eval = new Evaluation(p1, p2, GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());
		
		eval.player2Position.lastCardPlayed = cardId;
		
		// ArrayList.Remove deletes only the first match, so a hand holding two copies of an id
		// keeps one. An id not in the hand leaves the array as it was.
		ArrayList handCards = new ArrayList(eval.player2Position.handCards);
		handCards.Remove(cardId);
		eval.player2Position.handCards = (int[])handCards.ToArray(typeof(int));
		
		eval.player2Position.board.batter = new Batter(cardId, cardDictionary.GetComponent<CardDictionaryController>());
		
		eval.PlayCard();

		return eval;
	}

	/// <summary>
	/// Reads the live board into a PlayerPosition for one team. A BaseRunner is created only for an
	/// active, enabled pawn and carries that pawn's speed, while an empty base stays null. The
	/// batter comes from the first home-plate pawn's speed plus the plate's threat list, or is null
	/// when no pawn is waiting. Runners for both teams are built on every call, but only the
	/// requested team's are used, and the local is named p1 whichever team is asked for.
	/// </summary>
	private PlayerPosition GetPlayerPosition(GameControlScript.Players player)
	{
		PlayerPosition p1 = null;

		BaseRunner p1ThirdBaseRunner = null;
		BaseRunner p1SecondBaseRunner = null;
		BaseRunner p1FirstBaseRunner = null;

		BaseRunner p2ThirdBaseRunner = null;
		BaseRunner p2SecondBaseRunner = null;
		BaseRunner p2FirstBaseRunner = null;
	
		// Third, second and first are each read for both teams in turn. A pawn whose
		// PawnController is disabled counts as an empty base here.
		if (player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
		{
			p1ThirdBaseRunner = new BaseRunner(player1TeamThirdBasePawn.GetComponent<PawnController>().playerSpeed);
		}
		if (player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
		{
			p2ThirdBaseRunner = new BaseRunner(player2TeamThirdBasePawn.GetComponent<PawnController>().playerSpeed);
		}

		if (player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
		{
			p1SecondBaseRunner = new BaseRunner(player1TeamSecondBasePawn.GetComponent<PawnController>().playerSpeed);
		}
		if (player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
		{
			p2SecondBaseRunner = new BaseRunner(player2TeamSecondBasePawn.GetComponent<PawnController>().playerSpeed);
		}

		if (player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
		{
			p1FirstBaseRunner = new BaseRunner(player1TeamFirstBasePawn.GetComponent<PawnController>().playerSpeed);
		}
		if (player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
		{
			p2FirstBaseRunner = new BaseRunner(player2TeamFirstBasePawn.GetComponent<PawnController>().playerSpeed);
		}
		
		Batter p1Batter = null;
		Batter p2Batter = null;

		// The batter's speed is taken from pawns[0] only, and the threats come from the plate
		// controller as a whole. With no pawns at the plate, the position gets a null batter.
		if (player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			p1Batter = new Batter(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().GetPlayerSpeed(), player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());
		}
		
		if (player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			p2Batter = new Batter(player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().GetPlayerSpeed(), player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());
		}

		// Player1 gets Player1's score, hand, discards, top discard and on-deck card. Any other
		// value, which here means Player2, gets Player2's set.
		if (player == GameControlScript.Players.Player1)
		{
			p1 = new PlayerPosition(p1ThirdBaseRunner, p1SecondBaseRunner, p1FirstBaseRunner, p1Batter, scoreboard.GetComponent<Scoreboard>().GetPlayer1Score(), player1Hand.GetComponent<HandController>().GetCards(), player1Discards.GetComponent<DiscardsController>().GetCards(), player1Discards.GetComponent<DiscardsController>().GetTopCardId(), player1OnDeck.GetComponent<OnDeckController>().GetCard(), cardDictionary.GetComponent<CardDictionaryController>());
		}
		else
		{
			p1 = new PlayerPosition(p2ThirdBaseRunner, p2SecondBaseRunner, p2FirstBaseRunner, p2Batter, scoreboard.GetComponent<Scoreboard>().GetPlayer2Score(), player2Hand.GetComponent<HandController>().GetCards(), player2Discards.GetComponent<DiscardsController>().GetCards(), player2Discards.GetComponent<DiscardsController>().GetTopCardId(), player2OnDeck.GetComponent<OnDeckController>().GetCard(), cardDictionary.GetComponent<CardDictionaryController>());
		}

		return p1;
	}

	/// <summary>
	/// Counts a card's features as its number of threats plus one if it has any immediate action.
	/// For example, two threats and an action give 3. The send-down choosers use this as a
	/// tie-breaker, preferring the card with fewer items.
	/// </summary>
	private int GetNumberOfCardItems(int cardId)
	{
		int numItems = 0;
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		numItems += cardDictionaryController.GetThreats(cardId).Count;

		if (cardDictionaryController.GetImmediateActionType(cardId) != CardController.ImmediateActionType.None)
		{
			numItems++;
		}
		return numItems;

	}

	/// <summary>
	/// True only when second is the sole occupied base for the given team, so a runner also on
	/// first or third makes it false. Each team's clause is a chain of &amp;&amp; tests, and ||
	/// joins the two clauses.
	/// </summary>
	private bool RunnerOnSecond(GameControlScript.Players team)
	{
		bool returnValue = false;
		
		if (team == GameControlScript.Players.Player2 && player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true && player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false ||	team == GameControlScript.Players.Player1 && player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true && player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false)
		{
			returnValue = true;
		}
		
		return returnValue;
	}
	
	/// <summary>
	/// True only when third is occupied and first and second are both empty for the given team.
	/// </summary>
	private bool RunnerOnThird(GameControlScript.Players team)
	{
		bool returnValue = false;
		
		if (team == GameControlScript.Players.Player2 && player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true ||	team == GameControlScript.Players.Player1 && player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
		{
			returnValue = true;
		}
		
		return returnValue;
	}
	
	/// <summary>
	/// True when second and third are occupied and first is empty. With the bases loaded it returns
	/// false.
	/// </summary>
	private bool RunnersOnSecondAndThird(GameControlScript.Players team)
	{
		bool returnValue = false;
		
		if (team == GameControlScript.Players.Player2 && player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true && player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true ||	team == GameControlScript.Players.Player1 && player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true && player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
		{
			returnValue = true;
		}

		return returnValue;
	}
	
	/// <summary>
	/// True if the given team has a runner on any of the three bases. The parentheses keep each
	/// team's three-way || inside that team's clause.
	/// </summary>
	private bool RunnersOnBase(GameControlScript.Players team)
	{
		bool returnValue = false;
		
		if (team == GameControlScript.Players.Player2 && (player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true || player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true || player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true) ||	team == GameControlScript.Players.Player1 && (player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true || player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true || player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true))
		{
			returnValue = true;
		}

		return returnValue;
	}

	/// <summary>
	/// Scans Player2's discard pile in order and stops at the first card with an immediate action
	/// that GameControlScript.IsImmediateActionUseful reports as useful. An empty pile returns
	/// false. The result depends only on that call's return value, not on the goodChoice output.
	/// </summary>
	private bool IsCloningSituation(int cardId)
	{
		bool returnValue = false;

		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController discardsController = player2Discards.GetComponent<DiscardsController>();
		GameControlScript gameControlScript = GetComponent<GameControlScript>();

		// The loop also ends as soon as returnValue turns true, so later discards are not checked
		// once one useful action is found.
		for (int i=0; i < discardsController.cardCount && returnValue == false; i++)
		{
			if (cardDictionaryController.GetImmediateActionType(discardsController.cards[i].GetComponent<DiscardsCardController>().cardId) != CardController.ImmediateActionType.None)
			{
				bool goodChoice = false;

				if (gameControlScript.GetComponent<GameControlScript>().IsImmediateActionUseful(discardsController.cards[i].GetComponent<DiscardsCardController>().cardId, true, true, out goodChoice))
				{
					returnValue = true;
				}
			}
		}

		return returnValue;

	}

	/// <summary>
	/// True when Player2's discard pile holds at least one natural, counted by
	/// DiscardsController.GetNaturalCount with true passed through. The Debug lines log the count
	/// and the result on every call.
	/// </summary>
	private bool IsTeamworkForEachSituation(int cardId)
	{
		bool returnValue = false;
		
		Debug.Log("Entering IsTeamworkForEachSituation()");

		DiscardsController discardsController = player2Discards.GetComponent<DiscardsController>();
		int natCount = discardsController.GetNaturalCount(true);

		Debug.Log("IsTeamworkForEachSituation() - natural count = " + natCount);

		if (natCount >= 1)
		{
			returnValue = true;
		}

		Debug.Log("IsTeamworkForEachSituation() returning " + returnValue);

		return returnValue;
	}

	/// <summary>
	/// A Rally card is judged worth playing whenever the AI trails, whatever the size of the
	/// deficit.
	/// </summary>
	private bool IsRallySituation()
	{
		bool returnValue = false;

		if (IsAiLosing())
		{
			returnValue = true;
		}

		return returnValue;
	}

	/// <summary>
	/// Needs the AI to be trailing and holding at least two cards. For example, trailing 3 to 2
	/// with one card left returns false. IsRallyAllNextSituation below applies the same two tests.
	/// </summary>
	private bool IsRallyNextSituation()
	{
		bool returnValue = false;
		
		if (IsAiLosing() && player2Hand.GetComponent<HandController>().cardCount >= 2)
		{
			returnValue = true;
		}

		return returnValue;
	}

	private bool IsRallyAllNextSituation()
	{
		bool returnValue = false;

		if (IsAiLosing() && player2Hand.GetComponent<HandController>().cardCount >= 2)
		{
			returnValue = true;
		}

		return returnValue;
	}

	/// <summary>
	/// Uses Player2's hand, not the discard pile, and needs at least two naturals there as counted
	/// by HandController.GetNaturalCount.
	/// </summary>
	private bool IsTeamworkNextNextSituation()
	{
		bool returnValue = false;

		if (player2Hand.GetComponent<HandController>().GetNaturalCount() >= 2)
		{
			returnValue = true;
		}

		return returnValue;
	}

	/// <summary>
	/// Compares the naturals in Player2's discards with this card's own teamwork threshold. For
	/// example, a threshold of 3 with 3 naturals qualifies, because the test is &gt;=.
	/// </summary>
	private bool IsTeamworkThresholdSituation(int cardId)
	{
		bool returnValue = false;

		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController discardsController = player2Discards.GetComponent<DiscardsController>();
		int natCount = discardsController.GetNaturalCount(true);

		if (natCount >= cardDictionaryController.GetTeamworkThreshold(cardId))
		{
			returnValue = true;
		}
		
		return returnValue;
	}

	/// <summary>
	/// Needs at least two cyborgs in Player2's discards, since the test is strictly more than one.
	/// Only the discard count enters the test.
	/// </summary>
	private bool IsSliderSituation(int cardId)
	{
		bool returnValue = false;

		DiscardsController discardsController = player2Discards.GetComponent<DiscardsController>();
		
		if (discardsController.GetCyborgCount(true) > 1)
		{
			returnValue = true;
		}
		
		return returnValue;
	}

	/// <summary>
	/// True if any Player1 runner whose pawn GameObject is active in the hierarchy has a speed
	/// listed in this card's pick-off speeds. This check uses activeInHierarchy, while the other
	/// base checks use PawnController.isActiveAndEnabled, so here an active pawn object counts even
	/// when its controller is disabled.
	/// </summary>
	private bool IsPickOffSituation(int cardId)
	{
		bool returnValue = false;
		
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		
		if (player1TeamThirdBasePawn.activeInHierarchy == true && cardDictionaryController.GetPickOffRunnerSpeeds(cardId).Contains(player1TeamThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) ||  player1TeamSecondBasePawn.activeInHierarchy == true && cardDictionaryController.GetPickOffRunnerSpeeds(cardId).Contains(player1TeamSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) || player1TeamFirstBasePawn.activeInHierarchy == true && cardDictionaryController.GetPickOffRunnerSpeeds(cardId).Contains(player1TeamFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed()))
		{
			returnValue = true;
		}
		
		return returnValue;
	}

	/// <summary>
	/// Looks at the top card of Player1's discards, and a top id of 0 returns false. The card
	/// qualifies if its cancel-hits list includes that top card's player type, or if it is a
	/// RobotGlove of any type. In both cases it qualifies only while Player1 has at least one pawn
	/// at home plate.
	/// </summary>
	private bool IsCancelHitsSituation(int cardId)
	{
		bool returnValue = false;

		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		int topCardId = discardsController.GetTopCardId();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

		if (topCardId != 0)
		{
			if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(cardDictionaryController.GetPlayerType(topCardId)) || cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.RobotGlove)
			{
				if (player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
				{
					returnValue = true;
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// A hits-minus-base card is judged playable whenever Player1 has any pawn waiting at the
	/// plate.
	/// </summary>
	private bool IsHitsMinusBaseSituation()
	{
		bool returnValue = false;
	
		if (player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			returnValue = true;
		}

		return returnValue;
	}

	/// <summary>
	/// Checked only while Player1 has pawns at the plate. The card qualifies if any waiting pawn
	/// threatens a Double, Triple or HomeRun. Otherwise, with fewer than three pawns, it qualifies
	/// when Player1's runners stand on second alone, third alone, or second and third with first
	/// empty.
	/// </summary>
	private bool IsHitsToWalksSituation(int cardId)
	{
		bool returnValue = false;
		
		if (player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			// If opponent can hit a double, triple, or home run, absolutely use hits to walks.
			for  (int i=0; i < player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount && returnValue == false; i++)
			{
				// Each pawn's hit type is fetched up to three times, and the loop condition ends
				// the scan as soon as one big hit is found.
				if (player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i].GetComponent<PawnController>().GetHitType() == CardController.HitTypes.Double || player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i].GetComponent<PawnController>().GetHitType() == CardController.HitTypes.Triple || player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i].GetComponent<PawnController>().GetHitType() == CardController.HitTypes.HomeRun)
				{
					returnValue = true;
				}
			}
			
			// If opponent already has runner advance, cancel some hits to prevent runs.
			if (returnValue == false && player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount < 3)
			{
				if (RunnerOnSecond(GameControlScript.Players.Player1) || RunnerOnThird(GameControlScript.Players.Player1) || RunnersOnSecondAndThird(GameControlScript.Players.Player1))
				{
					returnValue = true;
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Hold is judged useful when the AI trails and Player1 has at least one pawn at the plate.
	/// </summary>
	private bool IsHoldSituation()
	{
		bool returnValue = false;

		if (IsAiLosing() && player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			returnValue = true;
		}

		return returnValue;
	}

	/// <summary>
	/// Closer is the mirror of Hold: it is judged useful when the AI leads and Player1 has at least
	/// one pawn at the plate.
	/// </summary>
	private bool IsCloserSituation()
	{
		bool returnValue = false;

		if (IsAiWinning() && player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			returnValue = true;
		}

		return returnValue;
	}

	/// <summary>
	/// Checks Player2's runners from third down. A runner qualifies if its speed is in the card's
	/// stolen-base speeds and the base ahead is free: third always counts, second only with third
	/// empty, and first only with second empty. Because &amp;&amp; binds tighter than ||, each
	/// runner forms its own clause.
	/// </summary>
	private bool IsStolenBaseSituation(int cardId)
	{
		bool returnValue = false;

		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

		if (player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true && cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(player2TeamThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed())  ||  player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true && cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(player2TeamSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !	player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true || player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true && cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(player2TeamFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
		{
			returnValue = true;
		}

		return returnValue;
	}
	
	/// <summary>
	/// True when Player1's top discard has a player type listed in this card's quick-eye list. A
	/// top id of 0 is treated as no card, and the test short-circuits before GetPlayerType is
	/// called.
	/// </summary>
	private bool IsQuickEyeSituation(int cardId)
	{
		bool returnValue = false;

		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		int topCardId = discardsController.GetTopCardId();

		if (topCardId != 0 && cardDictionaryController.GetQuickEyeHitAgainst(cardId).Contains(cardDictionaryController.GetPlayerType(topCardId)))
		{
			returnValue = true;
		}
		
		return returnValue;
	}

    /// <summary>
    /// Clutch is judged useful when Player2 has a runner on second or third. A runner on first
    /// alone does not count.
    /// </summary>
    private bool IsClutchSituation()
	{
		bool returnValue = false;
		
		if (player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true || player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
		{
			returnValue = true;
		}

		return returnValue;
	}

	/// <summary>
	/// True when Player1's top discard is a Cyborg with a cost of 7 or more. For example, a Cyborg
	/// costing 6 fails, and a Natural costing 9 fails as well.
	/// </summary>
	private bool IsCyborgKillSituation()
	{
		bool returnValue = false;

		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		int topCardId = discardsController.GetTopCardId();

		if (topCardId != 0)
		{
			if (cardDictionaryController.GetPlayerType(topCardId) == CardController.PlayerTypes.Cyborg && cardDictionaryController.GetCost(topCardId) >= 7)
			{
				returnValue = true;
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Like the cyborg test but for any player type: the top Player1 discard only needs a cost of 7
	/// or more.
	/// </summary>
	private bool IsBeanBallSituation()
	{
		bool returnValue = false;
		
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		int topCardId = discardsController.GetTopCardId();
		
		if (topCardId != 0)
		{
			if (cardDictionaryController.GetCost(topCardId) >= 7)
			{
				returnValue = true;
			}
		}
		
		return returnValue;
	}

	/// <summary>
	/// Needs Player1's top discard to be a Cyborg and Player2 to have at least one runner on base.
	/// </summary>
	private bool IsWildPitchSituation()
	{
		bool returnValue = false;
		
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		int topCardId = discardsController.GetTopCardId();
		
		if (topCardId != 0)
		{
			if (cardDictionaryController.GetPlayerType(topCardId) == CardController.PlayerTypes.Cyborg)
			{
				if (RunnersOnBase(GameControlScript.Players.Player2) == true)
				{
					returnValue = true;
				}
			}
		}
		
		return returnValue;
	}

	/// <summary>
	/// Walks the hand slots in order and returns the first active card that has threats and a
	/// defensive action other than Closer or Hold. DoublePlay and Pickoff cards count only when
	/// IsPickOffSituation holds, and other defensive actions count outright. Returns null if no
	/// slot matches. Extra innings try this first.
	/// </summary>
	private HandCardController GetFirstCardWithOffenseAndDefense()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool cardFound = false;

		// Slots are fixed positions up to maxHandSize. Inactive slots are skipped, and the scan
		// stops once cardFound is set, so the lowest matching slot wins.
		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;

				if (cardDictionaryController.GetThreats(cardId).Count > 0 && cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) != CardController.DefensiveImmediateActionType.Closer && cardDictionaryController.GetDefensiveImmediateActionType(cardId) != CardController.DefensiveImmediateActionType.Hold)
				{
					if (cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.DoublePlay || cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Pickoff)
					{
						if (IsPickOffSituation (cardId))
						{
							cardFound = true;
							returnValue = handController.cards[i].GetComponent<HandCardController>();
						}
					}
					else
					{
						cardFound = true;
						returnValue = handController.cards[i].GetComponent<HandCardController>();
					}
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// For each active card with threats, builds a fresh Player2 snapshot with that card as batter,
	/// resolves its hits and returns the first card whose simulated Player2 runs exceed the current
	/// Player2 score. In effect this is the first card that would score at least one run. Returns
	/// null when none would score.
	/// </summary>
	private HandCardController GetFirstCardWhichScores()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool cardFound = false;

		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;

				if (cardDictionaryController.GetThreats(cardId).Count > 0)
				{
					// A new snapshot is built for every candidate, so one card's simulated runs
					// never carry over into the next card's test.
					PlayerPosition p2 = GetPlayerPosition(GameControlScript.Players.Player2);
					p2.board.batter = new Batter(cardId, cardDictionary.GetComponent<CardDictionaryController>());
					
					// This Evaluation names Player1 as its side, unlike the other simulations in
					// this class, and only ResolveHits is run on it.
					Evaluation eval = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), p2, GameControlScript.Players.Player1, cardDictionary.GetComponent<CardDictionaryController>() );
					eval.ResolveHits();

					if (eval.player2Position.runs > scoreboard.GetComponent<Scoreboard>().GetPlayer2Score())
					{
						cardFound = true;
						returnValue = handController.cards[i].GetComponent<HandCardController>();
					}
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Returns the active card with the most threats. The strict &gt; keeps the earliest slot on
	/// ties, and a card with no threats is never picked, even when nothing else is found.
	/// </summary>
	private HandCardController GetCardWithMostThreats()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		int maxThreats = -1;

		for (int i=0; i < HandController.maxHandSize; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;

				if (cardDictionaryController.GetThreats(cardId).Count > 0 && cardDictionaryController.GetThreats(cardId).Count > maxThreats)
				{
					maxThreats = cardDictionaryController.GetThreats(cardId).Count;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
			}
		}		
		
		return returnValue;
	}

	/// <summary>
	/// Returns the first active card whose immediate action is defensive and which carries no
	/// threats at all.
	/// </summary>
	private HandCardController GetFirstDefensiveImmActionCard()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool cardFound = false;
		
		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
				
				if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetThreats(cardId).Count == 0)
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Returns the first active card that the dictionary marks as a pinch hitter, in slot order,
	/// with no further ranking.
	/// </summary>
	private HandCardController GetFirstPinchHittableCard()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool cardFound = false;
		
		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
				
				if (cardDictionaryController.IsPinchHitter(cardId))
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Returns the pinch-hitter card whose offensive value plus offensive immediate-action value is
	/// lowest, so the weakest such card is the one given up. The strict &lt; keeps the earliest
	/// slot on ties, and a card whose sum is 999.9 or more is never chosen.
	/// </summary>
	private HandCardController GetBestPinchHittableCard()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		float minAiTotalValue = 999.9f;
		
		for (int i=0; i < HandController.maxHandSize; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
				
				if (cardDictionaryController.IsPinchHitter(cardId) && cardDictionaryController.GetAiOffensiveValue(cardId) + cardDictionaryController.GetAiOffImmActionValue(cardId) < minAiTotalValue)
				{
					returnValue = handController.cards[i].GetComponent<HandCardController>();
					minAiTotalValue = cardDictionaryController.GetAiOffensiveValue(cardId) + cardDictionaryController.GetAiOffImmActionValue(cardId);
				}
			}
		}
		
		return returnValue;
	}

	/// <summary>
	/// Returns the first active card that carries any threat, whatever its immediate action.
	/// </summary>
	private HandCardController GetFirstCardWithThreatenedHits()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool cardFound = false;
		
		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
				
				if (cardDictionaryController.GetThreats(cardId).Count > 0)
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Returns the first active card whose defensive action is HitsToWalks and which carries no
	/// threats.
	/// </summary>
	private HandCardController GetFirstAllHitsToWalksCard()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool cardFound = false;
		
		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
				
				if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.HitsToWalks && cardDictionaryController.GetThreats(cardId).Count == 0)
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Returns the first threat-free defensive card that is either a CancelHits card cancelling at
	/// least numHitsToCancel hits with exactly three versus types, or a Closer of any kind.
	/// ChoosePinchHitter calls it first with 2 and later with 1.
	/// </summary>
	private HandCardController GetFirstCancelHitCard(int numHitsToCancel)
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool cardFound = false;
		
		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
				
				if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive)
				{
					// The parentheses matter here: Closer is accepted without the hit-count and
					// versus-type tests, while CancelHits must pass both.
					if ((cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionaryController.GetNumHitsToCancel(cardId) >= numHitsToCancel && cardDictionaryController.GetCancelHitsVersusTypes(cardId).Count == 3) || cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Closer)
					{
						if (cardDictionaryController.GetThreats(cardId).Count == 0)
						{
							cardFound = true;
							returnValue = handController.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Tries tiers of defensive cards in a fixed order and returns the highest AI total value
	/// within the first tier that yields any card. With more than one Player1 pawn at the plate the
	/// order is: CancelHits with a count of exactly 99 against the top Player1 discard's type;
	/// Closer while Player2 leads or Hold while it trails; CancelHits of 2 against three types;
	/// CancelHits of 1 against three types; RobotGlove. With one pawn or none the order becomes
	/// 1-hit, 99 against type, Closer or Hold, RobotGlove, then 2-hit.
	/// </summary>
	private HandCardController GetBestCancelHitCard()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		int topCardId = discardsController.GetTopCardId();
		// maxValue changes only when a card is picked, so every later tier still starts from 0. A
		// card therefore needs a total value above 0 to be chosen in any tier.
		float maxValue = 0f;

		// ThreatCount reads Player1's pawnCount at the plate. For example, two waiting pawns take
		// the first branch and one takes the else branch.
		if (ThreatCount(GameControlScript.Players.Player1) > 1)
		{
			for (int i=0; i < HandController.maxHandSize; i++)
			{
				if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
				{
					int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
					
					if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionaryController.GetNumHitsToCancel(cardId) == 99 && cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(cardDictionaryController.GetPlayerType(topCardId)) && cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
					{
						maxValue = cardDictionaryController.GetAiTotalValue(cardId);
						returnValue = handController.cards[i].GetComponent<HandCardController>();
					}
				}
			}

			// The Closer and Hold tier checks the live lead through GameControlScript rather than
			// IsAiWinning, and it accepts only the type that matches the current score.
			if (returnValue == null)
			{
				GameControlScript gameControlScript = GetComponent<GameControlScript>();

				for (int i=0; i < HandController.maxHandSize; i++)
				{
					if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
					{
						int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
						
						if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive)
						{
							if ((cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Closer && gameControlScript.IsPlayerWinning(GameControlScript.Players.Player2)) || (cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Hold && gameControlScript.IsPlayerLosing(GameControlScript.Players.Player2)))
							{
								if (cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
								{
									maxValue = cardDictionaryController.GetAiTotalValue(cardId);
									returnValue = handController.cards[i].GetComponent<HandCardController>();
								}
							}
						}
					}
				}
			}
			
			
			// The tier for two hits needs exactly 2, so a card cancelling 3 hits is not taken
			// here.
			if (returnValue == null)
			{
				for (int i=0; i < HandController.maxHandSize; i++)
				{
					if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
					{
						int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
					
						if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionaryController.GetNumHitsToCancel(cardId) == 2 && cardDictionaryController.GetCancelHitsVersusTypes(cardId).Count == 3 && cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
						{
							maxValue = cardDictionaryController.GetAiTotalValue(cardId);
							returnValue = handController.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
			
			if (returnValue == null)
			{
				for (int i=0; i < HandController.maxHandSize; i++)
				{
					if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
					{
						int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;

						if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionaryController.GetNumHitsToCancel(cardId) == 1 && cardDictionaryController.GetCancelHitsVersusTypes(cardId).Count == 3 && cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
						{
							maxValue = cardDictionaryController.GetAiTotalValue(cardId);
							returnValue = handController.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}

			// RobotGlove is the last tier in this branch and needs no count or type test beyond a
			// total value above 0.
			if (returnValue == null)
			{
				for (int i=0; i < HandController.maxHandSize; i++)
				{
					if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
					{
						int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
					
						if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.RobotGlove && cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
						{
							maxValue = cardDictionaryController.GetAiTotalValue(cardId);
							returnValue = handController.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
		}
		else
		{
			// With one Player1 pawn or none, the cheapest single-hit cancel against all three
			// versus types is tried first.
			for (int i=0; i < HandController.maxHandSize; i++)
			{
				if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
				{
					int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
					
					if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionaryController.GetNumHitsToCancel(cardId) == 1 && cardDictionaryController.GetCancelHitsVersusTypes(cardId).Count == 3 && cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
					{
						maxValue = cardDictionaryController.GetAiTotalValue(cardId);
						returnValue = handController.cards[i].GetComponent<HandCardController>();
					}
				}
			}
			
			if (returnValue == null)
			{
				for (int i=0; i < HandController.maxHandSize; i++)
				{
					if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
					{
						int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
						
						if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionaryController.GetNumHitsToCancel(cardId) == 99 && cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(cardDictionaryController.GetPlayerType(topCardId)) && cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
						{
							maxValue = cardDictionaryController.GetAiTotalValue(cardId);
							returnValue = handController.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
			
			if (returnValue == null)
			{
				GameControlScript gameControlScript = GetComponent<GameControlScript>();
				
				for (int i=0; i < HandController.maxHandSize; i++)
				{
					if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
					{
						int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
						
						if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive)
						{
							if ((cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Closer && gameControlScript.IsPlayerWinning(GameControlScript.Players.Player2)) || (cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Hold && gameControlScript.IsPlayerLosing(GameControlScript.Players.Player2)))
							{
								if (cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
								{
									maxValue = cardDictionaryController.GetAiTotalValue(cardId);
									returnValue = handController.cards[i].GetComponent<HandCardController>();
								}
							}
						}
					}
				}
			}
			
			if (returnValue == null)
			{
				for (int i=0; i < HandController.maxHandSize; i++)
				{
					if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
					{
						int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
						
						if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.RobotGlove && cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
						{
							maxValue = cardDictionaryController.GetAiTotalValue(cardId);
							returnValue = handController.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
			
			if (returnValue == null)
			{
				for (int i=0; i < HandController.maxHandSize; i++)
				{
					if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
					{
						int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
						
						if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionaryController.GetNumHitsToCancel(cardId) == 2 && cardDictionaryController.GetCancelHitsVersusTypes(cardId).Count == 3 && cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
						{
							maxValue = cardDictionaryController.GetAiTotalValue(cardId);
							returnValue = handController.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Easy-mode Leadoff pick: the first offensive Leadoff card in slot order, with no value
	/// comparison.
	/// </summary>
	private HandCardController GetFirstLeadoffCard()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool cardFound = false;
		
		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
				
				if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Leadoff)
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
			}
		}

		return returnValue;
	}

	/// <summary>
	/// Non-Easy Leadoff pick: the Leadoff card with the highest AI total value. A Leadoff card with
	/// a total of 0 or less is never picked.
	/// </summary>
	private HandCardController GetBestLeadoffCard()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		float maxValue = 0f;

		for (int i=0; i < HandController.maxHandSize; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;
				
				if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Leadoff && cardDictionaryController.GetAiTotalValue(cardId) > maxValue)
				{
					maxValue = cardDictionaryController.GetAiTotalValue(cardId);
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
			}
		}
		
		return returnValue;
	}

	/// <summary>
	/// Returns the first active card in slot order, or null when the hand is empty. It is the last
	/// fallback in GetBestNormalPlay.
	/// </summary>
	private HandCardController GetFirstCard()
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		bool cardFound = false;
		
		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				cardFound = true;
				returnValue = handController.cards[i].GetComponent<HandCardController>();
			}
		}		
		
		return returnValue;
	}

	/// <summary>
	/// Returns None when Player1 has no pawn at the plate. Otherwise it copies each pawn's hitType
	/// as an int together with its slot index, sorts both arrays together in the key order set by
	/// ReverseComparer, and returns the plate threat at the index that sorts first.
	/// </summary>
	public CardController.HitTypes GetBiggestPlayerThreat()
	{
		CardController.HitTypes returnValue = CardController.HitTypes.None;
		
		if (player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			// Both arrays are sized to maxPawnCount, but only the first pawnCount entries are
			// filled. The rest stay 0 and take part in the sort.
			int[] hitTypes = new int[HomePlatePawnController.maxPawnCount];
			int[] indices = new int[HomePlatePawnController.maxPawnCount];
			
			for (int i=0; i < player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; i ++)
			{
				GameObject p = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i];
				hitTypes[i] = (int)p.GetComponent<PawnController>().hitType;
				indices[i] = i;
			}
			
			IComparer myComparer = new ReverseComparer();
			
			// Array.Sort with a keys array and an items array reorders indices in step with
			// hitTypes, so indices[0] still names the slot its hit type came from.
			System.Array.Sort(hitTypes, indices, myComparer);			
			
			// The chosen index is used to read GetThreats(), so it relies on the threat list using
			// the same order as the pawns array.
			returnValue = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats()[indices[0]];
			
		}

		return returnValue;
	}

	/// <summary>
	/// Scans the hand slots in order and returns the first card whose effect suits the current
	/// board: a plain card with no immediate action, or an action card whose matching
	/// Is...Situation test passes. The branches form an else-if chain, so each card is judged by
	/// the first branch whose condition holds, and if that branch does not set cardFound the scan
	/// moves to the next slot. With avoidInefficientPlays true it also skips some plays that would
	/// waste a card.
	/// </summary>
	private HandCardController GetFirstFullyUsableCard(bool avoidInefficientPlays)
	{
		HandCardController returnValue = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool cardFound = false;
		
		for (int i=0; i < HandController.maxHandSize && cardFound == false; i++)
		{
			if (handController.cards[i].GetComponent<HandCardController>().isActiveAndEnabled == true)
			{
				int cardId = handController.cards[i].GetComponent<HandCardController>().cardId;

				// With avoidInefficientPlays on, a card whose first threat is a HomeRun is skipped
				// while Player2's bases are all empty. Thanks to && short-circuiting,
				// GetThreats(cardId)[0] is read only after Count > 0, and only the first threat is
				// tested.
				if (avoidInefficientPlays == true && player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == false && cardDictionaryController.GetThreats(cardId).Count > 0 && (CardController.HitTypes)cardDictionaryController.GetThreats(cardId)[0] == CardController.HitTypes.HomeRun)
				{
					Debug.Log("Ignoring bases empty home run.");
				}
				else if (avoidInefficientPlays == true && cardDictionaryController.IsPinchHitter(cardId) && handController.cardCount >= 5)
				{
					// With avoidInefficientPlays on, a pinch-hitter card is also skipped while the
					// hand still holds five or more cards.
					Debug.Log("Ignoring pinch hittable card.");
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.None)
				{
					// A plain hitter with no immediate action is always playable, whatever the
					// board.
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Clutch && IsClutchSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Leadoff)
				{
					// Leadoff cards are never taken by this scan. Leaving cardFound false lets the
					// loop go on to the next slot, and GetBestNormalPlay handles Leadoff
					// separately.
					cardFound = false;
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.QuickEye && IsQuickEyeSituation(cardId))
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.StolenBase && IsStolenBaseSituation(cardId))
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Cloning && IsCloningSituation(cardId))
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Gambler)
				{
					// Gambler and Replace, like Error and Contact further down, are taken without
					// any situation test.
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Replace)
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.TeamworkForEach && IsTeamworkForEachSituation(cardId))
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.TeamworkThreshold && IsTeamworkThresholdSituation(cardId))
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Rally && IsRallySituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.RallyNext && IsRallyNextSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.RallyAllNext && IsRallyAllNextSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.TeamworkNext && IsTeamworkNextNextSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && IsCancelHitsSituation(cardId))
				{
					// When the cancel situation holds but avoidInefficientPlays rejects the card,
					// this branch is still the one taken. The card is therefore skipped rather
					// than judged by the branches below.
					if (avoidInefficientPlays == true && GetBiggestPlayerThreat() == CardController.HitTypes.Single)
					{
						Debug.Log("Ignoring Cancel Hit against one or many singles.");
					}
					else
					{
						cardFound = true;
						returnValue = handController.cards[i].GetComponent<HandCardController>();
					}
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && (cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.DoublePlay || cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Pickoff) && IsPickOffSituation(cardId))
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.HitsMinusBase && IsHitsMinusBaseSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.HitsToWalks && IsHitsToWalksSituation(cardId))
				{
					// pawnCount <= 1 covers zero or one pawn, but IsHitsToWalksSituation already
					// failed for zero, so in practice this skips only the single-pawn case.
					if (avoidInefficientPlays == true && player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount <= 1)
					{
						Debug.Log("Ignoring hits minus one against only one threat.");
					}
					else
					{
						cardFound = true;
						returnValue = handController.cards[i].GetComponent<HandCardController>();
					}
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Slider && IsSliderSituation(cardId))
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Hold && IsHoldSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Closer && IsCloserSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.KillCyborg && IsCyborgKillSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.BeanBall && IsBeanBallSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionaryController.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.RobotGlove && IsCancelHitsSituation(cardId))
				{
					// Robot Glove reuses IsCancelHitsSituation, which accepts a RobotGlove
					// whatever the top discard's type. The same singles guard as for CancelHits
					// applies.
					if (avoidInefficientPlays == true && GetBiggestPlayerThreat() == CardController.HitTypes.Single)
					{
						Debug.Log("Ignoring Robot Glove against one or many singles.");
					}
					else
					{
						cardFound = true;
						returnValue = handController.cards[i].GetComponent<HandCardController>();
					}
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.WildPitch && IsWildPitchSituation())
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Error)
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
				else if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionaryController.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Contact)
				{
					cardFound = true;
					returnValue = handController.cards[i].GetComponent<HandCardController>();
				}
			}
		}
		return returnValue;
	}

	/// <summary>
	/// Among affordable active free agents, meaning cost at most buyPoints, picks the highest AI
	/// total value and breaks ties by the higher revenue value. Starting at 0 and -1 means a card
	/// with a total value of exactly 0 can still win through the revenue tie-break, while a
	/// negative total never wins. Returns null when nothing is affordable.
	/// </summary>
	private FreeAgentHandCardController GetBestFreeAgent(int buyPoints)
	{
		FreeAgentHandCardController freeAgentHandCardController = null;
		FreeAgentHandController freeAgentHandController = freeAgentHand.GetComponent<FreeAgentHandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();		
		float maxValue = 0f;
		int maxRevenue = -1;

		for (int i=0; i < freeAgentHand.GetComponent<FreeAgentHandController>().maxHandSize; i ++)
		{
			if (freeAgentHandController.cards[i].GetComponent<FreeAgentHandCardController>().isActiveAndEnabled == true)
			{
				int cardId = freeAgentHandController.cards[i].GetComponent<FreeAgentHandCardController>().cardId;
				
				if (cardDictionaryController.GetCost(cardId) <= buyPoints)
				{
					if (cardDictionaryController.GetAiTotalValue(cardId) > maxValue || (cardDictionaryController.GetAiTotalValue(cardId) == maxValue && cardDictionaryController.GetValue(cardId) > maxRevenue))
					{
						maxValue = cardDictionaryController.GetAiTotalValue(cardId);
						maxRevenue = cardDictionaryController.GetValue(cardId);
						freeAgentHandCardController = freeAgentHandController.cards[i].GetComponent<FreeAgentHandCardController>();
					}
				}
			}
		}
		
		return freeAgentHandCardController;
	}

	/// <summary>
	/// Easy-mode buyer: picks the most expensive affordable card and breaks ties by higher revenue.
	/// For example, with 8 points and costs of 5, 8 and 9 on offer, it picks the card costing 8.
	/// </summary>
	private FreeAgentHandCardController GetHighestValueFreeAgent(int buyPoints)
	{
		FreeAgentHandCardController freeAgentHandCardController = null;
		FreeAgentHandController freeAgentHandController = freeAgentHand.GetComponent<FreeAgentHandController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();		
		int maxRevenue = -1;
		int maxCost = -1;
		
		for (int i=0; i < freeAgentHand.GetComponent<FreeAgentHandController>().maxHandSize; i ++)
		{
			if (freeAgentHandController.cards[i].GetComponent<FreeAgentHandCardController>().isActiveAndEnabled == true)
			{
				int cardId = freeAgentHandController.cards[i].GetComponent<FreeAgentHandCardController>().cardId;
				
				if (cardDictionaryController.GetCost(cardId) <= buyPoints)
				{
					if (cardDictionaryController.GetCost(cardId) > maxCost || (cardDictionaryController.GetCost(cardId) == maxCost && cardDictionaryController.GetValue(cardId) > maxRevenue))
					{
						maxCost = cardDictionaryController.GetCost(cardId);
						maxRevenue = cardDictionaryController.GetValue(cardId);
						freeAgentHandCardController = freeAgentHandController.cards[i].GetComponent<FreeAgentHandCardController>();
					}
				}
			}
		}
		
		return freeAgentHandCardController;
	}




	/// <summary>
	/// Easy-mode send-down choice. A first pass sets originalTeamMembersPresent if any active
	/// buy-deck card has a team other than None. A second pass scores each eligible card by revenue
	/// value plus cost, keeps the lowest and breaks ties by fewer items from GetNumberOfCardItems.
	/// Returns null if no active card is eligible.
	/// </summary>
	private FreeAgentBuyDeckCardController GetLowestValuePlayerInBuyDeck()
	{
		FreeAgentBuyDeckCardController freeAgentBuyDeckCardController = null;
		FreeAgentBuyDeckController freeAgentBuyDeckController = freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool originalTeamMembersPresent = false;

		// This first pass ends early once an original-team card is seen, because one is enough to
		// restrict eligibility.
		for (int i = 0; i < freeAgentBuyDeckController.maxHandSize && originalTeamMembersPresent == false; i ++)
		{
			if (freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled == true)
			{
				int cardId = freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
				if (cardDictionaryController.GetTeamId(cardId) != CardController.Teams.None)
				{
					originalTeamMembersPresent = true;
				}
			}
		}


		// 9999 acts as a start value that any real sum replaces on first sight. For example, value
		// 2 plus cost 3 gives 5, which becomes the new minimum.
		int minValue = 9999;
		int minNumItems = 9999;
		
		for (int i=0; i < freeAgentBuyDeckController.maxHandSize; i ++)
		{
			if (freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled == true)
			{
				int cardId = freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
				
				
				print("Evaluating player " + cardDictionaryController.GetPlayerName(cardId));

				// While original team members remain, only they may be sent down. Free agents with
				// team None become eligible only once none are left.
				if (cardDictionaryController.GetTeamId(cardId) != CardController.Teams.None || originalTeamMembersPresent == false)
				{
					print("Value is " + (cardDictionaryController.GetValue(cardId) + cardDictionaryController.GetCost(cardId)));

					if (cardDictionaryController.GetValue(cardId) + cardDictionaryController.GetCost(cardId) < minValue || (cardDictionaryController.GetValue(cardId) + cardDictionaryController.GetCost(cardId) == minValue && GetNumberOfCardItems(cardId) < minNumItems))
					{
						minValue = cardDictionaryController.GetValue(cardId) + cardDictionaryController.GetCost(cardId);

						minNumItems = GetNumberOfCardItems(cardId);

						print("Accepted - Best current player to be sent down. ");
						freeAgentBuyDeckCardController = freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>();
					}
					else
					{
						print("Rejected - Value not <  " + minValue);
					}
				}
				else
				{
					print("Free Agent Off limits when original team members still exist.");
				}
			}
		}

		return freeAgentBuyDeckCardController;
	}

	/// <summary>
	/// Send-down choice above Easy: picks the lowest AI total value, breaks ties by fewer items,
	/// and applies the same original-team rule as GetLowestValuePlayerInBuyDeck. Its first pass
	/// also skips any card whose revenue value exceeds valueTarget. If that finds nothing, a second
	/// pass drops the revenue limit.
	/// </summary>
	private FreeAgentBuyDeckCardController GetWorstPlayerInBuyDeck(float valueTarget)
	{
		FreeAgentBuyDeckCardController freeAgentBuyDeckCardController = null;
		FreeAgentBuyDeckController freeAgentBuyDeckController = freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		bool originalTeamMembersPresent = false;
		
		for (int i = 0; i < freeAgentBuyDeckController.maxHandSize && originalTeamMembersPresent == false; i ++)
		{
			if (freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled == true)
			{
				int cardId = freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
				if (cardDictionaryController.GetTeamId(cardId) != CardController.Teams.None)
				{
					originalTeamMembersPresent = true;
				}
			}
		}
		
		float minValue = 9999.9f;
		int minNumItems = 9999;

		// The limited pass runs unless Player1 has exactly 3 series wins and valueTarget is not
		// negative. For example, with 2 wins and a target of 4 it runs; with 3 wins and a target
		// of 4 control goes straight to the unrestricted pass below.
		if (GetComponent<GameControlScript>().seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) != 3 || valueTarget < 0)
		{
			for (int i=0; i < freeAgentBuyDeckController.maxHandSize; i ++)
			{
				if (freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled == true)
				{
					int cardId = freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
					
					
					print("Evaluating player " + cardDictionaryController.GetPlayerName(cardId));

					// The comparison is revenue value against a float target, so an integer value
					// of 3 passes a target of 3.0.
					if (cardDictionaryController.GetValue(cardId) <= valueTarget)
					{
						if (cardDictionaryController.GetTeamId(cardId) != CardController.Teams.None || originalTeamMembersPresent == false)
						{
							print("Value is " + cardDictionaryController.GetAiTotalValue(cardId));
							
							if (cardDictionaryController.GetAiTotalValue(cardId) < minValue || (cardDictionaryController.GetAiTotalValue(cardId) == minValue && GetNumberOfCardItems(cardId) < minNumItems))
							{
								minValue = cardDictionaryController.GetAiTotalValue(cardId);
								
								minNumItems = GetNumberOfCardItems(cardId);
								
								print("Accepted - Best current player to be sent down. ");
								freeAgentBuyDeckCardController = freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>();
							}
							else
							{
								print("Rejected - Value not <  " + minValue);
							}
						}
						else
						{
							print("Free Agent Off limits when original team members still exist.");
						}
					}
					else
					{
						print("Player ignored - Value of: " + cardDictionaryController.GetValue(cardId) + " is greater than target revenue value: " + valueTarget);
					}
				}
			}
		}

		// Also reached when the limited pass was skipped. The start values are reset so that the
		// second pass is not compared against values left over from the first.
		if (freeAgentBuyDeckCardController == null)
		{
			print("No player found which can respect revenue limits. Redoing check search without.");

			minValue = 9999.9f;
			minNumItems = 9999;

			for (int i=0; i < freeAgentBuyDeckController.maxHandSize; i ++)
			{
				if (freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled == true)
				{
					int cardId = freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
					
					
					print("Evaluating player " + cardDictionaryController.GetPlayerName(cardId));

					if (cardDictionaryController.GetTeamId(cardId) != CardController.Teams.None || originalTeamMembersPresent == false)
					{
						print("Value is " + cardDictionaryController.GetAiTotalValue(cardId));

						if (cardDictionaryController.GetAiTotalValue(cardId) < minValue || (cardDictionaryController.GetAiTotalValue(cardId) == minValue && GetNumberOfCardItems(cardId) < minNumItems))
						{
							minValue = cardDictionaryController.GetAiTotalValue(cardId);
							
							minNumItems = GetNumberOfCardItems(cardId);

							print("Accepted - Best current player to be sent down. ");
							freeAgentBuyDeckCardController = freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>();
						}
						else
						{
							print("Rejected - Value not <  " + minValue);
						}
					}
					else
					{
						print("Free Agent Off limits when original team members still exist.");
					}
				}
			}
		}
		
		return freeAgentBuyDeckCardController;
	}


	/// <summary>
	/// Coroutine for the AI's turn: GetBestNormalPlay decides the card and strategy, and the switch
	/// turns them into a hand-controller call. The pinch-hit strategies first show a message and
	/// pause. Each branch waits for the started coroutine to finish before the prompt is hidden.
	/// </summary>
	public IEnumerator PlayCard()
	{

		HandController handController = player2Hand.GetComponent<HandController>();

		// The choice is made once, before any waiting, so the board state used is the one at the
		// start of the turn.
		AIBestPlay aiBestPlay = GetBestNormalPlay();

		switch (aiBestPlay.strategy)
		{
			case AIBestPlay.Strategies.NormalPlay:
				yield return StartCoroutine(handController.AIPlayCard(aiBestPlay.card));
				break;
			case AIBestPlay.Strategies.PinchHitToDeckIncreaseOffense:
				// Outside extra innings the message adds a gloomier opening. Both texts end with
				// the same pinch-hitter line.
				if (GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningHome && GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningVisitor)
				{	
					// Passing true to GetComponentInChildren finds the Text even while the prompt
					// is inactive. That is needed here because this branch sets the text before
					// showing the prompt, while the next two branches show the prompt first.
					aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>(true).text = "It's starting to look pretty bad out there. I'm bringing in a pinch hitter. ";
				}
				else
				{
					aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>(true).text = "I'm bringing in a pinch hitter. ";
				}
				aiInfoPrompt.gameObject.SetActive(true);
				// This branch waits a fixed 2 seconds, while the other pinch-hit branches scale
				// their wait with globalPause.
				yield return new WaitForSeconds(2);
				aiInfoPrompt.gameObject.SetActive(false);

				yield return StartCoroutine(handController.AIPlayCardForPinchHitter(aiBestPlay.card, false));
				break;
			case AIBestPlay.Strategies.PinchHitToDeckDefendLead:
				aiInfoPrompt.gameObject.SetActive(true);
			
				// The defend-lead wording depends on the live score: a lead gets the
				// protect-this-lead text, and anything else, meaning a tie in this strategy, gets
				// the tie text.
				if (IsAiWinning())
				{
					aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm going to try to protect this lead. I'm bringing in a pinch hitter. ";
				}
				else
				{
					aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm going to try to protect the tie game. I'm bringing in a pinch hitter. ";
				}
				
				yield return new WaitForSeconds(GetComponent<GameControlScript>().globalPause * 2f);
				aiInfoPrompt.gameObject.SetActive(false);
				
				yield return StartCoroutine(handController.AIPlayCardForPinchHitter(aiBestPlay.card, false));
				break;
			case AIBestPlay.Strategies.PinchHitToOnDeck:
				aiInfoPrompt.gameObject.SetActive(true);
			
				if (IsAiWinning())
				{
					aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm going to try to protect this lead. I'm bringing in a pinch hitter. ";
				}
				else
				{
					aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm going to try to protect the tie game. I'm bringing in a pinch hitter. ";
				}
			
				yield return new WaitForSeconds(GetComponent<GameControlScript>().globalPause * 2f);
				aiInfoPrompt.gameObject.SetActive(false);
			
				// PinchHitToOnDeck passes true to AIPlayCardForPinchHitter, while both deck
				// strategies pass false.
				yield return StartCoroutine(handController.AIPlayCardForPinchHitter(aiBestPlay.card, true));
				break;
		}

		// Hides the prompt again so that no branch, including NormalPlay, leaves it showing.
		aiInfoPrompt.gameObject.SetActive(false);

	}

	/// <summary>
	/// Picks an on-deck save in priority order: a CancelHits card for two or more hits or a Closer,
	/// then a HitsToWalks card, then CancelHits for one or more hits, then any threat-free
	/// defensive card. All four helpers return only threat-free defensive cards. If none is found,
	/// the AI refuses the on-deck player through GameControlScript.
	/// </summary>
	public IEnumerator ChoosePinchHitter()
	{
		print("Entering ChoosePinchHitter()");

		aiInfoPrompt.gameObject.SetActive(true);
		aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm deciding whether to save an On Deck player.";
		yield return new WaitForSeconds(GetComponent<GameControlScript>().globalPause * 2f);

		HandCardController card = null;
		HandController handController = player2Hand.GetComponent<HandController>();
		
		card = GetFirstCancelHitCard(2);
		if (card == null)
		{
			card = GetFirstAllHitsToWalksCard();
		}
		if (card == null)
		{
			card = GetFirstCancelHitCard(1);
		}
		if (card == null)
		{	
			card = GetFirstDefensiveImmActionCard();
		}
		if (card != null)
		{
			aiInfoPrompt.gameObject.SetActive(false);
			// The prompt is hidden before saving so that the hand controller's own animation is
			// not covered.
			yield return StartCoroutine(handController.AISaveOnDeckCard(card));
		}
		else
		{	
			aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm not using an On Deck player in this game.";
			yield return new WaitForSeconds(GetComponent<GameControlScript>().globalPause * 2f);

			// GameControlScript.activeTeam is passed here rather than Player2, so the refusal goes
			// to whichever team is active.
			GetComponent<GameControlScript>().RefuseOnDeckPlayer(GetComponent<GameControlScript>().activeTeam);
			yield return null;
		}

		aiInfoPrompt.gameObject.SetActive(false);
		
		print("Leaving ChoosePinchHitter()");
	}

	/// <summary>
	/// Disables the gameplay menu while it runs and enables it again at the end. The only on-deck
	/// card is cards[0]. Defensive CancelHits, HitsToWalks or Closer cards go back to the deck, and
	/// every other card, offensive ones included, goes to the dugout.
	/// </summary>
	public IEnumerator DiscardOnDeck()
	{
		GetComponent<GameControlScript>().gamePlayMenu.GetComponent<GameplayMenu>().DisableAll();
		OnDeckController onDeckController = player2OnDeck.GetComponent<OnDeckController>();
		OnDeckCardController onDeckCard = null;
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();


		if (onDeckController.cardCount > 0)
		{
			onDeckCard = onDeckController.cards[0].GetComponent<OnDeckCardController>();
			
			aiInfoPrompt.gameObject.SetActive(true);
			aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm discarding my On Deck player.";
			yield return new WaitForSeconds(GetComponent<GameControlScript>().globalPause * 2f);
		}

		// Only these three defensive types take the deck path, which shows the back-next-game line
		// and waits a fixed 2 seconds before AISendToDeck.
		if (cardDictionaryController.GetImmediateActionType(onDeckCard.cardId) == CardController.ImmediateActionType.Defensive && (cardDictionaryController.GetDefensiveImmediateActionType(onDeckCard.cardId) == CardController.DefensiveImmediateActionType.CancelHits || cardDictionaryController.GetDefensiveImmediateActionType(onDeckCard.cardId) == CardController.DefensiveImmediateActionType.HitsToWalks || cardDictionaryController.GetDefensiveImmediateActionType(onDeckCard.cardId) == CardController.DefensiveImmediateActionType.Closer))
		{
			
			aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "He'll be back next game.";
			yield return new WaitForSeconds(2);
			yield return StartCoroutine(player2OnDeck.GetComponent<OnDeckController>().AISendToDeck());
		}
		else
		{
			yield return StartCoroutine(player2OnDeck.GetComponent<OnDeckController>().AISendToDugout());
		}
		
		
		aiInfoPrompt.gameObject.SetActive(false);
		GetComponent<GameControlScript>().gamePlayMenu.GetComponent<GameplayMenu>().EnableAll();
	
	}


	/// <summary>
	/// Moves the camera to Player2's side before the save is played, then waits for the on-deck
	/// controller's save coroutine to finish.
	/// </summary>
	public IEnumerator PlayVisitorSaveFromOnDeck()
	{
		cameraController.GetComponent<CameraController>().WipeToPlayer(GameControlScript.Players.Player2);

		yield return StartCoroutine(player2OnDeck.GetComponent<OnDeckController>().AIPlayVisitorSave());

	}

	/// <summary>
	/// Same as the on-deck version, but the save comes from Player2's deck through DeckController.
	/// </summary>
	public IEnumerator PlayVisitorSaveFromDeck()
	{
		cameraController.GetComponent<CameraController>().WipeToPlayer(GameControlScript.Players.Player2);

		yield return StartCoroutine(player2Deck.GetComponent<DeckController>().AIPlayVisitorSave());
	}

	/// <summary>
	/// Runs the AI's free-agent phase with the free-agent menu disabled. If buyPoints is below the
	/// cheapest free agent, it only moves gameState from FreeAgentBuy1 or FreeAgentBuy2 to the
	/// matching send-to-minors state. Otherwise it buys while points cover the cheapest agent,
	/// choosing by cost on Easy and by AI value on other levels, and then sends one buy-deck player
	/// to the minors per purchase.
	/// </summary>
	public IEnumerator FreeAgentBuy(int buyPoints)
	{
		FreeAgentHandCardController card = null;
		FreeAgentBuyDeckCardController dumpCard = null;

		
		GetComponent<GameControlScript>().freeAgentMenu.GetComponent<FreeAgentMenu>().DisableAll();
		// The first set's right indicator is hidden for the AI's turn, and this method does not
		// turn it back on.
		freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>().set1RightIndicator.SetActive(false);
		
		
		int freeAgentsPurchased = 0;
		int freeAgentsPurchasedRevenue = 0;
		
		if (buyPoints < freeAgentHand.GetComponent<FreeAgentHandController>().GetLowestCostFreeAgent())
		{
			aiInfoPrompt.gameObject.SetActive(true);
			aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I can't afford any free agents.";
			yield return new WaitForSeconds(GetComponent<GameControlScript>().globalPause * 2f);
			
			// Only the two buy states are advanced. Any other gameState is left unchanged by this
			// branch.
			if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1)
			{
				GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.FreeAgentSendToMinors1;
			}
			else if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2)
			{
				GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.FreeAgentSendToMinors2;
			}
		}
		else
		{
			// GetLowestCostFreeAgent is read again on every pass, so each purchase can end the
			// loop. For example, with 10 points and the cheapest agent at 3, a 7-point buy leaves
			// 3, which still qualifies, and a further 3-point buy leaves 0, which does not.
			while (buyPoints >= freeAgentHand.GetComponent<FreeAgentHandController>().GetLowestCostFreeAgent())
			{
				aiInfoPrompt.gameObject.SetActive(true);
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm selecting a free agent to buy. I have " + buyPoints + " points.";
				yield return new WaitForSeconds(GetComponent<GameControlScript>().globalPause * 2f);

				// Easy spends on the priciest affordable card, while other levels use
				// GetBestFreeAgent's value ranking.
				if (GetComponent<GameControlScript>().aiDifficulty == GameControlScript.AIDifficulty.Easy)
				{
					card = GetHighestValueFreeAgent(buyPoints);
				}
				else
				{
					card = GetBestFreeAgent(buyPoints);
				}


				if (card != null)
				{

					string textStr = "I'm buying " + cardDictionary.GetComponent<CardDictionaryController>().GetPlayerName(card.cardId) + " for " + cardDictionary.GetComponent<CardDictionaryController>().GetCost(card.cardId) + " points.";
					
					// Shows the chosen card with the purchase text and an empty second string.
					cardCloseUpDialog.GetComponent<CardCloseUpDialog>().ShowDialog(card.cardId, textStr, string.Empty);
					
					// Waits one frame at a time until the close-up dialog is closed, so the
					// purchase goes ahead only after the dialog is dismissed.
					while (cardCloseUpDialog.activeInHierarchy == true)
					{
						yield return null;
					}

					// Points and bought revenue are updated from card.cardId before AIBuyFreeAgent
					// runs. For example, 10 points minus a cost of 7 leaves 3.
					buyPoints -= cardDictionary.GetComponent<CardDictionaryController>().GetCost(card.cardId);
					freeAgentsPurchasedRevenue += cardDictionary.GetComponent<CardDictionaryController>().GetValue(card.cardId);

					yield return StartCoroutine(freeAgentHand.GetComponent<FreeAgentHandController>().AIBuyFreeAgent(card)); 

					freeAgentsPurchased++;
					
					print ("FreeAgentBuy() - " + buyPoints + " points left.");
				}
			}
						
			
			// There is exactly one send-down step per purchase, counted by freeAgentsPurchased
			// from the loop above.
			for (int i=0; i < freeAgentsPurchased; i++)
			{
				aiInfoPrompt.gameObject.SetActive(true);
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm choosing players to send to the minors.";
				yield return new WaitForSeconds(2);
				
				// Easy sends down the lowest value plus cost. Other levels aim each send-down at
				// the revenue still to be offset.
				if (GetComponent<GameControlScript>().aiDifficulty == GameControlScript.AIDifficulty.Easy)
				{
					dumpCard = GetLowestValuePlayerInBuyDeck();
				}
				else
				{
					// This is the average revenue still to offset, and it is integer-divided
					// before being turned into a float. For example, revenue 7 over 2 remaining
					// purchases gives 3, not 3.5. Each send-down subtracts its own revenue, so
					// after sending down a card worth 2 the next target is 5 over 1, which is 5.
					float targetValue = freeAgentsPurchasedRevenue / (freeAgentsPurchased - i);
					dumpCard = GetWorstPlayerInBuyDeck(targetValue);
				}

				// A null choice, when the buy deck has no eligible card, skips that step without
				// showing a dialog.
				if (dumpCard != null)
				{
					freeAgentsPurchasedRevenue -= cardDictionary.GetComponent<CardDictionaryController>().GetValue(dumpCard.cardId);

					string textStr = cardDictionary.GetComponent<CardDictionaryController>().GetPlayerName(dumpCard.cardId) + " is getting sent down.";
					cardCloseUpDialog.GetComponent<CardCloseUpDialog>().ShowDialog(dumpCard.cardId, textStr, string.Empty);
					
					while (cardCloseUpDialog.activeInHierarchy == true)
					{
						yield return null;
					}
	
	
					// The send-down coroutine is started only after the dialog has closed, and
					// each one finishes before the next choice is made.
					yield return StartCoroutine(freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>().AISendToMinors(dumpCard)); 
				}
			}
		}
		
		// Both paths end here, so the prompt is hidden and the menu is enabled again whether or
		// not anything was bought.
		aiInfoPrompt.gameObject.SetActive(false);
		GetComponent<GameControlScript>().freeAgentMenu.GetComponent<FreeAgentMenu>().EnableAll();
	}

	/// <summary>
	/// Asks GetBestVisitorSavePlay for a strategy and acts on it. Both NotNeeded cases end the game
	/// by setting GameOver and running CheckEndOfGame. The OnDeck cases play the save from the
	/// on-deck card, and the Deck cases play it from the deck.
	/// </summary>
	public IEnumerator PlayVisitorSave()
	{
		aiInfoPrompt.gameObject.SetActive(true);
		aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm deciding whether to play a visitor's save.";
		yield return new WaitForSeconds(GetComponent<GameControlScript>().globalPause * 2f);
		
		
		
		// Any strategy not listed in the switch does nothing beyond the final hide, so the prompt
		// simply closes.
		AIBestVisitorSavePlay bestVisSavePlay = GetBestVisitorSavePlay();
		

		switch (bestVisSavePlay.strategy)
		{
			case AIBestVisitorSavePlay.Strategies.NotNeededWin:
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I've got the win! Don't need it.";
				yield return new WaitForSeconds(2);
				aiInfoPrompt.gameObject.SetActive(false);
				// gameState is set to GameOver before CheckEndOfGame is started, so that coroutine
				// sees the finished state.
				GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.GameOver;
				yield return StartCoroutine(GetComponent<GameControlScript>().CheckEndOfGame(false,false,false));
				break;
			case AIBestVisitorSavePlay.Strategies.NotNeeded:
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "Nah. It's not going to make a difference.";
				yield return new WaitForSeconds(2);
				aiInfoPrompt.gameObject.SetActive(false);
				GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.GameOver;
				yield return StartCoroutine(GetComponent<GameControlScript>().CheckEndOfGame(false,false,false));
				break;
			case AIBestVisitorSavePlay.Strategies.OnDeckPreserveWin:
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I think I have the win with my On Deck card!";
				yield return new WaitForSeconds(2);
				aiInfoPrompt.gameObject.SetActive(false);
				yield return StartCoroutine(PlayVisitorSaveFromOnDeck());
				break;
			case AIBestVisitorSavePlay.Strategies.OnDeckImproveExtraInningPosition:
				print ("On deck card would improve position in tie - play On Deck card.");
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm going to try and improve my position in extra innings with my On Deck card!";
				yield return new WaitForSeconds(2);
				aiInfoPrompt.gameObject.SetActive(false);
				yield return StartCoroutine(PlayVisitorSaveFromOnDeck());
				break;
			case AIBestVisitorSavePlay.Strategies.DeckPreserveWin:
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "Here goes nothing! Win it for CPU Stengel!";
				yield return new WaitForSeconds(2);
				aiInfoPrompt.gameObject.SetActive(false);
				yield return StartCoroutine(PlayVisitorSaveFromDeck());
				break;
			case AIBestVisitorSavePlay.Strategies.OnDeckPreserveTie:
				print ("On deck card would preserve tie - play On Deck card.");
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "I'm going to preserve the tie with my On Deck card!";
				yield return new WaitForSeconds(2);
				aiInfoPrompt.gameObject.SetActive(false);
				yield return StartCoroutine(PlayVisitorSaveFromOnDeck());
				break;
			case AIBestVisitorSavePlay.Strategies.DeckPreserveTie:
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "Alright boys. Let's try and send this one to extra innings!";
				yield return new WaitForSeconds(2);
				aiInfoPrompt.gameObject.SetActive(false);
				print("On deck card has no effect - play Visitor Save from deck.");
				yield return StartCoroutine(PlayVisitorSaveFromDeck());
				break;
			case AIBestVisitorSavePlay.Strategies.DeckImproveExtraInningPosition:
				aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = "Alright boys. Let's try to improve our position in extra innings!";
				yield return new WaitForSeconds(2);
				aiInfoPrompt.gameObject.SetActive(false);
				print("No on-deck card - play Visitor Save from deck.");
				yield return StartCoroutine(PlayVisitorSaveFromDeck());
				break;
		}
		
		aiInfoPrompt.gameObject.SetActive(false);
	}

	/// <summary>
	/// Counts the given team's active, enabled base pawns, giving a value from 0 to 3. Any team
	/// other than Player1 is read as Player2.
	/// </summary>
	public int BaserunnerCount(GameControlScript.Players team)
	{
		int count = 0;

		if (team == GameControlScript.Players.Player1)
		{
			if (player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
			{
				count++;
			}
			if (player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
			{
				count++;
			}
			if (player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
			{
				count++;
			}
		}
		else
		{
			if (player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
			{
				count++;
			}
			if (player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
			{
				count++;
			}
			if (player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled == true)
			{
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// Returns the number of pawns waiting at the given team's home plate.
	/// </summary>
	public int ThreatCount(GameControlScript.Players team)
	{
		int count = 0;

		if (team == GameControlScript.Players.Player1)
		{
			count = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount;
			
		}
		else
		{
			count = player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount;
		}
		
		return count;
	}

	/// <summary>
	/// Chooses the AI's card and strategy. Outside extra innings it picks a card through a fallback
	/// chain, simulates it, and may switch to a pinch hitter to defend a lead or tie, or to add
	/// offense when the forecast runs fall short. In extra innings it favours cards that threaten,
	/// then a pinch hitter on non-Easy levels, then the first card. The strategy stays at
	/// AIBestPlay's starting value unless a pinch-hit case sets one.
	/// </summary>
	public AIBestPlay GetBestNormalPlay()
	{

		AIBestPlay aiBestPlay = new AIBestPlay();




		GameControlScript gameControlScript = GetComponent<GameControlScript>();
		HandController handController = player2Hand.GetComponent<HandController>();

		// Both extra-inning states take the else branch at the end.
		if (gameControlScript.gameState != GameControlScript.GameStates.ExtraInningHome && gameControlScript.gameState != GameControlScript.GameStates.ExtraInningVisitor)
		{

			// Special handling for first card played in an inning. Top priority is a Leadoff card.
			if (handController.cardCount == HandController.maxHandSize)
			{
				// Easy takes the first Leadoff card in slot order, and other levels take the
				// Leadoff card with the highest AI total value.
				if (GetComponent<GameControlScript>().aiDifficulty == GameControlScript.AIDifficulty.Easy)
				{
					print ("Trying GetFirstLeadoffCard()");
					aiBestPlay.card = GetFirstLeadoffCard();
				}
				else
				{
					print ("Trying GetBestLeadoffCard()");
					aiBestPlay.card = GetBestLeadoffCard();
				}

				// Only non-Easy levels try the strict scan, which avoids inefficient plays, before
				// the relaxed one.
				if (aiBestPlay.card == null && GetComponent<GameControlScript>().aiDifficulty != GameControlScript.AIDifficulty.Easy)
				{
					print("Trying GetFirstFullyUsableCard() - avoiding inefficient plays.");
					aiBestPlay.card = GetFirstFullyUsableCard(true);
				}

				if (aiBestPlay.card == null)
				{
					print("Trying GetFirstFullyUsableCard()");
					aiBestPlay.card = GetFirstFullyUsableCard(false);
				}
			}
			else
			{	
				
				// This step runs only above Easy and only when Player2 leads or is tied, Player1's
				// biggest pending hit is a HomeRun, and Player1's runners plus plate pawns are at
				// least the size of the lead. For example, leading 4 to 2 with one runner and one
				// pawn at the plate gives 2 >= 2, so a cancel-hit card is looked for.
				if (GetComponent<GameControlScript>().aiDifficulty != GameControlScript.AIDifficulty.Easy && scoreboard.GetComponent<Scoreboard>().GetPlayer2Score() >= scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() && GetBiggestPlayerThreat() == CardController.HitTypes.HomeRun && (BaserunnerCount(GameControlScript.Players.Player1) + ThreatCount(GameControlScript.Players.Player1)) >= (scoreboard.GetComponent<Scoreboard>().GetPlayer2Score() - scoreboard.GetComponent<Scoreboard>().GetPlayer1Score()))
				{
					print ("Trying GetBestCancelHitCard() to eliminate key home run.");
					aiBestPlay.card = GetBestCancelHitCard();
				}

				// If no cancel card was found, or the home-run test did not apply, non-Easy levels
				// move on to the strict usable-card scan.
				if (GetComponent<GameControlScript>().aiDifficulty != GameControlScript.AIDifficulty.Easy && aiBestPlay.card == null)
				{
					print("Trying GetFirstFullyUsableCard() - avoiding inefficient plays");
					aiBestPlay.card = GetFirstFullyUsableCard(true);
				}


				if (aiBestPlay.card == null)
				{
					print ("Trying GetFirstFullyUsableCard()");
					aiBestPlay.card = GetFirstFullyUsableCard(false);
				}
			}

			// Final fallbacks, shared by the full-hand and later-play paths: any card with
			// threats, then the first card in slot order.
			if (aiBestPlay.card == null)
			{
				print ("Trying GetFirstCardWithThreatenedHits()");
				aiBestPlay.card = GetFirstCardWithThreatenedHits();
			}
			
			if (aiBestPlay.card == null)
			{
				print ("Trying GetFirstCard()");
				aiBestPlay.card = GetFirstCard();
			}



			// Simulates the chosen card. CalculateRunsPotential on Player2's result is compared
			// with Player1's forecast runs to decide whether to pinch hit.
			Evaluation eval = SimulateCardPlay(aiBestPlay.card.cardId);
	
			int runsPotential = eval.player2Position.CalculateRunsPotential();

			print("Runs potential of hand is: " + runsPotential);
			print("Forecast Player Runs is: " + eval.player1Position.runs);
			
			// Defend case: two or fewer cards left, and either leading with potential no higher
			// than Player1's forecast, or tied with potential below it. For example, leading with
			// potential 3 against a forecast of 3 qualifies, while tied with the same numbers does
			// not.
			if (player2Hand.GetComponent<HandController>().cardCount <= 2 && ((IsAiWinning() && runsPotential <= eval.player1Position.runs) ||  (IsAiTied() && runsPotential < eval.player1Position.runs)))
			{
				// The first pinch-hittable card in slot order is used on every difficulty. Without
				// one, the original card is kept with its default strategy.
				HandCardController pinchHitCard = GetFirstPinchHittableCard();
				if (pinchHitCard != null)
				{
					Debug.Log("Defending lead by pinch-hitting.");
					aiBestPlay.card = pinchHitCard;
					// The pinch-hitter card is simulated as if played normally. If it then beats
					// Player1 both in runs and in potential, it is played as an ordinary card.
					Evaluation pinchHitCardEval = SimulateCardPlay(aiBestPlay.card.cardId);
					runsPotential = pinchHitCardEval.player2Position.CalculateRunsPotential();
					
					if (pinchHitCardEval.player2Position.runs > pinchHitCardEval.player1Position.runs && runsPotential > pinchHitCardEval.player1Position.runs)
					{
						Debug.Log("Playing proposed pinch hitter normally.");
						aiBestPlay.strategy = AIBestPlay.Strategies.NormalPlay;
					}
					else
					{
						if (player2OnDeck.GetComponent<OnDeckController>().cardCount > 0)
						{
							// With an on-deck card present, a fresh simulation pinch-hits using
							// the on-deck card and resolves the hits. If that keeps the lead, with
							// potential above Player1's runs, or keeps the tie, with potential at
							// least equal, the on-deck route is chosen; otherwise the deck route
							// is.
							Evaluation simEval = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());
							simEval.ResolvePinchHitWithOnDeck(aiBestPlay.card.cardId);
							simEval.ResolveHits();
							runsPotential = simEval.player2Position.CalculateRunsPotential();
							if ((IsAiWinning() && runsPotential > simEval.player1Position.runs) || (IsAiTied() && runsPotential >= simEval.player1Position.runs))
							{
								Debug.Log("Pinch-hitting for on deck card to defend lead.");
								aiBestPlay.strategy = AIBestPlay.Strategies.PinchHitToOnDeck;
							}
							else
							{
								Debug.Log("On-deck card won't help. Pinch-hitting from deck to defend lead.");
								aiBestPlay.strategy = AIBestPlay.Strategies.PinchHitToDeckDefendLead;
							}
						}
						else
						{
							Debug.Log("No-on deck card. Pinch-hitting from deck to defend lead.");
							aiBestPlay.strategy = AIBestPlay.Strategies.PinchHitToDeckDefendLead;
						}
						
					}
				}
			}
			else if (runsPotential < eval.player1Position.runs)
			{

				// Offense case: potential is below Player1's forecast and the defend case did not
				// apply. Easy takes the first pinch-hittable card and other levels take the
				// weakest one. If there is none, the original card keeps its default strategy.
				HandCardController pinchHitCard = null;
				if (GetComponent<GameControlScript>().aiDifficulty == GameControlScript.AIDifficulty.Easy)
				{
					print ("Trying GetFirstPinchHittableCard()");
					pinchHitCard = GetFirstPinchHittableCard();
				}
				else
				{
					print ("Trying GetBestPinchHittableCard()");
					pinchHitCard = GetBestPinchHittableCard();
				}

				if (pinchHitCard != null)
				{
					aiBestPlay.card = pinchHitCard;
					aiBestPlay.strategy = AIBestPlay.Strategies.PinchHitToDeckIncreaseOffense;
				}
				

			}
		}
		else
		{
			// In extra innings the order is: a card that both threatens and defends, then the
			// first card whose simulated hits score, then the card with the most threats.
			print ("Trying GetFirstCardWithOffenseAndDefense()");
			aiBestPlay.card = GetFirstCardWithOffenseAndDefense();
			
			if (aiBestPlay.card == null)
			{
				print ("Trying GetFirstCardWhichScores()");
				aiBestPlay.card = GetFirstCardWhichScores();
			}
			
			if (aiBestPlay.card == null)
			{
				print ("Trying GetCardWithMostThreats()");
				aiBestPlay.card = GetCardWithMostThreats();
			}
			
			if (aiBestPlay.card == null)
			{

				// Above Easy, a hand with no threatening card gives up its weakest pinch-hitter
				// card. Easy levels, and hands with no pinch hitter, fall back to the first card.
				if (GetComponent<GameControlScript>().aiDifficulty != GameControlScript.AIDifficulty.Easy)
				{

					HandCardController pinchHitCard = GetBestPinchHittableCard();


					if (pinchHitCard != null)
					{
						aiBestPlay.card = pinchHitCard;
						aiBestPlay.strategy = AIBestPlay.Strategies.PinchHitToDeckIncreaseOffense;
					}
				}

				if (aiBestPlay.card == null)
				{
					print ("Trying GetFirstCard()");
					aiBestPlay.card = GetFirstCard();
				}
			}
		}
		
		
		
		// A null card is only logged here, and the returned AIBestPlay still carries it.
		if (aiBestPlay.card == null)
		{
			print("AI exits with null card chosen");
		}



		return aiBestPlay;

	}

	/// <summary>
	/// Compares two simulations built from the same live board. e1 resolves the pending hits as
	/// they stand, while e2 first applies a visitor's save with the on-deck card when one exists.
	/// Leading: if e1 keeps the lead nothing is needed; otherwise the on-deck save is chosen if it
	/// wins or ties with a better Evaluation.GetScore, and the deck save is chosen if not. Tied:
	/// the tie is preserved or the extra-inning position improved where possible. Trailing leaves
	/// the strategy unset.
	/// </summary>
	public AIBestVisitorSavePlay GetBestVisitorSavePlay()
	{
		AIBestVisitorSavePlay returnValue = new AIBestVisitorSavePlay();

		// Two separate Evaluations are built from fresh snapshots, so e1's ResolveHits does not
		// change the board that e2 works on.
		Evaluation e1 = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());
		Evaluation e2 = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());

		bool aiWinning = false;
		bool aiTied = false;

		// The pre-resolution score decides which branch applies. These flags are not updated after
		// the simulations run.
		if (scoreboard.GetComponent<Scoreboard>().GetPlayer2Score() > scoreboard.GetComponent<Scoreboard>().GetPlayer1Score())
		{
			print ("AI winning before last batter");
			aiWinning = true;
		}
		else if (scoreboard.GetComponent<Scoreboard>().GetPlayer2Score() == scoreboard.GetComponent<Scoreboard>().GetPlayer1Score())
		{
			print ("AI tied before last batter");
			aiTied = true;
		}
		else
		{
			print ("AI losing before last batter");
		}

		print ("Before last card resolution: " + e1.ToString());
		e1.ResolveHits();
		print ("After last card resolution: " + e1.ToString());

		// Leading and still ahead after the pending hits means no save is needed and the game can
		// end.
		if (aiWinning == true && e1.player2Position.runs > e1.player1Position.runs)
		{
			returnValue.strategy = AIBestVisitorSavePlay.Strategies.NotNeededWin;
		}
		else if (aiWinning == true && e1.player2Position.runs <= e1.player1Position.runs)
		{
			// e2 is changed only when an on-deck card exists. Without one, the deck save is chosen
			// directly.
			if (player2OnDeck.GetComponent<OnDeckController>().cardCount > 0)
			{
				e2.ResolveVisitorSaveWithOnDeck();
				e2.ResolveHits();
				if (e2.player2Position.runs > e2.player1Position.runs)
				{
					returnValue.strategy = AIBestVisitorSavePlay.Strategies.OnDeckPreserveWin;
				}
				else if (e2.player2Position.runs == e2.player1Position.runs && e2.GetScore() > e1.GetScore())
				{
					// A tie counts as worth the on-deck card only if Evaluation.GetScore rates e2
					// strictly higher than e1.
					returnValue.strategy = AIBestVisitorSavePlay.Strategies.OnDeckImproveExtraInningPosition;
				}
				else
				{
					returnValue.strategy = AIBestVisitorSavePlay.Strategies.DeckPreserveWin;
				}
			}
			else
			{
				returnValue.strategy = AIBestVisitorSavePlay.Strategies.DeckPreserveWin;
					print("AI has no On deck card - play Visitor save from deck.");
			}
		}
		else if (aiTied == true && e1.player2Position.runs < e1.player1Position.runs)
		{

			// Tied beforehand but behind after the pending hits. Without an on-deck card, e2 runs
			// only ResolveHits, the same steps as e1.
			print("AI would lose rather than tie after last batter - checking On Deck card.");

			if (player2OnDeck.GetComponent<OnDeckController>().cardCount > 0)
			{
				e2.ResolveVisitorSaveWithOnDeck();
				e2.ResolveHits();
			}
			else
			{
				print("AI would lose rather than tie after last batter - there is no on-deck card.");
				e2.ResolveHits();
			}
			
			// The strategy is named for the on-deck card, but it is chosen on e2's tie whichever
			// path built e2.
			if (e2.player2Position.runs == e2.player1Position.runs)
			{
				returnValue.strategy = AIBestVisitorSavePlay.Strategies.OnDeckPreserveTie;
				print ("On deck card would preserve tie - play On Deck card.");
			}
			else
			{
				returnValue.strategy = AIBestVisitorSavePlay.Strategies.DeckPreserveTie;
				print ("On deck card has no effect - play Visitor Save from deck.");
			}
		}
		else if (aiTied == true && e1.player2Position.runs == e1.player1Position.runs)
		{
			print ("AI would remain tied after last batter - checking On Deck card.");

			if (player2OnDeck.GetComponent<OnDeckController>().cardCount > 0)
			{
				e2.ResolveVisitorSaveWithOnDeck();
				e2.ResolveHits();
				
				// If e2 does not score higher than e1, the strategy stays at
				// AIBestVisitorSavePlay's starting value, which PlayVisitorSave then acts on.
				if (e2.GetScore() > e1.GetScore())
				{
					returnValue.strategy = AIBestVisitorSavePlay.Strategies.OnDeckImproveExtraInningPosition;
				}
				else
				{
					Debug.Log ("Playing On Deck card would have no effect.");
				}
			}
			else
			{
				Debug.Log ("There is no on deck card - check if opponent has threats.");

				// Without an on-deck card, a deck save is tried only while Player1 still has pawns
				// at the plate.
				if (player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
				{
					returnValue.strategy = AIBestVisitorSavePlay.Strategies.DeckImproveExtraInningPosition;
				}
			}
		}
		else
		{
			// This covers trailing before the last batter and leading after it, and no strategy is
			// set in either case.
			print("Visitor save would have no impact on match.");
		}

		return returnValue;
	}

	/// <summary>
	/// Fills the card dictionary's AI values in dependent stages over base ids 1–120 and each
	/// enabled expansion's range (151–180, 136–150, 181–195, 196–210). The stages are: offensive
	/// values; aggregate averages and counts; defensive and offensive immediate-action values;
	/// cloning aggregates, then Cloning and Replace values for expansion 1; revenue values; total
	/// values; kill aggregates, then BeanBall and KillCyborg values and a second total pass for
	/// expansion 3. Each stage is fed the earlier stages' outputs as arguments, so reordering them
	/// would pass zeros.
	/// </summary>
	public void CalculateCardValues()
	{

		// Ids 121–135 fall outside every loop in this method, so none of its stages computes
		// values for them.
		for (int i = 1; i <= 120; i++)
		{
			cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveValue(i);				
		}
		
		// The expansion flags are read from GameControlScript again at every stage, so they need
		// to stay unchanged while this method runs.
		if (GetComponent<GameControlScript>().useExpansion1)
		{
			for (int i = 151; i <= 180; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveValue(i);				
			}
		}
		if (GetComponent<GameControlScript>().useExpansion2)
		{
			for (int i = 136; i <= 150; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveValue(i);				
			}
		}
		if (GetComponent<GameControlScript>().useExpansion3)
		{
			for (int i = 181; i <= 195; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveValue(i);				
			}
		}
		if (GetComponent<GameControlScript>().useExpansion4)
		{
			for (int i = 196; i <= 210; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveValue(i);				
			}
		}

		
		// Zero placeholders for the out parameters below.
		float aveOffensiveValue = 0;
		float aveOffensiveValueMinusOneHit = 0;
		float aveOffensiveValueMinusTwoHits = 0;
		float aveOffensiveValueHitsToWalks = 0;
		float aveOffensiveValueHitsMinusBase = 0;
		float aveCyborgOffensiveValue = 0;
		float aveRobotOffensiveValue = 0;
		float aveNaturalOffensiveValue = 0;
		float aveFreeAgentsOffensiveValue = 0;
		int robotCount = 0;
		int cyborgCount = 0;
		int naturalCount = 0;
		int slowCount = 0;
		int averageCount = 0;
		int fastCount = 0;
		float aiFreeAgentAveCost = 0;

		// All sixteen values are out parameters, so the zeros above are always replaced by the
		// dictionary's averages, counts and average free-agent cost.
		cardDictionary.GetComponent<CardDictionaryController>().CalculateAggregateValues(out aveOffensiveValue, out aveOffensiveValueMinusOneHit, out aveOffensiveValueMinusTwoHits, out aveOffensiveValueHitsToWalks, out aveOffensiveValueHitsMinusBase, out aveCyborgOffensiveValue, out aveRobotOffensiveValue, out aveNaturalOffensiveValue, out aveFreeAgentsOffensiveValue, out robotCount, out cyborgCount, out naturalCount, out slowCount, out averageCount, out fastCount, out aiFreeAgentAveCost);

		Debug.Log ("CalculateCardValues() - aveOffensiveValue = " + aveOffensiveValue);
		Debug.Log ("CalculateCardValues() - aveOffensiveValueMinusOneHit = " + aveOffensiveValueMinusOneHit);
		Debug.Log ("CalculateCardValues() - aveOffensiveValueMinusTwoHits = " + aveOffensiveValueMinusTwoHits);
		Debug.Log ("CalculateCardValues() - aveOffensiveValueHitsToWalks = " + aveOffensiveValueHitsToWalks);
		Debug.Log ("CalculateCardValues() - aveOffensiveValueHitsMinusBase = " + aveOffensiveValueHitsMinusBase);
		Debug.Log ("CalculateCardValues() - numRobots = " + robotCount);
		Debug.Log ("CalculateCardValues() - numCyborgs = " + cyborgCount);
		Debug.Log ("CalculateCardValues() - numNaturals = " + naturalCount);
		Debug.Log ("CalculateCardValues() - numSlow = " + slowCount);
		Debug.Log ("CalculateCardValues() - numAverage = " + averageCount);
		Debug.Log ("CalculateCardValues() - numFast = " + fastCount);
		Debug.Log ("CalculateCardValues() - aveCyborgOffensiveValue = " + aveCyborgOffensiveValue);
		Debug.Log ("CalculateCardValues() - aveRobotOffensiveValue = " + aveRobotOffensiveValue);
		Debug.Log ("CalculateCardValues() - aveNaturalOffensiveValue = " + aveNaturalOffensiveValue);
		Debug.Log ("CalculateCardValues() - aveFreeAgentsOffensiveValue = " + aveFreeAgentsOffensiveValue);
		Debug.Log ("CalculateCardValues() - aveFreeAgentCost = " + aiFreeAgentAveCost);





		// Defensive immediate-action values take the averages and counts. The free-agent average
		// is left out here and is passed only to the offensive stage.
		for (int i = 1; i <= 120; i++)
		{
			cardDictionary.GetComponent<CardDictionaryController>().CalculateAiDefensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue);	
		}
		
		if (GetComponent<GameControlScript>().useExpansion1)
		{
			for (int i = 151; i <= 180; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiDefensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue);	
			}
		}
		if (GetComponent<GameControlScript>().useExpansion2)
		{
			for (int i = 136; i <= 150; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiDefensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue);	
			}
		}
		if (GetComponent<GameControlScript>().useExpansion3)
		{
			for (int i = 181; i <= 195; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiDefensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue);	
			}
		}
		if (GetComponent<GameControlScript>().useExpansion4)
		{
			for (int i = 196; i <= 210; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiDefensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue);	
			}
		}




		// Offensive immediate-action values take the same figures as the defensive stage plus the
		// free-agent offensive average.
		for (int i = 1; i <= 120; i++)
		{
			cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue, aveFreeAgentsOffensiveValue);		
		}
		
		if (GetComponent<GameControlScript>().useExpansion1)
		{
			for (int i = 151; i <= 180; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue, aveFreeAgentsOffensiveValue);		
			}
		}
		if (GetComponent<GameControlScript>().useExpansion2)
		{
			for (int i = 136; i <= 150; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue, aveFreeAgentsOffensiveValue);		
			}
		}
		if (GetComponent<GameControlScript>().useExpansion3)
		{
			for (int i = 181; i <= 195; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue, aveFreeAgentsOffensiveValue);		
			}
		}
		if (GetComponent<GameControlScript>().useExpansion4)
		{
			for (int i = 196; i <= 210; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, robotCount, cyborgCount, naturalCount, slowCount, averageCount, fastCount, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue, aveFreeAgentsOffensiveValue);		
			}
		}

		

		

		float aveDefensiveImmActionValue = 0f;
		float aveOffensiveImmActionValue = 0f;







		// Averages of the immediate-action values just computed. Cloning, Replace and revenue
		// values are all derived from them, so this call has to follow both immediate-action
		// stages.
		cardDictionary.GetComponent<CardDictionaryController>().CalculateAggregateValuesForCloning(out aveDefensiveImmActionValue, out aveOffensiveImmActionValue);
		Debug.Log ("CalculateCardValues() - aveDefensiveImmActionValue = " + aveDefensiveImmActionValue);
		Debug.Log ("CalculateCardValues() - aveOffensiveImmActionValue = " + aveOffensiveImmActionValue);

		// Cloning and Replace are valued only within expansion 1's range, and each only for cards
		// of that offensive action type.
		if (GetComponent<GameControlScript>().useExpansion1)
		{
			for (int i = 151; i <= 180; i++)
			{
				if (cardDictionary.GetComponent<CardDictionaryController>().GetOffensiveImmediateActionType(i) == CardController.OffensiveImmediateActionType.Cloning)
				{
					cardDictionary.GetComponent<CardDictionaryController>().CalculateCloningImmActionValue(i, aveDefensiveImmActionValue, aveOffensiveImmActionValue);
				}
			}
		}


		if (GetComponent<GameControlScript>().useExpansion1)
		{
			for (int i = 151; i <= 180; i++)
			{
				if (cardDictionary.GetComponent<CardDictionaryController>().GetOffensiveImmediateActionType(i) == CardController.OffensiveImmediateActionType.Replace)
				{
					cardDictionary.GetComponent<CardDictionaryController>().CalculateReplaceImmActionValue(i, aveDefensiveImmActionValue, aveOffensiveImmActionValue, aveFreeAgentsOffensiveValue);
				}
			}
		}




		
		
		// Revenue values use the free-agent cost average from the first aggregate call and the
		// action averages from the cloning aggregate call.
		for (int i = 1; i <= 120; i++)
		{
			cardDictionary.GetComponent<CardDictionaryController>().CalculateAiRevenueValue(i, aiFreeAgentAveCost, aveFreeAgentsOffensiveValue, aveDefensiveImmActionValue, aveOffensiveImmActionValue);	
		}
		
		if (GetComponent<GameControlScript>().useExpansion1)
		{
			for (int i = 151; i <= 180; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiRevenueValue(i, aiFreeAgentAveCost, aveFreeAgentsOffensiveValue, aveDefensiveImmActionValue, aveOffensiveImmActionValue);	
			}
		}
		if (GetComponent<GameControlScript>().useExpansion2)
		{
			for (int i = 136; i <= 150; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiRevenueValue(i, aiFreeAgentAveCost, aveFreeAgentsOffensiveValue, aveDefensiveImmActionValue, aveOffensiveImmActionValue);	
			}
		}
		if (GetComponent<GameControlScript>().useExpansion3)
		{
			for (int i = 181; i <= 195; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiRevenueValue(i, aiFreeAgentAveCost, aveFreeAgentsOffensiveValue, aveDefensiveImmActionValue, aveOffensiveImmActionValue);	
			}
		}
		if (GetComponent<GameControlScript>().useExpansion4)
		{
			for (int i = 196; i <= 210; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiRevenueValue(i, aiFreeAgentAveCost, aveFreeAgentsOffensiveValue, aveDefensiveImmActionValue, aveOffensiveImmActionValue);	
			}
		}




		// Totals combine the values set above and must come after revenue. The kill aggregates
		// below are read after this call.
		cardDictionary.GetComponent<CardDictionaryController>().CalculateAiTotalPlayerValues();


		float aveFreeAgentCyborgValue = 0f;
		float aveStartingTeamPlayerValue = 0f;
		float aveFreeAgentOffensiveValue = 0f;
		float aveFreeAgentValue = 0f;


		// The four outputs here are player-value averages used by the BeanBall and KillCyborg
		// valuations that follow.
		cardDictionary.GetComponent<CardDictionaryController>().CalculateAggregateValuesForPlayerKills(out aveFreeAgentCyborgValue, out aveStartingTeamPlayerValue, out aveFreeAgentOffensiveValue, out aveFreeAgentValue);

		Debug.Log ("CalculateCardValues() - aveFreeAgentCyborgValue = " + aveFreeAgentCyborgValue);
		Debug.Log ("CalculateCardValues() - aveStartingTeamPlayerValue = " + aveStartingTeamPlayerValue);
		Debug.Log ("CalculateCardValues() - aveFreeAgentOffensiveValue = " + aveFreeAgentOffensiveValue);
		Debug.Log ("CalculateCardValues() - aveFreeAgentValue = " + aveFreeAgentValue);

		// BeanBall and KillCyborg cards are valued only within expansion 3's range.
		if (GetComponent<GameControlScript>().useExpansion3)
		{
			for (int i = 181; i <= 195; i++)
			{
				if (cardDictionary.GetComponent<CardDictionaryController>().GetDefensiveImmediateActionType(i) == CardController.DefensiveImmediateActionType.BeanBall)
				{
					cardDictionary.GetComponent<CardDictionaryController>().CalculateBeanBallImmActionValue(i, robotCount, cyborgCount, naturalCount, aveFreeAgentOffensiveValue, aveFreeAgentValue, aveStartingTeamPlayerValue);
				}
			}
		}
		
		if (GetComponent<GameControlScript>().useExpansion3)
		{
			for (int i = 181; i <= 195; i++)
			{
				if (cardDictionary.GetComponent<CardDictionaryController>().GetDefensiveImmediateActionType(i) == CardController.DefensiveImmediateActionType.KillCyborg)
				{
					cardDictionary.GetComponent<CardDictionaryController>().CalculateCyborgKillImmActionValue(i, robotCount, cyborgCount, naturalCount, aveCyborgOffensiveValue, aveFreeAgentCyborgValue, aveStartingTeamPlayerValue);
				}
			}
		}


		// The kill values change after the first total pass, so totals are computed again whenever
		// expansion 3 is on.
		if (GetComponent<GameControlScript>().useExpansion3)
		{
			cardDictionary.GetComponent<CardDictionaryController>().CalculateAiTotalPlayerValues();
		}
	
	}
	
	/// <summary>
	/// Sums AI total values over the first cardCount slots of each hand. Only when the AI's sum
	/// exceeds Player1's by more than 2 does it show a randomly assembled boast for 5 seconds;
	/// otherwise nothing is shown.
	/// </summary>
	public IEnumerator ShowFavoriteMessage()
	{
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

		float player2HandAiValues = 0f;
		float player1HandAiValues = 0f;

		// Slots 0 to cardCount-1 are read directly, without the isActiveAndEnabled check used by
		// the hand scans above.
		for (int i=0; i < player2Hand.GetComponent<HandController>().cardCount; i++)
		{
			HandCardController card = player2Hand.GetComponent<HandController>().cards[i].GetComponent<HandCardController>();

			player2HandAiValues += cardDictionaryController.GetAiTotalValue (card.cardId);
		}
		
		for (int i=0; i < player1Hand.GetComponent<HandController>().cardCount; i++)
		{
			HandCardController card = player1Hand.GetComponent<HandController>().cards[i].GetComponent<HandCardController>();
			
			player1HandAiValues += cardDictionaryController.GetAiTotalValue (card.cardId);
		}

		Debug.Log ("ShowFavoriteMessage() - player2TotalAiValues = " + player2HandAiValues + " player1TotalAiValues = " + player1HandAiValues);
		float margin = 2f;
		// For example, the AI at 20.5 against Player1 at 18.0 gives 20.5 > 20.0, so the boast is
		// shown, while exactly 20.0 is not enough.
		if (player2HandAiValues > (player1HandAiValues + margin))
		{



			string introString = string.Empty;
			string middleString = string.Empty;
			string endString = string.Empty;

			// Unity's integer Random.Range leaves out its upper bound, so intro is 0 to 4, middle
			// 0 to 2 and end 0 to 3, and every case below can be picked.
			int intro = Random.Range(0,5);
			
			switch (intro)
			{
				case 0:
					introString = "Hey! ";
					break;
				case 1:
					introString = "Hello There! ";
					break;
				case 2:
					introString = "Hey! ";
					break;
				case 3:
					introString = "Hi! ";
					break;
				case 4:
					introString = "Greetings! ";
					break;
			}



			int middle = Random.Range(0,3);
			
			switch (middle)
			{
				case 0:
					middleString = "My sensors indicate that ";
					break;
				case 1:
					middleString = "Preliminary scans show that ";
					break;
				case 2:
					middleString = "My simulations prove that ";
					break;
			}

			int end = Random.Range(0,4);
			
			switch (end)
			{
				case 0:
					endString = "this will be an easy game for CPU Stengel.";
					break;
				case 1:
					endString = "CPU Stengel is favored to win this game.";
					break;
				case 2:
					endString = "you don't have a chance in this one.";
					break;
				case 3:
					endString = "this should be a blowout!";
					break;
			}

			// The three parts are joined in order, and each part supplies its own trailing space.
			string promptString = introString + middleString + endString;

			aiInfoPrompt.gameObject.SetActive(true);
			aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = promptString;
			yield return new WaitForSeconds(5);
			aiInfoPrompt.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns the id of the best active card in Player2's minors, or -1 if no card there is
	/// active. Easy ranks cards by cost plus revenue value, and other levels by AI total value. The
	/// strict &gt; keeps the earliest slot on ties.
	/// </summary>
	public int ReplaceKilledPlayer()
	{
		int cardId = -1;
		MinorsDeckController minorsDeckController = player2Minors.GetComponent<MinorsDeckController>();
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		// Starting at -1 means that a card with a score of -1 or lower is never chosen.
		float maxValue = -1;

		for (int i=0; i < MinorsDeckController.maxDeckSize; i++)
		{
			if (minorsDeckController.cards[i].GetComponent<MinorsCardController>().isActiveAndEnabled == true)
			{
				int currentCardId = minorsDeckController.cards[i].GetComponent<MinorsCardController>().cardId;
				
				// The difficulty is checked inside the loop, so each card is scored with the same
				// rule for the whole scan.
				if (GetComponent<GameControlScript>().aiDifficulty == GameControlScript.AIDifficulty.Easy)
				{
					if (cardDictionaryController.GetCost(currentCardId) + cardDictionaryController.GetValue(currentCardId) > maxValue)
					{
						maxValue = cardDictionaryController.GetCost(currentCardId) + cardDictionaryController.GetValue(currentCardId);
						cardId = currentCardId;
					}
				}
				else
				{
					if (cardDictionaryController.GetAiTotalValue(currentCardId) > maxValue)
					{
						maxValue = cardDictionaryController.GetAiTotalValue(currentCardId);
						cardId = currentCardId;
					}
				}
			}
		}

		return cardId;
	}

	/// <summary>
	/// Builds the recall message, shows it for 3 seconds and then hides the prompt.
	/// </summary>
	public IEnumerator DisplayKilledPlayerReplacementMessage(int cardId)
	{
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		

		string promptString = "I'm calling ";

		// Players with a team get their type added after the name; players with team None show the
		// name only.
		if (cardDictionaryController.GetTeamId(cardId) == CardController.Teams.None)
		{
			promptString += cardDictionaryController.GetPlayerName(cardId);
		}
		else
		{
			// GetPlayerType's enum value is turned into its name by string concatenation, so the
			// enum name appears after the player's name.
			promptString = promptString + cardDictionaryController.GetPlayerName(cardId) + " " + cardDictionaryController.GetPlayerType(cardId);
		}

		promptString += " back from the minors.";

		aiInfoPrompt.gameObject.SetActive(true);
		aiInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text>().text = promptString;
		
		yield return new WaitForSeconds(3);
		aiInfoPrompt.gameObject.SetActive(false);
	}
}
