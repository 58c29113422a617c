// A series against the computer as the user plays it: the free-agent buy rounds, the games (on-deck players,
// plays, pinch hits, the visitor's save, extra innings, the end of a game), the series to its end and the
// saved game resumed from the menu; the computer acts for Player2 only, the human (Player1) by typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Players = GameControlScript.Players;
using States = GameControlScript.GameStates;

public class SeriesTests : SceneTest
{
	static GameControlScript Game => Find<GameControlScript>();
	static HandController Hand(Players p) => Game.GetComponent<LayoutManager>().GetHand(p).GetComponent<HandController>();
	static int[] HandIds(Players p) => Hand(p).cards.Select(c => c.GetComponent<HandCardController>()).Where(c => c.isActiveAndEnabled).Select(c => c.cardId).ToArray();
	static string Slot(Players p, int cardId) => Hand(p).GetCard(cardId).name;
	static int[] Discards(Players p) => (p == Players.Player1 ? Game.player1TeamDiscards : Game.player2TeamDiscards).GetComponent<DiscardsController>().GetCards();
	static OnDeckController OnDeck(Players p) => (p == Players.Player1 ? Game.player1OnDeckCard : Game.player2OnDeckCard).GetComponent<OnDeckController>();
	static Scoreboard Score => Game.scoreboard1.GetComponent<Scoreboard>();
	static SeriesScoreboard Series => Game.seriesScoreboard1.GetComponent<SeriesScoreboard>();
	static bool Shown(string name) => Commands.Find(name) != null;

	/// <summary>Lets simulated time pass until the condition holds (or fails the test after the limit), then until nothing moves.</summary>
	static void WaitFor(Func<bool> done, float seconds = 120)
	{
		for (float t = 0; !done(); t += 0.5f)
		{
			Assert.True(t < seconds, "still waiting after " + seconds + " s: " + Game?.gameState + ", " + Game?.activeTeam + "'s turn");
			Runtime.RunSeconds(0.5f);
		}
		Runtime.RunUntilIdle();
	}

	/// <summary>The computer's buy turn: the human reads each close-up of its buys and sends and presses Continue.</summary>
	void ComputerBuys()
	{
		WaitFor(() => Game.activeTeam == Players.Player1 || Shown("closeUpContinueButton"));
		while (Game.activeTeam == Players.Player2)
		{
			if (Shown("closeUpContinueButton")) Do("click closeUpContinueButton");
			else Runtime.RunSeconds(0.5f);
		}
	}

	/// <summary>The buy rounds between games: the human buys nothing, the computer buys for its side.</summary>
	void BuyRoundsToTheNextGame()
	{
		WaitFor(() => Game.gameState == States.FreeAgentBuy1 || Game.gameState == States.FreeAgentBuy2);
		while (Game.gameState != States.VisitorOnDeck && Game.gameState != States.HomeOnDeck)
		{
			if (Game.activeTeam == Players.Player2) ComputerBuys();
			else if (Shown("doneButton")) Do("click Done");
			else Runtime.RunSeconds(0.5f);
		}
	}

