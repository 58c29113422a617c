/*
 * Lets the player pick up a card by touch, drag it across the table and drop it on the discards,
 * dugout, deck or on-deck pile. The drop becomes a game action chosen by the drop target and the
 * current game state. Lean touch events drive it: OnFingerDown raycasts the card layer and, if
 * this card is hit in a state that allows moving it, records the finger and the original local
 * position, lifts the card and enlarges it. LateUpdate then moves the card with that finger each
 * frame. OnFingerUp undoes the lift and zoom, raycasts under the finger and hands the action to
 * the hand, deck, on-deck, dugout or game controller, mostly as coroutines run on the game
 * controller. The same script serves hand cards, on-deck cards and the deck's top card, told apart
 * by which card controller component the object carries.
 */
using UnityEngine;

/// <summary>
/// Subscribes to the global touch events only while enabled, so every enabled card receives every
/// finger-down and finger-up and has to filter for itself by raycast and by draggingFinger.
/// </summary>
public class DeckCardDrag : MonoBehaviour {

    /// <summary>
    /// Set on a successful pickup and cleared when the same finger lifts. LateUpdate moves the card
    /// only while it is set, and OnFingerUp uses it to ignore fingers that did not pick this card
    /// up.
    /// </summary>
    public Lean.LeanFinger draggingFinger;
    /// <summary>
    /// Local position captured at pickup and restored on release, so the card snaps back to its
    /// slot whatever the drop did; any real move is left to the controllers the drop calls.
    /// </summary>
    private Vector3 origPosition;
    /// <summary>
    /// The discards, onDeck, deck and dugout objects are compared by reference against the
    /// GameObject of the collider hit on release, so each must be the object that carries its own
    /// collider.
    /// </summary>
    public GameObject discards;
    public GameObject onDeck;
    public GameObject deck;
    public GameObject mainCamera;
    public GameObject gameController;
    public GameObject cardDictionary;
    public GameObject dugout;
    public GameObject player1OnDeckCard;
    public GameObject player2OnDeckCard;
    /// <summary>
    /// Only read in the TutorialCardMove state, where a card dropped on discards is removed from
    /// the hand only if this flag is set.
    /// </summary>
    public bool tutorialStepTarget;
    /// <summary>
    /// Factor the card's scale is multiplied by on pickup and divided back out on release; Start
    /// replaces this inspector value.
    /// </summary>
    public float moveZoom = 1.5f;
    /// <summary>
    /// Selects which hand LayoutManager.GetHand returns, both for the drag limits in LateUpdate and
    /// for hand operations on drop.
    /// </summary>
    public GameControlScript.Players player;

    protected virtual void OnEnable()
    {
        // Every enabled card subscribes, so each event fans out to all cards on the table.
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
        Lean.LeanTouch.OnFingerUp += OnFingerUp;
    }

    protected virtual void OnDisable()
    {
        // Unsubscribing keeps disabled or destroyed cards from receiving touch events.
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
        Lean.LeanTouch.OnFingerUp -= OnFingerUp;
    }

