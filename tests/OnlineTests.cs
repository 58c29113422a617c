// Online play between two copies of the program on this machine: the one run here, and the built host started as a
// process of its own (the other device), with its own prefs and this test's own matchmaker folder, typed into as its
// user would. Hosting and finding games, the pairing and a series played to its end, chat, quitting, a copy that ends
// and a dropped client that reconnects.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using States = GameControlScript.GameStates;

public class OnlineTests : SceneTest, IDisposable
{
	readonly string matches = Path.Combine(Path.GetTempPath(), "matches-" + Guid.NewGuid().ToString("N"));
	readonly OtherCopy other;

	public OnlineTests()
	{
		Environment.SetEnvironmentVariable("UNITY_MATCHES_DIR", matches);
		other = new OtherCopy(matches);
	}

	void IDisposable.Dispose()
	{
		other.Dispose();
		Runtime.Reset();
		Environment.SetEnvironmentVariable("UNITY_MATCHES_DIR", null);
		if (Directory.Exists(matches)) Directory.Delete(matches, true);
		Dispose();
	}

	/// <summary>The other device: a second copy of the program, the built host as a process of its own, started at its first command.</summary>
	sealed class OtherCopy : IDisposable
	{
		readonly string matches;
		readonly List<string> output = new List<string>();
		readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
		Process process;

		public OtherCopy(string matches) => this.matches = matches;

		/// <summary>Prefs it finds saved when it starts (a key and an int value each).</summary>
		public void Saved(params (string key, int value)[] prefs)
		{
			Directory.CreateDirectory(this.prefs);
			File.WriteAllLines(Path.Combine(this.prefs, "prefs.txt"), prefs.Select(p => $"i\t{p.key}\t{p.value}"));
		}

		void Launch()
		{
			var start = new ProcessStartInfo("dotnet", '"' + Path.Combine(AppContext.BaseDirectory, "Host.dll") + '"') { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
			start.Environment["UNITY_PREFS_DIR"] = prefs;
			start.Environment["UNITY_MATCHES_DIR"] = matches;
			start.Environment.Remove("UNITY_DEBUG_LOG");
			process = Process.Start(start);
			process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
			process.BeginOutputReadLine();
		}

		/// <summary>Everything it printed so far.</summary>
		public List<string> Output { get { lock (output) return output.ToList(); } }

		/// <summary>Types the commands and waits until it has run them (the copy here answers it meanwhile); what it printed.</summary>
		public List<string> Do(params string[] commands)
		{
			if (process == null) Launch();
			int from = Output.Count;
			foreach (string c in commands.Append("help")) process.StandardInput.WriteLine(c);   // the echo of "help" tells that the commands before it are done
			var clock = Stopwatch.StartNew();
			List<string> lines;
			while (!(lines = Output.Skip(from).ToList()).Contains("> help"))
			{
				Assert.True(clock.Elapsed.TotalSeconds < 60, "the other copy does not answer:\n" + string.Join("\n", lines));
				if (!Program.Answer()) System.Threading.Thread.Sleep(1);
			}
			while (Program.Answer()) { }
			return lines.TakeWhile(l => l != "> help").ToList();
		}

		/// <summary>Its process ends at once, as when its window is closed.</summary>
		public void Kill()
		{
			process.Kill();
			process.WaitForExit();
		}

		public void Dispose()
		{
			if (process != null && !process.HasExited) Kill();
			if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
		}
	}

	/// <summary>Runs typed commands here as the program does: before each, the frames the online game still needs (the other copy's news).</summary>
	new void Do(params string[] commands)
	{
		foreach (string c in commands)
		{
			while (Program.Answer()) { }
			base.Do(c);
		}
	}

	static readonly string[] ToTheLobby = { "click Start", "click numPlayersButton", "click configStartButton" };

	/// <summary>This copy hosts a public game as Ace, the other copy finds it and joins as Bee, skipping the preseason as the host does.</summary>
	void HostHereJoinThere()
	{
		Start();
		Do(ToTheLobby);
		Do("click startGameButton", "click skipSeasonToggle", "click configureOkButton", "type userHandleField Ace", "click okButton");
		other.Do(ToTheLobby);
		other.Do("click findGamesButton", "click \"Ace (0-0)\"", "type userHandleField Bee", "click okButton", "click skipSeasonToggle", "click configureOkButton");
	}

