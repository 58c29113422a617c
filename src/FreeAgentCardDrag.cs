/*
 * Lets the player drag a free-agent card with one finger and drop it on a target deck during the
 * free-agent phases. On finger down, it raycasts against the two free-agent card layers. If the
 * first finger hit this card, it starts a drag in two cases: a buy state with a hand card the
 * player can afford, or a send-to-minors state with a buy-deck card. Starting a drag records the
 * finger, saves the local position, lifts and enlarges the card, enables the target deck's
 * collider and sets cardMoving on both prompt controllers. LateUpdate moves the card with the
 * finger each frame. On finger up, it reverses the lift and scale, returns the card to its slot
 * and raycasts again, then asks GameControlScript to buy the card or send it to the minors
 * depending on which deck it was dropped on.
 */
using UnityEngine;

public class FreeAgentCardDrag : MonoBehaviour
{
/// <summary>
/// Non-null only while this card is being dragged; LateUpdate and OnFingerUp both test it to decide
/// whether they have any work to do.
/// </summary>
public Lean.LeanFinger draggingFinger;
/// <summary>
/// Local position saved when the drag starts and restored on release, whether or not the drop lands
/// on a deck.
/// </summary>
private Vector3 origPosition;
public GameObject gameController;
public GameObject purchasedPlayerDeck;
public GameObject cardDictionary;
public GameObject freeAgentDeck;
public GameObject freeAgentSentToMinorsDeck;
public LayerMask layerMask = -5;
/// <summary>
/// Factor applied to the scale on pickup and divided out on release; Start overwrites the inspector
/// value.
/// </summary>
public float moveZoom = 1.5f;

    protected virtual void OnEnable()
    {
        // Hook into the OnFingerUp event
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
        Lean.LeanTouch.OnFingerUp += OnFingerUp;
    }

    protected virtual void OnDisable()
    {
        // Unhook into the OnFingerUp event
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
        Lean.LeanTouch.OnFingerUp -= OnFingerUp;
    }

    protected virtual void LateUpdate()
    {
        // If we're dragging something with a finger, move it there
        if (draggingFinger != null)
        {     
          // DeltaScreenPosition is the finger's movement since the last frame, so the card follows
          // the finger step by step rather than jumping to its position.
          Lean.LeanTouch.MoveObject(transform, draggingFinger.DeltaScreenPosition);
        }
    }

