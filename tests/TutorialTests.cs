// The tutorial as the user takes it: the main menu's Tutorial button, a course's button, Next through its
// steps and, where a step asks for it, the drag or press on the board; each course ends on the course list
// with its reward shown and its key kept. Then the settings from the tutorial's toolbar and back.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Players = GameControlScript.Players;

public class TutorialTests : SceneTest
{
	/// <summary>
	/// An expression-bodied property, so each read fetches the tutorial text anew; after a Do the
	/// assertions see the current step's text.
	/// </summary>
	static string Text => Obj("tutorialText").GetComponent<Text>().text;
	static Scoreboard Score => Find<GameControlScript>().scoreboard1.GetComponent<Scoreboard>();
	/// <summary>
	/// Returns the object name of the slot in player 1's hand that holds this card id, so a drag
	/// can find a card whose slot number is not fixed.
	/// </summary>
	static string HandSlot(int cardId) => Find<LayoutManager>().GetHand(Players.Player1).GetComponent<HandController>().GetCard(cardId).name;

	/// <summary>The tutorial from the main menu, and the course's button.</summary>
	void StartCourse(string course)
	{
		Start();
		Do("click Tutorial");
		Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
		Do($"click \"{course}\"");
	}

	/// <summary>Next while the step offers it, until the text says this (or, with none given, until the course ends).</summary>
	void NextUntil(string text = null)
	{
		// Capped at 60 presses. With a target text it stops as soon as the text contains it; with
		// none, only the checks inside or the cap end it.
		for (int i = 0; i < 60 && !(text != null && Text.Contains(text)); i++)
		{
			// A missing button gives null through ?., which ?? turns into false, so the loop stops
			// both when Next is absent and when it is disabled, as on a step waiting for a drag.
			if (!(Commands.Find("nextButton")?.GetComponent<Button>().interactable ?? false)) break;
			Do("click Next");
		}
		// Only a given target is asserted; NextUntil() with no text never fails here.
		if (text != null) Assert.Contains(text, Text);
	}

