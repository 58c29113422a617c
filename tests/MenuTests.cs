// The main menu (scene "SplashIntro") as a user drives it: the menu and its music, the game set-up up to
// the launch, the settings kept across runs, and the buttons that lead to other scenes and addresses.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	readonly List<string> asked = new List<string>();

	/// <summary>The menu, noting the scenes it asks for: "GamePlay" is not built, every other one leads back to the menu.</summary>
	void StartMenu()
	{
		Start();
		Runtime.SceneBuilder = name => { asked.Add(name); return name == "GamePlay" ? null : Scenes.SplashIntro; };
	}

	static bool Shown(string name) => Obj(name).activeInHierarchy;

	[Fact]
	public void MenuShowsAndPlaysTheIntroMusicOnlyTheFirstTime()
	{
		typeof(MainMenu).GetField("loadCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);   // a fresh program
		AudioSource.Played.Clear();
		Start();
		Runtime.LoadScene("SplashIntro");   // back to the menu from another scene
		Runtime.RunUntilIdle();
		Assert.Contains("[Start] (startButton)", Screen());
		Assert.Single(AudioSource.Played, "introMusic");
	}

	[Fact]
	public void SetUpChoicesReachGameSettingsThroughTheExpansionChoice()
	{
		PlayerPrefs.SetInt(Purchaser.expansion1, 1);
		PlayerPrefs.SetInt(Purchaser.expansion3, 1);
		StartMenu();
		Do("click Start", "click \"vs AI\"", "click Normal");
		Assert.Equal(NumBuyRoundsButton.Difficulty.Hard, Find<NumBuyRoundsButton>().difficulty);   // Standard counts toward Very Hard
		Assert.False(Shown("skipPreseasonToggle"));
		Do("click 1", "click 2", "click 1");   // two players (Online), one, two again
		Assert.False(Shown("player1Area") || Shown("player2Area") || Shown("numBuyRoundsArea") || Shown("skipPreseasonToggle"));
		Do("click Online", "click Boston", "click player2TeamBack", "click \"Skip preseason\"", "click \"What is this?\"");
		Assert.True(Shown("hotSeatGameHelp"));
		Do("click Close", "click Start", "click expansion3Button", "click Start");
		GameSettings s = GameSettings.instance;
		Assert.Equal((2, GameTypeButton.GameTypes.Hotseat, CardController.Teams.NewYork, CardController.Teams.Boston, 6, true),
			(s.numPlayers, s.gameType, s.player1team, s.player2team, s.numBuyRounds, s.skipPreseason));
		Assert.Equal(new[] { true, false, false, false, false }, new[] { s.expansion1Used, s.expansion2Used, s.expansion3Used, s.expansion4Used, s.expansion5Used });
		Assert.Equal(new[] { "GamePlay" }, asked);
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void SettingsAreSavedOnLeavingAndReadBackAfterARestart()
	{
		PlayerPrefs.SetInt("onLineWins", 3);
		Start();
		Do("click Settings", "slide audioVolumeSlider 0.4", "click \"Fast animations\"", "type onlineHandleText Slugger", "click \"Clear record\"", "click \"Main Menu\"");
		Restart();
		Do("click Settings");
		Assert.Equal(new[] { "audioVolumeSlider = 0.4", "[x] fastAnimationToggle Fast animations", "onlineHandleText: \"Slugger\"", "onlineStatsText: Current Record (0 - 0)" },
			Screen().Take(4));
		Assert.Equal(0.4f, Find<AudioSource>().volume, 4);
	}

	[Fact]
	public void MenuButtonsAskForTheirScenesAndAddressesAndResumeNeedsASavedGame()
	{
		StartMenu();
		Assert.Contains("[Resume] (resumeButton, disabled)", Screen());
		PlayerPrefs.SetInt("preGameBuyRounds", 2);   // a saved game, found when the menu is shown again
		Do("click Credits", "click Add-ons", "click Rulebook", "click Tutorial", "click Settings", "click \"Rate this app\"", "click \"Main Menu\"",
			"click Start", "click \"Board game\"", "click \"Visit website\"", "click \"Buy the board game\"", "click \"Main Menu\"", "click Resume");
		Assert.Equal(new[] { "Credits", "AddOns", "UserManual", "Tutorial", "GamePlay" }, asked);
		Assert.Equal(GameSettings.LaunchTypes.Resume, GameSettings.instance.launchType);
		Assert.Equal(3, Output.Count(l => l.StartsWith("[open url] ")));
	}
}