  public void OnFingerDown(Lean.LeanFinger finger)
  {
    // Ignores touches while Player2 (the AI) buys in a vs AI game, or in a network game when
    // the active team isn't the local player.
    if (gameController.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player2 && gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI ||
        (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network &&
         gameController.GetComponent<GameControlScript>().activeTeam != gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum()))
    {
      return;
    }

    // Touches that begin on UI are ignored, so pressing a button above the board never starts a
    // drag.
    if (!finger.StartedOverGui)
    {
      Ray ray = finger.GetRay();
      RaycastHit hit = new RaycastHit();
      // Only the nearest collider on these two layers counts, so the card must be the frontmost
      // free-agent card under the finger.
      var m_Layer = LayerMask.GetMask("FreeAgentHandCardsLayer", "FreeAgentBuyDeckCardsLayer");

      // Was there a hit?
      if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_Layer))
      {
        // Was this finger the first finger to be pressed?
        // AND is this object a Free Agent?
        if (finger.Index == 0
          && hit.collider.gameObject == gameObject)
        {
            // Buying needs a hand card whose cost the remaining points cover. For example, with 3
            // points left and a cost of 4, no drag starts.
            if ((gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1 ||
                gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2)
                && GetComponent<FreeAgentHandCardController>() != null)
            {
              if (gameController.GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend >= 
                cardDictionary.GetComponent<CardDictionaryController>().GetCost(GetComponent<FreeAgentHandCardController>().cardId)) 
              {
                // Start dragging
                draggingFinger = finger;
                // Remember the current pose
                origPosition = gameObject.transform.localPosition;
                // Move the card to become the center of interest
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 90, gameObject.transform.position.z);
                // The target deck's collider is switched on so that the release raycast in
                // OnFingerUp can hit it.
                purchasedPlayerDeck.gameObject.GetComponent<BoxCollider>().enabled = true;
                // The scale grows by moveZoom here and OnFingerUp divides by the same factor, so
                // moveZoom must not change during a drag.
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * moveZoom,
                    gameObject.transform.localScale.y * moveZoom, gameObject.transform.localScale.z * moveZoom);
                // Both prompt controllers are flagged, whichever of the two phases is active.
                gameController.GetComponent<FreeAgentBuyPointPromptController>().cardMoving = true;
                gameController.GetComponent<FreeAgentSendToMinorsPromptController>().cardMoving = true;
              }
            }
            else if ((gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 ||
                gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2)
                && GetComponent<FreeAgentBuyDeckCardController>() != null)
            {
              // Start dragging
              draggingFinger = finger;
              // Remember the current pose
              origPosition = gameObject.transform.localPosition;
              // Move the card to become the center of interest
              gameObject.transform.position = new Vector3(gameObject.transform.position.x, 90, gameObject.transform.position.z);
              // In the send-to-minors phase, the minors deck's collider is the one enabled, so
              // that it becomes the drop target.
              freeAgentSentToMinorsDeck.gameObject.GetComponent<BoxCollider>().enabled = true;
              gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * moveZoom,
                  gameObject.transform.localScale.y * moveZoom, gameObject.transform.localScale.z * moveZoom);
              gameController.GetComponent<FreeAgentBuyPointPromptController>().cardMoving = true;
              gameController.GetComponent<FreeAgentSendToMinorsPromptController>().cardMoving = true;
            }
          }          
        }
      }   
  }

  public void OnFingerUp(Lean.LeanFinger finger)
  {
    // Every card receives this event, and only the card whose draggingFinger matches reacts. Cards
    // that are not being dragged have a null draggingFinger, which never equals a real finger.
    if (finger.StartedOverGui == false && finger == draggingFinger)
    {
      Debug.Log("Entering FreeAgentDeckCrdDrag.OnFingerUp() for object " + this.gameObject.name);
      draggingFinger = null;
      // Multiplying by 1/moveZoom reverses the pickup. For example, with moveZoom 2.1 a scale of 1
      // became 2.1 and returns to 1, up to float rounding.
      gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * (1 / moveZoom),
          gameObject.transform.localScale.y * (1 / moveZoom), gameObject.transform.localScale.z * (1 / moveZoom));
      gameController.GetComponent<FreeAgentBuyPointPromptController>().cardMoving = false;
      gameController.GetComponent<FreeAgentSendToMinorsPromptController>().cardMoving = false;
      
      // The card is back in its slot before the drop is resolved; any buy or send happens
      // afterwards through GameControlScript.
      gameObject.transform.localPosition = new Vector3(origPosition.x, origPosition.y, origPosition.z);

      Ray ray = finger.GetRay();
      RaycastHit hit = new RaycastHit();
      
      // The release raycast uses the default layers, so the first collider of any such layer under
      // the finger decides the drop.
      var m_Layer = Physics.DefaultRaycastLayers;

      // Was there a hit?
      if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_Layer))
      {
        // Was this an adjacent deck?
        if (hit.collider.gameObject == purchasedPlayerDeck
          )
        {
            // The phase and component are checked again, so a drop counts only if the phase still
            // matches the rule that allowed the pickup.
            if ((gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1 || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2)
                && GetComponent<FreeAgentHandCardController>() != null)
            {
              FreeAgentHandCardController freeAgentHandCardController  = GetComponent<FreeAgentHandCardController>();

              gameController.GetComponent<GameControlScript>().BuyFreeAgent(freeAgentHandCardController.cardId);
              // Returning here skips the minors-deck check after a purchase.
              return;
            }
        }
        if (hit.collider.gameObject == freeAgentSentToMinorsDeck
          )
        {
          if ((gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2)
                && GetComponent<FreeAgentBuyDeckCardController>() != null)
          {
            FreeAgentBuyDeckCardController freeAgentBuyDeckCardController  = GetComponent<FreeAgentBuyDeckCardController>();
            gameController.GetComponent<GameControlScript>().SendPlayerToTheMinors(freeAgentBuyDeckCardController.cardId);
          }
        }
      }
    }
  }
  void Start()
  {
    // Tablets get a smaller enlargement (1.4) than other devices (2.1).
    if (MainMenu.isTablet())
    {
      moveZoom = 1.4f;
    }
    else
    {
      moveZoom = 2.1f;
    }
  }
}
