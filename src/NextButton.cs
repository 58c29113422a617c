using UnityEngine;

public class NextButton : MonoBehaviour
{
  public GameObject gameControl;

  public void ButtonPressed()
  {
    // Advance runs as a coroutine owned by this button, so it stops if this object is deactivated.
    StartCoroutine(gameControl.GetComponent<TutorialControl>().Advance());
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
