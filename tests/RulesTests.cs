// The rules every game rests on, through the project's own classes and the card list the program loads:
// hits moving runners by type and speed, runs scoring, the batter read from its card, immediate actions
// in the AI's reckoning, and the AI's comparison of two positions.
using UnityEngine;
using Xunit;
using static CardController;

public class RulesTests : SceneTest
{
	readonly CardDictionaryController cards;

	public RulesTests()
	{
		Runtime.Reset();
		GameObject dictionary = null;
		Runtime.Build(() => { dictionary = new GameObject("CardDictionary", typeof(CardDictionaryController)); CardList.Load(dictionary); });
		cards = dictionary.GetComponent<CardDictionaryController>();
	}

	static BaseRunner On(Speed s) => new BaseRunner(s);

	PlayerPosition Position(BaseRunner third, BaseRunner second, BaseRunner first, Batter batter, int runs = 0, int lastCard = 0) =>
		new PlayerPosition(third, second, first, batter, runs, new int[0], new int[0], lastCard, -1, cards);

	[Fact]
	public void SingleScoresThirdAndAverageSecondButASlowRunnerOnSecondBlocksAFastOneFromFirst()
	{
		var scoring = Position(On(Speed.Slow), On(Speed.Average), null, new Batter(Speed.Slow, new[] { HitTypes.Single }));
		scoring.ResolveHits();
		Assert.Equal(2, scoring.runs);
		Assert.Null(scoring.board.secondBase);
		Assert.NotNull(scoring.board.firstBase);

		var blocked = Position(null, On(Speed.Slow), On(Speed.Fast), new Batter(Speed.Average, new[] { HitTypes.Single }));
		blocked.ResolveHits();
		Assert.Equal(0, blocked.runs);
		Assert.Equal(Speed.Slow, blocked.board.thirdBase.speed);
		Assert.Equal(Speed.Fast, blocked.board.secondBase.speed);
		Assert.Equal(Speed.Average, blocked.board.firstBase.speed);

		var free = Position(null, null, On(Speed.Fast), new Batter(Speed.Average, new[] { HitTypes.Single }));
		free.ResolveHits();
		Assert.Equal(Speed.Fast, free.board.thirdBase.speed);
		Assert.Null(free.board.secondBase);
	}

	[Fact]
	public void DoubleScoresAFastRunnerFromFirstButStopsOthersAtThird()
	{
		var fast = Position(null, On(Speed.Slow), On(Speed.Fast), new Batter(Speed.Slow, new[] { HitTypes.Double }));
		fast.ResolveHits();
		Assert.Equal(2, fast.runs);
		Assert.Null(fast.board.thirdBase);

		var average = Position(null, null, On(Speed.Average), new Batter(Speed.Slow, new[] { HitTypes.Double }));
		average.ResolveHits();
		Assert.Equal(0, average.runs);
		Assert.Equal(Speed.Average, average.board.thirdBase.speed);
		Assert.Equal(Speed.Slow, average.board.secondBase.speed);
		Assert.Null(average.board.firstBase);
	}

	[Fact]
	public void TripleAndHomeRunClearTheBases()
	{
		var triple = Position(On(Speed.Slow), null, On(Speed.Slow), new Batter(Speed.Average, new[] { HitTypes.Triple }));
		triple.ResolveHits();
		Assert.Equal(2, triple.runs);
		Assert.Equal(1, triple.NumBaseRunners());
		Assert.NotNull(triple.board.thirdBase);

		var slam = Position(On(Speed.Slow), On(Speed.Slow), On(Speed.Slow), new Batter(Speed.Slow, new[] { HitTypes.HomeRun }), runs: 1);
		slam.ResolveHits();
		Assert.Equal(5, slam.runs);
		Assert.Equal(0, slam.NumBaseRunners());
	}

	[Fact]
	public void WalkMovesOnlyForcedRunners()
	{
		var loaded = Position(On(Speed.Slow), On(Speed.Slow), On(Speed.Slow), new Batter(Speed.Fast, new[] { HitTypes.Walk }));
		loaded.ResolveHits();
		Assert.Equal(1, loaded.runs);
		Assert.Equal(3, loaded.NumBaseRunners());
		Assert.Equal(Speed.Fast, loaded.board.firstBase.speed);

		var second = Position(null, On(Speed.Slow), null, new Batter(Speed.Fast, new[] { HitTypes.Walk }));
		second.ResolveHits();
		Assert.Equal(Speed.Slow, second.board.secondBase.speed);
		Assert.Null(second.board.thirdBase);
	}

	[Fact]
	public void BatterFromItsCardResolvesItsThreatsInOrderOnce()
	{
		// Card 88 threatens a Double then a Single: the batter's Single pushes its own runner from second to home.
		var batter = new Batter(88, cards);
		Assert.Equal(new[] { HitTypes.Double, HitTypes.Single }, batter.threatenedHits);
		Assert.Equal(cards.GetSpeed(88), batter.speed);
		var position = Position(null, null, null, batter);
		position.ResolveHits();
		Assert.Equal(1, position.runs);
		Assert.Null(position.board.batter.threatenedHits);
		position.ResolveHits();
		Assert.Equal(1, position.runs);
	}

	[Fact]
	public void EvaluationScoresTheCancellingPlayBetterForTheOtherSide()
	{
		// Player 2's batter (card 67, a Robot) threatens a Single and a Home Run; Player 1 answers.
		Evaluation After(int player1Card, int player1Runs = 0)
		{
			var p1 = Position(null, null, null, null, player1Runs, player1Card);
			var p2 = Position(null, null, null, new Batter(67, cards), lastCard: 67);
			var evaluation = new Evaluation(p1, p2, GameControlScript.Players.Player1, cards);
			evaluation.PlayCard();
			return evaluation;
		}
		Evaluation plain = After(4), glove = After(16);
		Assert.Equal(2f, plain.GetScore());
		Assert.Equal(AI.AI_K_VALUE_RUNNER_FIRST, glove.GetScore());
		Assert.True(glove.GetScore() < plain.GetScore());
		// A Closer (card 149) cancels the hits only while its player leads.
		Assert.Equal(2f, After(149).GetScore());
		Assert.Equal(-1f, After(149, player1Runs: 1).GetScore());
	}

	[Fact]
	public void ClutchScoresOnlyTheRunnersOnBaseAndACloneCopiesTheDiscardBestForItsPlayer()
	{
		// Clutch (card 23, a Double) with a runner on second alone: one run, and the batter on second.
		var clutch = Position(null, On(Speed.Slow), null, new Batter(23, cards));
		clutch.ProcessClutch(23);
		Assert.Equal(1, clutch.runs);
		Assert.NotNull(clutch.board.secondBase);

		// Player 1's cloning card (163) copies the Clutch from its discards, not card 1, which does nothing here.
		var player1 = new PlayerPosition(null, On(Speed.Slow), null, new Batter(163, cards), 0, new int[0], new[] { 1, 23 }, 163, -1, cards);
		var evaluation = new Evaluation(player1, Position(null, null, null, null), GameControlScript.Players.Player1, cards);
		evaluation.ResolveImmediateAction(163);
		Assert.Equal(1, evaluation.player1Position.runs);
	}
}
