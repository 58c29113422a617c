using UnityEngine;
using Lean;

public class FreeAgentBuyDeckSwipe : MonoBehaviour
{
  private LeanFinger draggingFinger;
  public LayerMask layerMask = (LayerMask)(-5);
  public GameObject audioSource;

  public GameObject gameController;


  private int startCardIdx = -1;

  protected virtual void OnEnable() {
    print("FreeAgentBuyDeck Swipe enabled.");
    // Clears stale finger history so an earlier drag does not carry into this view.
    if (LeanTouch.Fingers.Count > 0) {
      LeanTouch.Fingers[0].ClearSnapshots();
    }
    // Hook into the OnFingerUp event
    LeanTouch.OnFingerUp += OnFingerUp;
    LeanTouch.OnFingerDown += OnFingerDown;
  }


  protected virtual void OnDisable()
  {
    print("FreeAgentBuyDeck Swipe disabled.");
    // Unhook the OnFingerUp event
    LeanTouch.OnFingerDown -= OnFingerDown;
    LeanTouch.OnFingerUp -= OnFingerUp;
  }

  protected virtual void LateUpdate() {
    // With one card or none there is nothing to shift through.
    if (GetComponent<SmallScreenFreeAgentBuyDeckController>().cardCount <= 1) {
      return;
    }

    //If the finger has moved, then take the cursor's position and find the card touching 2/3's the way up in the middle of the screen above the cursor
    if (draggingFinger != null) {
      Ray ray = draggingFinger.GetRay();
      RaycastHit hit = new RaycastHit();

      LayerMask layer = LayerMask.GetMask(new string[]{ "FreeAgentBuyDeckCardsLayer" });
      if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer)) {
        bool found = false;

        //Replace the rayHit game object with the first active card that's child from current idx to end
        for (int i = 0; i < GetComponent<SmallScreenFreeAgentBuyDeckController>().cardCount && !found; i++) {
          if (hit.collider.gameObject == GetComponent<SmallScreenFreeAgentBuyDeckController>().cards[i]) {
            found = true;

            if (startCardIdx != i) {
              print("Currently over card " + (i + 1));
              // Shifts by the number of cards moved past since the last frame, e.g. moving from
              // card 2 to card 5 shifts by 3.
              if (startCardIdx >= 0) {
                GetComponent<SmallScreenFreeAgentBuyDeckController>().Shift(i - startCardIdx);
              }
              startCardIdx = i;
            }
          }
        }
      }
    }
  }

  public void OnFingerDown(LeanFinger finger)
  {
    // In a vs AI game it is not this device's turn while Player2 is active, so input is
    // ignored.
    if (gameController.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player2 && gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI) {
      return;
    }
    //Is the bounding box moved?
    Ray ray = finger.GetRay();
    RaycastHit hit = new RaycastHit();
    if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)) {
      if (hit.collider.gameObject == this.gameObject) {
        //If it's moved, define the finger as the one that was moved, then return to update
        print("Beginning Rolodex Move");
        draggingFinger = finger;


        //Find starting card position
        //If the finger has moved, then take the cursor's position and find the card touching 2/3's the way up in the middle of the screen above the cursor
        LayerMask layer = LayerMask.GetMask(new string[]{ "FreeAgentBuyDeckCardsLayer" });
        bool found = false;
        startCardIdx = -1;
        // If the press misses every card, startCardIdx stays -1 and the first card hovered only
        // sets the starting position.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
        {
          //Replace the rayHit game object with the first active card that's child from current idx to end
          for (int i = 0; i < GetComponent<SmallScreenFreeAgentBuyDeckController>().cardCount && !found; i++)
          {
            if (hit.collider.gameObject == GetComponent<SmallScreenFreeAgentBuyDeckController>().cards[i])
            {
              found = true;
              print("Move started on card " + (i + 1));
              startCardIdx = i;
            }
          }
        }
      }
    }

  }


  public void OnFingerUp(LeanFinger finger)
  {
    //When the finger is actually released, then reset the dragging finger to null so that in update Move is no longer called
    if (finger == draggingFinger)
    {
      print("Ending Rolodex Move");
      draggingFinger = null;
    }
  }

  void Start() {
    // Overrides the inspector value so drags begin only on the deck's own layer.
    layerMask = (LayerMask)LayerMask.GetMask(new string[]{ "FreeAgentBuyDeckLayer" });
  }

}
