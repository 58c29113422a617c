// Scene "Credits": seven credit panels that CreditsPanelController fades in and out in turn (FadeObjectInOut),
// the music, and a toolbar with the composer's link, the board game's buy and visit links and the way back.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	public static void Credits()
	{
		string[] panelTexts = { "Credits (1 of 7)", "Credits (2 of 7)", "Credits (3 of 7)", "Music (4 of 7)", "Credits (5 of 7)", "Credits (6 of 7)", "The board game (7 of 7)" };
		GameObject credits = Make("credits", null, typeof(CreditsPanelController));
		var controller = credits.GetComponent<CreditsPanelController>();
		controller.displayTime = 4f;
		controller.fadeSpeed = 1f;
		controller.creditPanels = new GameObject[panelTexts.Length];
		for (int i = 0; i < panelTexts.Length; i++)
		{
			controller.creditPanels[i] = Hidden("creditPanel" + i, credits, typeof(FadeObjectInOut));
			Label("creditPanel" + i + "Text", controller.creditPanels[i], panelTexts[i]);
		}
		Make("audioSource", null, typeof(AudioSource), typeof(Audio));

		GameObject toolbar = Make("creditsToolbarUI");
		Button<CreditsMainMenuButton>("mainMenuButton", toolbar, "Main Menu", b => b.ButtonPressed);
		// The links wait for their panels: the controller enables them.
		foreach (GameObject link in new[] {
			Button<CreditsSoundClickVisitButton>("soundclickVisitButton", toolbar, "Composer", b => b.ButtonPressed),
			Button<CreditsBoardGameBuyButton>("buyGameButton", toolbar, "Buy", b => b.ButtonPressed),
			Button<CreditsBoardGameVisitButton>("visitGameButton", toolbar, "Visit", b => b.ButtonPressed) })
			link.GetComponent<Button>().interactable = false;
		LinkByName();
	}
}
