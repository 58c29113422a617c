using UnityEngine;

public class FreeAgentBuyDeckMoveIndicatorController : MonoBehaviour {
  public int indicatorOnSegment;
  public GameObject freeAgentBuyDeck;

  // Use this for initialization
  void Start () {
  
  }
  
  // Update is called once per frame
  void Update () {
    //Only indicator for a certain segment should be visible, and thus tappable, at any given time
    if (freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>().segmentShown == indicatorOnSegment)
    {
      GetComponent<Renderer>().enabled = true;
      GetComponent<BoxCollider>().enabled = true;
    }
    else
    {
      GetComponent<Renderer>().enabled = false;
      GetComponent<BoxCollider>().enabled = false;
    }
  }
}
