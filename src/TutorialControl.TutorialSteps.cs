using UnityEngine;

public partial class TutorialControl : MonoBehaviour
{
    /// <summary>
    /// The tutorial's steps in lesson order: Advance() adds one and runs the step it lands on, and
    /// CourseButtons starts each course at its first step (Opening, ImmAction1, PinchHit1,
    /// VisitorSave1, ExtraInning1, FreeAgent1). Each course ends on its End step. The PlayerTypes
    /// steps sit in the Immediate Actions course, between ImmAction1 and ImmAction2: they lead up
    /// to the first immediate action, the card that ImmAction2 plays.
    /// </summary>
    public enum TutorialSteps
    {
        Opening,
        Basics1, Basics2, Basics3, Basics4, Basics5, Basics5_1, Basics5_2, Basics5_3, Basics5_4,
        Basics6, Basics7, Basics8, Basics9, Basics10, Basics11, Basics11_1, Basics12, Basics13,
        Basics14, Basics15, Basics16, Basics17, Basics18, Basics19, Basics20,
        HitTypes1, HitTypes2, HitTypes3, HitTypes3_1, HitTypes4, HitTypes4_1, HitTypes5,
        HitTypes5_1,
        Baserunning1, Baserunning2, Baserunning2_1, Baserunning3, Baserunning4, Baserunning5,
        Baserunning6, Baserunning7, Baserunning7_1, Baserunning8, Baserunning8_1,
        Navigation6, Navigation7, End1,
        ImmAction1,
        PlayerTypes1, PlayerTypes2, PlayerTypes3,
        ImmAction2, ImmAction2_1, ImmAction2_2, ImmAction2_3, ImmAction5, ImmAction5_1,
        ImmAction5_2, ImmAction6, ImmAction6_1, ImmAction6_2, ImmAction7, ImmAction7_1,
        ImmAction7_2, ImmAction7_3, ImmAction8, ImmAction8_1, ImmAction8_2, ImmAction9,
        ImmAction9_1, ImmAction9_2, ImmAction10, ImmAction10_1, ImmAction10_2, ImmAction11,
        ImmAction11_1, ImmAction12, ImmAction12_1, ImmAction12_2, ImmAction13, ImmAction13_1,
        ImmAction13_2, End2,
        PinchHit1, PinchHit1_2, PinchHit1_3, PinchHit1_4,
        OnDeck1, OnDeck2, OnDeck3, OnDeck4, OnDeck5, End3,
        VisitorSave1, VisitorSave2, VisitorSave3, VisitorSave3_1, VisitorSave3_2, VisitorSave3_3,
        VisitorSave3_4, VisitorSave3_5, VisitorSave3_6, VisitorSave3_7, VisitorSave4, End4,
        ExtraInning1, ExtraInning2, ExtraInning2_1, ExtraInning2_2, ExtraInning2_3, ExtraInning3,
        ExtraInning4, ExtraInning5, ExtraInning5_0, ExtraInning5_1, ExtraInning5_2, ExtraInning5_3,
        ExtraInning5_4, ExtraInning5_5, ExtraInning5_6, ExtraInning5_7, ExtraInning5_8,
        ExtraInning5_8_1, ExtraInning5_9, ExtraInning5_10, ExtraInning5_11, ExtraInning5_12,
        ExtraInning5_13, ExtraInning5_14, ExtraInning6, End5,
        FreeAgent1, FreeAgent2, FreeAgent3, FreeAgent4, FreeAgent4_1, FreeAgent5, FreeAgent5_1,
        FreeAgent6, FreeAgent7, FreeAgent7_1, FreeAgent8, FreeAgent9, FreeAgent9_1, FreeAgent10,
        FreeAgent11, FreeAgent12, End6
    }
}
