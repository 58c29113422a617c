using UnityEngine;
using Lean;


/// <summary>
/// Opens the zoom panel for this card's pile when the card itself is held, whichever kind of pile
/// holder it carries.
/// </summary>
public class CardTap : MonoBehaviour
{
	public GameObject cameraController;
	public GameObject audioSource;
	public GameObject zoomPanel;
	/// <summary>
	/// Default -5 sets every bit except bit 2, so the hold raycast skips only that one layer.
	/// </summary>
	public LayerMask layerMask = -5;


	protected virtual void OnEnable()
	{
		// Hook into the events
		LeanTouch.OnFingerHeldSet += OnFingerHeldSet;
	}
		
	protected virtual void OnDisable()
	{
		// Unhook the events
		LeanTouch.OnFingerHeldSet -= OnFingerHeldSet;

	}

	// In case the card is being dragged off of the desktop then release it
	private void DropCard(LeanFinger finger)
	{
		// Releases any drag still in progress so the card is not left following the finger once
		// the zoom panel covers it.
		if (gameObject.GetComponent<DeckCardDrag>() != null && gameObject.GetComponent<DeckCardDrag>().draggingFinger != null)
		{
			gameObject.GetComponent<DeckCardDrag>().OnFingerUp(finger);
		}

		if (gameObject.GetComponent<FreeAgentCardDrag>() != null && gameObject.GetComponent<FreeAgentCardDrag>().draggingFinger != null)
		{
			gameObject.GetComponent<FreeAgentCardDrag>().OnFingerUp(finger);
		}
	}


