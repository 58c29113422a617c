/*
 * Each mouse release on the card steps its HandCardController through back, face, hidden and
 * outline, then starts over at back.
 */
using UnityEngine;

public class DebugCardBehavior : MonoBehaviour
{
	private HandCardController handCardController;
	private int state;

	// Use this for initialization
	void Start()
	{
		handCardController = GetComponent<HandCardController>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnMouseUp()
	{
		state++;

		switch (state)
		{
			case 1:
				handCardController.ShowBack();
				break;
			case 2:
				handCardController.ShowFace();
				break;
			case 3:
				handCardController.HideCard();
				break;
			case 4:
				state = 0;
				handCardController.ShowOutline();
				break;
		}

	}
}
