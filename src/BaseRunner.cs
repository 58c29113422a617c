/*
 * A runner on base holding only its speed; Clone returns a new runner with that same speed.
 */
using UnityEngine;
using UnityEngine.UI;


public class BaseRunner
{
    public CardController.Speed speed { get; set; }

    public BaseRunner(CardController.Speed speed)
    {
        this.speed = speed;
    }

    public BaseRunner Clone()
    {
        return new BaseRunner(this.speed);
    }
}
