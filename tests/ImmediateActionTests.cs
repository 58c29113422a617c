// The immediate actions, played as a user plays them: a Hotseat game started as the menu starts it, a position
// staged through the controllers' own methods (as the AITest scripts stage theirs), then a hand card dragged onto
// the discards, and the selector and selection panels answered by clicks.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Players = GameControlScript.Players;
using Speed = CardController.Speed;
using Hit = CardController.HitTypes;

public class ImmediateActionTests : SceneTest
{
	GameControlScript game;

	/// <summary>
	/// A new Hotseat game (GameSettings as StartButton.LaunchGame fills it, preseason played), both on-deck players
	/// placed and the device passed: Player1, the visitor, to play. The position is then staged.
	/// </summary>
	void NewGame(Action stage)
	{
		NewGame(GameTypeButton.GameTypes.Hotseat, 2, 0, false);
		Do("click Continue", "drag player1Hand.1 player1OnDeckCard", "click Continue", "drag player2Hand.1 player2OnDeckCard", "click Continue");
		game = Find<GameControlScript>();
		Assert.Equal((GameControlScript.GameStates.NormalPlay, Players.Player1), (game.gameState, game.activeTeam));
		stage();
	}

	static string P(Players p) => p == Players.Player1 ? "player1" : "player2";
	static HandController Hand(Players p) => Obj(P(p) + "Hand").GetComponent<HandController>();
	static DiscardsController Discards(Players p) => Obj(P(p) + "TeamDiscards").GetComponent<DiscardsController>();
	static HomePlatePawnController HomePlate(Players p) => Obj(P(p) + "TeamHomePlatePawns").GetComponent<HomePlatePawnController>();
	static PawnController Base(Players p, int n) => Obj(P(p) + "Team" + new[] { "First", "Second", "Third" }[n - 1] + "BasePawn").GetComponent<PawnController>();
	static MinorsDeckController Minors(Players p) => Obj(P(p) + "Minors").GetComponent<MinorsDeckController>();
	static FreeAgentDeckController FreeAgents => Obj("freeAgentDeck").GetComponent<FreeAgentDeckController>();

	static void SetHand(Players p, params int[] ids) => Hand(p).AddCards(ids);
	static void SetDiscards(Players p, params int[] ids) => Discards(p).AddCards(ids);
	static void SetThreats(Players p, params (Speed speed, Hit hit)[] threats)
	{
		foreach (var t in threats) HomePlate(p).AddPawn(t.speed, t.hit);
	}
	static void SetRunners(Players p, Speed? first, Speed? second, Speed? third)
	{
		Speed?[] speeds = { first, second, third };
		for (int n = 1; n <= 3; n++)
			if (speeds[n - 1] is Speed s) Base(p, n).Show(s, Hit.Single); else Base(p, n).Hide();
	}
	void SetScores(int player1, int player2)
	{
		game.scoreboard1.GetComponent<Scoreboard>().SetScores(player1, player2);
		game.scoreboard2.GetComponent<Scoreboard>().SetScores(player1, player2);
	}
	/// <summary>The free agents dealt next, first one on top of the free-agent deck.</summary>
	static void NextFreeAgents(params int[] ids) { foreach (int id in ids.Reverse()) FreeAgents.AddCard(id); }
	static void SetMinors(Players p, params int[] ids) { foreach (int id in ids) Minors(p).AddCard(id); }

	int Score(Players p) => game.scoreboard1.GetComponent<Scoreboard>().GetPlayerScore(p);
	static Speed?[] Runners(Players p) => Enumerable.Range(1, 3).Select(n => Base(p, n).isActiveAndEnabled ? Base(p, n).playerSpeed : (Speed?)null).ToArray();
	static Speed?[] Bases(Speed? first, Speed? second, Speed? third) => new[] { first, second, third };
	/// <summary>The threats waiting on a home plate that still count (a cancelled pawn is hidden and holds None).</summary>
	static Hit[] Threats(Players p) => HomePlate(p).pawns.Take(HomePlate(p).pawnCount)
		.Where(g => g.activeInHierarchy && g.GetComponent<Renderer>().enabled).Select(g => g.GetComponent<PawnController>().hitType).ToArray();
	static int[] Ids(GameObject zone) => zone.GetComponentsInChildren<MonoBehaviour>()
		.Select(b => b.GetType().GetField("cardId")?.GetValue(b)).OfType<int>().Where(id => id > 0).ToArray();

