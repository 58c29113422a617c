using UnityEngine;
using Lean;

public class FreeAgentBuyDeckMoveLeftTap : MonoBehaviour {
  /// <summary>
  /// -5 clears bit 2, leaving every layer but Unity's Ignore Raycast layer.
  /// </summary>
  public LayerMask layerMask = (LayerMask)(-5);
  public GameObject freeAgentBuyDeck;

  protected virtual void OnEnable() {
    // Hook into the OnFingerTap event
    LeanTouch.OnFingerTap += OnFingerTap;
  }

  protected virtual void OnDisable() {
    // Unhook the OnFingerTap event
    LeanTouch.OnFingerTap -= OnFingerTap;
  }

  /// <summary>
  /// Turns the deck one segment left only when the ray's first hit is this arrow.
  /// </summary>
  public void OnFingerTap(LeanFinger finger) {
    // Only process taps that aren't over GUI elements
    if (finger.IsOverGui == false) {
      Ray ray = finger.GetRay();
      RaycastHit hit = new RaycastHit();

      if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)) {
        if (hit.collider.gameObject == this.gameObject) {
          freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>().AnimateLeft();
        }
      }
    }
  }

  void Start() {
    
  }
}
