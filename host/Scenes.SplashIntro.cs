// Scene "SplashIntro", the main menu: the menu and its toolbar, the game set-up (players, game type, teams,
// difficulty, preseason, the mode help, the board game panel), the expansion choice, the settings, and
// the camera that moves between them, the sounds and the settings carried into the game.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>
	/// Every object is made first and the references are wired at the end, because the Get calls
	/// below find objects by name and each must already exist. LinkByName runs after the explicit
	/// links.
	/// </summary>
	public static void SplashIntro()
	{
		GameObject cam = Make("mainCamera", null, typeof(Camera), typeof(MainMenuCameraController));
		cam.tag = "MainCamera";
		// The menu sits at the origin, the set-up at y -800 and the settings at x 800. The camera
		// starts 939.7 units in front of the menu, and the three panels handed to it at the end
		// are the places it moves between.
		cam.transform.position = new Vector3(0, 0, -939.7f);
		var camera = cam.GetComponent<MainMenuCameraController>();
		camera.positionSpeed = 1600f;
		camera.targetAspect = 16f / 9f;
		Make("audioSource", null, typeof(AudioSource), typeof(Audio));
		GameObject gameSettings = Make("GameSettings", null, typeof(GameSettings));   // the game scene finds it by this name
		GameObject ui = Make("menu", null, typeof(MainMenu), typeof(Configure));
		var menu = ui.GetComponent<MainMenu>();
		var configure = ui.GetComponent<Configure>();

		// The main menu and its toolbar, shown by MainMenu.Start.
		GameObject main = Hidden("mainMenuUI", ui), toolbar = Hidden("mainMenuToolbarUI", ui);
		// The plain Button takes a handler method directly. The generic Button<T> also adds a T
		// component to the button and gets its handler by passing that component to the selector,
		// so b.ButtonPressed is the new component's own method.
		Button("startButton", main, "Start", menu.StartBtn);
		Button<ResumeButton>("resumeButton", main, "Resume", b => b.ButtonPressed);
		Button<RulebookButton>("rulebookButton", main, "Rulebook", b => b.ButtonPressed);
		Button<StartTutorialButton>("beginTutorialButton", main, "Tutorial", b => b.ButtonPressed);
		Button("settingsButton", toolbar, "Settings", menu.SettingsBtn);
		Button("creditsButton", toolbar, "Credits", menu.CreditsBtn);
		Button("addOnsButton", toolbar, "Add-ons", menu.AddOnsBtn);

		// The game set-up, below the menu: the camera moves down to it.
		GameObject config = Hidden("configureUI", ui);
		config.transform.position = new Vector3(0, -800, 0);
		GameObject panel = Make("configurePanel", Make("configureOuterPanel", config));
		Label("headerText", panel, "New Game");
		Label("numPlayersLabel", panel, "Number of players");
		Button<NumPlayersButton>("numPlayersButton", panel, "1", b => b.ButtonPushed);
		Label("gameTypeLabel", panel, "Game type");
		Button<GameTypeButton>("gameTypeButton", panel, "vs AI", b => b.ButtonPushed);
		// Kept because each mode help panel made below closes through this button's
		// ExitButtonPressed.
		var help = Button<WhatIsThisButton>("whatIsGameTypeButton", panel, "What is this?", b => b.ButtonPressed).GetComponent<WhatIsThisButton>();
		Picker<TeamButton>(Make("player1Area", panel), "player1TeamLabel", "Player 1 team", "player1TeamButton", b => b.IncrementButtonPressed, b => b.DecrementButtonPressed);
		// Made hidden, unlike player1Area. The two team buttons are linked to each other near the
		// end.
		Picker<TeamButton>(Hidden("player2Area", panel), "player2TeamLabel", "Player 2 team", "player2TeamButton", b => b.IncrementButtonPressed, b => b.DecrementButtonPressed);
		Picker<NumBuyRoundsButton>(Make("numBuyRoundsArea", panel), "difficultyLabel", "Difficulty", "numBuyRoundsButton", b => b.IncrementButtonPressed, b => b.DecrementButtonPressed);
		Label("skipPreseasonToggleText", Make("skipPreseasonToggle", panel, typeof(Toggle)), "Skip preseason");
		Button<StartButton>("configStartButton", panel, "Start", b => b.ButtonPressed);
		GameObject buy = Make("buyBoardgamePanel", config);
		// Kept so that the board game dialog's Close button can call
		// CloseBoardgameInfoButtonPressed on it.
		var info = Button<BoardgameInfoButton>("boardgameInfoButton", buy, "Board game", b => b.ButtonPressed).GetComponent<BoardgameInfoButton>();
		Button<BuyBoardgameButton>("buyBoardgameButton", buy, "Buy the board game", b => b.ButtonPressed);
		GameObject boardGame = Hidden("boardGameInfoDialog", config);
		Button<VisitBoardgameButton>("visitBoardgameButton", boardGame, "Visit website", b => b.ButtonPressed);
		Button("closeBoardgameInfoButton", boardGame, "Close", info.CloseBoardgameInfoButtonPressed);
		// Each help panel's children take its name plus a suffix: soloAIGameHelp gets
		// soloAIGameHelpText and soloAIGameHelpClose.
		foreach (var (name, text) in new[] {
			("soloAIGameHelp", "vs AI: you play one team, the computer plays the other; the difficulty sets how well it plays."),
			("soloStandardGameHelp", "Standard: the solo game against the All Stars; the difficulty sets how many buy rounds you get."),
			("hotSeatGameHelp", "Hotseat: two players share this device and pass it between turns."),
			("networkGameHelp", "Online: play another player over the internet.") })
		{
			GameObject h = Hidden(name, config);
			Label(name + "Text", h, text);
			Button(name + "Close", h, "Close", help.ExitButtonPressed);
		}
		Button("returnToMainMenuButton", Hidden("configureToolbarUI", ui), "Main Menu", configure.MainMenuBtn);

		// The expansion choice, after the set-up's Start.
		GameObject dialog = Make("selectExpansionsDialog", Hidden("selectExpansionsPanel", ui, typeof(SelectExpansionPanel)));
		Label("dialogHeaderTxt", dialog, "Play with these expansions");
		// i runs from 1 to 5 inclusive, giving expansion1Panel to expansion5Panel; every button
		// starts labelled Disabled.
		for (int i = 1; i <= 5; i++)
		{
			GameObject row = Make($"expansion{i}Panel", dialog);
			Label($"expansion{i}Txt", row, $"Expansion {i}");
			Button<ExpansionEnabledButton>($"expansion{i}Button", row, "Disabled", b => b.ButtonPressed);
		}
		Button<ExpansionPanelStartButton>("expansionPanelStartButton", dialog, "Start", b => b.ButtonPressed);

		// The settings, beside the menu.
		GameObject settingsUI = Hidden("settingsUI", ui, typeof(Settings));
		settingsUI.transform.position = new Vector3(800, 0, 0);
		var settings = settingsUI.GetComponent<Settings>();
		var volume = Make("audioVolumeSlider", settingsUI, typeof(Slider), typeof(SoundVolumeSlider));
		volume.GetComponent<Slider>().value = 1f;
		// The listener ignores the new value v and calls ValueChanged with no argument. The value
		// 1 set above is the top of a default Slider's 0 to 1 range.
		volume.GetComponent<Slider>().onValueChanged.AddListener(v => volume.GetComponent<SoundVolumeSlider>().ValueChanged());
		Label("fastAnimationToggleText", Make("fastAnimationToggle", settingsUI, typeof(Toggle)), "Fast animations");
		Make("onlineHandleText", settingsUI, typeof(InputField));
		Label("onlineStatsText", settingsUI);
		Button("clearOnlineStatsButton", settingsUI, "Clear record", settings.ClearOnlineStatsButtonPressed);
		Button<RateAppButton>("rateAppButton", settingsUI, "Rate this app", b => b.ButtonPressed);
		Button("settingsMainMenuButton", Hidden("settingsToolbarUI", ui), "Main Menu", settings.MainMenuBtn);

		Label("pleaseWaitText", Hidden("pleaseWaitDialog", ui, typeof(WaitPanel)), "Please wait...");

		camera.mainMenu = main;
		camera.config = config;
		camera.settings = settingsUI;
		// Found by the button's name with Text appended, so this relies on Button naming its label
		// that way.
		menu.tutorialButtonText = Get("beginTutorialButtonText");
		configure.difficultyButton = Get("numBuyRoundsButton");
		configure.skipSeasonButton = Get("skipPreseasonToggle");
		configure.startButton = Get("configStartButton");
		// The link is set in both directions; setting only one would leave the other button's
		// otherTeamButton unset.
		Get("player1TeamButton").GetComponent<TeamButton>().otherTeamButton = Get("player2TeamButton");
		Get("player2TeamButton").GetComponent<TeamButton>().otherTeamButton = Get("player1TeamButton");
		var start = Get("configStartButton").GetComponent<StartButton>();
		// The chained assignment gives StartButton and ResumeButton the same GameSettings object.
		start.gameSettings = Get("resumeButton").GetComponent<ResumeButton>().gameSettings = gameSettings;
		start.configDialog = config;
		start.expansionSelectionDialog = Get("selectExpansionsPanel");
		Get("selectExpansionsPanel").GetComponent<SelectExpansionPanel>().startButton = Get("expansionPanelStartButton");
		// Called last, once all objects and the explicit links above are in place.
		LinkByName();
	}

	/// <summary>A value that a click on it steps forward, with its label before it and a "&lt;" button after it that steps it back.</summary>
	static void Picker<T>(GameObject area, string labelName, string label, string name, Func<T, UnityAction> next, Func<T, UnityAction> back) where T : Component
	{
		Label(labelName, area, label);
		// The forward button carries the T component, and its text starts empty.
		T script = Button(name, area, "", next).GetComponent<T>();
		// The back button's name replaces Button with Back, so player1TeamButton gives
		// player1TeamBack. It has no T of its own; it calls back on the forward button's script at
		// each click.
		SceneKit.Button(name.Replace("Button", "Back"), area, "<", () => back(script)());
	}
}
