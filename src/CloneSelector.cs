/*
 * Builds a list of discarded cards that could be cloned. Initialize clears every button, then
 * fills one button for each discard whose immediate action exists and is reported as useful. It
 * then sizes the scrolling content and the visible window to that count. A button press stores its
 * cardId in selectedCardId, where -1 means no choice yet. On start, non-tablet layouts are widened
 * and shifted.
 */
using UnityEngine;

using UnityEngine.UI;

/*
 * \brief User interface allowing users to select what kind of clone they would like to use
 */ 
public class CloneSelector : MonoBehaviour {

	public GameObject[] buttons;
	public int activeButtonCnt;
	public static int maxButtons = 15;
	public GameObject cardDictionary;
	public GameObject buttonPanel;
	public int selectedCardId;
	public GameObject gameController;
	public GameObject player1Hud;
	public GameObject player2Hud;

	public void Initialize(DiscardsController discards)
	{
		selectedCardId = -1;
		activeButtonCnt = 0;
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

		// All maxButtons entries are cleared first so no button from an earlier call lingers,
		// which means buttons must hold at least maxButtons objects.
		for (int i = 0; i < maxButtons; i++)
		{
			buttons[i].GetComponent<CloneSelectorButton>().cardId = -1;
			buttons[i].SetActive(false);
		}

		// The scan stops one short of cardCount, so the last discard (index cardCount - 1) is
		// never offered; with cardCount 0 or 1 the body never runs.
		for (int i = 0; i < (discards.cardCount - 1); i++)
		{
			if (cardDictionaryController.GetImmediateActionType(discards.cards[i].GetComponent<DiscardsCardController>().cardId) !=
								CardController.ImmediateActionType.None)
			{
				bool isUseful = false;

				// Only the return value decides whether the button is added; the isUseful out
				// value is not read. Timing is not checked, and the action is treated as the first
				// one.
				if (gameController.GetComponent<GameControlScript>().IsImmediateActionUseful(discards.cards[i].GetComponent<DiscardsCardController>().cardId,
						                               false,			// checkTiming
													   true,			// isFirstAction
													   out isUseful))
				{
					// Buttons are filled from index 0 in order, and activeButtonCnt is always the
					// next free slot.
					buttons[activeButtonCnt].SetActive(true);
					buttons[activeButtonCnt].GetComponent<CloneSelectorButton>().cardId = discards.cards[i].GetComponent<DiscardsCardController>().cardId;
					// The label is the player name, a line break, then the description of the
					// immediate action.
					buttons[activeButtonCnt].GetComponentInChildren<Text>(true).text = cardDictionaryController.GetPlayerName(discards.cards[i].GetComponent<DiscardsCardController>().cardId) + "\n" +
                                    gameController.GetComponent<GameControlScript>().ImmediateActionToString(discards.cards[i].GetComponent<DiscardsCardController>().cardId);
					activeButtonCnt++;
				}
			}
		}

		// The scrolling content is 60 units per button, so 7 buttons give a height of 420; the
		// width is unchanged.
		buttonPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonPanel.GetComponent<RectTransform>().rect.width,
		                                                                    activeButtonCnt * 60);

		// The visible window grows with the list up to five buttons and then stays at 300. For
		// example, 3 buttons give 180 and 7 buttons give 300.
		if (activeButtonCnt <= 5)
		{
			GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width,
		                                                                    activeButtonCnt * 60);
		}
		else
		{
			GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width,
																			5 * 60);
		}
	}


	// Use this for initialization
	void Start () {
		
        // On non-tablet devices the texts size themselves to fit and both panels grow 25% wider.
        // The selector moves left 58 and the button panel right 36 in local units.
        if (!MainMenu.isTablet())
        {
            // Increase fonts sizes
            Text[] children = gameObject.GetComponentsInChildren<Text>();
            foreach (var child in children)
            {
                child.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            }

            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().rect.width * 1.25f,
                    gameObject.GetComponent<RectTransform>().rect.height);

            buttonPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonPanel.GetComponent<RectTransform>().rect.width * 1.25f,
                                                                                buttonPanel.GetComponent<RectTransform>().rect.height);

            Vector3 pos = new Vector3(gameObject.transform.localPosition.x - 58,
                                                                            gameObject.transform.localPosition.y,
                                                                                gameObject.transform.localPosition.z);

            gameObject.transform.localPosition = pos;

            pos = new Vector3(buttonPanel.transform.localPosition.x + 36,
                                                                            buttonPanel.transform.localPosition.y,
                                                                                buttonPanel.transform.localPosition.z);

            buttonPanel.transform.localPosition = pos;
        }
    }

}
