/*
 * Tracks the runners waiting at home plate as a stack over the pawns array: the first pawnCount
 * entries are shown and the rest are hidden. AddPawn fills the slot at pawnCount and RemovePawn
 * hides the last shown one. The Set methods and GetThreats work only over that shown range.
 * Neither add nor remove checks bounds, so callers must keep pawnCount between 0 and the array
 * length.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HomePlatePawnController : MonoBehaviour
{
    public static int maxPawnCount = 5;
    public GameObject[] pawns;
    public int pawnCount;

    /// <summary>
    /// Redraws each shown pawn with the new speed and keeps its current hit type.
    /// </summary>
    public void SetSpeed(CardController.Speed speed)
    {
        for (int i = 0; i < pawnCount; i++)
        {
            pawns[i].GetComponent<PawnController>().Show(speed, pawns[i].GetComponent<PawnController>().hitType);
        }
    }

    public void SetProtectedByError(bool value)
    {
        for (int i = 0; i < pawnCount; i++)
        {
            pawns[i].GetComponent<PawnController>().protectedByError = value;
        }
    }

    public void SetProtectedByContact(bool value)
    {
        for (int i = 0; i < pawnCount; i++)
        {
            pawns[i].GetComponent<PawnController>().protectedByContact = value;
        }
    }

    /// <summary>
    /// Returns the hit types of shown pawns in stack order. With no pawns, it returns an empty
    /// array.
    /// </summary>
    public CardController.HitTypes[] GetThreats()
    {
        ArrayList threats = new ArrayList();
        for (int i = 0; i < pawnCount; i++)
        {
            threats.Add(pawns[i].GetComponent<PawnController>().GetHitType());
        }
        return (CardController.HitTypes[])threats.ToArray(typeof(CardController.HitTypes));
    }

    public void ClearAllPawns ()
    {
        // The count is copied first because RemovePawn lowers pawnCount. With 3 pawns, a loop
        // bound of pawnCount would stop after 2 removals (3→2, 2→1, then 2 < 1 fails). The copy
        // gives all 3.
        int count = pawnCount;
        for (int i = 0; i < count; i++)
        {
            RemovePawn ();
        }
    }

    public void AddPawn(CardController.Speed playerSpeed, CardController.HitTypes hitType, bool protectedByError = false, bool protectedByContact = false)
    {
        print ("Adding Pawn");
        pawns[pawnCount].GetComponent<PawnController>().Show(playerSpeed, hitType);
        pawns[pawnCount].GetComponent<PawnController>().protectedByError = protectedByError;
        pawns[pawnCount].GetComponent<PawnController>().protectedByContact = protectedByContact;
        pawnCount++;
        print ("Pawn Added");
    }
    public void RemovePawn()
    {
        // Decrements first so the index points at the last shown pawn. Calling this with pawnCount
        // at 0 would index -1.
        pawnCount--;
        pawns[pawnCount].GetComponent<PawnController>().Hide();
    }

    public void Debug()
    {
        print ("Pawn count = " + pawnCount);
        // Prints the first four pawns whatever pawnCount is, so hidden pawns' stale hit types
        // appear too.
        for (int i = 0; i < 4; i++)
        {
            print ("Pawn " + i + " " + pawns[i].GetComponent<PawnController>().hitType);
        }
    }

	void Awake()
	{
        pawnCount = 0;
	}

	void Start ()
	{
	}
	
	void Update ()
	{
		
	}
}
