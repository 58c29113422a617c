/*
 * Each mouse release on the pawn prints a trace and steps its PawnController through three speed
 * and hit combinations, then hides it.
 */
using UnityEngine;

public class DebugPawnBehavior : MonoBehaviour
{
	private PawnController pawnController;
	private int state;

	// Use this for initialization
	void Start()
	{
		pawnController = GetComponent<PawnController>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnMouseUp()
	{
		print("DebugPawnBehavior OnMouseUp()");

		state++;

		switch (state)
		{
			case 1:
				pawnController.Show(CardController.Speed.Average, CardController.HitTypes.Single);
				break;
			case 2:
				pawnController.Show(CardController.Speed.Fast, CardController.HitTypes.Double);
				break;
			case 3:
				pawnController.Show(CardController.Speed.Slow, CardController.HitTypes.HomeRun);
				break;
			case 4:
				// Resetting to 0 makes the next click show the first combination again.
				state = 0;
				pawnController.Hide();
				break;
		}

	}
}
