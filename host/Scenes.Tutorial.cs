// Scene "Tutorial", the courses: the game's own board (as scene "GamePlay" builds it, without the online
// game and the AI checks), and over it the course list with each course's reward, the tutorial panel with
// its text and the Next and Exit buttons, the toolbar (settings, main menu), the settings' return to the
// tutorial, and the highlighters that the steps show over the board. TutorialControl lives on the game
// controller; the camera starts on the course list, beside the settings.
using System;
using System.Linq;
using UnityEngine;
using static SceneKit;

public static partial class Scenes
{
	static readonly string[] Courses = { "Basics", "Immediate Actions", "Pinch Hitting", "Visitor's Save", "Extra Innings", "Free Agents" };

	public static void Tutorial()
	{
		GameObject ui = Board();
		Get("gameController").AddComponent<TutorialControl>();
		Make("tutorialSelectionScreen").transform.position = new Vector3(150, 0, 50);
		Get("mainCamera").transform.position = new Vector3(150, 200, 50);
		Button<ReturnToTutorialButton>("returnToTutorialButton", Get("settingsToolbarUI"), "Return to tutorial", b => b.ButtonPressed);

		// The course list: a row a course, its button and its reward (shown once the course is done).
		var courses = Make("tutorial", ui, typeof(CourseButtons)).GetComponent<CourseButtons>();
		GameObject list = Make("tutorialSelectionButtons", courses.gameObject);
		courses.panels = Courses.Select((title, i) =>
		{
			GameObject row = Make($"course{i + 1}Panel", list);
			var start = (Action)Delegate.CreateDelegate(typeof(Action), courses, "StartCourse" + (i + 1));
			Button($"course{i + 1}Button", row, title, start);
			Label($"course{i + 1}Reward", row, "Completed").SetActive(false);
			return row;
		}).ToArray();
		GameObject toolbar = Make("toolbarPanel", courses.gameObject);
		Button<SettingsButton>("tutorialSettingsButton", toolbar, "Settings", b => b.ButtonPressed);
		Button<ExitButton>("mainMenuButton", toolbar, "Main Menu", b => b.ButtonPressed);

		// The tutorial panel (its dialog): the step's text, Next, and Exit to the main menu.
		GameObject panel = Hidden("tutorialPanel", courses.gameObject);
		Label("tutorialText", panel);
		Button<NextButton>("nextButton", panel, "Next", b => b.ButtonPressed);
		Button<ExitButton>("exitTutorialButton", panel, "Exit", b => b.ButtonPressed);

		// The highlighters, each over the part of the board that it marks.
		foreach (var (name, over) in new[] {
			("deckHighlighter", "player1TeamDeck"), ("inPlayHighlighter", "player1TeamDiscards"), ("dugoutHighlighter", "player1Dugout"),
			("ondeckHighlighter", "player1OnDeckCard"), ("card1ImmediateActionHighlighter", "player1TeamDiscards"), ("card2ImmediateActionHighlighter", "player1TeamDiscards"),
			("player2HomePlatePawnsHighlighter", "player2TeamHomePlatePawns"), ("player2ThreatenedHitsHighlighter", "player2TeamDiscards"),
			("player1ThreatenedHitsHighlighter", "player1TeamDiscards"), ("player1BatterThreatenedHitsHighlighter", "player1TeamDiscards"),
			("player1BatterPlayerSpeedHighlighter", "player1TeamDiscards"), ("player1HudHighlighter", "player1HudFrame"),
			("freeAgentRightArrowHighlighter", "set1RightIndicator"), ("freeAgentLeftArrowHighlighter", "set2LeftIndicator"),
			("buyFreeAgentSlotHighlighter", "purchasedPlayerDeck"), ("minorLeauesSlotHighlighter", "sentToMinorsDeck"),
			("handCard3ImmediateActionHighlighter", "player1Hand.3"), ("handCard3PlayerTypeHighlighter", "player1Hand.3"),
			("player1Card1PinchHitterHighlighter", "player1Hand.1"), ("revenueHighlighter", "freeAgentHand"), ("costHighlighter", "freeAgentHand") })
			Make(name, null, typeof(MeshRenderer), typeof(Highlighter)).transform.position = Get(over).transform.position + new Vector3(0, 1, 0);

		// The board's menu bars show with their boards (CameraController), locked in the tutorial (GameplayMenu, FreeAgentMenu);
		// there is no chat off line.
		foreach (var b in new[] { "gamePlayMenu", "freeAgentMenu" }.SelectMany(m => Get(m).GetComponentsInChildren<UnityEngine.UI.Button>(true))) b.interactable = false;
		foreach (string name in new[] { "gamePlayMenu", "mainScreenNetworkChatButton", "freeAgentScreenNetworkChatButton" }) Get(name).SetActive(false);
		// The settings open from the course list's toolbar, and their return shows the course list again.
		Get("returnToTutorialButton").GetComponent<ReturnToTutorialButton>().tutorialPanel = list;
		LinkBoard(("tutorialDialog", "tutorialPanel"), ("courseButtons", "tutorialSelectionButtons"), ("extraInningNotify", "extraInningPrompt"),
			("visitorSaveNoThanksBtn", "refuseVisitorSaveButton"));
	}
}