	[Fact]
	public void FreeAgentBuyRoundsGoToBothSidesThenTheFirstGameStarts()
	{
		Start();
		Do("click Start", "click \"Skip preseason\"", "click configStartButton", "click expansionPanelStartButton");
		var game = Game;
		var dictionary = Find<CardDictionaryController>();
		var points = game.GetComponent<FreeAgentBuyPointPromptController>();
		var freeAgents = game.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>();
		Assert.Equal((6, States.FreeAgentBuy1, Players.Player1), (game.maxBuyRounds, game.gameState, game.activeTeam));
		Assert.Contains("buyRoundInfoPromptText: Boston - Buy round 1 of 3.", Screen());
		var deck = game.player1TeamDeck.GetComponent<DeckController>().GetCardIds();
		Assert.NotEqual(deck.OrderBy(id => id), deck);   // the decks are shuffled before play

		// Browsing the hand and the buy deck: a held card opens the pile it lies in.
		Do("hold freeAgentHand.1");
		Assert.Equal(6, Screen().Single(l => l.StartsWith("zoom: ")).Split(" | ").Length);
		Do("click Close", "hold freeAgentBuyDeck.1");
		Assert.Contains("cardCountTxt: Card 1 of 6", Screen());
		Do("click Close");

		// A free agent that costs more than the points left stays in the hand; an affordable one is bought.
		int[] offered = Enumerable.Range(1, 6).Select(i => freeAgents.cards[i - 1].GetComponent<FreeAgentHandCardController>().cardId).ToArray();
		int cheap = offered.OrderBy(dictionary.GetCost).First(), dear = offered.OrderBy(dictionary.GetCost).Last();
		int left = points.pointsToSpend;
		if (dictionary.GetCost(dear) > left)
		{
			Do($"drag {freeAgents.GetCard(dear).name} purchasedPlayerDeck");
			Assert.Equal(0, game.purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>().cardCount);
		}
		Do($"drag {freeAgents.GetCard(cheap).name} purchasedPlayerDeck", "click Done");
		Assert.Equal((States.FreeAgentSendToMinors1, left - dictionary.GetCost(cheap)), (game.gameState, points.pointsToSpend));
		Assert.Contains("freeAgentSendToMinorsPromptText: You must send 1 player(s) to the minors.", Screen());
		int sent = game.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>().cards[0].GetComponent<FreeAgentBuyDeckCardController>().cardId;
		Do("drag freeAgentBuyDeck.1 sentToMinorsDeck");
		Assert.Contains(sent, game.player1Minors.GetComponent<MinorsDeckController>().cards.Select(c => c.GetComponent<MinorsCardController>()).Where(c => c.isActiveAndEnabled).Select(c => c.cardId));
		Assert.Equal(cheap, game.player1TeamDeck.GetComponent<DeckController>().GetCardIds().Last());   // bought onto the top of the deck

		// The computer's turn: it buys for its own side with its own points, the human only reads.
		Assert.Equal((Players.Player2, 1), (game.activeTeam, game.numBuyRounds));
		Assert.False(Shown("doneButton"));
		WaitFor(() => Shown("closeUpContinueButton"));
		Do("drag freeAgentHand.1 purchasedPlayerDeck");   // the human cannot buy on the computer's turn
		Assert.Equal(0, game.purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>().cardCount);
		ComputerBuys();
		Assert.True(game.player2Minors.GetComponent<MinorsDeckController>().cardCount > 0);
		Assert.Equal((States.FreeAgentBuy1, 2), (game.gameState, game.numBuyRounds));

		// Passing hands the first pick of the round to the computer; the human then buys without passing.
		Do("click Pass");
		Assert.Equal((States.FreeAgentBuy1, Players.Player2), (game.gameState, game.activeTeam));
		ComputerBuys();
		Assert.Equal((States.FreeAgentBuy2, 3), (game.gameState, game.numBuyRounds));
		Assert.False(Shown("passButton"));

		game.numBuyRounds = 5;   // the last buy of the six
		Do("click Done");
		WaitFor(() => game.gameState == States.VisitorOnDeck && Shown("refusePlacementButton"));
		Assert.Equal(6, game.numBuyRounds);
		Assert.Equal((6, 6), (HandIds(Players.Player1).Length, HandIds(Players.Player2).Length));
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void OnDeckPlayerThenPlaysPlaceThreatsResolveHitsScoreRunsAndAddBuyPoints()
	{
		NewGame(GameTypeButton.GameTypes.SoloAI, 1, 0, skipPreseason: false);   // a preseason starts with the first game
		var game = Game;
		Assert.Equal((States.VisitorOnDeck, Players.Player1, true), (game.gameState, game.activeTeam, game.preseason));
		Hand(Players.Player1).AddCards(new[] { 35, 31, 33, 37, 39, 41 });   // home run, single, ...; 41 may pinch hit
		Hand(Players.Player2).AddCards(new[] { 49, 52, 53, 55 });           // no actions, no pinch hitters
		int deck = game.player1TeamDeck.GetComponent<DeckController>().cardCount;

		// The human's on-deck player; the computer (home) then decides for its own on-deck slot, and play starts.
		Do($"drag {Slot(Players.Player1, 41)} player1OnDeckCard");
		Assert.Equal(41, OnDeck(Players.Player1).GetCard());
		Assert.Equal((6, deck - 1), (HandIds(Players.Player1).Length, game.player1TeamDeck.GetComponent<DeckController>().cardCount));
		WaitFor(() => game.gameState == States.NormalPlay && !game.cardBeingPlayed);
		Assert.Equal((0, Players.Player1), (OnDeck(Players.Player2).cardCount, game.activeTeam));

		// The home run becomes a pawn at home plate; the computer answers with one card of its own, and the hit
		// against it resolves: the run reaches the scoreboard, the computer's threats wait at its home plate.
		var dictionary = Find<CardDictionaryController>();
		Do($"drag {Slot(Players.Player1, 35)} player1TeamDiscards");
		WaitFor(() => game.activeTeam == Players.Player1 && !game.cardBeingPlayed);
		Assert.Equal(new[] { 35 }, Discards(Players.Player1));
		int answer = Discards(Players.Player2).Single();
		Assert.Equal(1, Score.GetPlayer1Score());
		Assert.Contains("score: Boston 1 - New York 0; season Boston 0 - New York 0", Screen());
		Assert.Empty(game.player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());
		Assert.Equal(dictionary.GetThreats(answer).Cast<CardController.HitTypes>(), game.player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());
		Assert.Equal((dictionary.GetValue(35), dictionary.GetValue(answer)), (game.player1BuyPoints, game.player2BuyPoints));

		// The single puts the batter on first once the computer has answered.
		Do($"drag {Slot(Players.Player1, 31)} player1TeamDiscards");
		WaitFor(() => game.activeTeam == Players.Player1 && !game.cardBeingPlayed);
		Assert.True(game.player1TeamFirstBasePawn.activeInHierarchy);
		Assert.Equal((1, dictionary.GetValue(35) + dictionary.GetValue(31)), (Score.GetPlayer1Score(), game.player1BuyPoints));
		Assert.Equal(2, Discards(Players.Player2).Length);
		Assert.Empty(Runtime.Errors);
	}

	[Theory]
	[InlineData(GameControlScript.AIDifficulty.Easy)]
	[InlineData(GameControlScript.AIDifficulty.Normal)]
	public void TheComputerActsForPlayer2OnlyAndWaitsForTheHuman(GameControlScript.AIDifficulty difficulty)
	{
		NewGame(GameTypeButton.GameTypes.SoloAI, 1, 2, skipPreseason: true, difficulty);
		var game = Game;
		game.maxBuyRounds = 1;                        // straight to the game after the human's buy
		game.homeFieldAdvantage = Players.Player1;    // the computer visits
		var seen = new List<(Players active, States state, bool prompt)>();
		Runtime.AddTimer(() => { seen.Add((game.activeTeam, game.gameState, Shown("refusePlacementButton"))); return true; }, endless: true);
		Do("click Done");
		WaitFor(() => game.gameState == States.HomeOnDeck && Shown("refusePlacementButton"));

		// The computer placed its own on-deck player as visitor, face down; its hand is hidden, the human's shown.
		Assert.Equal((Players.Player2, Players.Player1), (game.visitingTeam, game.activeTeam));
		Assert.DoesNotContain(seen, s => s.active == Players.Player2 && s.prompt);
		Assert.Equal((1, OnDeckCardController.DisplayType.Back), (OnDeck(Players.Player2).cardCount, OnDeck(Players.Player2).cards[0].GetComponent<OnDeckCardController>().display));
		Assert.Equal(6, HandIds(Players.Player2).Length);
		Assert.All(Hand(Players.Player2).cards.Where(c => c.activeInHierarchy), c => Assert.Equal(HandCardController.DisplayType.Back, c.GetComponent<HandCardController>().display));
		Assert.All(Hand(Players.Player1).cards.Where(c => c.activeInHierarchy), c => Assert.Equal(HandCardController.DisplayType.Face, c.GetComponent<HandCardController>().display));
		int[] human = HandIds(Players.Player1);

		// The human refuses; the computer leads off with one card, then everything waits for the human.
		Do("click \"No thanks\"");
		WaitFor(() => game.gameState == States.NormalPlay && game.activeTeam == Players.Player1 && !game.cardBeingPlayed);
		Assert.Single(Discards(Players.Player2));
		string aiCard = Hand(Players.Player2).cards.First(c => c.activeInHierarchy).name;
		Do($"drag {aiCard} player2TeamDiscards");   // the computer's board lies off the screen: no finger reaches its cards
		Assert.Contains(aiCard + " is not on screen", Output);
		Runtime.RunSeconds(30);
		Assert.Equal((States.NormalPlay, Players.Player1), (game.gameState, game.activeTeam));
		Assert.Equal(human, HandIds(Players.Player1));
		Assert.Empty(Discards(Players.Player1));
		Assert.Single(Discards(Players.Player2));

		// After the human's card the computer answers once for its own side.
		Do($"drag {Slot(Players.Player1, human[0])} player1TeamDiscards");
		WaitFor(() => game.activeTeam == Players.Player1 && !game.cardBeingPlayed);
		Assert.Equal((1, 2), (Discards(Players.Player1).Length, Discards(Players.Player2).Length));
		Assert.Equal(human.Skip(1), HandIds(Players.Player1));
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void TheOnDeckStepReturnsOnTheBoardWherePlayGoesOnSoTheNextDragPlays()
	{
		NewGame(GameTypeButton.GameTypes.SoloAI, 1, 0, skipPreseason: true);
		Hand(Players.Player1).AddCards(new[] { 31, 33 });
		Hand(Players.Player2).AddCards(new[] { 49, 52, 53, 55 });   // the computer favoured: it says so on its board before play
		Do("click \"No thanks\"");
		Assert.Equal((States.NormalPlay, Players.Player1), (Game.gameState, Game.activeTeam));
		Assert.Contains("view: Player1's board", Screen());
		Do($"drag {Slot(Players.Player1, 31)} player1TeamDiscards");
		Assert.Equal(31, Discards(Players.Player1).Single());
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void InAStandardGameTheAllStarsPlayTheirFirstCardAndTheHumanDoesTheRest()
	{
		Start();
		Do("click Start", "click \"vs AI\"", "click configStartButton", "click expansionPanelStartButton");
		var game = Game;
		Assert.Equal((GameTypeButton.GameTypes.SoloStandard, CardController.Teams.FreeAgents, 2), (game.gameType, game.player2TeamDeck.GetComponent<DeckController>().team, game.maxBuyRounds));
		Assert.Equal((States.FreeAgentBuy2, Players.Player1), (game.gameState, game.activeTeam));   // only the human buys, without passing
		Assert.False(Shown("passButton"));
		Do("click Done");
		Assert.Equal((States.FreeAgentBuy2, Players.Player1, 1), (game.gameState, game.activeTeam, game.numBuyRounds));
		Do("click Done");
		WaitFor(() => game.gameState == States.VisitorOnDeck && Shown("refusePlacementButton"));
		Assert.Equal(Players.Player1, game.visitingTeam);

		// The human's refusal starts play at once: the All Stars have no on-deck choice.
		Do("click \"No thanks\"");
		WaitFor(() => game.gameState == States.NormalPlay && !game.cardBeingPlayed);
		int[] allStars = HandIds(Players.Player2), human = HandIds(Players.Player1);
		Do($"drag {Slot(Players.Player1, human[0])} player1TeamDiscards");
		WaitFor(() => game.activeTeam == Players.Player1 && !game.cardBeingPlayed);
		Assert.Equal(new[] { allStars[0] }, Discards(Players.Player2));
		Runtime.RunSeconds(30);
		Assert.Equal((States.NormalPlay, Players.Player1, 1), (game.gameState, game.activeTeam, Discards(Players.Player1).Length));
		Assert.Equal(human.Skip(1), HandIds(Players.Player1));
		Assert.Empty(Runtime.Errors);
	}

	/// <summary>A vs-AI game at the human's first play, the human (visitor) with the given hand and on-deck player, the computer with plain cards.</summary>
	void AtTheFirstPlay(int onDeck, params int[] hand)
	{
		NewGame(GameTypeButton.GameTypes.SoloAI, 1, 0, skipPreseason: false);
		Hand(Players.Player1).AddCards(hand.Prepend(onDeck).ToArray());
		Hand(Players.Player2).AddCards(new[] { 49, 52, 53, 55 });
		Game.player1TeamDeck.GetComponent<DeckController>().RemoveCards(hand.Prepend(onDeck).ToArray());   // each card once
		Game.player2TeamDeck.GetComponent<DeckController>().RemoveCards(new[] { 49, 52, 53, 55 });
		Do($"drag {Slot(Players.Player1, onDeck)} player1OnDeckCard");
		WaitFor(() => Game.gameState == States.NormalPlay && !Game.cardBeingPlayed);
	}

	[Fact]
	public void APinchHitterGoesToTheDugoutAndTheOnDeckPlayerBats()
	{
		AtTheFirstPlay(36, 41, 31, 33, 35, 37);
		var game = Game;
		// Dropped where nothing lies, the pinch hitter leaves the dugout closed to a card that is none.
		Do($"drag {Slot(Players.Player1, 41)} 0 -300", $"drag {Slot(Players.Player1, 31)} player1Dugout");
		Assert.Equal((States.NormalPlay, 6), (game.gameState, HandIds(Players.Player1).Length));
		Do($"drag {Slot(Players.Player1, 41)} player1Dugout");
		Assert.Equal((States.SelectPinchHitter, Players.Player1), (game.gameState, game.activeTeam));
		Assert.Contains("pinchHitter2PromptText: Pinch hitter: drag your On Deck player or the top card of your deck to your discards.", Screen());
		Assert.Equal(41, game.player1Dugout.GetComponent<DugoutController>().cards[0].GetComponent<DugoutCardController>().cardId);
		Assert.DoesNotContain(41, HandIds(Players.Player1));

		Do("drag player1OnDeckCard.1 player1TeamDiscards");
		WaitFor(() => game.activeTeam == Players.Player1 && !game.cardBeingPlayed);
		Assert.Equal(new[] { 36 }, Discards(Players.Player1));
		Assert.Equal(0, OnDeck(Players.Player1).cardCount);
		Assert.Single(Discards(Players.Player2));
		Assert.Equal(States.NormalPlay, game.gameState);
		Assert.Empty(Runtime.Errors);
	}

	/// <summary>From the first play, one card each left (the human's single, the computer's two singles): both play, and the visitor (the human) may save.</summary>
	void ToTheVisitorSave(int player1Runs, int player2Runs)
	{
		Hand(Players.Player1).AddCards(new[] { 31 });
		Hand(Players.Player2).AddCards(new[] { 52 });
		Score.SetScores(player1Runs, player2Runs);
		Do($"drag {Slot(Players.Player1, 31)} player1TeamDiscards");
		WaitFor(() => Game.gameState == States.VisitorSave && Shown("refuseVisitorSaveButton"));
		Assert.Equal(Players.Player1, Game.activeTeam);
	}

	[Fact]
	public void TheVisitorSavesWithTheOnDeckPlayerAndTheGameEnds()
	{
		AtTheFirstPlay(36, 33, 35, 37, 39);
		ToTheVisitorSave(5, 0);
		Assert.Contains("visitorsSavePromptText: Visitor save: drag your On Deck player or the top card of your deck to the Dugout.", Screen());
		Do("drag player1OnDeckCard.1 player1Dugout");
		WaitFor(() => Shown("endOfGameContinueButton"));
		var game = Game;
		Assert.Equal(36, game.player1Dugout.GetComponent<DugoutController>().cards.Select(c => c.GetComponent<DugoutCardController>()).Last(c => c.isActiveAndEnabled).cardId);
		Assert.Equal((States.Idle, 1, 0), (game.gameState, Series.GetGamesWon(Players.Player1), Series.GetGamesWon(Players.Player2)));
		Assert.Contains("endOfGameLastGameResumeTxt: Boston wins 5-0.", Screen());
		Assert.Empty(Runtime.Errors);
	}

	[Theory]
	[InlineData(Players.Player1)]
	[InlineData(Players.Player2)]
	public void ATieGoesToExtraInningsUntilOneSideLeadsEachSidePlayingItsOwnCard(Players visitor)
	{
		AtTheFirstPlay(36, 33, 35, 37, 39);
		var game = Game;
		(game.visitingTeam, game.homeTeam) = (visitor, game.OtherTeam(visitor));
		Hand(Players.Player1).DeleteAllCards();   // the last cards played, the save refused, the score tied
		Hand(Players.Player2).DeleteAllCards();
		Score.SetScores(2, 2);
		(game.activeTeam, game.gameState) = (visitor, States.GameOver);
		game.StartCoroutine(game.CheckEndOfGame(false, false, false));
		WaitFor(() => game.gameState == States.ExtraInningVisitor || game.gameState == States.ExtraInningHome);
		Assert.True(game.extraInningPromptShown);
		Assert.Equal(3, HandIds(Players.Player1).Length);

		// Each inning the visitor's card goes down face down, the home side answers, both are resolved.
		bool Ended() => game.gameState == States.VisitorDiscardOnDeck || game.gameState == States.HomeDiscardOnDeck;
		for (int inning = 1; !Ended(); inning++)
		{
			Assert.True(inning < 10);
			WaitFor(() => (game.gameState == States.ExtraInningVisitor || game.gameState == States.ExtraInningHome) && game.activeTeam == Players.Player1 && Shown("gameQuitButton") || Ended());
			if (Ended()) break;
			int played = Discards(Players.Player1).Length;
			Assert.Equal(visitor == Players.Player1 ? played : played + 1, Discards(Players.Player2).Length);   // the computer has played only as visitor
			if (visitor == Players.Player2)
				Assert.Equal(DiscardsCardController.DisplayType.Back, game.player2TeamDiscards.GetComponent<DiscardsController>().GetTopCard().GetComponent<DiscardsCardController>().display);
			int card = HandIds(Players.Player1)[0];
			Do($"drag {Slot(Players.Player1, card)} player1TeamDiscards");
			Assert.Equal(card, Discards(Players.Player1).Last());
		}
		Do("drag player1OnDeckCard.1 player1Dugout");
		WaitFor(() => Shown("endOfGameContinueButton"));
		Assert.NotEqual(Score.GetPlayer1Score(), Score.GetPlayer2Score());
		Players winner = Score.GetPlayer1Score() > Score.GetPlayer2Score() ? Players.Player1 : Players.Player2;
		Assert.Equal(1, Series.GetGamesWon(winner));
		Assert.Equal(1, winner == Players.Player1 ? game.player1ExtraInningWins : game.player2ExtraInningWins);
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void AtTheEndOfAGameOnDeckPlayersAreDiscardedThePromptSumsUpAndContinueLeadsToTheNextGame()
	{
		AtTheFirstPlay(36, 33, 35, 37, 39);
		OnDeck(Players.Player2).AddCard(56, false);   // the computer's own on-deck player, a glove
		ToTheVisitorSave(4, 1);
		var game = Game;
		Do("click \"No thanks\"");
		WaitFor(() => game.gameState == States.VisitorDiscardOnDeck && Shown("gameQuitButton"));
		Assert.Contains("discardPinchHitterPromptText: The game is over: move your On Deck player to the top of your deck or to the Dugout.", Screen());
		Do("drag player1OnDeckCard.1 player1TeamDeck");
		WaitFor(() => Shown("endOfGameContinueButton"));
		Assert.Equal(36, game.player1TeamDeck.GetComponent<DeckController>().GetCardIds().Last());
		Assert.Equal(56, game.player2TeamDeck.GetComponent<DeckController>().GetCardIds().Last());   // the computer keeps its glove for next game
		Assert.Equal((0, 0), (OnDeck(Players.Player1).cardCount, OnDeck(Players.Player2).cardCount));
		Assert.Contains("endOfGameLastGameResumeTxt: Boston wins 4-1.", Screen());
		Assert.Contains("endOfGameSeriesResumeTxt: Boston leads the season 1-0 vs. New York.", Screen());
		Assert.Contains("player1Score1: 4", Screen());

		// Continue: two buy rounds, the side with fewer buy points first, then the next game with the computer visiting.
		Players first = game.GetFirstRoundFreeAgentTeam();
		var buyers = new List<Players>();
		Runtime.AddTimer(() => { if (game.gameState == States.FreeAgentBuy1 || game.gameState == States.FreeAgentBuy2) if (buyers.LastOrDefault() != game.activeTeam || buyers.Count == 0) buyers.Add(game.activeTeam); return true; }, endless: true);
		Do("click Continue");
		Assert.Equal(2, game.maxBuyRounds);
		Assert.Empty(Discards(Players.Player1).Concat(Discards(Players.Player2)));   // the discards are on offer
		BuyRoundsToTheNextGame();
		Assert.Equal(new[] { first, game.OtherTeam(first) }, buyers);
		WaitFor(() => game.gameState == States.HomeOnDeck && Shown("refusePlacementButton"));
		Assert.Equal((Players.Player2, 0, 0), (game.visitingTeam, Score.GetPlayer1Score(), Score.GetPlayer2Score()));
		Assert.Contains("score: New York 0 - Boston 0; season Boston 1 - New York 0", Screen());
		Assert.Contains("  home/visitor indicator player1HomeVisIndicator: bostonHome", Screen());
		Assert.Empty(Runtime.Errors);
	}

	[Theory]
	[InlineData(Players.Player2, true)]
	[InlineData(Players.Player1, false)]
	public void EachSideDiscardsItsOwnOnDeckPlayerWhenTheGameEnds(Players visitor, bool humanOnDeck)
	{
		AtTheFirstPlay(36, 33, 35, 37, 39);
		var game = Game;
		if (!humanOnDeck) OnDeck(Players.Player1).DeleteAllCards();
		OnDeck(Players.Player2).AddCard(56, false);   // the computer's own on-deck player, a glove
		(game.visitingTeam, game.homeTeam) = (visitor, game.OtherTeam(visitor));
		Hand(Players.Player1).AddCards(new[] { 31 });
		Hand(Players.Player2).AddCards(visitor == Players.Player1 ? new[] { 52 } : new int[0]);
		Score.SetScores(visitor == Players.Player1 ? 5 : 1, visitor == Players.Player1 ? 1 : 5);   // the visitor leads
		Do($"drag {Slot(Players.Player1, 31)} player1TeamDiscards");   // the last card (the home side's, when the computer visits)
		if (visitor == Players.Player1)
		{
			WaitFor(() => Shown("refuseVisitorSaveButton"));
			Do("click \"No thanks\"");
		}
		WaitFor(() => Shown("endOfGameContinueButton") || game.activeTeam == Players.Player1 && game.gameState == States.HomeDiscardOnDeck && Shown("gameQuitButton"));
		if (humanOnDeck)
		{
			Assert.Equal(States.HomeDiscardOnDeck, game.gameState);   // the computer, visiting, has discarded first
			Assert.Equal(0, OnDeck(Players.Player2).cardCount);
			Do("drag player1OnDeckCard.1 player1TeamDeck");
			WaitFor(() => Shown("endOfGameContinueButton"));
			Assert.Equal(36, game.player1TeamDeck.GetComponent<DeckController>().GetCardIds().Last());
		}
		Assert.Equal(56, game.player2TeamDeck.GetComponent<DeckController>().GetCardIds().Last());
		Assert.Equal((States.Idle, 1), (game.gameState, Series.GetGamesWon(visitor)));
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void ThePreseasonWinnerHasHomeFieldInTheWorldSeries()
	{
		AtTheFirstPlay(36, 33, 35, 37, 39);
		var game = Game;
		Series.SetGamesWon(Players.Player1, 1);   // the third preseason game
		Series.SetGamesWon(Players.Player2, 1);
		ToTheVisitorSave(3, 1);
		Do("click \"No thanks\"", "drag player1OnDeckCard.1 player1Dugout");
		WaitFor(() => Shown("endOfGameContinueButton"));
		Assert.Contains("endOfGameSeriesResumeTxt: Boston has won the season 2-1 vs. New York.", Screen());
		Assert.Contains("textArea: Boston won season (2 - 1)", Screen());   // the series scoreboard on the board
		Do("click Continue");
		BuyRoundsToTheNextGame();
		Assert.False(game.preseason);
		Assert.Equal((Players.Player1, Players.Player1, Players.Player2), (game.homeFieldAdvantage, game.homeTeam, game.visitingTeam));
		Assert.Equal((0, 0), (Series.GetGamesWon(Players.Player1), Series.GetGamesWon(Players.Player2)));
		Assert.Contains("score: New York 0 - Boston 0; World Series Boston 0 - New York 0", Screen());
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void TheSeriesEndsOnTheVisitorsSaveAtFourWinsAskingForARatingOnceWonFourToThreeThenTheMenu()
	{
		NewGame(GameTypeButton.GameTypes.SoloAI, 1, 0, skipPreseason: true);
		var game = Game;
		Hand(Players.Player1).AddCards(new[] { 36 });
		Series.SetGamesWon(Players.Player1, 3);   // the seventh game of the World Series
		Series.SetGamesWon(Players.Player2, 3);
		Do($"drag {Slot(Players.Player1, 36)} player1OnDeckCard");
		WaitFor(() => game.gameState == States.NormalPlay && game.activeTeam == Players.Player1);
		Hand(Players.Player1).AddCards(new[] { 31 });
		Hand(Players.Player2).AddCards(new[] { 52 });
		Score.SetScores(6, 2);
		Do($"drag {Slot(Players.Player1, 31)} player1TeamDiscards");
		WaitFor(() => Shown("refuseVisitorSaveButton"));
		Do("drag player1OnDeckCard.1 player1Dugout");   // the save that ends the series (the game saved after it no more)
		WaitFor(() => Shown("endOfGameContinueButton"));
		Assert.Equal(States.EndOfSeries, game.gameState);
		Assert.Contains("endOfGameSeriesResumeTxt: Boston has won the World Series 4-3 vs. New York.", Screen());
		Do("click Continue");
		Assert.Equal(1, PlayerPrefs.GetInt("rateAppPromptCount"));
		Assert.Contains("rateAppDlgText: Enjoying the game? Please rate it.", Screen());
		Do("click \"No thanks\"");
		Assert.Equal("SplashIntro", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Contains("[Resume] (resumeButton, disabled)", Screen());   // the finished series cannot be resumed
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void ResumeRestoresTheBuyDeckWithTheGapOfAPlayerSentToTheMinors()
	{
		NewGame(GameTypeButton.GameTypes.SoloAI, 1, 6, skipPreseason: true);
		var game = Game;
		var freeAgents = game.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>();
		game.GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend = 30;   // enough for two
		int[] bought = freeAgents.cards.Take(2).Select(c => c.GetComponent<FreeAgentHandCardController>().cardId).ToArray();
		Do($"drag {freeAgents.GetCard(bought[0]).name} purchasedPlayerDeck", $"drag {freeAgents.GetCard(bought[1]).name} purchasedPlayerDeck", "click Done",
			"drag freeAgentBuyDeck.2 sentToMinorsDeck");   // saved here, one still to send
		Assert.Equal(States.FreeAgentSendToMinors1, game.gameState);
		List<string> FreeAgentBoard() => Screen().SkipWhile(l => !l.StartsWith("free agents: ")).ToList();
		List<string> before = FreeAgentBoard();
		Assert.Contains(before, l => l.StartsWith("    freeAgentBuyDeck.6: "));

		Restart();
		Do("click Resume");
		game = Game;
		Assert.Equal((States.FreeAgentSendToMinors1, Players.Player1), (game.gameState, game.activeTeam));
		Assert.Equal(before.Where(l => !l.StartsWith("    freeAgentBuyDeck.")), FreeAgentBoard().Where(l => !l.StartsWith("    freeAgentBuyDeck.")));
		Assert.Equal(before.Where(l => l.StartsWith("    freeAgentBuyDeck.")).Select(l => l.Substring(l.IndexOf('#'))),
			FreeAgentBoard().Where(l => l.StartsWith("    freeAgentBuyDeck.")).Select(l => l.Substring(l.IndexOf('#'))));
		Assert.Contains("freeAgentSendToMinorsPromptText: You must send 1 player(s) to the minors.", Screen());

		// The resumed game goes on: the second player sent down, the computer's turn follows.
		Do("drag freeAgentBuyDeck.1 sentToMinorsDeck");
		Assert.Equal((Players.Player2, 1), (game.activeTeam, game.numBuyRounds));
		Assert.Equal(2, game.player1Minors.GetComponent<MinorsDeckController>().cardCount);
		Assert.Empty(Runtime.Errors);
	}
}