	/// <summary>Drags the hand card with that id onto its owner's discards, as the user plays a card.</summary>
	void Play(Players p, int cardId)
	{
		Assert.Equal(p, game.activeTeam);
		Do($"drag {Hand(p).GetCard(cardId).name} {P(p)}TeamDiscards");
	}

	/// <summary>The play is over when it waits for the device to be passed; Continue then hands over and adds the buy points.</summary>
	void PassDevice()
	{
		Assert.Equal(GameControlScript.GameStates.TwoPlayerDeviceTransfer, game.gameState);
		Do("click Continue");
		Assert.Equal(GameControlScript.GameStates.NormalPlay, game.gameState);
	}

	void NoErrors() => Assert.Empty(Runtime.Errors);

	[Fact]
	public void DefensiveActionsCancelOrWeakenTheOpponentsThreats()
	{
		// Glove: one hit, the strongest; the other resolves for the opponent. The card's own threat is placed, its value added.
		NewGame(() => { SetHand(Players.Player1, 42, 41); SetDiscards(Players.Player2, 47); SetThreats(Players.Player2, (Speed.Average, Hit.Single), (Speed.Fast, Hit.Double)); });
		Play(Players.Player1, 42);
		Assert.Equal(1, game.player1CancelledHits);
		Assert.Equal(Bases(Speed.Average, null, null), Runners(Players.Player2));
		Assert.Equal(0, Score(Players.Player2));
		Assert.Equal(new[] { Hit.Single }, Threats(Players.Player1));
		PassDevice();
		Assert.Equal(1, game.player1BuyPoints);
		NoErrors();

		// Walk: every hit becomes a walk; only forced runners move.
		NewGame(() => { SetHand(Players.Player1, 44, 41); SetRunners(Players.Player2, Speed.Slow, null, null); SetThreats(Players.Player2, (Speed.Average, Hit.Triple), (Speed.Fast, Hit.Double)); });
		Play(Players.Player1, 44);
		Assert.Equal(Bases(Speed.Fast, Speed.Average, Speed.Slow), Runners(Players.Player2));
		Assert.Equal(0, Score(Players.Player2));
		NoErrors();

		// Knuckleball: the single is cancelled, the home run becomes a triple and the double a single.
		NewGame(() => { SetHand(Players.Player1, 57, 41); SetThreats(Players.Player2, (Speed.Average, Hit.Single), (Speed.Fast, Hit.HomeRun), (Speed.Fast, Hit.Double)); });
		Play(Players.Player1, 57);
		Assert.Equal(1, game.player1CancelledHits);
		Assert.Equal(1, Score(Players.Player2));
		Assert.Equal(Bases(Speed.Fast, null, null), Runners(Players.Player2));
		NoErrors();

		// Hold (while losing), Closer (while winning) and Slider (two other Cyborgs in the discards) cancel every hit.
		foreach (var (card, stage) in new (int, Action)[] { (139, () => SetScores(0, 2)), (141, () => SetScores(2, 0)), (137, () => SetDiscards(Players.Player1, 44, 40)) })
		{
			NewGame(() => { SetHand(Players.Player1, card, 41); stage(); SetThreats(Players.Player2, (Speed.Average, Hit.Single), (Speed.Fast, Hit.HomeRun)); });
			int runs = Score(Players.Player2);
			Play(Players.Player1, card);
			Assert.Equal(2, game.player1CancelledHits);
			Assert.Equal(runs, Score(Players.Player2));
			Assert.Equal(Bases(null, null, null), Runners(Players.Player2));
			NoErrors();
		}

		// Robot glove: a free agent is dealt for the Robot check; it passes, the strongest hit is cancelled.
		NewGame(() => { SetHand(Players.Player1, 143, 41); SetDiscards(Players.Player2, 46); NextFreeAgents(89); SetThreats(Players.Player2, (Speed.Average, Hit.Single), (Speed.Fast, Hit.HomeRun)); });
		int freeAgents = FreeAgents.cardCount;
		Play(Players.Player1, 143);
		Assert.Equal(freeAgents - 1, FreeAgents.cardCount);
		Assert.Empty(Ids(Obj("player2ReplaceGamble")));
		Assert.Equal(1, game.player1CancelledHits);
		Assert.Equal(0, Score(Players.Player2));
		Assert.Equal(Bases(Speed.Average, null, null), Runners(Players.Player2));
		NoErrors();
	}

