using UnityEngine;

/*
 * \brief Button that knows how to handle user button pushes in the CloneSelector 
 * 
 * Assigns pass the data through to the appropriate clone card
 */
public class CloneSelectorButton : MonoBehaviour
{
	public GameObject cloneSelector;
	public int cardId;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only records the choice; whoever opened the selector must read selectedCardId.
	/// </summary>
	public void ButtonPressed()
	{
		cloneSelector.GetComponent<CloneSelector>().selectedCardId = cardId;
	}
}