    /// <summary>
    /// Moves the card by the finger's screen delta since the last frame, so the card follows the
    /// finger step by step rather than being placed at the touch point.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if (this.draggingFinger != null)
        {
			// When the hand uses SmallScreenHandController, the card is held to horizontal motion
			// until it has moved right past the hand's box collider, measured as the collider's
			// center.x plus its full size.x.
			if(gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<SmallScreenHandController>() != null)
            {
                // For example, with center.x 0 and size.x 10, a card at x 4 only slides sideways
                // with the finger's x delta; once x exceeds 10 it follows the finger in both axes.
                if (transform.position.x > gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<BoxCollider>().center.x + gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<BoxCollider>().size.x)
                {
                    Lean.LeanTouch.MoveObject(this.transform, this.draggingFinger.DeltaScreenPosition, null);
                }
                else
                {
                    // Dropping the y component keeps the card within the hand row while it is
                    // still over the hand.
                    Vector2 motion = new Vector2(this.draggingFinger.DeltaScreenPosition.x, 0);
                    Lean.LeanTouch.MoveObject(this.transform, motion, null);

                }
            }
            else
            {
                // Other hand layouts allow free movement from the first frame.
                Lean.LeanTouch.MoveObject(this.transform, this.draggingFinger.DeltaScreenPosition, null);
            }

        }
    }


    /// <summary>
    /// Decides whether this card may be picked up by the finger that just touched down. Each card
    /// runs this, but only the one whose collider is hit first on the card layer goes on.
    /// </summary>
    public void OnFingerDown(Lean.LeanFinger finger)
    {
		GameControlScript gameControlScript = gameController.GetComponent<GameControlScript> ();

        // In a network game, touches are ignored entirely while the active team is not the local
        // player.
        if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && gameController.GetComponent<GameControlScript>().activeTeam != gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum())
        {
            return;
        }
        // No pickup when the touch began over the UI, when the camera is not showing the active
        // team, or while the game controller reports a card being played.
        if (!finger.StartedOverGui &&
            mainCamera.GetComponent<CameraController>().isShowingActiveTeam() &&
            !gameControlScript.cardBeingPlayed)
        {
            // Only the finger with index 0 can start a drag, so a second touch cannot pick up
            // another card.
            if (finger.Index == 0)
            {
                Ray ray = finger.GetRay();
                RaycastHit hit = new RaycastHit();
    
                // Restricting the ray to CardLayer means the card nearest the camera along the ray
                // is hit, so a card lying under another card is not picked up.
                LayerMask mask = LayerMask.GetMask("CardLayer");
    
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
                {
                    if (hit.collider.gameObject == gameObject)
                    {

                        // First group: states where a hand card may be picked up. In the on-deck
                        // states this is allowed only when that side is not played by the AI. An
                        // object without a HandCardController falls through to the second group
                        // below.
                        if (gameControlScript.gameState == GameControlScript.GameStates.NormalPlay ||
                            gameControlScript.gameState == GameControlScript.GameStates.ExtraInningHome ||
                            gameControlScript.gameState == GameControlScript.GameStates.ExtraInningVisitor ||
                            (gameControlScript.gameState == GameControlScript.GameStates.VisitorOnDeck && !gameControlScript.AIIsVisitor()) ||
                            (gameControlScript.gameState == GameControlScript.GameStates.HomeOnDeck && !gameControlScript.AIIsHome()) ||
                            (gameControlScript.gameState == GameControlScript.GameStates.TutorialCardMove) ||
                            (gameControlScript.gameState == GameControlScript.GameStates.TutorialCardMovePinchHitter)
                            )
                        {
                            if (GetComponent<HandCardController>() != null)
                            {
                                draggingFinger = finger;
                                origPosition = gameObject.transform.localPosition;
                                // Raises the card to a world y of 20, keeping its x and z, so it
                                // sits above the other cards while dragged.
                                gameObject.transform.position = new Vector3(gameObject.transform.position.x,
                                        20,
                                        gameObject.transform.position.z);
                                // Scales all three axes by moveZoom; OnFingerUp divides by the
                                // same factor, so with moveZoom 2.1 a card of scale 1 becomes 2.1
                                // and returns to 1.
                                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * moveZoom,
                                                                              gameObject.transform.localScale.y * moveZoom,
                                                                              gameObject.transform.localScale.z * moveZoom);

                                // In normal, extra-inning and tutorial card-move states, picking
                                // up a pinch-hitter card switches on the dugout collider so the
                                // release raycast can hit the dugout.
                                if (gameControlScript.gameState == GameControlScript.GameStates.NormalPlay ||
                                    gameControlScript.gameState == GameControlScript.GameStates.ExtraInningHome ||
                                    gameControlScript.gameState == GameControlScript.GameStates.ExtraInningVisitor
                                    || gameControlScript.gameState == GameControlScript.GameStates.TutorialCardMove)
                                {
                                    HandCardController cardPlayed = GetComponent<HandCardController>();

                                    if (cardDictionary.GetComponent<CardDictionaryController>().IsPinchHitter(cardPlayed.cardId))
                                    {
                                        dugout.gameObject.GetComponent<BoxCollider>().enabled = true;
                                    }

                                }
                                // Returning keeps a hand card that was just picked up from also
                                // reaching the second state group, which lists
                                // TutorialCardMovePinchHitter too.
                                return;
                            }
                        }
                        // Second group: states for pinch-hitter selection, visitor saves and
                        // on-deck discards, where the on-deck card or the deck's top card is
                        // picked up instead.
                        if ((gameControlScript.gameState == GameControlScript.GameStates.SelectPinchHitter) ||
                                (gameControlScript.gameState == GameControlScript.GameStates.VisitorSave) ||
                                (gameControlScript.gameState == GameControlScript.GameStates.HomeDiscardOnDeck) ||
                                (gameControlScript.gameState == GameControlScript.GameStates.VisitorDiscardOnDeck) ||
                            (gameControlScript.gameState == GameControlScript.GameStates.TutorialCardMovePinchHitter) ||
                            (gameControlScript.gameState == GameControlScript.GameStates.TutorialVisitorSave)
                            )
                        {
                            // Hand cards are not picked up in these states, only objects with an
                            // OnDeckCardController or DeckCardController, and the dugout collider
                            // is left as it is on this path.
                            if (GetComponent<OnDeckCardController>() != null ||
                            GetComponent<DeckCardController>() != null)
                            {
                                draggingFinger = finger;
                                origPosition = gameObject.transform.localPosition;
                                gameObject.transform.position = new Vector3(gameObject.transform.position.x,
                                        20,
                                        gameObject.transform.position.z);
                                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * moveZoom,
                                                                              gameObject.transform.localScale.y * moveZoom,
                                                                              gameObject.transform.localScale.z * moveZoom);
                            }                           
                        }



                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends a drag and carries out the drop. Only the card whose draggingFinger is this finger
    /// acts. It restores the card, raycasts, then checks the hit object and game state in order,
    /// and the first matching branch runs.
    /// </summary>
    public void OnFingerUp(Lean.LeanFinger finger)
    {
        if (!finger.StartedOverGui)
        {
            if (finger == draggingFinger)
            {
                // Clearing the finger first stops LateUpdate from moving the card any further.
                draggingFinger = null;
                // Multiplying by 1/moveZoom undoes the pickup zoom, given that moveZoom has not
                // changed since pickup.
                gameObject.transform.localScale = new Vector3 (gameObject.transform.localScale.x * (1 / moveZoom),
                    gameObject.transform.localScale.y * (1 / moveZoom),
                    gameObject.transform.localScale.z * (1 / moveZoom));
                // The card returns to its stored local position before any action; the moves to
                // the discards, dugout or deck are left to the controllers called below.
                this.transform.localPosition = new Vector3 (this.origPosition.x, this.origPosition.y, this.origPosition.z);
                // If the camera has switched away from the active team, the dugout collider is
                // turned off and nothing is dispatched, so the drop has no effect.
                if (!mainCamera.GetComponent<CameraController> ().isShowingActiveTeam ()) {
                    dugout.gameObject.GetComponent<BoxCollider> ().enabled = false;
                }
                if (mainCamera.GetComponent<CameraController> ().isShowingActiveTeam ()) {
                    Ray ray = finger.GetRay ();
                    RaycastHit hit = new RaycastHit ();
                    // Unlike the pickup ray, this one uses the default raycast layers so it can
                    // reach the discards, dugout, deck and on-deck targets.
                    LayerMask mask = Physics.DefaultRaycastLayers;
                
                    bool hitFound = Physics.Raycast (ray, out hit, Mathf.Infinity, mask);
                    // The dugout collider is turned off again after the raycast, hit or miss,
                    // undoing what the pickup turned on for pinch hitters.
                    dugout.gameObject.GetComponent<BoxCollider> ().enabled = false;
                    if (hitFound) {
                        // Dropping on discards in normal or extra-inning play plays the hand card
                        // through the hand's PlayCard coroutine.
                        if (hit.collider.gameObject == discards && (gameController.GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.NormalPlay ||
                            gameController.GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.ExtraInningVisitor ||
                            gameController.GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.ExtraInningHome)
                        ) {
                            HandCardController cardPlayed = GetComponent<HandCardController> ();
                            HandController handController = gameController.GetComponent<LayoutManager> ().GetHand (this.player).GetComponent<HandController> ();
                            // Starting the coroutine on GameControlScript ties it to the game
                            // controller's lifetime rather than to this card's.
                            gameController.GetComponent<GameControlScript> ().StartCoroutine (handController.PlayCard (cardPlayed.cardId));    
                        } else if (hit.collider.gameObject == discards && gameController.GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.TutorialCardMove
                        && this.tutorialStepTarget
                        ) {
                            // In the tutorial card-move step, only the targeted card counts: it is
                            // marked as played during the tutorial and removed from the hand
                            // directly, with no play coroutine.
                            HandCardController cardPlayed = GetComponent<HandCardController> ();
                            HandController handController = gameController.GetComponent<LayoutManager> ().GetHand (this.player).GetComponent<HandController> ();
                            cardPlayed.playedDuringTutorial = true;
                            handController.RemoveCard (cardPlayed.cardId);
                        } else if (hit.collider.gameObject == discards && gameController.GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.SelectPinchHitter) {
                            // The game state is reverted first, so the pinch hitter from the
                            // on-deck pile or the deck top is played after SelectPinchHitter has
                            // been left.
                            gameController.GetComponent<GameControlScript> ().RevertGameState ();
                            if (this.GetComponent<OnDeckCardController>() != null) {
                                OnDeckCardController cardPlayed = GetComponent<OnDeckCardController> ();
                                OnDeckController onDeckController = onDeck.GetComponent<OnDeckController> ();
                                gameController.GetComponent<GameControlScript> ().StartCoroutine (onDeckController.PlayCard (cardPlayed.cardId));    
                            } else if (GetComponent<DeckCardController> () != null) {
                                DeckController deckController = deck.GetComponent<DeckController> ();
                                gameController.GetComponent<GameControlScript> ().StartCoroutine (deckController.PlayTopCard ());    
                            } else {
                                // A card with neither controller in this state prints a message
                                // and asks the application to quit.
                                print ("Cannot find valid card controller class");
                                Application.Quit ();
                            }

                        }
                        else
                        {
                            // Dropping the on-deck card on the dugout during an on-deck discard
                            // state discards the pinch hitter there; DiscardPinchHitter receives
                            // the target object.
                            if (hit.collider.gameObject == dugout &&
                                (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorDiscardOnDeck ||
                                gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeDiscardOnDeck)
                               )
                            {
                                if (GetComponent<OnDeckCardController>() != null)
                                {                               

                                    // The network notification is sent only when the local player
                                    // is the active team, before the local DiscardPinchHitter
                                    // coroutine starts; local games skip it.
                                    if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() == gameController.GetComponent<GameControlScript>().activeTeam)
                                    {
                                        Debug.Log("DeckCardDrag.OnFingerUp() - Posting DiscardOnDeckToDugout notification for network game");
                                        gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetDiscardOnDeckToDugout(gameController.GetComponent<GameControlScript>().activeTeam);
                                    }

                                    gameController.GetComponent<GameControlScript>().StartCoroutine(gameController.GetComponent<GameControlScript>().DiscardPinchHitter(dugout));
                                }
                            }
                            else if (hit.collider.gameObject == deck &&
                            (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorDiscardOnDeck ||
                                gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeDiscardOnDeck)
                                )
                            {
                                // Same as the dugout case, but with the deck notification and the
                                // deck as the discard target.
                                if (GetComponent<OnDeckCardController>() != null)
                                {

                                    if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network && gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() == gameController.GetComponent<GameControlScript>().activeTeam)
                                    {
                                        Debug.Log("DeckCardDrag.OnFingerUp() - Posting DiscardOnDeckToDeck notification for network game");
                                        gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetDiscardOnDeckToDeck(gameController.GetComponent<GameControlScript>().activeTeam);
                                    }

                                    gameController.GetComponent<GameControlScript>().StartCoroutine(gameController.GetComponent<GameControlScript>().DiscardPinchHitter(deck));
                                }
                            }
                            else if (hit.collider.gameObject == dugout &&
                            gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorSave)
                            {
                                // A visitor save on the dugout plays the on-deck card or the
                                // deck's top card through their visitor-save coroutines; a card
                                // with neither controller quits as above.
                                if (GetComponent<OnDeckCardController>() != null)
                                {
                                    OnDeckCardController cardPlayed = GetComponent<OnDeckCardController>();
                                    OnDeckController onDeckController = onDeck.GetComponent<OnDeckController>();
                                    gameController.GetComponent<GameControlScript>().StartCoroutine(onDeckController.PlayCardAsVisitorSave(cardPlayed.cardId));
                                } else if (GetComponent<DeckCardController> () != null) {
                                    DeckController deckController = deck.GetComponent<DeckController> ();
                                    gameController.GetComponent<GameControlScript> ().StartCoroutine (deckController.PlayTopCardAsVisitorSave ());    
                                } else {
                                    print ("Cannot find valid card controller class");
                                    Application.Quit ();
                                }
                            }
                            else
                            {
                                // Dropping a hand card on the on-deck pile during an on-deck state
                                // saves it as that side's on-deck card through the hand
                                // controller.
                                if (hit.collider.gameObject == onDeck &&
                            (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorOnDeck ||
                                gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeOnDeck)
                            )
                                {
                                    HandCardController cardPlayed = GetComponent<HandCardController>();
                                    HandController handController = gameController.GetComponent<LayoutManager>().GetHand(this.player).GetComponent<HandController>();
                                    handController.SaveOnDeckCard(cardPlayed.cardId);
                                }
                                else
                                {                             
                                    if (hit.collider.gameObject == dugout &&
                             (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.NormalPlay ||
                                 gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningVisitor ||
                                 gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningHome)
                             )
                                    {
                                        // Player clicks on the card (plays card as pinch hitter) and then selects the top card of the deck (plays pinch hitter from deck)
                                        HandCardController cardPlayed = GetComponent<HandCardController>();


                                        // PlayForPinchHit is posted whenever the local player is
                                        // the active team in a network game, before either branch
                                        // below runs.
                                        if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network &&
                                            gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() == gameController.GetComponent<GameControlScript>().activeTeam)
                                        {
                                            Debug.Log("DeckCardDrag.OnFingerUp() - Posting PlayForPinchHit notification for network game");
                                            gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetPlayForPinchHit(gameController.GetComponent<GameControlScript>().activeTeam, cardPlayed.cardId);
                                        }

                                        // With exactly one on-deck card, the hand card goes to the
                                        // dugout, is hidden, the hand's cardCount is lowered by
                                        // one, and the game moves to pinch-hitter selection. With
                                        // any other count, the top card of the deck is played
                                        // instead.
                                        if (onDeck.GetComponent<OnDeckController>().cardCount == 1)
                                        {
                                            DugoutController dugoutController = dugout.GetComponent<DugoutController>();
                                            dugoutController.AddCard(cardPlayed.cardId);
                                            cardPlayed.HideCard();
                                            gameController.GetComponent<LayoutManager>().GetHand(this.player).GetComponent<HandController>().cardCount--;
                                            gameController.GetComponent<GameControlScript>().SetupForPinchHitterSelection();
                                        }
                                        else
                                        {
                                            // normal card select (local or network)
                                            if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.Network &&
                                                gameController.GetComponent<GameControlScript>().netMatchController.GetLocalPlayerNum() == gameController.GetComponent<GameControlScript>().activeTeam)
                                            {
                                                Debug.Log("DeckController.DeckCardDrag() - Posting PinchHitFromDeck notification.");
                                                // This branch alone also posts PinchHitFromDeck,
                                                // after the PlayForPinchHit notice above.
                                                gameController.GetComponent<GameControlScript>().netMatchController.localPlayer.NetPinchHitFromDeck(gameController.GetComponent<GameControlScript>().activeTeam);
                                            }

                                            DugoutController dugoutController = dugout.GetComponent<DugoutController>();
                                            // The card goes to the dugout and leaves the hand
                                            // through RemoveCard before the deck's top card is
                                            // moved and played.
                                            dugoutController.AddCard(cardPlayed.cardId);
                                            gameController.GetComponent<LayoutManager>().GetHand(this.player).GetComponent<HandController>().RemoveCard(cardPlayed.cardId);
                                            gameController.GetComponent<GameControlScript>().StartCoroutine(deck.GetComponent<DeckController>().MoveAndPlayTopCard(false, true, null));
                                        }
                                    }
                                    else if (hit.collider.gameObject == dugout &&
                               ((gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialCardMovePinchHitter)||
                               (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialVisitorSave))
                               )
                                    {
                                        // Tutorial pinch-hitter and visitor-save drops on the
                                        // dugout only mark whichever card controller the object
                                        // has as played during the tutorial; nothing is moved or
                                        // played here.
                                        if (GetComponent<HandCardController>() != null) {
                                            HandCardController cardPlayed = GetComponent<HandCardController> ();
                                            cardPlayed.playedDuringTutorial = true;   
                                        } else if (GetComponent<OnDeckCardController>() != null) {
                                            OnDeckCardController onDeckCardController = GetComponent<OnDeckCardController> ();
                                            onDeckCardController.playedDuringTutorial = true;   
                                        } else if (GetComponent<DeckCardController>() != null) {
                                            DeckCardController deckCardController = GetComponent<DeckCardController> ();
                                            deckCardController.playedDuringTutorial = true;   
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Chooses the pickup zoom by device class, overriding the inspector value: 1.4 on tablets,
        // 2.1 on other devices.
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
