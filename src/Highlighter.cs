using System.Collections;
using UnityEngine;

public class Highlighter : MonoBehaviour
{
  public float maxScale = 1.0f;
  public float minScale = 0.5f;
  public float highlightDuration = 0.8f;  //duration of one contraction/expansion

  private float lastChangeTime;  //lastChangeTime = time (in seconds) from app started to last change

  public void HighlightStart()
  {
    StartCoroutine("Highlight");
  }

  public void HighlightStop()
  {
    // Stopping by name works only because HighlightStart also started it by name. Scale stays
    // wherever it was when stopped.
    StopCoroutine("Highlight");
  }

  IEnumerator Highlight()
  {
    // y is always 0, so the object is flattened on Y while highlighted. x and z pulse between
    // maxScale and minScale.
    Vector3 source = new Vector3(maxScale, 0, maxScale);
    Vector3 dest = new Vector3(minScale, 0, minScale);
    while (true)
    {
      // lastChangeTime starts at 0, so the first frame usually clamps to 1 and snaps straight to
      // minScale.
      float ratio = (Time.time - lastChangeTime) / highlightDuration;
      ratio = Mathf.Clamp01(ratio);
      Vector3 newScale = Vector3.Lerp(source, dest, ratio);
      gameObject.transform.localScale = newScale;

      // At each full half-cycle the ends swap: with 0.8s that is 0.8s shrinking, then 0.8s
      // growing.
      if (ratio == 1.0f)
      {
        lastChangeTime = Time.time;
        Vector3 temp = source;
        source = dest;
        dest = temp;
      }

      yield return null;
    }
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }
}
