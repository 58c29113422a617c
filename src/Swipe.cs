/*
 * Moves the hand object vertically with a dragged finger and flicks it with a Rigidbody force on a
 * mostly vertical swipe; a tap on it stops the motion. Touches count only when a raycast through
 * layerMask hits this object, and Start narrows that mask to SmallScreenHandLayer. Slot positions
 * are read from a SmallScreenHandController on the same object.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{
    public GameObject audioSource;

    private Lean.LeanFinger draggingFinger;
    public float ForceMultiplier = 1.0f;
    public LayerMask layerMask = -5;

    public Swipe() { }

    protected virtual void OnEnable()
    {
        print("Swipe enabled.");
        if (Lean.LeanTouch.Fingers.Count > 0)
        {
            Lean.LeanTouch.Fingers[0].ClearSnapshots(-1);
        }
        Lean.LeanTouch.OnFingerSwipe += OnFingerSwipe;
        Lean.LeanTouch.OnFingerTap += OnFingerTap;
        Lean.LeanTouch.OnFingerUp += OnFingerUp;
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable()
    {
        print("Swipe disabled.");
        Lean.LeanTouch.OnFingerSwipe -= OnFingerSwipe;
        Lean.LeanTouch.OnFingerTap -= OnFingerTap;
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
        Lean.LeanTouch.OnFingerUp -= OnFingerUp;
    }

    /// <summary>
    /// Returns true as soon as any slot's world x exceeds the collider's center x plus its full
    /// size x; the collider's center and size are in the object's local space.
    /// </summary>
    bool cardMovingOutsideHand()
    {
        bool outsideHand = false;
        var cntrlr = GetComponent<SmallScreenHandController>();
        for (int i = 0; i < HandController.maxHandSize && !outsideHand; i++)
        {
            if (cntrlr.cards[i].transform.position.x > gameObject.GetComponent<BoxCollider>().center.x + gameObject.GetComponent<BoxCollider>().size.x)
            {
                outsideHand = true;
            }
        }
        return outsideHand;
    }

    /// <summary>
    /// While a finger holds the hand and no slot is past that limit, moves the object by the
    /// finger's screen y movement this frame, with x set to zero.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if (!cardMovingOutsideHand() && draggingFinger != null)
        {
            var newPosition = new Vector2(0, draggingFinger.DeltaScreenPosition.y);
            Lean.LeanTouch.MoveObject(transform, newPosition);
        }
    }

    //Stops cards from moving on a tap in case a swipe start accidentally
    public void OnFingerTap(Lean.LeanFinger finger)
    {
        if (!finger.StartedOverGui)
        {
            var ray = finger.GetRay();
            var hit = new RaycastHit();

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    var rigidbody = GetComponent<Rigidbody>();
                    rigidbody.velocity = new Vector3(0,0,0);
                }
            }
        }
    }

    //Our Custom OnFingerDown/Up
    public void OnFingerDown(Lean.LeanFinger finger)
    {
        var ray = finger.GetRay();
        var hit = new RaycastHit();

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
            if (hit.collider.gameObject == gameObject)
            {
                // This finger drives LateUpdate's drag until it lifts.
                draggingFinger = finger;
            }
        }
    }

    public void OnFingerUp(Lean.LeanFinger finger)
    {
        if (finger == draggingFinger)
        {
            // Only the finger that grabbed the hand releases it.
            draggingFinger = null;
        }
    }

    // Mobile/Touch
    public void OnFingerSwipe(Lean.LeanFinger finger)
    {
        print("Entering swipe.");
        var ray = finger.GetRay();
        var hit = new RaycastHit();

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
            if (hit.collider.gameObject == gameObject)
            {
                print("Performing swipe.");
                var swipe = finger.SwipeDelta;
                // Counts as vertical when the size of y exceeds the size of x: a delta of (30,
                // -100) passes, (100, 30) does not. The force still uses both axes, with screen y
                // driving world z.
                if (swipe.y < -Mathf.Abs(swipe.x) || swipe.y > Mathf.Abs(swipe.x))
                {
                    print("Up/Down Swipe");
                    var rigidbody = GetComponent<Rigidbody>();

                    var force = new Vector3(finger.ScaledSwipeDelta.x * ForceMultiplier, 0.0f, finger.ScaledSwipeDelta.y * ForceMultiplier);

                    rigidbody.AddForce(force);
                }
            }
        }
    }

    void Start()
    {
        // Until Start runs, the field's initial value is used as the mask.
        layerMask = LayerMask.GetMask("SmallScreenHandLayer");
    }

}
