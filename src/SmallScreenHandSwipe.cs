/*
 * Lets a held finger drag across the small-screen hand and rotates the hand so the card under the
 * finger follows it. OnFingerDown claims a touch that lands on the hand's collider and records
 * which of the first cardCount slots it began on. LateUpdate watches which slot the finger is over
 * and calls Shift with the difference, and OnFingerUp releases the touch. Start narrows layerMask
 * to SmallScreenHandLayer.
 */
using UnityEngine;

public class SmallScreenHandSwipe : MonoBehaviour
{
    public GameObject audioSource;
    public GameObject gameController;

    /// <summary>
    /// The finger currently rotating the hand, or null when no drag is in progress.
    /// </summary>
    private Lean.LeanFinger draggingFinger;
    /// <summary>
    /// Slot last seen under the dragging finger, or -1 until the finger has been over a card.
    /// </summary>
    private int startCardIdx = -1;
    public LayerMask layerMask = -5;

    public SmallScreenHandSwipe() { }

    protected virtual void OnEnable()
    {
        print("SmallScreenHand Swipe enabled.");
        if (Lean.LeanTouch.Fingers.Count > 0)
        {
            Lean.LeanTouch.Fingers[0].ClearSnapshots(-1);
        }
        Lean.LeanTouch.OnFingerUp += OnFingerUp;
        Lean.LeanTouch.OnFingerDown += OnFingerDown;

    }

    protected virtual void OnDisable()
    {
        print("SmallScreenHand Swipe disabled.");
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
        Lean.LeanTouch.OnFingerUp -= OnFingerUp;
    }

    /// <summary>
    /// Example: a drag that began on slot 1 and is now over slot 3 calls Shift(2), which moves slot
    /// 1's card to slot 3 under the finger, and slot 3 becomes the new reference. With one card or
    /// none the hand cannot rotate, so nothing is checked.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if (GetComponent<SmallScreenHandController>().cardCount <= 1)
        {
            return;
        }
        if (draggingFinger != null)
        {
            var ray = draggingFinger.GetRay();
            var hit = new RaycastHit();

            var cardLayerMask = LayerMask.GetMask("CardLayer");
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, cardLayerMask))
            {
                bool found = false;
                for (int i = 0; i < GetComponent<SmallScreenHandController>().cardCount && !found; i++)
                {
                    if (hit.collider.gameObject == GetComponent<SmallScreenHandController>().cards[i])
                    {
                        found = true;
                        if (startCardIdx != i)
                        {
                            print("Currently over card " + (i + 1));
                            // The first card reached after a start off any card only sets the
                            // reference point and does not shift.
                            if (startCardIdx != -1)
                            {
                                GetComponent<SmallScreenHandController>().Shift(i - startCardIdx);
                            }
                            startCardIdx = i;
                        }
                    }
                }
            }
        }
    }

    public void OnFingerDown(Lean.LeanFinger finger)
    {
        // Touches are ignored while Player2 is active, unless the game is hotseat.
        if (gameController.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player2 && gameController.GetComponent<GameControlScript>().gameType != GameTypeButton.GameTypes.Hotseat)
        {
            return;
        }
        var ray = finger.GetRay();
        var hit = new RaycastHit();

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
            if (hit.collider.gameObject == gameObject)
            {
                print("Beginning Rolodex Move");
                draggingFinger = finger;
                startCardIdx = -1;

                var cardLayerMask = LayerMask.GetMask("CardLayer");
                // startCardIdx stays at -1 if no card lies under the touch.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, cardLayerMask))
                {
                    bool found = false;
                    for (int i = 0; i < GetComponent<SmallScreenHandController>().cardCount && !found; i++)
                    {
                        if (hit.collider.gameObject.Equals(GetComponent<SmallScreenHandController>().cards[i]))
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

    public void OnFingerUp(Lean.LeanFinger finger)
    {
        // Only the finger that began the drag ends it; other fingers lifting are ignored.
        if (finger == draggingFinger)
        {
            print("Ending Rolodex Move");
            draggingFinger = null;
        }
    }

    void Start()
    {
        layerMask = LayerMask.GetMask("SmallScreenHandLayer");
    }


}
