/*
 * Runs the free-agent part of a step-by-step tutorial, the end-of-course steps, the step
 * dispatcher and the scene setup. Advance moves currentStep forward by one and runs the step
 * method that matches the new value. When the step is a coroutine, Advance waits on it, so the
 * step's camera moves finish before Advance itself completes. Each step rewrites the text in
 * tutorialText and turns highlighters on or off, and a highlighter switched on in one step is
 * switched off by a later one, so the steps rely on running in enum order. Start hides the
 * highlighters, deals the free-agent hand and restores course rewards from PlayerPrefs flags that
 * the DoEnd methods write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TutorialControl : MonoBehaviour
{
    /// <summary>
    /// Screen placements passed to SetTutorialPanelPosition. In the code shown here only
    /// DoFreeAgent5_1 uses one, CenterLeft, to move the panel before the camera zooms onto a card.
    /// </summary>
    private enum TutorialPanelPosition {TopRight, Center, CenterRight, CenterLeft, BottomLeft, BottomRight, BottomCenter};

    /// <summary>
    /// Makes the next button clickable again for this step and shows the revenue highlighter. The
    /// highlighter stays visible through DoFreeAgent5_1 until DoFreeAgent6 hides it.
    /// </summary>
    void DoFreeAgent5()
    {
        nextButton.GetComponent<Button>().interactable = true;
        tutorialText.GetComponentInChildren<Text>().text = "Each player has a revenue value that indicates how much the fans enjoy watching them play. The revenue value appears in a green circle on the right side of all player cards.";
        GetComponent<LayoutManager>().GetRevenueHighlighter().gameObject.SetActive(true);
    }

    /// <summary>
    /// Coroutine step that moves the panel, shifts the free-agent hand on small screens and then
    /// zooms the camera onto one card. Advance yields on it, so the step only counts as finished
    /// once the zoom coroutine has returned.
    /// </summary>
    IEnumerator DoFreeAgent5_1()
    {
        SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
        // The shift runs only when the hand in use is the same object as the layout's
        // smallScreenFreeAgentHand, so on other layouts the hand is left where it is.
        if(GetComponent<LayoutManager>().GetFreeAgentHand().Equals(GetComponent<LayoutManager>().smallScreenFreeAgentHand))
        {
            GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().Shift(2);
        }
        tutorialText.GetComponentInChildren<Text>().text = "SONIC BAT would bring in 2 revenue whenever he appears in a game.";
        // The card that GetCard returns for 99 is the one the zoom centres on; it has to exist in
        // the hand, or the position reads below have no card to use.
        FreeAgentHandCardController card = GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().GetCard(99);
        // The target takes x and z from the card but y from the main camera's current position.
        // For example, a card at (3, 0, 7) with the camera at height 10 gives (3, 10, 7), so the
        // target keeps the camera's present height.
        Vector3 zoomTarget = new Vector3(card.gameObject.transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, card.gameObject.transform.position.z);
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
    }

    /// <summary>
    /// Hides the revenue highlighter that DoFreeAgent5 turned on, before the text moves on to
    /// spending points.
    /// </summary>
    void DoFreeAgent6()
    {
        GetComponent<LayoutManager>().GetRevenueHighlighter().gameObject.SetActive(false);
        tutorialText.GetComponentInChildren<Text>().text = "Add up all the revenue values for all the players that appeared in the last game. That is how many points you may spend for new free agents. ";
    }

    /// <summary>
    /// Turns on the cost highlighter; DoFreeAgent7_1 turns it off again as its first action.
    /// </summary>
    void DoFreeAgent7()
    {
        tutorialText.GetComponentInChildren<Text>().text = "All of the free agents have a cost which appears in a red diamond on the right side of the player cards. SONIC BAT costs 5 points to purchase.";
        GetComponent<LayoutManager>().GetCostHighlighter().gameObject.SetActive(true);
    }

    /// <summary>
    /// Coroutine step that hides the cost highlighter and undoes the zoom from DoFreeAgent5_1. It
    /// then moves the camera to the free-agent area and starts highlighting the buy slot.
    /// </summary>
    IEnumerator DoFreeAgent7_1()
    {
        GetComponent<LayoutManager>().GetCostHighlighter().gameObject.SetActive(false);
        // Waiting here means the unzoom has finished before AnimateToFreeAgent is called, so the
        // two camera moves run one after the other.
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        cameraController.GetComponent<CameraController>().AnimateToFreeAgent();
        tutorialText.GetComponentInChildren<Text>().text = "To purchase a free agent, drag the card to the Buy Free Agents slot.";
        // The slot object is activated first and its highlight started second; DoFreeAgent8 undoes
        // the two in the reverse order.
        buyFreeAgentSlotHighlighter.SetActive(true);
        buyFreeAgentSlotHighlighter.GetComponent<Highlighter>().HighlightStart();
    }

    /// <summary>
    /// Stops and hides the buy-slot highlighter that DoFreeAgent7_1 started, then shows the next
    /// line of text.
    /// </summary>
    void DoFreeAgent8()
    {
        buyFreeAgentSlotHighlighter.GetComponent<Highlighter>().HighlightStop();
        buyFreeAgentSlotHighlighter.SetActive(false);
        tutorialText.GetComponentInChildren<Text>().text = "The free agents which you purchase go to the top of your deck, so you are guaranteed to see them in the next game.";
    }

    /// <summary>
    /// Text-only step; it leaves every highlighter as the previous step left it.
    /// </summary>
    void DoFreeAgent9()
    {
        tutorialText.GetComponentInChildren<Text>().text = "For every free agent that you purchase, you must release one of the players that you used in your last game.";

    }

    /// <summary>
    /// Activates and starts the minor-leagues slot highlighter. DoFreeAgent10 stops and hides it.
    /// </summary>
    void DoFreeAgent9_1()
    {
        tutorialText.GetComponentInChildren<Text>().text = "To release a player, drag the card to the Send to Minors Leagues slot.";
        minorLeauesSlotHighlighter.SetActive(true);
        minorLeauesSlotHighlighter.GetComponent<Highlighter>().HighlightStart();
    }

    /// <summary>
    /// Stops and hides the minor-leagues slot highlighter that DoFreeAgent9_1 started.
    /// </summary>
    void DoFreeAgent10()
    {
        minorLeauesSlotHighlighter.GetComponent<Highlighter>().HighlightStop();
        minorLeauesSlotHighlighter.SetActive(false);
        tutorialText.GetComponentInChildren<Text>().text = "The players that you release are permanently removed from the game.";
    }

    /// <summary>
    /// Stops and hides the minor-leagues slot highlighter again, so this step leaves it stopped and
    /// hidden whatever state it finds it in.
    /// </summary>
    void DoFreeAgent11()
    {
        minorLeauesSlotHighlighter.GetComponent<Highlighter>().HighlightStop();
        minorLeauesSlotHighlighter.SetActive(false);
        tutorialText.GetComponentInChildren<Text>().text = "If you don't see any players that you like, you may press the Pass button to let the AI choose first. This option is only available in Solo versus AI or 2-Player games.";
    }

    /// <summary>
    /// Repeats the same stop-and-hide of the minor-leagues slot highlighter as DoFreeAgent11 before
    /// setting its own text.
    /// </summary>
    void DoFreeAgent12()
    {
        minorLeauesSlotHighlighter.GetComponent<Highlighter>().HighlightStop();
        minorLeauesSlotHighlighter.SetActive(false);
        tutorialText.GetComponentInChildren<Text>().text = "If you are happy with your team you may press the I'm Done button to skip your turn and not buy any new players.";
    }

    /// <summary>
    /// Closes the first course. It hides the dialog, brings back the course selection buttons and
    /// toolbar, asks the camera to show the tutorial view and reveals the course 1 reward. It then
    /// stores tutorial1Done as 1, which Start reads so the reward appears again on the next load.
    /// </summary>
    void DoEnd1()
    {
        tutorialDialog.gameObject.SetActive(false);
        tutorialSelectionButtons.gameObject.SetActive(true);
        toolbarPanel.gameObject.SetActive(true);
        cameraController.GetComponent<CameraController>().ShowTutorial();
        course1Reward.gameObject.SetActive(true);
        PlayerPrefs.SetInt("tutorial1Done", 1);
    }

    /// <summary>
    /// Same close-down as DoEnd1, but it reveals the course 2 reward and stores the tutorial2Done
    /// flag.
    /// </summary>
    void DoEnd2()
    {
        tutorialDialog.gameObject.SetActive(false);
        tutorialSelectionButtons.gameObject.SetActive(true);
        toolbarPanel.gameObject.SetActive(true);
        cameraController.GetComponent<CameraController>().ShowTutorial();
        course2Reward.gameObject.SetActive(true);
        PlayerPrefs.SetInt("tutorial2Done", 1);
    }

    /// <summary>
    /// Same close-down as DoEnd1, but it reveals the course 3 reward and stores the tutorial3Done
    /// flag.
    /// </summary>
    void DoEnd3()
    {
        tutorialDialog.gameObject.SetActive(false);
        tutorialSelectionButtons.gameObject.SetActive(true);
        toolbarPanel.gameObject.SetActive(true);
        cameraController.GetComponent<CameraController>().ShowTutorial();
        course3Reward.gameObject.SetActive(true);
        PlayerPrefs.SetInt("tutorial3Done", 1);
    }

    /// <summary>
    /// Close-down for course 4. Unlike DoEnd1 to DoEnd3, it also disables the
    /// EndOfGamePromptController on gameControl before bringing back the selection buttons. It
    /// stores the tutorial4Done flag.
    /// </summary>
    void DoEnd4()
    {
        tutorialDialog.gameObject.SetActive(false);
        gameControl.GetComponent<EndOfGamePromptController>().Disable();
        tutorialSelectionButtons.gameObject.SetActive(true);
        toolbarPanel.gameObject.SetActive(true);
        cameraController.GetComponent<CameraController>().ShowTutorial();
        course4Reward.gameObject.SetActive(true);
        PlayerPrefs.SetInt("tutorial4Done", 1);
    }

    /// <summary>
    /// Close-down for course 5, which also disables the EndOfGamePromptController on gameControl,
    /// as DoEnd4 does. It stores the tutorial5Done flag.
    /// </summary>
    void DoEnd5()
    {
        tutorialDialog.gameObject.SetActive(false);
        gameControl.GetComponent<EndOfGamePromptController>().Disable();
        tutorialSelectionButtons.gameObject.SetActive(true);
        toolbarPanel.gameObject.SetActive(true);
        cameraController.GetComponent<CameraController>().ShowTutorial();
        course5Reward.gameObject.SetActive(true);
        PlayerPrefs.SetInt("tutorial5Done", 1);
    }

    /// <summary>
    /// Close-down for course 6, in the DoEnd1 form without the prompt disable. It reveals the
    /// course 6 reward and stores the tutorial6Done flag.
    /// </summary>
    void DoEnd6()
    {
        tutorialDialog.gameObject.SetActive(false);
        tutorialSelectionButtons.gameObject.SetActive(true);
        toolbarPanel.gameObject.SetActive(true);
        cameraController.GetComponent<CameraController>().ShowTutorial();
        course6Reward.gameObject.SetActive(true);
        PlayerPrefs.SetInt("tutorial6Done", 1);
    }   

    /// <summary>
    /// Moves the tutorial one step forward and runs that step. Callers that start Advance as a
    /// coroutine and yield on it resume only after any coroutine step has finished. A step that is
    /// a plain method runs at once, and the coroutine ends on the same frame.
    /// </summary>
    public IEnumerator Advance()
    {
        // Incrementing an enum adds 1 to its underlying value, so the TutorialSteps members must
        // be declared in play order with consecutive values. A value that matches no case, for
        // example one past the last member, only changes currentStep and runs nothing.
        currentStep++;
        // Each course runs as one stretch of consecutive steps ending in its End case: Basics,
        // HitTypes, Baserunning and Navigation end at End1; ImmAction ends at End2; PlayerTypes,
        // PinchHit and OnDeck end at End3; VisitorSave ends at End4; ExtraInning ends at End5;
        // FreeAgent ends at End6. Cases written as yield return StartCoroutine wait for that
        // step's coroutine to finish. Cases written as plain calls return at once.
        switch (currentStep)
        {
            case TutorialSteps.Basics1:
                DoBasics1();
                break;
            case TutorialSteps.Basics2:
                yield return StartCoroutine(DoBasics2());
                break;
            case TutorialSteps.Basics3:
                DoBasics3();
                break;
            case TutorialSteps.Basics4:
                DoBasics4();
                break;
            case TutorialSteps.Basics5:
                yield return StartCoroutine(DoBasics5());
                break;
            case TutorialSteps.Basics5_1:
                DoBasics5_1();
                break;
            case TutorialSteps.Basics5_2:
                yield return StartCoroutine(DoBasics5_2());
                break;
            case TutorialSteps.Basics5_3:
                yield return StartCoroutine(DoBasics5_3());
                break;
            case TutorialSteps.Basics5_4:
                yield return StartCoroutine(DoBasics5_4());
                break;
            case TutorialSteps.Basics6:
                yield return StartCoroutine(DoBasics6());
                break;
            case TutorialSteps.Basics7:
                DoBasics7();
                break;
            case TutorialSteps.Basics8:
                DoBasics8();
                break;
            case TutorialSteps.Basics9:
                yield return StartCoroutine(DoBasics9());
                break;
            case TutorialSteps.Basics10:
                yield return StartCoroutine(DoBasics10());
                break;
            case TutorialSteps.Basics11:
                yield return StartCoroutine(DoBasics11());
                break;
            case TutorialSteps.Basics11_1:
                DoBasics11_1();
                break;
            case TutorialSteps.Basics12:
                yield return StartCoroutine(DoBasics12());
                break;
            case TutorialSteps.Basics13:
                yield return StartCoroutine(DoBasics13());
                break;
            case TutorialSteps.Basics14:
                yield return StartCoroutine(DoBasics14());
                break;
            case TutorialSteps.Basics15:
                yield return StartCoroutine(DoBasics15());
                break;
            case TutorialSteps.Basics16:
                yield return StartCoroutine(DoBasics16());
                break;
            case TutorialSteps.Basics17:
                yield return StartCoroutine(DoBasics17());
                break;
            case TutorialSteps.Basics18:
                DoBasics18();
                break;
            case TutorialSteps.Basics19:
                DoBasics19();
                break;
            case TutorialSteps.Basics20:
                DoBasics20();
                break;
            case TutorialSteps.HitTypes1:
                yield return StartCoroutine(DoHitTypes1());
                break;
            case TutorialSteps.HitTypes2:
                yield return StartCoroutine(DoHitTypes2());
                break;
            case TutorialSteps.HitTypes3:
                yield return StartCoroutine(DoHitTypes3());
                break;
            case TutorialSteps.HitTypes3_1:
                yield return StartCoroutine(DoHitTypes3_1());
                break;
            case TutorialSteps.HitTypes4:
                yield return StartCoroutine(DoHitTypes4());
                break;
            case TutorialSteps.HitTypes4_1:
                yield return StartCoroutine(DoHitTypes4_1());
                break;
            case TutorialSteps.HitTypes5:
                yield return StartCoroutine(DoHitTypes5());
                break;
            case TutorialSteps.HitTypes5_1:
                yield return StartCoroutine(DoHitTypes5_1());
                break;
            case TutorialSteps.Baserunning1:
                yield return StartCoroutine(DoBaserunning1());
                break;
            case TutorialSteps.Baserunning2:
                yield return StartCoroutine(DoBaserunning2());
                break;
            case TutorialSteps.Baserunning2_1:
                yield return StartCoroutine(DoBaserunning2_1());
                break;
            case TutorialSteps.Baserunning3:
                DoBaserunning3();
                break;
            case TutorialSteps.Baserunning4:
                yield return StartCoroutine(DoBaserunning4());
                break;
            case TutorialSteps.Baserunning5:
                DoBaserunning5();
                break;
            case TutorialSteps.Baserunning6:
                yield return StartCoroutine(DoBaserunning6());
                break;
            case TutorialSteps.Baserunning7:
                yield return StartCoroutine(DoBaserunning7());
                break;
            case TutorialSteps.Baserunning7_1:
                yield return StartCoroutine(DoBaserunning7_1());
                break;
            case TutorialSteps.Baserunning8:
                yield return StartCoroutine(DoBaserunning8());
                break;
            case TutorialSteps.Baserunning8_1:
                yield return StartCoroutine(DoBaserunning8_1());
                break;
            case TutorialSteps.Navigation6:
                yield return StartCoroutine(DoNavigation6());
                break;
            case TutorialSteps.Navigation7:
                yield return StartCoroutine(DoNavigation7());
                break;
            case TutorialSteps.End1:
                DoEnd1();
                break;
            case TutorialSteps.ImmAction1:
                DoImmAction1();
                break;
            case TutorialSteps.ImmAction2:
                yield return StartCoroutine(DoImmAction2());
                break;
            case TutorialSteps.ImmAction2_1:
                yield return StartCoroutine(DoImmAction2_1());
                break;
            case TutorialSteps.ImmAction2_2:
                yield return StartCoroutine(DoImmAction2_2());
                break;
            case TutorialSteps.ImmAction2_3:
                DoImmAction2_3();
                break;
            case TutorialSteps.ImmAction5:
                yield return StartCoroutine(DoImmAction5());
                break;
            case TutorialSteps.ImmAction5_1:
                yield return StartCoroutine(DoImmAction5_1());
                break;
            case TutorialSteps.ImmAction5_2:
                yield return StartCoroutine(DoImmAction5_2());
                break;
            case TutorialSteps.ImmAction6:
                yield return StartCoroutine(DoImmAction6());
                break;
            case TutorialSteps.ImmAction6_1:
                yield return StartCoroutine(DoImmAction6_1());
                break;
            case TutorialSteps.ImmAction6_2:
                yield return StartCoroutine(DoImmAction6_2());
                break;
            case TutorialSteps.ImmAction7:
                yield return StartCoroutine(DoImmAction7());
                break;
            case TutorialSteps.ImmAction7_1:
                yield return StartCoroutine(DoImmAction7_1());
                break;
            case TutorialSteps.ImmAction7_2:
                yield return StartCoroutine(DoImmAction7_2());
                break;
            case TutorialSteps.ImmAction7_3:
                yield return StartCoroutine(DoImmAction7_3());
                break;
            case TutorialSteps.ImmAction8:
                yield return StartCoroutine(DoImmAction8());
                break;
            case TutorialSteps.ImmAction8_1:
                yield return StartCoroutine(DoImmAction8_1());
                break;
            case TutorialSteps.ImmAction8_2:
                yield return StartCoroutine(DoImmAction8_2());
                break;
            case TutorialSteps.ImmAction9:
                yield return StartCoroutine(DoImmAction9());
                break;
            case TutorialSteps.ImmAction9_1:
                yield return StartCoroutine(DoImmAction9_1());
                break;
            case TutorialSteps.ImmAction9_2:
                yield return StartCoroutine(DoImmAction9_2());
                break;
            case TutorialSteps.ImmAction10:
                yield return StartCoroutine(DoImmAction10());
                break;
            case TutorialSteps.ImmAction10_1:
                yield return StartCoroutine(DoImmAction10_1());
                break;
            case TutorialSteps.ImmAction10_2:
                yield return StartCoroutine(DoImmAction10_2());
                break;
            case TutorialSteps.ImmAction11:
                yield return StartCoroutine(DoImmAction11());
                break;
            case TutorialSteps.ImmAction11_1:
                yield return StartCoroutine(DoImmAction11_1());
                break;
            case TutorialSteps.ImmAction12:
                yield return StartCoroutine(DoImmAction12());
                break;
            case TutorialSteps.ImmAction12_1:
                yield return StartCoroutine(DoImmAction12_1());
                break;
            case TutorialSteps.ImmAction12_2:
                yield return StartCoroutine(DoImmAction12_2());
                break;
            case TutorialSteps.ImmAction13:
                yield return StartCoroutine(DoImmAction13());
                break;
            case TutorialSteps.ImmAction13_1:
                yield return StartCoroutine(DoImmAction13_1());
                break;
            case TutorialSteps.ImmAction13_2:
                yield return StartCoroutine(DoImmAction13_2());
                break;
            case TutorialSteps.End2:
                DoEnd2();
                break;
            case TutorialSteps.PlayerTypes1:
                yield return StartCoroutine(DoPlayerTypes1());
                break;
            case TutorialSteps.PlayerTypes2:
                DoPlayerTypes2();
                break;
            case TutorialSteps.PlayerTypes3:
                DoPlayerTypes3();
                break;
            case TutorialSteps.PinchHit1:
                yield return StartCoroutine(DoPinchHit1());
                break;
            case TutorialSteps.PinchHit1_2:
                yield return StartCoroutine(DoPinchHit1_2());
                break;
            case TutorialSteps.PinchHit1_3:
                yield return StartCoroutine(DoPinchHit1_3());
                break;
            case TutorialSteps.PinchHit1_4:
                yield return StartCoroutine(DoPinchHit1_4());
                break;
            case TutorialSteps.OnDeck1:
                DoOnDeck1();
                break;
            case TutorialSteps.OnDeck2:
                yield return StartCoroutine(DoOnDeck2());
                break;
            case TutorialSteps.OnDeck3:
                DoOnDeck3();
                break;
            case TutorialSteps.OnDeck4:
                DoOnDeck4();
                break;
            case TutorialSteps.OnDeck5:
                DoOnDeck5();
                break;
            case TutorialSteps.End3:
                DoEnd3();
                break;
            case TutorialSteps.VisitorSave1:
                yield return StartCoroutine(DoVisitorSave1());
                break;
            case TutorialSteps.VisitorSave2:
                DoVisitorSave2();
                break;
            case TutorialSteps.VisitorSave3:
                DoVisitorSave3();
                break;
            case TutorialSteps.VisitorSave3_1:
                DoVisitorSave3_1();
                break;
            case TutorialSteps.VisitorSave3_2:
                yield return StartCoroutine(DoVisitorSave3_2());
                break;
            case TutorialSteps.VisitorSave3_3:
                yield return StartCoroutine(DoVisitorSave3_3());
                break;
            case TutorialSteps.VisitorSave3_4:
                yield return StartCoroutine(DoVisitorSave3_4());
                break;
            case TutorialSteps.VisitorSave3_5:
                DoVisitorSave3_5();
                break;
            case TutorialSteps.VisitorSave3_6:
                yield return StartCoroutine(DoVisitorSave3_6());
                break;
            case TutorialSteps.VisitorSave3_7:
                yield return StartCoroutine(DoVisitorSave3_7());
                break;
            case TutorialSteps.VisitorSave4:
                DoVisitorSave4();
                break;
            case TutorialSteps.End4:
                DoEnd4();
                break;
            case TutorialSteps.ExtraInning1:
                yield return StartCoroutine(DoExtraInning1());
                break;
            case TutorialSteps.ExtraInning2:
                DoExtraInning2();
                break;
            case TutorialSteps.ExtraInning2_1:
                yield return StartCoroutine(DoExtraInning2_1());
                break;
            case TutorialSteps.ExtraInning2_2:
                yield return StartCoroutine(DoExtraInning2_2());
                break;
            case TutorialSteps.ExtraInning2_3:
                yield return StartCoroutine(DoExtraInning2_3());
                break;
            case TutorialSteps.ExtraInning3:
                DoExtraInning3();
                break;
            case TutorialSteps.ExtraInning4:
                DoExtraInning4();
                break;
            case TutorialSteps.ExtraInning5:
                DoExtraInning5();
                break;
            case TutorialSteps.ExtraInning5_0:
                DoExtraInning5_0();
                break;
            case TutorialSteps.ExtraInning5_1:
                yield return StartCoroutine(DoExtraInning5_1());
                break;
            case TutorialSteps.ExtraInning5_2:
                yield return StartCoroutine(DoExtraInning5_2());
                break;
            case TutorialSteps.ExtraInning5_3:
                yield return StartCoroutine(DoExtraInning5_3());
                break;
            case TutorialSteps.ExtraInning5_4:
                DoExtraInning5_4();
                break;
            case TutorialSteps.ExtraInning5_5:
                yield return StartCoroutine(DoExtraInning5_5());
                break;
            case TutorialSteps.ExtraInning5_6:
                yield return StartCoroutine(DoExtraInning5_6());
                break;
            case TutorialSteps.ExtraInning5_7:
                yield return StartCoroutine(DoExtraInning5_7());
                break;
            case TutorialSteps.ExtraInning5_8:
                yield return StartCoroutine(DoExtraInning5_8());
                break;
            case TutorialSteps.ExtraInning5_8_1:
                DoExtraInning5_8_1();
                break;
            case TutorialSteps.ExtraInning5_9:
                yield return StartCoroutine(DoExtraInning5_9());
                break;
            case TutorialSteps.ExtraInning5_10:
                DoExtraInning5_10();
                break;
            case TutorialSteps.ExtraInning5_11:
                yield return StartCoroutine(DoExtraInning5_11());
                break;
            case TutorialSteps.ExtraInning5_12:
                yield return StartCoroutine(DoExtraInning5_12());
                break;
            case TutorialSteps.ExtraInning5_13:
                yield return StartCoroutine(DoExtraInning5_13());
                break;
            case TutorialSteps.ExtraInning5_14:
                yield return StartCoroutine(DoExtraInning5_14());
                break;
            case TutorialSteps.ExtraInning6:
                DoExtraInning6();
                break;
            case TutorialSteps.End5:
                DoEnd5();
                break;
            case TutorialSteps.FreeAgent1:
                yield return StartCoroutine(DoFreeAgent1());
                break;
            case TutorialSteps.FreeAgent2:
                DoFreeAgent2();
                break;
            case TutorialSteps.FreeAgent3:
                DoFreeAgent3();
                break;
            case TutorialSteps.FreeAgent4:
                DoFreeAgent4();
                break;
            case TutorialSteps.FreeAgent4_1:
                yield return StartCoroutine(DoFreeAgent4_1());
                break;
            case TutorialSteps.FreeAgent5:
                DoFreeAgent5();
                break;
            case TutorialSteps.FreeAgent5_1:
                yield return StartCoroutine(DoFreeAgent5_1());
                break;
            case TutorialSteps.FreeAgent6:
                DoFreeAgent6();
                break;
            case TutorialSteps.FreeAgent7:
                DoFreeAgent7();
                break;
            case TutorialSteps.FreeAgent7_1:
                yield return StartCoroutine(DoFreeAgent7_1());
                break;
            case TutorialSteps.FreeAgent8:
                DoFreeAgent8();
                break;
            case TutorialSteps.FreeAgent9:
                DoFreeAgent9();
                break;
            case TutorialSteps.FreeAgent9_1:
                DoFreeAgent9_1();
                break;
            case TutorialSteps.FreeAgent10:
                DoFreeAgent10();
                break;
            case TutorialSteps.FreeAgent11:
                DoFreeAgent11();
                break;
            case TutorialSteps.FreeAgent12:
                DoFreeAgent12();
                break;
            case TutorialSteps.End6:
                DoEnd6();
                break;
        }
    }
  // Use this for initialization
  void Start()
    {
        // Both scoreboards are given the same two teams and the same true flag, so the two
        // players' boards start out identical.
        player1Scoreboard.GetComponent<Scoreboard>().Initialize(CardController.Teams.LosAngeles, CardController.Teams.SanFrancisco, true);
        player2Scoreboard.GetComponent<Scoreboard>().Initialize(CardController.Teams.LosAngeles, CardController.Teams.SanFrancisco, true);

        // Card taps start disabled, and the highlighters below start hidden, so the scene opens
        // with nothing highlighted and nothing tappable. Later steps then switch on only what they
        // need.
        DisableAllCardTaps();
        deckHighlighter.gameObject.SetActive(false);
        inPlayHighlighter.gameObject.SetActive(false);
        dugoutHighlighter.gameObject.SetActive(false);
        ondeckHighlighter.gameObject.SetActive(false);
        card1ImmediateActionHighlighter.gameObject.SetActive(false);
        card2ImmediateActionHighlighter.gameObject.SetActive(false);
        player2HomePlatePawnsHighlighter.gameObject.SetActive(false);
        player2ThreatenedHitsHighlighter.gameObject.SetActive(false);
        player1ThreatenedHitsHighlighter.gameObject.SetActive(false);
        GetComponent<LayoutManager>().GetHandCard3ImmediateActionHighlighter().gameObject.SetActive(false);
        GetComponent<LayoutManager>().GetHandCard3PlayerTypeHighlighter().gameObject.SetActive(false);
        player1BatterThreatenedHitsHighlighter.gameObject.SetActive(false);
        player1BatterPlayerSpeedHighlighter.gameObject.SetActive(false);
        GetComponent<LayoutManager>().GetPlayer1Card1PinchHitterHighlighter().gameObject.SetActive(false);
        freeAgentRightArrowHighlighter.gameObject.SetActive(false);
        freeAgentLeftArrowHighlighter.gameObject.SetActive(false);
        GetComponent<LayoutManager>().GetRevenueHighlighter().gameObject.SetActive(false);
        GetComponent<LayoutManager>().GetCostHighlighter().gameObject.SetActive(false);
        buyFreeAgentSlotHighlighter.gameObject.SetActive(false);
        minorLeauesSlotHighlighter.gameObject.SetActive(false);
        player1HudHighlighter.gameObject.SetActive(false);

        // The free-agent hand is dealt once at startup, so DoFreeAgent5_1 later finds cards in it
        // to shift and zoom onto.
        freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToFreeAgentHand();

        // PlayerPrefs.GetInt returns 0 for a key that was never stored, so a course that was never
        // finished leaves its reward hidden. Only a stored 1 from the matching DoEnd method makes
        // the reward visible here.
        if (PlayerPrefs.GetInt("tutorial1Done") != 0)
        {
            course1Reward.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("tutorial2Done") != 0)
        {
            course2Reward.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("tutorial3Done") != 0)
        {
            course3Reward.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("tutorial4Done") != 0)
        {
            course4Reward.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("tutorial5Done") != 0)
        {
            course5Reward.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("tutorial6Done") != 0)
        {
            course6Reward.gameObject.SetActive(true);
        }

        // On screens that MainMenu does not report as tablets, the dialog is enlarged and its text
        // is set to best fit.
        if (!MainMenu.isTablet())
        {
            // The new size is the current rect scaled by 1.22 in width and 1.34 in height. For
            // example, a 400 by 200 dialog becomes 488 by 268.
            tutorialDialog.GetComponent<RectTransform>().sizeDelta = new Vector2(tutorialDialog.GetComponent<RectTransform>().rect.width * 1.22f, tutorialDialog.GetComponent<RectTransform>().rect.height * 1.34f);
            Text[] texts = tutorialDialog.GetComponentsInChildren<Text>();
            foreach (Text txt in texts)
            {
                // With best fit on, each Text scales its font to fit its box instead of
                // overflowing, including the Text children inside the enlarged dialog.
                txt.resizeTextForBestFit = true;
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
