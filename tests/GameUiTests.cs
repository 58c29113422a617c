// The game's own screens as a user reaches them in a vs-AI game: the quit dialog, the other team's board and the
// free agents, a card's close-up, the settings and the rulebook from them; then the AI's choices in the positions
// that the project's AI test panel stages.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameUiTests : SceneTest
{
	/// <summary>A new vs-AI game from the menu, with the set-up's defaults (and the expansions given, bought and played with).</summary>
	void StartVsAI(params string[] expansions)
	{
		foreach (string e in expansions) PlayerPrefs.SetInt(e, 1);
		Start();
		Do("click Start", "click configStartButton", "click expansionPanelStartButton");
	}

	static int[] HandIds(string hand) => Obj(hand).GetComponentsInChildren<HandCardController>().Select(c => c.cardId).ToArray();

	[Fact]
	public void QuitDialogNoReturnsToTheGameYesToTheMenuWithTheGameSaved()
	{
		for (int i = 1; i <= 6; i++) PlayerPrefs.SetInt($"tutorial{i}Done", 1);   // every course finished, kept by each save
		StartVsAI();
		var board = Commands.Board().ToList();   // the game, both boards and the free agents as "show" lists them
		Do("click Quit");
		Assert.Contains("quitGameDialogText: Quit this game?", Screen());
		Do("click No");
		Assert.DoesNotContain("quitGameDialogText: Quit this game?", Screen());
		Assert.Contains("[Quit] (gameQuitButton)", Screen());
		Do("click Quit", "click Yes");
		Assert.Equal("SplashIntro", SceneManager.GetActiveScene().name);
		Assert.Contains("[Resume] (resumeButton)", Screen());
		Assert.All(Enumerable.Range(1, 6), i => Assert.Equal(1, PlayerPrefs.GetInt($"tutorial{i}Done")));
		Do("click Resume");
		Assert.Equal(board, Commands.Board());
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void MenuShowsTheOtherTeamsBoardAndTheFreeAgentsAndBack()
	{
		StartVsAI();
		Transform camera = Obj("mainCamera").transform;
		Do("click \"Other team\"");
		Assert.Contains("view: Player2's board", Screen());
		Assert.Equal(Obj("player2Board").transform.position.x - 1, camera.position.x, 3);
		Do("click \"Other team\"");
		Assert.Contains("view: Player1's board", Screen());
		Do("click \"Free agents\"");
		Assert.Contains("view: FreeAgent", Screen());
		Assert.Equal(Obj("freeAgentBoard").transform.position.x + 1, camera.position.x, 3);
		Assert.DoesNotContain("[Other team] (otherTeamButton)", Screen());
		Do("click Team");
		Assert.Contains("view: Player1's board", Screen());
		Assert.Equal(Obj("player1Board").transform.position.x - 1, camera.position.x, 3);
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void HoldingACardShowsItsCloseUpThatPagesThroughTheHand()
	{
		StartVsAI();
		int[] hand = HandIds("player1Hand");
		ZoomCardController shown() => Obj("zoom.1").GetComponent<ZoomCardController>();
		Do("hold player1Hand.3");
		Assert.Equal((hand[2], true), (shown().cardId, shown().isFaceUp));
		Assert.Contains($"cardCountTxt: Card 3 of {hand.Length}", Screen());
		Do("click >");
		Assert.Equal(hand[3], shown().cardId);
		Assert.Contains($"cardCountTxt: Card 4 of {hand.Length}", Screen());
		Do("click <", "click <");
		Assert.Equal(hand[1], shown().cardId);
		Do("click Close");
		Assert.False(Obj("zoom").activeSelf);
		Assert.Contains("view: Player1's board", Screen());
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void SettingsVolumeAndFastAnimationsApplyOnReturnToTheGame()
	{
		StartVsAI();
		var pawn = Obj("player1TeamFirstBasePawn").GetComponent<ObjectAnimator>();
		var aiCard = Obj("player2Hand.1").GetComponent<ObjectAnimator>();
		Assert.Equal((30f, 100f), (pawn.positionSpeed, aiCard.positionSpeed));
		Do("click Settings");
		Assert.Contains("view: Settings", Screen());
		Do("slide audioVolumeSlider 0.3", "click \"Fast animations\"", "click \"Return to game\"");
		Assert.Contains("view: Player1's board", Screen());
		Assert.Equal(0.3f, Find<AudioSource>().volume, 4);
		Assert.Equal((300f, 1000f), (pawn.positionSpeed, aiCard.positionSpeed));
		Do("click Quit", "click Yes", "click Resume");   // the game started again reads the saved setting
		Assert.Equal(300f, Obj("player1TeamFirstBasePawn").GetComponent<ObjectAnimator>().positionSpeed);
		Do("click Settings");
		Assert.Equal(new[] { "audioVolumeSlider = 0.3", "[x] fastAnimationToggle Fast animations" }, Screen().Where(l => l.StartsWith("audio") || l.Contains("fastAnimationToggle")));
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void RulebookFromTheSettingsShowsItsFirstPageAndReturns()
	{
		StartVsAI();
		var camera = Obj("mainCamera").GetComponent<Camera>();
		Do("click Settings", "click Rulebook");
		Assert.Contains("view: rulebook, page1", Screen());
		Assert.Equal(23.7f, camera.orthographicSize);
		Assert.DoesNotContain("[Return to game] (returnToGameButton)", Screen());
		Do("click \"Return to settings\"");
		Assert.Contains("view: Settings", Screen());
		Assert.Equal(10f, camera.orthographicSize);
		Do("click \"Return to game\"");
		Assert.Contains("view: Player1's board", Screen());
		Assert.Empty(Runtime.Errors);
	}

	/// <summary>Each AITest stages its own position (the panel shown as AI_TEST_PANEL asks): its button clears the boards, sets up, asks the AI and marks the answer.</summary>
	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)]
	[InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(10)] [InlineData(11)] [InlineData(12)]
	public void AITestPanelCheckPasses(int test)
	{
		Environment.SetEnvironmentVariable("AI_TEST_PANEL", "1");
		StartVsAI(Purchaser.expansion1, Purchaser.expansion2);
		Do($"click aiTest{test}Button");
		Transform row = Obj("aiTest" + test).transform;
		Assert.Empty(Runtime.Errors);
		Assert.True(row.Find("greenCheck").gameObject.activeSelf, $"AI test {test} failed");
	}
}