	// This subscribes to the LeanTouch.OnFingerHeldSet event
	public virtual void OnFingerHeldSet(LeanFinger finger)
	{
		// Holds are ignored while the zoom panel is already open or when the touch began on UI.
		if (zoomPanel.activeInHierarchy == false && !finger.StartedOverGui)
		{
			Ray ray = finger.GetRay();
			RaycastHit hit = new RaycastHit();

			if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
			{
				// Every card with this script hears every hold, so only the card actually under
				// the finger responds.
				if (hit.collider.gameObject == this.gameObject)
				{
					// Make sure user hasn't dragged the card
					if (Vector3.Magnitude(finger.StartScreenPosition - finger.LastScreenPosition) > 10)
					{
						// A finger that moved more than 10 pixels counts as a drag; resetting its
						// age keeps the hold from firing again at once.
						finger.Age = 0.0f;
						return;
					}

					// Only the first matching holder component is used, so a card with more than
					// one is zoomed from the pile listed earliest here.
					if (this.gameObject.GetComponent<DiscardsCardController>() != null)
					{
						finger.Age = 0.0f;
						DropCard(finger);

						// Copy the cards for this deck to the zoom card deck
						GetComponent<DiscardsCardController>().discards.GetComponent<DiscardsController>().CopyToZoom();

						// Show the zoom panel, positioned over the selected card
						zoomPanel.GetComponent<ZoomPanel>().SetSelectedCardId(this.GetComponent<DiscardsCardController>().cardId);
						// The selected id is set before the panel is activated and the shift runs
						// after, so it finds the card among the copies already made.
						zoomPanel.SetActive(true);
						zoomPanel.GetComponent<ZoomPanel>().ShiftToSelectedCard();
					}
					else if (this.gameObject.GetComponent<HandCardController>() != null)
					{
						finger.Age = 0.0f;
						DropCard(finger);

						// Copy the cards for this deck to the zoom card deck
						GetComponent<HandCardController>().hand.GetComponent<HandController>().CopyToZoom();

						// Show the zoom panel, positioned over the selected card
						zoomPanel.GetComponent<ZoomPanel>().SetSelectedCardId(this.GetComponent<HandCardController>().cardId);
						zoomPanel.SetActive(true);
						zoomPanel.GetComponent<ZoomPanel>().ShiftToSelectedCard();
					}
					else if (this.gameObject.GetComponent<OnDeckCardController>() != null)
					{
						finger.Age = 0.0f;
						DropCard(finger);

						// Copy the cards for this deck to the zoom card deck
						GetComponent<OnDeckCardController>().onDeckDeck.GetComponent<OnDeckController>().CopyToZoom();

						// Show the zoom panel, positioned over the selected card
						zoomPanel.GetComponent<ZoomPanel>().SetSelectedCardId(this.GetComponent<OnDeckCardController>().cardId);
						zoomPanel.SetActive(true);
						zoomPanel.GetComponent<ZoomPanel>().ShiftToSelectedCard();
					}
					else if (this.gameObject.GetComponent<DeckCardController>() != null)
					{
						finger.Age = 0.0f;
						DropCard(finger);

						// Copy the cards for this deck to the zoom card deck
						GetComponent<DeckCardController>().deck.GetComponent<DeckController>().CopyToZoom();

						// Show the zoom panel, positioned over the selected card
						zoomPanel.GetComponent<ZoomPanel>().SetSelectedCardId(this.GetComponent<DeckCardController>().cardId);
						zoomPanel.SetActive(true);
						zoomPanel.GetComponent<ZoomPanel>().ShiftToSelectedCard();
					}
					else if (this.gameObject.GetComponent<DugoutCardController>() != null)
					{
						finger.Age = 0.0f;
						DropCard(finger);

						// Copy the cards for this deck to the zoom card deck
						GetComponent<DugoutCardController>().dugout.GetComponent<DugoutController>().CopyToZoom();

						// Show the zoom panel, positioned over the selected card
						zoomPanel.GetComponent<ZoomPanel>().SetSelectedCardId(this.GetComponent<DugoutCardController>().cardId);
						zoomPanel.SetActive(true);
						zoomPanel.GetComponent<ZoomPanel>().ShiftToSelectedCard();
					}
					else if (this.gameObject.GetComponent<FreeAgentBuyDeckCardController>() != null)
					{
						finger.Age = 0.0f;
						DropCard(finger);

						// Copy the cards for this deck to the zoom card deck
						GetComponent<FreeAgentBuyDeckCardController>().buyDeck.GetComponent<FreeAgentBuyDeckController>().CopyToZoom();

						// Show the zoom panel, positioned over the selected card
						zoomPanel.GetComponent<ZoomPanel>().SetSelectedCardId(this.GetComponent<FreeAgentBuyDeckCardController>().cardId);
						zoomPanel.SetActive(true);
						zoomPanel.GetComponent<ZoomPanel>().ShiftToSelectedCard();
					}
					else if (this.gameObject.GetComponent<FreeAgentHandCardController>() != null)
					{
						finger.Age = 0.0f;
						DropCard(finger);

						// Copy the cards for this deck to the zoom card deck
						GetComponent<FreeAgentHandCardController>().freeAgentHand.GetComponent<FreeAgentHandController>().CopyToZoom();

						// Show the zoom panel, positioned over the selected card
						zoomPanel.GetComponent<ZoomPanel>().SetSelectedCardId(this.GetComponent<FreeAgentHandCardController>().cardId);
						zoomPanel.SetActive(true);
						zoomPanel.GetComponent<ZoomPanel>().ShiftToSelectedCard();
					}
					else if (this.gameObject.GetComponent<PurchasedPlayerDeckCardController>() != null)
					{
						finger.Age = 0.0f;
						DropCard(finger);

						// Copy the cards for this deck to the zoom card deck
						GetComponent<PurchasedPlayerDeckCardController>().deck.GetComponent<PurchasedPlayersDeckController>().CopyToZoom();

						// Show the zoom panel, positioned over the selected card
						zoomPanel.GetComponent<ZoomPanel>().SetSelectedCardId(this.GetComponent<PurchasedPlayerDeckCardController>().cardId);
						zoomPanel.SetActive(true);
						zoomPanel.GetComponent<ZoomPanel>().ShiftToSelectedCard();
					}
					else if (this.gameObject.GetComponent<SentToMinorsDeckCardController>() != null)
					{
						finger.Age = 0.0f;
						DropCard(finger);

						// Copy the cards for this deck to the zoom card deck
						GetComponent<SentToMinorsDeckCardController>().deck.GetComponent<SentToMinorsDeckController>().CopyToZoom();

						// Show the zoom panel, positioned over the selected card
						zoomPanel.GetComponent<ZoomPanel>().SetSelectedCardId(this.GetComponent<SentToMinorsDeckCardController>().cardId);
						zoomPanel.SetActive(true);
						zoomPanel.GetComponent<ZoomPanel>().ShiftToSelectedCard();
					}
				}
			}
		}
	}

	// Use this for initialization
	void Start ()
    {
	}
}