	/// <summary>The course list back, with this course's reward, and its key kept.</summary>
	void Finished(int course)
	{
		// Advances until Next is gone or disabled; the panel check below shows the course really
		// closed rather than stalling on a step.
		NextUntil();
		Assert.Null(Commands.Find("tutorialPanel"));
		// Contains on the Screen() collection needs a whole line to match exactly.
		Assert.Contains($"course{course}Reward: Completed", Screen());
		Assert.Contains("[Main Menu] (mainMenuButton)", Screen());
		// The key must be exactly 1, not just present.
		Assert.Equal(1, PlayerPrefs.GetInt($"tutorial{course}Done"));
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void BasicsCoursePlaysACardAndZoomsOnTheDiscards()
	{
		StartCourse("Basics");
		Assert.Contains("Welcome to the tutorial", Text);
		NextUntil("Now play your NELLIE MCGHEE card");
		// The lines are joined into one string so a substring can match, unlike the whole-line
		// checks on Screen().
		Assert.Contains("player1Hand.5: #76 Nellie McGhee (Natural, Average)", string.Join("\n", Screen()));
		Do("drag player1Hand.5 player1TeamDiscards");
		Assert.Contains(76, Find<GameControlScript>().player1TeamDiscards.GetComponent<DiscardsController>().GetCards());
		NextUntil("Hold your finger on the JUAN SPAHN card");
		var discards = Find<GameControlScript>().player1TeamDiscards.GetComponent<DiscardsController>();
		// Holds the card at index cardCount - 1 of the discards, looked up after the play so the
		// name is current.
		Do($"hold {discards.cards[discards.cardCount - 1].name}");
		Assert.Contains("Close the Zoom window now", Text);
		Do("click Close");
		Assert.Contains("any grouping of cards", Text);
		Finished(1);
	}

	[Fact]
	public void ImmediateActionsCoursePlaysEachActionCardAsAsked()
	{
		StartCourse("Immediate Actions");
		NextUntil("play your VETERAN Cyborg");
		Do("drag player1Hand.3 player1TeamDiscards");
		Assert.Contains("The hits all get cancelled.", Text);
		// Each id is found in the hand by HandSlot, since slot numbers shift as cards leave;
		// NextUntil() first moves on to the step that waits for a drag.
		foreach (int card in new[] { 16, 85, 21, 61, 17, 80, 26, 100, 30 })
		{
			NextUntil();
			string asked = Text;
			Do($"drag {HandSlot(card)} player1TeamDiscards");
			// Only a change of text is checked: the step took the drag and moved on.
			Assert.NotEqual(asked, Text);
		}
		Finished(2);
	}

	[Fact]
	public void PinchHitCourseSendsThePinchHitterToTheDugoutAndPlaysTheTopCard()
	{
		StartCourse("Pinch Hitting");
		NextUntil("drop it into the Dugout");
		Do("drag player1Hand.1 player1Dugout");
		Assert.Contains("A Quick Eye Home Run ties the game!", Text);
		// Checked against each other, so a tie passes whatever the score is.
		Assert.Equal(Score.visitorScore, Score.homeScore);
		Finished(3);
	}

	[Fact]
	public void VisitorSaveCourseWinsWithTheOnDeckCardAndItsRewardOutlivesARestart()
	{
		StartCourse("Visitor's Save");
		NextUntil("Move the ROOKIE from the On Deck area to the Dugout");
		Do("drag player1OnDeckCard.1 player1Dugout");
		Assert.Contains("the visitors win 3-2", Text);
		Assert.Equal((3, 2), (Score.visitorScore, Score.homeScore));
		Finished(4);

		Do("click \"Main Menu\"");
		// After Restart, course 4 still shows Completed, while course 1, not taken in this test,
		// does not, so rewards are kept per course.
		Restart();
		Do("click Tutorial");
		Assert.Contains("course4Reward: Completed", Screen());
		Assert.DoesNotContain("course1Reward: Completed", Screen());
	}

	[Fact]
	public void ExtraInningsCourseDrawsASaveAndPlaysTwoExtraInningCards()
	{
		StartCourse("Extra Innings");
		NextUntil("Move the top card of your Deck to the Dugout");
		var deck = Find<GameControlScript>().player1TeamDeck.GetComponent<DeckController>();
		// The deck's top is taken as index cardCount - 1, as with the discards above.
		Do($"drag {deck.cards[deck.cardCount - 1].name} player1Dugout");
		Assert.Contains("deadlocked at 3-3", Text);
		NextUntil("Play the BUCKY CANO card");
		Do("drag player1Hand.2 player1TeamDiscards");
		NextUntil("Play your TY TERRY card");
		Do($"drag {HandSlot(80)} player1TeamDiscards");
		NextUntil("thrilling 4-3 victory");
		Assert.Equal((4, 3), (Score.visitorScore, Score.homeScore));
		Finished(5);
	}

	[Fact]
	public void FreeAgentCourseBuysAPlayerAndSendsOneToTheMinors()
	{
		StartCourse("Free Agents");
		NextUntil("Press the navigation arrow");
		Do("tap set1RightIndicator");
		// One tap of the right arrow from the first segment is expected to show segment 2.
		Assert.Equal(2, Obj("freeAgentBuyDeck").GetComponent<FreeAgentBuyDeckController>().segmentShown);
		NextUntil("drag the card to the Buy Free Agents slot");
		Do($"drag {Obj("freeAgentHand").GetComponent<FreeAgentHandController>().GetCard(99).name} purchasedPlayerDeck");
		Assert.Contains("purchasedPlayerDeck.1: #99", string.Join("\n", Screen()));
		NextUntil("drag the card to the Send to Minors Leagues slot");
		// The id is read before the drag, since the assertion after it needs the card that was
		// sent.
		int released = Obj("freeAgentBuyDeck.7").GetComponent<FreeAgentBuyDeckCardController>().cardId;
		Do("click Done", "drag freeAgentBuyDeck.7 sentToMinorsDeck");
		// Single fails unless exactly one line has this prefix; the space after the id keeps, say,
		// #1 from matching #12.
		Assert.Contains($"#{released} ", Screen().Single(l => l.StartsWith("  minors player1Minors:")));
		Finished(6);
	}

	[Fact]
	public void SettingsFromTheToolbarKeepTheVolumeAndReturnToTheCourseList()
	{
		Start();
		Do("click Tutorial", "click tutorialSettingsButton", "slide audioVolumeSlider 0.3", "click \"Return to tutorial\"");
		// Compared as exact floats; 0.3f stored and read back as float is the same value.
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("audioVolume"));
		Assert.Equal(0.3f, Obj("audioSource").GetComponent<AudioSource>().volume);
		Assert.Null(Commands.Find("settingsUI"));
		Assert.Contains("view: TutorialStart", Screen());
		Assert.Contains("[Basics] (course1Button)", Screen());
		Do("click \"Main Menu\"");
		// Main Menu from the course list leads to the SplashIntro scene, not a menu inside
		// Tutorial.
		Assert.Equal("SplashIntro", SceneManager.GetActiveScene().name);
		Assert.Empty(Runtime.Errors);
	}
}
