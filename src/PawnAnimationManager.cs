/*
 * Animates one team's baserunner pawns along its base paths, then shows the base markers where
 * they end and adds runs for pawns that reach home. RunAnimations copies the chosen team's base
 * objects and positions into private fields, and Animate reads them, so RunAnimations must set
 * them before any Animate starts. It pans the camera and starts one Animate coroutine per
 * PawnAnimation without waiting for any. It then polls PawnsMoving until each pawn's
 * ObjectAnimator clears its moving flag. Finally it hides and resets the moving pawns and shows
 * the PawnController at each pawn's final base.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PawnAnimationManager : MonoBehaviour
{
    public GameObject player1HomePlate;
    public GameObject player1FirstBase;
    public GameObject player1SecondBase;
    public GameObject player1ThirdBase;
    public GameObject player1Scoreboard;
    public GameObject player2HomePlate;
    public GameObject player2FirstBase;
    public GameObject player2SecondBase;
    public GameObject player2ThirdBase;
    public GameObject player2Scoreboard;
    public GameObject mainCamera;

    /// <summary>
    /// These fields are set by RunAnimations and shared with every Animate coroutine it starts, so
    /// a second overlapping RunAnimations call would redirect pawns that are still running.
    /// </summary>
    private GameObject firstBase;
    private GameObject secondBase;
    private GameObject thirdBase;
    private GameObject scoreboard;
    private GameControlScript.Players scoreboardTeam;
    private Vector3 homePlatePos;
    private Vector3 firstBasePos;
    private Vector3 secondBasePos;
    private Vector3 thirdBasePos;

    /// <summary>
    /// Reference to the audio source game object.
    /// </summary>
    public GameObject audioSource;

    /// <summary>
    /// Indicates whether any pawn is in motion.
    /// </summary>
    /// <returns>True if a pawn is moving. False otherwise.</returns>
    public bool PawnsMoving(List<PawnAnimation> animations)
    {
        bool moving = false;
        // The loop stops at the first pawn still moving, and an empty list returns false.
        for (int i = 0; i < animations.Count && !moving; i++)
        {
            PawnAnimation animation = animations[i];
            if (animation.pawn.GetComponent<ObjectAnimator>().moving)
            {
                moving = true;
            }
        }
        return moving;
    }

    /// <summary>
    /// Run the animations for the pawns indicated in the array.
    /// </summary>
    /// <param name="animations">Array of PawnAnimation objects describing
    /// the pawn animations to perform.</param>
    /// <param name="team">Indicates which team the animations originate from.</param>
    public IEnumerator RunAnimations(List<PawnAnimation> animations, GameControlScript.Players team)
    {
        // Setup the proper locations for each team.
        scoreboardTeam = team;
        // Player1 uses the player1 base objects and any other team value uses the player2 set.
        // Positions are copied now, so the base objects can move later without changing the paths.
        if (team == GameControlScript.Players.Player1)
        {
            firstBase = player1FirstBase;
            secondBase = player1SecondBase;
            thirdBase = player1ThirdBase;
            homePlatePos = player1HomePlate.transform.position;
            firstBasePos = player1FirstBase.transform.position;
            secondBasePos = player1SecondBase.transform.position;
            thirdBasePos = player1ThirdBase.transform.position;
        }
        else
        {
            firstBase = player2FirstBase;
            secondBase = player2SecondBase;
            thirdBase = player2ThirdBase;
            homePlatePos = player2HomePlate.transform.position;
            firstBasePos = player2FirstBase.transform.position;
            secondBasePos = player2SecondBase.transform.position;
            thirdBasePos = player2ThirdBase.transform.position;
        }

        // Make sure the camera is pointing at the right team scoreboard.
        if (animations.Count > 0)
        {
            // The camera move finishes before any pawn starts. When the list is empty it is
            // skipped, and the later loops and the wait end at once.
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(team, null));
        }

        // Animate each pawn.
        for (int i = 0; i < animations.Count; i++)
        {
            PawnAnimation animation = animations[i];
            // The flag must be set here because the list overload of ObjectAnimator.MoveTo only
            // clears it. Without this, the wait loop below could see false and end before a pawn
            // has begun.
            animation.pawn.GetComponent<ObjectAnimator>().moving = true;
            // This is not awaited, so all pawns run at the same time and the wait loop below
            // tracks when they finish.
            StartCoroutine(Animate(animation));
        }

        // Wait until all pawns are done moving.
        while (PawnsMoving(animations))
        {
            // The 0.2 second poll means cleanup can begin up to that long after the last pawn
            // stops.
            yield return new WaitForSeconds(0.2f);
        }

        // Clean up the pawns.
        for (int i = 0; i < animations.Count; i++)
        {
            PawnAnimation animation = animations[i];
            animation.pawn.GetComponent<Renderer>().enabled = false;
            // ObjectAnimator.MoveTo recorded startPosition when the pawn's path began, so each
            // pawn is put back where it started before it is hidden and deactivated.
            animation.pawn.transform.position = animation.pawn.GetComponent<ObjectAnimator>().startPosition;
            animation.pawn.SetActive(false);
        }

        // Set up each pawn at its final resting place.
        for (int i = 0; i < animations.Count; i++)
        {
            PawnAnimation animation = animations[i];
            GameObject nextBase = null;
            // Only these cases set nextBase: Walk and Single end at first, Double and
            // FirstToSecond at second, and Triple, FirstToThird and SecondToThird at third. Every
            // case that ends at home leaves nextBase null, so no base marker is shown for that
            // runner.
            switch (animation.animationType)
            {
                case PawnAnimation.AnimationType.Walk:
                case PawnAnimation.AnimationType.Single:
                    nextBase = firstBase;
                    break;
                case PawnAnimation.AnimationType.Double:
                case PawnAnimation.AnimationType.FirstToSecond:
                    nextBase = secondBase;
                    break;
                case PawnAnimation.AnimationType.Triple:
                case PawnAnimation.AnimationType.FirstToThird:
                case PawnAnimation.AnimationType.SecondToThird:
                    nextBase = thirdBase;
                    break;
                case PawnAnimation.AnimationType.HomeRun:
                    break;
                case PawnAnimation.AnimationType.FirstToHome:
                    break;
                case PawnAnimation.AnimationType.SecondToHome:
                    break;
                case PawnAnimation.AnimationType.ThirdToHome:
                    break;
            }
            if (nextBase != null)
            {
                // The base marker takes the playerSpeed and hitType of the pawn that arrived, so
                // these values carry over to the runner now standing on that base.
                nextBase.GetComponent<PawnController>().Show(animation.pawn.GetComponent<PawnController>().playerSpeed,
                    animation.pawn.GetComponent<PawnController>().hitType);
            }
        }
    }

    /// <summary>
    /// Coroutine that animates the indicated pawn.
    /// </summary>
    /// <param name="animation">Description of the animation.</param>
    /// <returns></returns>
    private IEnumerator Animate(PawnAnimation animation)
    {
        // The score is read from player1Scoreboard before the pawn moves. All Animate coroutines
        // are started in the same frame, so each one captures the score from before any run in
        // this batch.
        int origScore = player1Scoreboard.GetComponent<Scoreboard>().GetPlayerScore(scoreboardTeam);
        List<Vector3> destination = new List<Vector3>();
        switch (animation.animationType)
        {
            case PawnAnimation.AnimationType.Walk:
            case PawnAnimation.AnimationType.Single:
                // A batter's path always passes through each base in order from first base. For
                // example, a Triple follows the list first, second, third, and each leg moves at
                // the pawn's positionSpeed.
                destination.Add(firstBasePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                break;
            case PawnAnimation.AnimationType.Double:
                destination.Add(firstBasePos);
                destination.Add(secondBasePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                break;
            case PawnAnimation.AnimationType.Triple:
                destination.Add(firstBasePos);
                destination.Add(secondBasePos);
                destination.Add(thirdBasePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                break;
            case PawnAnimation.AnimationType.HomeRun:
                destination.Add(firstBasePos);
                destination.Add(secondBasePos);
                destination.Add(thirdBasePos);
                destination.Add(homePlatePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                // The run is added only after the pawn reaches home plate. Both scoreboards get it
                // for scoreboardTeam so they stay in step.
                player1Scoreboard.GetComponent<Scoreboard>().AddRuns(scoreboardTeam, 1);
                player2Scoreboard.GetComponent<Scoreboard>().AddRuns(scoreboardTeam, 1);
                break;
            case PawnAnimation.AnimationType.FirstToSecond:
                destination.Add(secondBasePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                break;
            case PawnAnimation.AnimationType.FirstToThird:
                destination.Add(secondBasePos);
                destination.Add(thirdBasePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                break;
            case PawnAnimation.AnimationType.FirstToHome:
                destination.Add(secondBasePos);
                destination.Add(thirdBasePos);
                destination.Add(homePlatePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                // The sound plays only while player1Scoreboard still shows the score captured at
                // the start. If several runners in one batch reach home and the first arrival's
                // run changes that score, the runners that arrive later stay silent. A HomeRun
                // adds its run without this sound.
                if (player1Scoreboard.GetComponent<Scoreboard>().GetPlayerScore(scoreboardTeam) == origScore)
                {
                    audioSource.GetComponent<Audio>().Play(Audio.Sounds.RunScore);
                }
                player1Scoreboard.GetComponent<Scoreboard>().AddRuns(scoreboardTeam, 1);
                player2Scoreboard.GetComponent<Scoreboard>().AddRuns(scoreboardTeam, 1);
                break;
            case PawnAnimation.AnimationType.SecondToThird:
                destination.Add(thirdBasePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                break;
            case PawnAnimation.AnimationType.SecondToHome:
                destination.Add(thirdBasePos);
                destination.Add(homePlatePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                if (player1Scoreboard.GetComponent<Scoreboard>().GetPlayerScore(scoreboardTeam) == origScore)
                {
                    audioSource.GetComponent<Audio>().Play(Audio.Sounds.RunScore);
                }
                player1Scoreboard.GetComponent<Scoreboard>().AddRuns(scoreboardTeam, 1);
                player2Scoreboard.GetComponent<Scoreboard>().AddRuns(scoreboardTeam, 1);
                break;
            case PawnAnimation.AnimationType.ThirdToHome:
                // A runner on third has a single leg to home plate.
                destination.Add(homePlatePos);
                yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                if (player1Scoreboard.GetComponent<Scoreboard>().GetPlayerScore(scoreboardTeam) == origScore)
                {
                    audioSource.GetComponent<Audio>().Play(Audio.Sounds.RunScore);
                }
                player1Scoreboard.GetComponent<Scoreboard>().AddRuns(scoreboardTeam, 1);
                player2Scoreboard.GetComponent<Scoreboard>().AddRuns(scoreboardTeam, 1);
                break;
        }
        // The pawn's moving flag was already cleared inside ObjectAnimator.MoveTo, so this final
        // yield only ends the coroutine one frame later.
        yield return null;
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
