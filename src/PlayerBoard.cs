/*
 * One player's three bases and batter, where a null slot means nobody is there; ToString gives a
 * short text of which bases are occupied.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerBoard

{

    /// <summary>
    /// Set by the constructor or the setters; Evaluation.Clone copies each occupied slot into a new
    /// BaseRunner.
    /// </summary>
    public BaseRunner thirdBase { get; set; }
    public BaseRunner secondBase { get; set; }
    public BaseRunner firstBase { get; set; }

    public Batter batter { get; set; }

    public PlayerBoard(
        BaseRunner thirdBase,
        BaseRunner secondBase,
        BaseRunner firstBase,
        Batter batter)
    {

        this.thirdBase = thirdBase;
        this.secondBase = secondBase;
        this.firstBase = firstBase;
        this.batter = batter;
    }


    public override string ToString()
    {

        string results = "Bases: ";
        // Six occupancy patterns get a label; empty bases, and runners on first and third only,
        // get none and leave just "Bases: ". The batter is never shown.
        if ((thirdBase != null) && (secondBase != null) && (firstBase != null))
        {
            results += "Loaded" + "\n";

        }
        else if ((thirdBase != null) && (secondBase != null) && (firstBase == null))
        {
            results += "2nd and 3rd" + "\n";

        }
        else if ((thirdBase == null) && (secondBase != null) && (firstBase != null))
        {
            results += "1st and 2nd" + "\n";

        }
        else if ((thirdBase != null) && (secondBase == null) && (firstBase == null))
        {
            results += "3rd" + "\n";

        }
        else if ((thirdBase == null) && (secondBase != null) && (firstBase == null))
        {
            results += "2nd" + "\n";

        }
        else if ((thirdBase == null) && (secondBase == null) && (firstBase != null))
        {
            results += "1st" + "\n";

        }

        return results;
    }

}
