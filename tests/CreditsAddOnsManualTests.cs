// The credits, the add-ons store and the rulebook, each reached from the main menu and left back to it.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CreditsAddOnsManualTests : SceneTest
{
	/// <summary>
	/// Keeps only the credit-panel lines of the screen, so the asserts below see which panel is up
	/// and ignore every other control.
	/// </summary>
	string[] Panels() => Screen().Where(l => l.StartsWith("creditPanel")).ToArray();

	[Fact]
	public void CreditPanelsFadeInTurnAndEachLinkOpensOnlyWhileItsPanelIsUp()
	{
		Start();
		Runtime.LoadScene("Credits");
		Runtime.RunSeconds(2);
		Assert.Equal(new[] { "creditPanel0Text: Credits (1 of 7)" }, Panels());
		// The Buy link shows as disabled while the first panel is up.
		Assert.Contains("[Buy] (buyGameButton, disabled)", Screen());
		// Fourteen seconds in all after loading, the fourth panel is the only one listed.
		Runtime.RunSeconds(12);
		Assert.Equal(new[] { "creditPanel3Text: Music (4 of 7)" }, Panels());
		Do("click Composer");   // the rest of the credits then play out
		Assert.Equal(new[] { "creditPanel6Text: The board game (7 of 7)" }, Panels());
		Assert.Contains("[Composer] (soundclickVisitButton, disabled)", Screen());
		Do("click Buy", "click Visit", "click \"Main Menu\"");
		// Composer was clicked before, Buy and Visit after, so three URLs are expected; the
		// composer's comes first because it was opened first.
		string[] opened = Output.Where(l => l.StartsWith("[open url] http")).ToArray();
		Assert.Equal(3, opened.Length);
		Assert.Equal("[open url] http://www.music-composer.example/", opened[0]);
		Assert.Equal("SplashIntro", SceneManager.GetActiveScene().name);
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void AddOnsShowStorePricesPreviewCardsFailUnpaidPurchasesAndRestoreNothingOnLinux()
	{
		Start();
		Do("click Add-ons");
		Assert.Contains("expansionPriceText: Price: 0.99 XXX", Screen());   // the store's price, not the built-in one
		Do("click \"Expansion 4\"", "click \"Preview Cards\"", "click Next");
		Assert.Contains("cardCountTxt: Card 2 of 15", Screen());
		Assert.Equal(197, Find<ZoomPanel>().cards[0].GetComponent<ZoomCardController>().cardId);
		Do("click Close", "click Buy");
		Assert.Contains("expansionPurchasedText: Purchase attempt has failed. Err: PaymentDeclined", Screen());
		Assert.Contains("[Main Menu] (returnToMainButton)", Screen());
		Assert.False(Obj("restorePurchasesButton").activeSelf);   // not offered here; asked anyway, it declines
		// Debug.Show is turned on only around the press so its log line appears in Output, and the
		// finally puts the earlier setting back even if ButtonPressed throws.
		bool show = UnityEngine.Debug.Show;
		UnityEngine.Debug.Show = true;
		try { Obj("restorePurchasesButton").GetComponent<RestorePurchasesButton>().ButtonPressed(); }
		finally { UnityEngine.Debug.Show = show; }
		Assert.Contains("[log] RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Output);
		Do("click \"Main Menu\"");
		Assert.Equal("SplashIntro", SceneManager.GetActiveScene().name);
		Assert.Empty(Runtime.Errors);
	}

	[Fact]
	public void RulebookOpensOnItsFirstPageZoomsAndPansWithinItThenExits()
	{
		Start();
		Do("click Rulebook");
		// The rulebook opens with the first page active and the second hidden.
		Assert.True(Obj("page1").activeSelf && !Obj("page2").activeSelf);
		Camera camera = Obj("mainCamera").GetComponent<Camera>();
		Do("pinch 3");
		// A range, not an exact size, because the zoom is only checked to land near a value.
		Assert.InRange(camera.orthographicSize, 20f, 21f);
		Do("drag page1 300 -200");   // the page follows the finger: the view moves the other way, up to the page's edges
		Vector3 view = camera.transform.position;
		// The position is passed as the message so a failure shows where the view actually ended
		// up.
		Assert.True(view.x < -6 && view.x > -7 && view.z > 3 && view.z < 4, view.ToString());
		Do("click Exit");
		Assert.Equal("SplashIntro", SceneManager.GetActiveScene().name);
		Assert.Empty(Runtime.Errors);
	}
}
