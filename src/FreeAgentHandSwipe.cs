/*
 * Lets the player swipe across the free-agent hand to rotate which cards sit in which slots. A
 * finger down on this hand's own collider starts a swipe and records the card under the finger.
 * Each LateUpdate finds the card now under the finger and, when it changes, calls Shift with the
 * index difference so the cards follow the finger. Finger up ends the swipe, and nothing moves
 * while the hand holds one card or fewer.
 */
using UnityEngine;

public class FreeAgentHandSwipe : MonoBehaviour
{
  public GameObject audioSource;
  public GameObject gameController;
  private Lean.LeanFinger draggingFinger;
  /// <summary>
  /// -1 means no card has been under the finger yet; the first card crossed then sets it without
  /// shifting.
  /// </summary>
  private int startCardIdx = -1;
  public LayerMask layerMask = -5;

    protected virtual void OnEnable()
    {
      print("FreeAgentHand Swipe enabled.");
      if (Lean.LeanTouch.Fingers.Count > 0)
      {
          Lean.LeanTouch.Fingers[0].ClearSnapshots();
      }
      Lean.LeanTouch.OnFingerUp += OnFingerUp;
      Lean.LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable()
    {
      print("FreeAgentHand Swipe disabled.");

      Lean.LeanTouch.OnFingerDown -= OnFingerDown;
      Lean.LeanTouch.OnFingerUp -= OnFingerUp;
    }

    protected virtual void LateUpdate()
    {
      if (GetComponent<FreeAgentHandController>().cardCount <= 1)
      {
        return;
      }
      // If we're dragging something with a finger, move it there
      if (draggingFinger != null)
      {  
        Ray ray = draggingFinger.GetRay();
        RaycastHit hit = new RaycastHit();
        
        var m_Layer = LayerMask.GetMask("FreeAgentHandCardsLayer");

        // Was there a hit?
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_Layer))
        {
          bool found = false;
          for (int i = 0; i < GetComponent<FreeAgentHandController>().cardCount && !found; i++)
          {
            if (hit.collider.gameObject == GetComponent<FreeAgentHandController>().cards[i])
            {
              found = true;
              if (startCardIdx != i)
              {
                print("Currently over card " + (i + 1));
                if (startCardIdx != -1)
                {
                  // For example, a swipe that started on index 1 and is now over index 3 calls
                  // Shift(2), so slot 3 takes the id from old slot 1 and the grabbed card stays
                  // under the finger.
                  GetComponent<FreeAgentHandController>().Shift(i - startCardIdx);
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
      // Touches are ignored while the AI team is active in a solo AI game.
      if (gameController.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player2 && gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI)
      {
        return;
      }
          Ray ray = finger.GetRay();
          RaycastHit hit = new RaycastHit();
            
          // A swipe begins only when the nearest collider on layerMask is this hand's own object.
          if (Physics.Raycast(ray, out hit, Mathf.Infinity, this.layerMask) && hit.collider.gameObject == this.gameObject)
          {
            print("Beginning Rolodex Move");
            draggingFinger = finger;
            startCardIdx = -1;
            // Find the card under the firt finger
            var m_Layer = LayerMask.GetMask("FreeAgentHandCardsLayer");

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, m_Layer))
            {
              bool found = false;
              for (int i = 0; i < GetComponent<FreeAgentHandController>().cardCount && !found; i++)
              {
                if (hit.collider.gameObject == GetComponent<FreeAgentHandController>().cards[i])
                {
                  found = true;
                  print("Move started on card " + (i+1));
                  startCardIdx = i;              
                }
              }
            }
          }
    }

    public void OnFingerUp(Lean.LeanFinger finger)
    {
        if (finger == draggingFinger)
        {
            print("Ending Rolodex Move");
            draggingFinger = null;
        }
    }
  // Use this for initialization
  void Start ()
  {
    // Overwrites the inspector value, so only FreeAgentHandLayer is tested when a swipe starts.
    layerMask = LayerMask.GetMask("FreeAgentHandLayer");
  }
}
