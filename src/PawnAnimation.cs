using UnityEngine;

/// <summary>
/// A plain data pair telling PawnAnimationManager which pawn to move and which path to run.
/// </summary>
public class PawnAnimation
{
    /// <summary>
    /// Types of animations this object can represent.
    /// </summary>
    public enum AnimationType :int { Walk, Single, Double, Triple, HomeRun,
        /// <summary>
        /// FirstTo, SecondTo and ThirdTo moves start from a base already held; Walk through HomeRun
        /// start at home plate.
        /// </summary>
        FirstToSecond, FirstToThird, FirstToHome,
        /// <summary>
        /// CancelHit has no case in either switch, so it leaves the pawn unmoved and shows no base.
        /// </summary>
        SecondToThird, SecondToHome, ThirdToHome, CancelHit }

    /// <summary>
    /// Type of animation to be performed.
    /// </summary>
    public AnimationType animationType;

    /// <summary>
    /// Indicates with pawn is affected by this animation.
    /// </summary>
    public GameObject pawn;

    /// <summary>
    /// Constructor to initialize this object.
    /// </summary>
    /// <param name="animationType"></param>
    /// <param name="pawn"></param>
    public PawnAnimation(AnimationType animationType, GameObject pawn)
    {
        // No check is made here; a null pawn fails later when the manager reads its components.
        this.animationType = animationType;
        this.pawn = pawn;
    }
}