	static bool Shown(string name) => Commands.Find(name) != null;

	/// <summary>What the user of player 1 or 2 does next at this screen (the first thing it offers), or null while it waits for the other side.</summary>
	static string Next(List<string> screen, int me)
	{
		string p = "player" + me;
		bool Has(string text) => screen.Any(l => l.Contains(text));
		List<string> Slots(string pattern) => screen.Select(l => Regex.Match(l, @"^\s+(" + pattern + @"\.\d+): #")).Where(m => m.Success).Select(m => m.Groups[1].Value).ToList();
		bool myTurn = screen.Any(l => Regex.IsMatch(l, $@"^game: \w+, Player{me}'s turn"));
		bool onDeck = Slots(p + "OnDeckCard").Any();
		foreach (string button in new[] { "closeUpContinueButton", "endOfGameContinueButton", "cloneButton1", "selectionDialogExitButton" })
			if (Has($"({button})")) return "click " + button;
		if (Has("(refuseVisitorSaveButton)")) return onDeck ? $"drag {p}OnDeckCard.1 {p}Dugout" : "click refuseVisitorSaveButton";
		if (Has("(refusePlacementButton)")) return $"drag {p}Hand.1 {p}OnDeckCard";
		if (Has("pinchHitter2PromptText") && myTurn) return $"drag {p}OnDeckCard.1 {p}TeamDiscards";
		if (Has("discardPinchHitterPromptText") && myTurn) return $"drag {p}OnDeckCard.1 {p}Dugout";
		if (Has("freeAgentSendToMinorsPromptText")) return $"drag {Slots("freeAgentBuyDeck")[0]} sentToMinorsDeck";
		if (Has("(doneButton)"))
		{
			int points = screen.Select(l => Regex.Match(l, @"You have (\d+) buy points")).Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value)).FirstOrDefault();
			string buy = screen.Select(l => Regex.Match(l, @"^\s+(freeAgentHand\.\d+): .*; cost (\d+),")).FirstOrDefault(m => m.Success && int.Parse(m.Groups[2].Value) <= points)?.Groups[1].Value;
			return buy != null && Has("purchased purchasedPlayerDeck: empty") ? $"drag {buy} purchasedPlayerDeck" : "click doneButton";
		}
		if (!myTurn || !screen.Any(l => Regex.IsMatch(l, @"^game: (NormalPlay|ExtraInning\w+),"))) return null;
		List<string> hand = Slots(p + "Hand"), pinch = screen.Select(l => Regex.Match(l, @"^\s+(" + p + @"Hand\.\d+): #.*pinch hitter")).Where(m => m.Success).Select(m => m.Groups[1].Value).ToList();
		return pinch.Any() && onDeck && hand.Count > 2 ? $"drag {pinch[0]} {p}Dugout" : hand.Any() ? $"drag {hand[0]} {p}TeamDiscards" : null;
	}

	[Fact]
	public void TheJoiningSidePicksItsTeamAndBothPlayASeriesToItsEndEachKeepingItsOnlineRecord()
	{
		PlayerPrefs.SetInt(Purchaser.expansion1, 1);   // both own the first expansion
		other.Saved((Purchaser.expansion1, 1));
		Start();
		Do(ToTheLobby);
		Do("click startGameButton", "click skipSeasonToggle", "click useExpansionsToggle", "click configureOkButton", "type userHandleField Ace", "click okButton");
		other.Do(ToTheLobby);
		var pairing = other.Do("click findGamesButton", "click \"Ace (0-0)\"", "type userHandleField Bee", "click okButton");
		Assert.Contains("+ titleText: Bee (0 - 0) vs. Ace (0 - 0)", pairing);   // handles, records and versions exchanged
		Assert.Contains("+ [Los Angeles] (teamButton)", pairing);   // not the host's Boston
		Assert.Contains("+ [San Francisco] (teamButton)", other.Do("click teamBackButton"));   // Boston skipped
		other.Do("click skipSeasonToggle", "click useExpansionsToggle", "click configureOkButton");
		var game = Find<GameControlScript>();
		Assert.Equal((CardController.Teams.Boston, CardController.Teams.SanFrancisco), (game.player1TeamDeck.GetComponent<DeckController>().team, game.player2TeamDeck.GetComponent<DeckController>().team));
		Assert.Equal((false, 6, States.FreeAgentBuy1), (game.preseason, game.maxBuyRounds, game.gameState));   // both skipped the preseason
		Assert.Equal((true, false), (game.useExpansion1, game.useExpansion2));   // both voted for the expansion they both own
		List<string> Board(IEnumerable<string> screen) => screen.Where(l => Regex.IsMatch(l, @"^(game|score):|^\s+(freeAgentHand|freeAgentBuyDeck|player.Minors)")).ToList();
		Assert.Equal(Board(Screen()), Board(other.Do("show")));

		// Each side acts in turn on its own screen until both have seen the end of the series.
		for (int step = 0; ; step++)
		{
			Assert.True(step < 600, "the series does not end:\n" + string.Join("\n", Screen()));
			while (Program.Answer()) { }
			string here = Next(Screen(), 1), there = here == null ? Next(other.Do("show"), 2) : null;
			if (here != null) Do(here);
			else if (there != null) other.Do(there);
			else break;
		}
		Assert.Equal(States.EndOfSeries, game.gameState);
		var series = game.seriesScoreboard1.GetComponent<SeriesScoreboard>();
		bool won = series.GetGamesWon(GameControlScript.Players.Player1) == 4;
		Assert.Equal((won ? 1 : 0, won ? 0 : 1), (PlayerPrefs.GetInt("onLineWins"), PlayerPrefs.GetInt("onLineLosses")));
		Assert.Contains($"+ onlineStatsText: Current Record ({(won ? "0 - 1" : "1 - 0")})", other.Do("click gameSettingsButton"));
		Do("click gameSettingsButton");
		Assert.Contains($"onlineStatsText: Current Record ({(won ? "1 - 0" : "0 - 1")})", Screen());

		// Along the way each side was shown what the other did, and that it waited.
		var there2 = other.Output;
		Assert.Contains("+ textArea: Waiting for opponent to play", there2);
		Assert.Contains(there2, l => l.StartsWith("+ textArea: I'm buying "));
		Assert.Contains("+ textArea: Opponent is bringing in a pinch hitter.", Output.Concat(there2));
		Assert.Contains("+ textArea: Waiting for opponent to play Visitor Save", Output.Concat(there2));
		Assert.Empty(Runtime.Errors);
		Assert.DoesNotContain(there2, l => l.StartsWith("[exception]"));
	}

	[Fact]
	public void APublicAndAPrivateGameAreFoundByTheOtherCopyAndJoinedWithThePasswordOnly()
	{
		Start();
		Do(ToTheLobby);
		Assert.Contains("textArea: Net Play Version 6", Screen());
		Do("click startGameButton", "click configureOkButton");
		Assert.Contains("userHandleDialogText: Your online name:", Screen());   // no handle stored yet
		Do("type userHandleField Ace", "click okButton");
		Assert.Contains("waitingForConnectionDialogText: Waiting for an opponent to join...", Screen());
		var list = other.Do(ToTheLobby.Append("click findGamesButton").ToArray());
		Assert.Contains("+ [Ace (0-0)] (joinButton)", list);
		Assert.DoesNotContain("+ privateGameText: Private", list);

		// Cancelled, the game is gone from the list at its next refresh; hosted again as a private game, it is listed so.
		Do("click waitingCancelButton");
		Assert.Contains("- [Ace (0-0)] (joinButton)", other.Do("wait 15"));
		Do("click privateMatchToggle");
		Assert.Contains("[Create game] (startGameButton, disabled)", Screen());
		Do("type matchPasswordTextfield secret", "click startGameButton", "click configureOkButton");
		Assert.Contains("waitingForConnectionDialogText: Waiting for an opponent to join...", Screen());   // the handle is stored now
		list = other.Do("wait 15");
		Assert.Contains("+ [Ace (0-0)] (joinButton)", list);
		Assert.Contains("+ privateGameText: Private", list);

		// A wrong password fails to join, the right one joins: the pairing starts on both sides.
		list = other.Do("click \"Ace (0-0)\"", "type passwordField wrong", "click passwordOkButton", "type userHandleField Bee", "click okButton");
		Assert.Contains(list, l => l.StartsWith("+ messageField: Could not join game."));
		list = other.Do("click joinFailOkButton", "click \"Ace (0-0)\"", "type passwordField secret", "click passwordOkButton");
		Assert.Contains("+ titleText: Bee (0 - 0) vs. Ace (0 - 0)", list);
		Assert.True(Find<MatchController>().IsReady);
		Assert.Contains("textArea: Setting Up Network Game Ace (0 - 0) vs. Bee (0 - 0)", Screen());
		Assert.False(Shown("waitingCancelButton"));

		// The other copy's process ends: this side (the host) is told that its opponent left.
		other.Kill();
		Do("wait 1");
		Assert.Contains("networkServerDisconnectDialogText: Your opponent has left the game.", Screen());
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void ChatGoesBothWaysWithTheTypingShownThenOneSideQuitsAndTheOtherSeesTheGameEnded()
	{
		HostHereJoinThere();
		Do("click Chat");
		Assert.Contains("[Chat] (freeAgentScreenNetworkChatButton, disabled)", other.Do("show"));   // the other side sees that this one types
		Do("type chatMessageField Good luck", "click sendButton");
		var there = other.Do("show");
		Assert.Contains("headerText: Message from Ace", there);
		Assert.Contains("textArea: Good luck", there);
		Assert.Contains("[Chat] (freeAgentScreenNetworkChatButton)", there);
		other.Do("click chatReplyButton");
		Assert.Contains("[Chat] (freeAgentScreenNetworkChatButton, disabled)", Screen());
		other.Do("type chatMessageField You too", "click sendButton");
		Assert.Contains("headerText: Message from Bee", Screen());
		Assert.Contains("textArea: You too", Screen());
		Do("click chatCloseButton");
		Assert.False(Shown("chatReplyButton"));

		other.Do("click Quit", "click quitYesButton");
		Assert.Contains("networkGameKilledDialogText: The game has ended.", Screen());
		Do("click gameKilledExitButton");
		Assert.Equal("SplashIntro", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void ADroppedClientRejoinsWhileTheHostHoldsTheGameButNotOnceTheHostHasEnded()
	{
		other.Do(ToTheLobby);
		other.Do("click startGameButton", "click skipSeasonToggle", "click configureOkButton", "type userHandleField Bee", "click okButton");
		Start();
		Do(ToTheLobby);
		Do("click findGamesButton", "click \"Bee (0-0)\"", "type userHandleField Ace", "click okButton", "click skipSeasonToggle", "click configureOkButton");
		Assert.True(Find<MatchController>().IsLocalPlayerClient());

		Find<NetworkGameControl>().Disconnect();   // the link drops
		Do("wait 1");
		Assert.Contains("messageField: Connection lost. Press Connect to try to reconnect to your opponent.", Screen());
		Assert.Contains("networkServerDisconnectDialogText: Your opponent has left the game.", other.Do("show"));
		Do("click reconnectRetryButton");
		Assert.Equal("Reconnected! Play ball!", Obj("networkConnectionMessageDialog").GetComponentInChildren<UnityEngine.UI.Text>(true).text);   // shown for two seconds
		Assert.DoesNotContain("networkServerDisconnectDialogText: Your opponent has left the game.", other.Do("show"));
		Assert.True(Find<MatchController>().IsReady);

		other.Kill();   // the host's process ends, and its game with it
		Do("wait 1");
		Assert.Contains("messageField: Connection lost. Press Connect to try to reconnect to your opponent.", Screen());
		Do("click reconnectRetryButton");
		Assert.Contains("messageField: Could not reconnect. Press Connect to retry.", Screen());
		Assert.Empty(Runtime.Errors);
	}
}