	[Fact]
	public void SliderPlayedAsTheVisitorsSaveCountsTheLastDiscardToo()
	{
		// Both hands down to one card; the visitor's last one (a Cyborg) goes on another Cyborg in the discards.
		NewGame(() =>
		{
			SetHand(Players.Player1, 40); SetHand(Players.Player2, 52); SetDiscards(Players.Player1, 44);
			var onDeck = Obj("player1OnDeckCard").GetComponent<OnDeckController>();
			onDeck.DeleteAllCards();
			onDeck.AddCard(137);
		});
		Play(Players.Player1, 40);
		PassDevice();
		Play(Players.Player2, 52);
		Do("click Continue");
		Assert.Equal(GameControlScript.GameStates.VisitorSave, game.gameState);
		Assert.Equal(new[] { Hit.Single, Hit.Single }, Threats(Players.Player2));

		// The slider goes from on deck to the dugout, not onto the discards: both Cyborgs there count.
		Do("drag player1OnDeckCard.1 player1Dugout");
		Assert.Equal(137, Obj("player1Dugout").GetComponent<DugoutController>().GetTopCard().GetComponent<DugoutCardController>().cardId);
		Assert.Equal(2, game.player1CancelledHits);
		Assert.Equal(0, Score(Players.Player2));
		Assert.Equal(Bases(null, null, null), Runners(Players.Player2));
		NoErrors();
	}

	[Fact]
	public void PickoffAndDoublePlayRemoveTheOpponentsRunners()
	{
		// Pickoff 2 of any speed: third, then second.
		NewGame(() => { SetHand(Players.Player1, 50, 41); SetRunners(Players.Player2, Speed.Fast, Speed.Slow, Speed.Average); });
		Play(Players.Player1, 50);
		Assert.Equal(Bases(Speed.Fast, null, null), Runners(Players.Player2));
		NoErrors();

		// Double play: two runners, never a fast one.
		NewGame(() => { SetHand(Players.Player1, 61, 41); SetRunners(Players.Player2, Speed.Slow, Speed.Fast, Speed.Average); });
		Play(Players.Player1, 61);
		Assert.Equal(Bases(null, Speed.Fast, null), Runners(Players.Player2));
		NoErrors();
	}

	[Fact]
	public void KillCyborgAndBeanBallReplaceTheBatterFromTheMinors()
	{
		// Kill cyborg: the opponent's last player is a Cyborg and the Robot check passes; the threats are cancelled,
		// the player leaves the game and the opponent picks a replacement from its minors in the selection panel.
		NewGame(() => { SetHand(Players.Player1, 181, 41); SetDiscards(Players.Player2, 46, 47); SetMinors(Players.Player2, 52, 53, 55); NextFreeAgents(89);
			SetThreats(Players.Player2, (Speed.Average, Hit.Single), (Speed.Fast, Hit.HomeRun)); });
		Play(Players.Player1, 181);
		Assert.True(Obj("selectionDialog").activeInHierarchy);
		Assert.Contains("cardCountTxt: Card 1 of 3", Screen());
		Do("click >", "click Select");
		Assert.Equal(new[] { 46, 53 }, Discards(Players.Player2).GetCards());
		Assert.Equal(new[] { 52, 55 }, Ids(Obj("player2Minors")).OrderBy(id => id));
		Assert.Equal(2, game.player1CancelledHits);
		Assert.Equal(0, Score(Players.Player2));
		Assert.Equal(-2 + 1, game.player2BuyPoints);   // the killed player's value (2) out, the replacement's (1) in
		NoErrors();

		// Bean ball: the check is of the last player's own type (a Robot here).
		NewGame(() => { SetHand(Players.Player1, 184, 41); SetDiscards(Players.Player2, 46); SetMinors(Players.Player2, 52, 53, 55); NextFreeAgents(89);
			SetThreats(Players.Player2, (Speed.Average, Hit.Single), (Speed.Fast, Hit.HomeRun)); });
		Play(Players.Player1, 184);
		Do("click Select");
		Assert.Equal(new[] { 52 }, Discards(Players.Player2).GetCards());
		Assert.Equal(new[] { 53, 55 }, Ids(Obj("player2Minors")).OrderBy(id => id));
		Assert.Equal(2, game.player1CancelledHits);
		Assert.Equal(Bases(null, null, null), Runners(Players.Player2));
		Assert.Equal(-2 + 1, game.player2BuyPoints);
		NoErrors();
	}

