using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its own object along a path of points at a fixed speed, and keeps the start point so
/// callers can put the object back afterwards.
/// </summary>
public class ObjectAnimator : MonoBehaviour
{
    /// <summary>
    /// Original position of the object before it was moved.
    /// </summary>
    public Vector3 startPosition;

    /// <summary>
    /// Ending position of the object.
    /// </summary>
    public Vector3 targetPosition;

    /// <summary>
    /// Rate at which the object moves in units per second.
    /// </summary>
    public float positionSpeed;

    /// <summary>
    /// Indicates whether the object is in motion or stopped.
    /// </summary>
    public bool moving;

    /// <summary>
    /// Moves the object to the specified position.
    /// </summary>
    /// <returns></returns>
    public IEnumerator MoveTo(Vector3 destPosition, System.Action doAfter)
    {
        List<Vector3> destList = new List<Vector3>();
        destList.Add(destPosition);
        // moving is set before the path starts so callers polling it see the motion right away.
        moving = true;
        yield return StartCoroutine(MoveTo(destList, doAfter));
    }

    /// <summary>
    /// Move the object to the specified series of positions.
    /// </summary>
    /// <param name="destPosition">Set of destination positions.</param>
    /// <param name="doAfter">Function to be executed when animation finishes.
    /// Can be null when no further action is required.</param>
    /// <returns></returns>
    public IEnumerator MoveTo(List<Vector3> destPosition, System.Action doAfter = null)
    {
        // With an empty list, startPosition is left as before and moving is not cleared here.
        if (destPosition.Count > 0)
        {
            // Record the current position so it can be restored once the animation is complete.
            startPosition = gameObject.transform.position;

            // Move the object through each destination position.
            for (int i = 0; i < destPosition.Count; i++)
            {
                // Set the next destination position.
                targetPosition = destPosition[i];

                // Move the object to the destination.
                yield return StartCoroutine(MoveObject(doAfter));
            }
            // moving is cleared only after the last point is reached; PawnAnimationManager polls
            // it to know when every pawn has finished.
            moving = false;
        }
        // The extra frame yield means the caller resumes one frame after arrival.
        yield return null;
    }

    /// <summary>
    /// Coroutine that actually causes the object to move.
    /// </summary>
    /// <param name="doAfter">Function to be executed when animation finishes.
    /// Can be null when no further action is required.</param>
    /// <returns></returns>
    private IEnumerator MoveObject(System.Action doAfter)
    {
        // While the object has not reached its destination...
        while (targetPosition != gameObject.transform.position)
        {
            // Compute the amount the object should move for this frame.
            float step = positionSpeed * Time.deltaTime;

            // Compute the next position of the object.
            Vector3 newPosition = Vector3.MoveTowards(
                gameObject.transform.position, targetPosition, step);

            // Set the new position of the object.
            gameObject.transform.position = newPosition;

            // One frame per step; at speed 10 and 0.02 s per frame each step moves at most 0.2
            // units.
            yield return null;
        }

        // Execute a function if one was provided.
        if (doAfter != null)
        {
            // doAfter is passed into each leg, so it runs once per reached point, not once per
            // path.
            doAfter();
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