	[Fact]
	public void OffensiveActionsMoveTheOwnRunners()
	{
		// Stolen base (Average, Fast): the average runner on third steals home; the slow one on second blocks first.
		NewGame(() => { SetHand(Players.Player1, 30, 41); SetRunners(Players.Player1, Speed.Fast, Speed.Slow, Speed.Average); });
		Play(Players.Player1, 30);
		Assert.Equal(1, Score(Players.Player1));
		Assert.Equal(Bases(Speed.Fast, Speed.Slow, null), Runners(Players.Player1));
		Assert.Equal(new[] { Hit.Double }, Threats(Players.Player1));
		NoErrors();

		// Clutch double: with a runner in scoring position everyone on base scores and the batter stands on second.
		NewGame(() => { SetHand(Players.Player1, 23, 41); SetRunners(Players.Player1, Speed.Slow, null, Speed.Slow); });
		Play(Players.Player1, 23);
		Assert.Equal(2, Score(Players.Player1));
		Assert.Equal(Bases(null, Speed.Average, null), Runners(Players.Player1));
		NoErrors();

		// Wild pitch, against a Cyborg: every runner moves up a base.
		NewGame(() => { SetHand(Players.Player1, 197, 41); SetDiscards(Players.Player2, 47); SetRunners(Players.Player1, Speed.Slow, null, Speed.Slow); });
		Play(Players.Player1, 197);
		Assert.Equal(1, Score(Players.Player1));
		Assert.Equal(Bases(null, Speed.Slow, null), Runners(Players.Player1));
		NoErrors();

		// Quick eye, against a Cyborg: a home run at once.
		NewGame(() => { SetHand(Players.Player1, 100, 41); SetDiscards(Players.Player2, 47); SetRunners(Players.Player1, Speed.Slow, null, null); });
		Play(Players.Player1, 100);
		Assert.Equal(2, Score(Players.Player1));
		Assert.Equal(Bases(null, null, null), Runners(Players.Player1));
		Assert.Equal(new[] { Hit.Single, Hit.Single }, Threats(Players.Player1));
		NoErrors();

		// Leadoff, played from a full hand: its single is hit at once.
		NewGame(() => SetHand(Players.Player1, 26, 41, 42, 43, 44, 45));
		Play(Players.Player1, 26);
		Assert.Equal(Bases(Speed.Fast, null, null), Runners(Players.Player1));
		Assert.Equal(new[] { Hit.Single }, Threats(Players.Player1));
		NoErrors();
	}

	[Fact]
	public void TeamworkAndRallyAddHitsNowOrToTheNextBatters()
	{
		// Teamwork for each: a single per Natural already in the discards (two here).
		NewGame(() => { SetHand(Players.Player1, 156, 41); SetDiscards(Players.Player1, 42, 44, 43); SetRunners(Players.Player1, null, Speed.Slow, null); });
		Play(Players.Player1, 156);
		Assert.Equal(1, Score(Players.Player1));
		Assert.Equal(Bases(Speed.Average, Speed.Average, null), Runners(Players.Player1));
		NoErrors();

		// Teamwork threshold (two Naturals): one double.
		NewGame(() => { SetHand(Players.Player1, 152, 41); SetDiscards(Players.Player1, 42, 44, 43); SetRunners(Players.Player1, Speed.Slow, null, null); });
		Play(Players.Player1, 152);
		Assert.Equal(Bases(null, Speed.Average, Speed.Slow), Runners(Players.Player1));
		NoErrors();

		// Rally, while losing: its hits at once.
		NewGame(() => { SetHand(Players.Player1, 138, 41); SetScores(0, 2); SetRunners(Players.Player1, Speed.Slow, null, null); });
		Play(Players.Player1, 138);
		Assert.Equal(Bases(Speed.Average, Speed.Average, Speed.Slow), Runners(Players.Player1));
		NoErrors();

		// Teamwork next, rally next and rally to all: the hits go to the next batter (Natural for teamwork), after the opponent's turn.
		foreach (var (card, next, threats) in new[] { (142, 42, new[] { Hit.Single, Hit.Single }), (140, 46, new[] { Hit.Single, Hit.Double }), (204, 46, new[] { Hit.Single, Hit.Single }) })
		{
			NewGame(() => { SetHand(Players.Player1, card, next, 41); SetScores(0, 2); SetHand(Players.Player2, 46, 52); });
			Play(Players.Player1, card);
			PassDevice();
			Play(Players.Player2, 46);
			PassDevice();
			Play(Players.Player1, next);
			Assert.Equal(threats, Threats(Players.Player1));
			NoErrors();
		}
		// ...and rally to all goes on: the batter after gets its hit too.
		PassDevice();
		Play(Players.Player2, 52);
		PassDevice();
		Play(Players.Player1, 41);
		Assert.Equal(new[] { Hit.Single, Hit.Single }, Threats(Players.Player1));
		NoErrors();
	}

	[Fact]
	public void ErrorAndContactProtectTheThreatsFromTheOpponentsGlove()
	{
		// Error: the glove needs a Natural check; a Robot is dealt, the check fails and the single stands.
		NewGame(() => { SetHand(Players.Player1, 199, 41); SetHand(Players.Player2, 42, 52); });
		Play(Players.Player1, 199);
		Assert.True(HomePlate(Players.Player1).pawns[0].GetComponent<PawnController>().protectedByError);
		PassDevice();
		NextFreeAgents(89);
		int freeAgents = FreeAgents.cardCount;
		Play(Players.Player2, 42);
		Assert.Equal(freeAgents - 1, FreeAgents.cardCount);
		Assert.Equal(0, game.player2CancelledHits);
		Assert.Equal(Bases(Speed.Fast, null, null), Runners(Players.Player1));
		NoErrors();

		// Contact: the glove only makes the double a single.
		NewGame(() => { SetHand(Players.Player1, 208, 41); SetHand(Players.Player2, 42, 52); });
		Play(Players.Player1, 208);
		Assert.True(HomePlate(Players.Player1).pawns[1].GetComponent<PawnController>().protectedByContact);
		PassDevice();
		Play(Players.Player2, 42);
		Assert.Equal(Bases(Speed.Slow, Speed.Slow, null), Runners(Players.Player1));
		Assert.Equal(0, Score(Players.Player1));
		NoErrors();
	}

	[Fact]
	public void GamblerAndReplacePlayTheNextFreeAgent()
	{
		// Gambler: the threats are the next free agent's, at the gambler's speed.
		NewGame(() => { SetHand(Players.Player1, 166, 41); NextFreeAgents(97); });
		Play(Players.Player1, 166);
		Assert.Equal(new[] { Hit.Single, Hit.Double, Hit.Double }, Threats(Players.Player1));
		Assert.All(HomePlate(Players.Player1).pawns.Take(3), p => Assert.Equal(Speed.Average, p.GetComponent<PawnController>().playerSpeed));
		Assert.Empty(Ids(Obj("player1ReplaceGamble")));
		NoErrors();

		// Replace: the next free agent takes the card's place in the discards and plays its action (a quick-eye
		// single against the Cyborg), its threats (none) and its value (1, not the replaced card's 2).
		NewGame(() => { SetHand(Players.Player1, 157, 41); NextFreeAgents(196); SetDiscards(Players.Player2, 47); SetRunners(Players.Player1, null, null, Speed.Slow); });
		Play(Players.Player1, 157);
		Assert.Equal(new[] { 196 }, Discards(Players.Player1).GetCards());
		Assert.Equal(1, Score(Players.Player1));
		Assert.Equal(Bases(Speed.Average, null, null), Runners(Players.Player1));
		Assert.Empty(Threats(Players.Player1));
		PassDevice();
		Assert.Equal(1, game.player1BuyPoints);
		NoErrors();
	}

	[Fact]
	public void CloningPlaysTheActionChosenInTheCloneSelector()
	{
		NewGame(() => { SetHand(Players.Player1, 163, 41); SetDiscards(Players.Player1, 100, 42, 30); SetDiscards(Players.Player2, 47); SetRunners(Players.Player1, Speed.Slow, null, Speed.Average); });
		Play(Players.Player1, 163);
		// The useful actions in the discards are offered (the glove has nothing to cancel).
		Assert.Contains("[Big Mo Quick Eye: Home Run] (cloneButton1)", Screen());
		Assert.Contains(Screen(), l => l.StartsWith("[Birch Holtam Stolen Base") && l.EndsWith("(cloneButton2)"));
		Assert.DoesNotContain(Screen(), l => l.Contains("(cloneButton3)"));
		Do("click cloneButton1");
		Assert.False(Obj("cloneSelector").activeSelf);
		Assert.Equal(3, Score(Players.Player1));
		Assert.Equal(Bases(null, null, null), Runners(Players.Player1));
		Assert.Empty(Ids(Obj("player1Clone")));
		Assert.Equal(new[] { 100, 42, 30, 163 }, Discards(Players.Player1).GetCards());
		Assert.Equal(new[] { Hit.Single }, Threats(Players.Player1));
		NoErrors();
	}
}
