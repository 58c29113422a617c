/*
 * Resolves batting results and card effects on the board. ProcessHit reads one home-plate pawn's
 * hit type, builds a list of runner and batter animations from which bases are occupied and how
 * fast each runner is, and hands that list to PawnAnimationManager. ResolveHits runs ProcessHit
 * for each opposing home-plate pawn in order and then clears that pile. DoImmediateAction
 * highlights the played card, dispatches to a Do* coroutine by action type and subtype, then
 * removes the highlight. PlaceThreatenedHits stacks threat pawns at the active home plate and adds
 * extra hits from pending next-card effects, while IsVisitorSaveSituation and
 * PlayCardAsVisitorSave use board snapshots from GetPlayerPosition to decide how a visitor's last
 * card ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class GameControlScript : MonoBehaviour
{
    /// <summary>
    /// Coroutine that advances the base runners and batter for one pawn's hit. It calls
    /// SetGameObjects(hittingTeam) before reading the active base pawns, so the caller's selection
    /// is replaced and must be restored afterwards. A base counts as occupied when its
    /// PawnController is active and enabled. Every case adds animations in the same order:
    /// third-base runner, second, first, and the batter last. The calling coroutine waits for all
    /// of them before doAfter runs.
    /// </summary>
    private IEnumerator ProcessHit(GameObject pawn, Players hittingTeam, Action doAfter = null)
    {
        // Filled by the switch below, then run once as a batch after it.
        var animations = new List<PawnAnimation>();

        PawnController pawnController = pawn.GetComponent<PawnController>();
        // The pawn's stored hit type selects the case below. A value not listed there leaves the
        // list empty, but RunAnimations is still called.
        CardController.HitTypes hitType = pawnController.GetHitType();
        SetGameObjects(hittingTeam);
        // Set once a runner has been sent to third. In the Single case, a fast runner on first
        // reads it and stops at second if third is already taken.
        var thirdBaseOccupiedAfterHit = false;

        switch (hitType)
        {
            // A walk moves runners only when they are forced. The runner on third scores only with
            // the bases loaded, and the runner on second moves up only if first is also occupied.
            // Example: with runners on first and third, only the first-base runner moves (to
            // second), and the runner on third stays.
            case CardController.HitTypes.Walk:
                // No AddHitStat call here, so walks do not add to the team's hit total.
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.Walk);
                if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled &&
                    activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled &&
                    activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
                    animations.Add(newAnimation);
                }

                if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled &&
                    activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToThird, activeSecondBasePawn);
                    animations.Add(newAnimation);
                    thirdBaseOccupiedAfterHit = true;
                }

                if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToSecond, activeFirstBasePawn);
                    animations.Add(newAnimation);
                }

                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.Walk, pawn);
                    animations.Add(newAnimation);
                }

                // Every case yields one frame after queuing its animations and before they run.
                yield return null;
                break;
            // On a single, a runner on third always scores. A runner on second scores if fast or
            // average, and a slow one stops at third. A runner on first goes to third only if fast
            // and third is still free.
            case CardController.HitTypes.Single:
                AddHitStat(hittingTeam);
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitSingle);
                if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
                    animations.Add(newAnimation);
                }

                if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    if (activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Fast ||
                        activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Average)
                    {
                        var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome,
                            activeSecondBasePawn);
                        animations.Add(newAnimation);
                    }
                }

                // This check is the complement of the fast/average branch above, so a runner on
                // second gets exactly one of SecondToHome or SecondToThird.
                if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled &&
                    activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Slow)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToThird, activeSecondBasePawn);
                    animations.Add(newAnimation);
                    thirdBaseOccupiedAfterHit = true;
                }

                if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    // Example: slow runner on second, fast runner on first. The slow runner takes
                    // third and sets the flag, so the fast runner gets FirstToSecond instead of
                    // FirstToThird.
                    if (activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Fast &&
                        !thirdBaseOccupiedAfterHit)
                    {
                        var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToThird, activeFirstBasePawn);
                        animations.Add(newAnimation);
                        thirdBaseOccupiedAfterHit = true;
                    }
                    else
                    {
                        var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToSecond, activeFirstBasePawn);
                        animations.Add(newAnimation);
                    }
                }

                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.Single, pawn);
                    animations.Add(newAnimation);
                }

                yield return null;
                break;
            // On a double, runners on third and second always score. The runner on first scores
            // only if fast; any other speed stops at third.
            case CardController.HitTypes.Double:
                AddHitStat(hittingTeam);
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitDouble);
                if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
                    animations.Add(newAnimation);
                }

                if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome, activeSecondBasePawn);
                    animations.Add(newAnimation);
                }

                if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled &&
                    activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Fast)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToHome, activeFirstBasePawn);
                    animations.Add(newAnimation);
                }

                if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled &&
                    activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed() != CardController.Speed.Fast)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToThird, activeFirstBasePawn);
                    animations.Add(newAnimation);
                    thirdBaseOccupiedAfterHit = true;
                }

                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.Double, pawn);
                    animations.Add(newAnimation);
                }

                yield return null;
                break;
            // On a triple, every runner on base scores, whatever their speed.
            case CardController.HitTypes.Triple:
                AddHitStat(hittingTeam);
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitTriple);
                if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
                    animations.Add(newAnimation);
                }

                if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome, activeSecondBasePawn);
                    animations.Add(newAnimation);
                }

                if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToHome, activeFirstBasePawn);
                    animations.Add(newAnimation);
                }

                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.Triple, pawn);
                    animations.Add(newAnimation);
                }

                yield return null;
                break;
            // A home run counts as both a hit and a home run. All runners and the batter are
            // animated home.
            case CardController.HitTypes.HomeRun:
                AddHitStat(hittingTeam);
                AddHomeRunStat(hittingTeam);
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitHomeRun);
                if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
                    animations.Add(newAnimation);
                }

                if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome, activeSecondBasePawn);
                    animations.Add(newAnimation);
                }

                if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToHome, activeFirstBasePawn);
                    animations.Add(newAnimation);
                }

                {
                    var newAnimation = new PawnAnimation(PawnAnimation.AnimationType.HomeRun, pawn);
                    animations.Add(newAnimation);
                }

                yield return null;
                break;
        }

        // The whole list goes to one RunAnimations call for the hitting team, and this coroutine
        // waits for it to finish before invoking doAfter.
        yield return StartCoroutine(GetComponent<PawnAnimationManager>().RunAnimations(animations, hittingTeam));
        if (doAfter != null) doAfter();
    }

    /// <summary>
    /// Resolves the hits waiting on the opponent's home plate. activeTeam is the caller's team, and
    /// the hits are processed as belonging to OtherTeam(activeTeam).
    /// </summary>
    public IEnumerator ResolveHits(Players activeTeam, Action doAfter = null)
    {
        print("Entering ResolveHits()");
        SetGameObjects(activeTeam);
        // pawnCount is read again on each pass, and pawns are taken by index from the front of the
        // pile.
        for (var i = 0; i < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; i++)
        {
            yield return StartCoroutine(ProcessHit(opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i],
                OtherTeam(activeTeam), null));
            // ProcessHit switched the selection to the hitting team. Restoring it keeps
            // opponentHomePlatePawns pointing at the same pile on the next pass.
            SetGameObjects(activeTeam);
            // A fixed one-second gap separates consecutive hits.
            yield return new WaitForSeconds(1f);
        }

        print("Clearing All Pawns");
        SetGameObjects(activeTeam);
        // The pile is cleared only after all of its hits have been animated. doAfter runs after
        // the clear.
        opponentHomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        if (doAfter != null) doAfter();
        yield return null;
        print("Leaving ResolveHits()");
    }

    /// <summary>
    /// Plays the card's immediate action, choosing by the card's action type and then its subtype.
    /// A None type skips the highlight and the action, but still runs the cleanup and doAfter.
    /// </summary>
    public IEnumerator DoImmediateAction(int cardId, Players team, bool visitorSave = false, int cloneCardId = -1, Action doAfter = null)
    {
        SetGameObjects(team);
        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

        // The highlight is only faded in when the card has a real action. For a visitor save the
        // card sits on top of the dugout, where PlayCardAsVisitorSave put it, rather than on the
        // discards.
        if (cardDictionaryController.GetImmediateActionType(cardId) != CardController.ImmediateActionType.None)
        {
            if (!visitorSave)
            {
                // The highlighter component is optional. When present, its fade-in finishes before
                // the action starts.
                if (activeDiscards.GetComponent<DiscardsController>().GetTopCard().GetComponent<LightweightHighlighter>() != null)
                    yield return StartCoroutine(activeDiscards.GetComponent<DiscardsController>().GetTopCard()
                        .GetComponent<LightweightHighlighter>().FadeIn());
            }
            else
            {
                if (activeDugout.GetComponent<DugoutController>().GetTopCard().GetComponent<LightweightHighlighter>() != null)
                    yield return StartCoroutine(activeDugout.GetComponent<DugoutController>().GetTopCard()
                        .GetComponent<LightweightHighlighter>().FadeIn());
            }
        }

        // Each handler is awaited, so the cleanup below runs only after the action has fully
        // played out.
        switch (cardDictionaryController.GetImmediateActionType(cardId))
        {
            case CardController.ImmediateActionType.Defensive:
                switch (cardDictionaryController.GetDefensiveImmediateActionType(cardId))
                {
                    case CardController.DefensiveImmediateActionType.CancelHits:
                        yield return StartCoroutine(DoCancelHits(cardId, team));
                        break;
                    case CardController.DefensiveImmediateActionType.HitsMinusBase:
                        yield return StartCoroutine(DoHitsMinusBase(cardId, team));
                        break;
                    case CardController.DefensiveImmediateActionType.HitsToWalks:
                        yield return StartCoroutine(DoHitsToWalks(cardId, team));
                        break;
                    case CardController.DefensiveImmediateActionType.Pickoff:
                    // Pickoff and DoublePlay share the same handler.
                    case CardController.DefensiveImmediateActionType.DoublePlay:
                        yield return StartCoroutine(DoPickoff(cardId, team));
                        break;
                    case CardController.DefensiveImmediateActionType.Slider:
                        // Slider is the only defensive handler told whether this is a visitor
                        // save.
                        yield return StartCoroutine(DoSlider(cardId, team, visitorSave));
                        break;
                    case CardController.DefensiveImmediateActionType.Hold:
                        yield return StartCoroutine(DoHold(cardId, team));
                        break;
                    case CardController.DefensiveImmediateActionType.Closer:
                        yield return StartCoroutine(DoCloser(cardId, team));
                        break;
                    case CardController.DefensiveImmediateActionType.RobotGlove:
                        yield return StartCoroutine(DoRobotGlove(cardId, team));
                        break;
                    case CardController.DefensiveImmediateActionType.KillCyborg:
                        yield return StartCoroutine(DoKillCyborg(cardId, team));
                        break;
                    case CardController.DefensiveImmediateActionType.BeanBall:
                        yield return StartCoroutine(DoBeanball(cardId, team));
                        break;
                    default:
                        break;
                }

                break;
            case CardController.ImmediateActionType.Offensive:
                switch (cardDictionaryController.GetOffensiveImmediateActionType(cardId))
                {
                    case CardController.OffensiveImmediateActionType.Leadoff:
                        yield return StartCoroutine(DoLeadOffHit(cardId, team));
                        break;
                    case CardController.OffensiveImmediateActionType.StolenBase:
                        yield return StartCoroutine(DoStolenBase(cardId, team));
                        break;
                    case CardController.OffensiveImmediateActionType.Clutch:
                        // Clutch, QuickEye, TeamworkForEach, TeamworkThreshold, Rally,
                        // RallyAllNext and WildPitch also receive cloneCardId. It defaults to -1
                        // when the caller gives none.
                        yield return StartCoroutine(DoCluchHit(cardId, team, cloneCardId));
                        break;
                    case CardController.OffensiveImmediateActionType.QuickEye:
                        yield return StartCoroutine(DoQuickEye(cardId, team, cloneCardId));
                        break;
                    case CardController.OffensiveImmediateActionType.Cloning:
                        yield return StartCoroutine(DoCloning(cardId, team));
                        break;
                    case CardController.OffensiveImmediateActionType.Gambler:
                        yield return StartCoroutine(DoGambler(cardId, team));
                        break;
                    case CardController.OffensiveImmediateActionType.Replace:
                        yield return StartCoroutine(DoReplace(cardId, team));
                        break;
                    case CardController.OffensiveImmediateActionType.TeamworkForEach:
                        yield return StartCoroutine(DoTeamworkForEach(cardId, team, cloneCardId));
                        break;
                    case CardController.OffensiveImmediateActionType.TeamworkThreshold:
                        yield return StartCoroutine(DoTeamworkThreshold(cardId, team, cloneCardId));
                        break;
                    case CardController.OffensiveImmediateActionType.TeamworkNext:
                        yield return StartCoroutine(DoTeamworkNext(cardId, team));
                        break;
                    case CardController.OffensiveImmediateActionType.Rally:
                        yield return StartCoroutine(DoRally(cardId, team, cloneCardId));
                        break;
                    case CardController.OffensiveImmediateActionType.RallyNext:
                        yield return StartCoroutine(DoRallyNext(cardId, team));
                        break;
                    case CardController.OffensiveImmediateActionType.RallyAllNext:
                        yield return StartCoroutine(DoRallyAllNext(cardId, team, cloneCardId));
                        break;
                    case CardController.OffensiveImmediateActionType.WildPitch:
                        yield return StartCoroutine(DoWildPitch(cardId, team, cloneCardId));
                        break;
                    case CardController.OffensiveImmediateActionType.Error:
                        yield return StartCoroutine(DoError(cardId, team));
                        break;
                    case CardController.OffensiveImmediateActionType.Contact:
                        yield return StartCoroutine(DoContact(cardId, team));
                        break;

                    // Subtypes with no case do nothing here, but still reach the highlight cleanup
                    // and doAfter.
                    default:
                        break;
                }

                break;
        }

        // The discards and dugout are picked from the team argument directly, so this cleanup does
        // not depend on the selection the handlers may have left behind.
        GameObject discards = null;
        GameObject dugout = null;
        if (team == Players.Player1)
        {
            discards = player1TeamDiscards;
            dugout = player1Dugout;
        }
        else
        {
            discards = player2TeamDiscards;
            dugout = player2Dugout;
        }

        // The discards are checked first. The dugout is only checked when the discards' top card
        // has no lit highlight, so at most one highlight is turned off per call.
        if (discards.GetComponent<DiscardsController>().GetTopCard() != null &&
            discards.GetComponent<DiscardsController>().GetTopCard().GetComponent<LightweightHighlighter>() != null &&
            discards.GetComponent<DiscardsController>().GetTopCard().GetComponent<LightweightHighlighter>().highlighter.activeInHierarchy)
        {
            // When the camera shows the active team, the highlight fades out visibly; otherwise it
            // is switched off at once without waiting.
            if (mainCamera.GetComponent<CameraController>().isShowingActiveTeam())
            {
                yield return StartCoroutine(discards.GetComponent<DiscardsController>().GetTopCard()
                    .GetComponent<LightweightHighlighter>().FadeOut());
            }
            else
            {
                Debug.Log("GameControlDoImmediateAction() - quick turning off highlight on hidden board");
                discards.GetComponent<DiscardsController>().GetTopCard().GetComponent<LightweightHighlighter>().highlighter.SetActive(false);
            }
        }
        else if (dugout.GetComponent<DugoutController>().GetTopCard() != null &&
                 dugout.GetComponent<DugoutController>().GetTopCard().GetComponent<LightweightHighlighter>() != null &&
                 dugout.GetComponent<DugoutController>().GetTopCard().GetComponent<LightweightHighlighter>()
                     .highlighter.activeInHierarchy)
        {
            if (mainCamera.GetComponent<CameraController>().isShowingActiveTeam())
            {
                yield return StartCoroutine(dugout.GetComponent<DugoutController>().GetTopCard()
                    .GetComponent<LightweightHighlighter>().FadeOut());
            }
            else
            {
                Debug.Log("GameControlDoImmediateAction() - quick turning off highlight on hidden board");
                dugout.GetComponent<DugoutController>().GetTopCard().GetComponent<LightweightHighlighter>().highlighter.SetActive(false);
            }
        }

        // doAfter runs whether or not any action or highlight took place.
        if (doAfter != null) doAfter();
        yield return null;
        print("Leaving DoImmediateAction()");
    }

    /// <summary>
    /// Builds a PlayerPosition snapshot for Evaluation. Runners for both teams are read, then only
    /// the requested team's are used. The runner on third goes into the first runner slot and the
    /// runner on first into the third slot. Empty bases stay null.
    /// </summary>
    private PlayerPosition GetPlayerPosition(Players player)
    {
        PlayerPosition playerPosition = null;
        BaseRunner firstPlayer1 = null;
        BaseRunner secondPlayer1 = null;
        BaseRunner thirdPlayer1 = null;
        BaseRunner firstPlayer2 = null;
        BaseRunner secondPlayer2 = null;
        BaseRunner thirdPlayer2 = null;
        
        // Each runner records only the pawn's playerSpeed field.
        if (player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
            firstPlayer1 = new BaseRunner(player1TeamThirdBasePawn.GetComponent<PawnController>().playerSpeed);
        if (player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
            firstPlayer2 = new BaseRunner(player2TeamThirdBasePawn.GetComponent<PawnController>().playerSpeed);
        if (player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
            secondPlayer1 = new BaseRunner(player1TeamSecondBasePawn.GetComponent<PawnController>().playerSpeed);
        if (player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
            secondPlayer2 = new BaseRunner(player2TeamSecondBasePawn.GetComponent<PawnController>().playerSpeed);
        if (player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
            thirdPlayer1 = new BaseRunner(player1TeamFirstBasePawn.GetComponent<PawnController>().playerSpeed);
        if (player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
            thirdPlayer2 = new BaseRunner(player2TeamFirstBasePawn.GetComponent<PawnController>().playerSpeed);

        Batter batterPlayer1 = null;
        Batter batterPlayer2 = null;
        // The batter uses the speed of the front pawn in the home-plate pile plus the pile's full
        // list of threats. The batter stays null when the pile is empty.
        if (player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
            batterPlayer1 = new Batter(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().GetPlayerSpeed(), player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());
        if (player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
            batterPlayer2 = new Batter(player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().GetPlayerSpeed(), player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());

        if (player == Players.Player1)
        {
            // Both branches read their score from the same scoreboard1 object, through the
            // player-specific getter. Hand, discards, top discard id and on-deck card complete the
            // snapshot.
            playerPosition = new PlayerPosition(firstPlayer1, secondPlayer1, thirdPlayer1, batterPlayer1,
                scoreboard1.GetComponent<Scoreboard>().GetPlayer1Score(),
                GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>().GetCards(),
                player1TeamDiscards.GetComponent<DiscardsController>().GetCards(),
                player1TeamDiscards.GetComponent<DiscardsController>().GetTopCardId(),
                player1OnDeckCard.GetComponent<OnDeckController>().GetCard(),
                cardDictionary.GetComponent<CardDictionaryController>());
        }
        else
        {
            playerPosition = new PlayerPosition(firstPlayer2, secondPlayer2, thirdPlayer2, batterPlayer2,
                scoreboard1.GetComponent<Scoreboard>().GetPlayer2Score(),
                GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>().GetCards(),
                player2TeamDiscards.GetComponent<DiscardsController>().GetCards(),
                player2TeamDiscards.GetComponent<DiscardsController>().GetTopCardId(),
                player2OnDeckCard.GetComponent<OnDeckController>().GetCard(),
                cardDictionary.GetComponent<CardDictionaryController>());
        }

        return playerPosition;
    }

    /// <summary>
    /// Simulates the pending hits on an Evaluation copy of both positions. Returns true if the
    /// visitor led and the home team now ties or leads, or if it was tied and the home team now
    /// leads. Example: visitor leads 3–2, and resolving the pending hits gives 3–3; this is case
    /// #1, so the result is true.
    /// </summary>
    private bool IsVisitorSaveSituation(Players team)
    {
        //Determine if we're in a situation where the visiting team, prior to playing their last batter, was/was not winning
        var visitorSave = false;
        var transcient = new Evaluation(GetPlayerPosition(Players.Player1),
            GetPlayerPosition(Players.Player2), visitingTeam,
            cardDictionary.GetComponent<CardDictionaryController>());
        var wasVisitorWinningBeforeLastBatter = false;
        var wasVisitorTiedBeforeLastBatter = false;
        // If neither team is winning, the score is tied. The second IsPlayerWinning call only runs
        // when the visitor is not ahead.
        if (IsPlayerWinning(visitingTeam))
        {
            print("Visiting team winning before last batter");
            wasVisitorWinningBeforeLastBatter = true;
        }
        else if (!IsPlayerWinning(homeTeam))
        {
            print("Visiting team tied before last batter");
            wasVisitorTiedBeforeLastBatter = true;
        }

        print("Before last card resolution: " + transcient);

        // The pending hits are applied to the Evaluation's positions, and the runs compared below
        // come from that projected result.
        transcient.ResolveHits();
        
        print("After last card resolution: " + transcient);
        
        // && binds tighter than ||, so each side of the || pairs a visiting team with its own
        // comparison. Case #1 uses >= because a tie already removes the visitor's lead.
        if (wasVisitorWinningBeforeLastBatter && (visitingTeam == Players.Player1 && transcient.player2Position.runs >= transcient.player1Position.runs ||
            visitingTeam == Players.Player2 && transcient.player1Position.runs >= transcient.player2Position.runs))
        {
            Debug.Log("Visitor save situation - case #1");
            visitorSave = true;
        }
        else if (wasVisitorTiedBeforeLastBatter && (visitingTeam == Players.Player1 && transcient.player2Position.runs > transcient.player1Position.runs ||
                                                    visitingTeam == Players.Player2 && transcient.player1Position.runs > transcient.player2Position.runs))
        {
            Debug.Log("Visitor save situation - case #2");
            visitorSave = true;
        }
        else
        {
            Debug.Log("Not a visitor save situation");
        }
        
        return visitorSave;
    }
    
    
    /// <summary>
    /// Plays the visitor's final card from the dugout. The game state is set to GameOver before
    /// anything else, and cardBeingPlayed stays true until the end-of-game check finishes.
    /// </summary>
    public IEnumerator PlayCardAsVisitorSave(int cardId, Players team)
    {
        gameState = GameStates.GameOver;
        cardBeingPlayed = true;
        // Winning, tied and save-situation flags are captured before the card is added or its
        // action runs, so CheckEndOfGame judges the board as it stood before this card.
        var visitorWinning = IsPlayerWinning(visitingTeam);
        bool visitorTied = false;
        if (!visitorWinning)
            visitorTied = !IsPlayerWinning(homeTeam);
        var saveSituation = IsVisitorSaveSituation(team);

        var cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        var dugoutController = activeDugout.GetComponent<DugoutController>();
        // The card is added to the active dugout. DoImmediateAction then finds it there through
        // visitorSave = true.
        dugoutController.AddCard(cardId);

        // Tablets skip the zoom. Elsewhere the camera moves to 3 units left of dugout slot 14 at
        // its current height, holds for twice globalPause, then returns.
        if (!MainMenu.isTablet())
        {
            var zoomTarget = new Vector3(dugoutController.cards[14].transform.position.x - 3f,
                mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y,
                dugoutController.cards[14].transform.position.z);

            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
            yield return new WaitForSeconds(globalPause * 2);
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());
        }

        yield return new WaitForSeconds(globalPause);

        // Only defensive actions are played for a visitor save. Offensive cards are added to the
        // dugout with no effect.
        if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive)
            yield return StartCoroutine(DoImmediateAction(cardId, team, true, -1, null));

        yield return StartCoroutine(CheckEndOfGame(saveSituation, visitorWinning, visitorTied));
        cardBeingPlayed = false;
        // The game is saved only after the end-of-game check has completed.
        GetComponent<SaveRestoreGame>().SaveGame();
    }

    /// <summary>
    /// Adds one threat pawn to the active home-plate pile with the given speed and protection
    /// flags. Hit types other than Single through HomeRun, such as Walk, add nothing.
    /// </summary>
    private void PlaceThreat(CardController.HitTypes threat, CardController.Speed speed, bool protectedByError, bool protectedByContact)
    {
        switch (threat)
        {
            case CardController.HitTypes.Single:
                activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(speed,
                    CardController.HitTypes.Single, protectedByError, protectedByContact);
                break;
            case CardController.HitTypes.Double:
                activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(speed,
                    CardController.HitTypes.Double, protectedByError, protectedByContact);
                break;
            case CardController.HitTypes.Triple:
                activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(speed,
                    CardController.HitTypes.Triple, protectedByError, protectedByContact);
                break;
            case CardController.HitTypes.HomeRun:
                activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(speed,
                    CardController.HitTypes.HomeRun, protectedByError, protectedByContact);
                break;
        }
    }

    /// <summary>
    /// Places the card's threats, then any extra hits from pending next-card effects. Every pawn
    /// placed here, extras included, takes the speed of the played card cardId. The camera moves to
    /// the player before the pile changes.
    /// </summary>
    public IEnumerator PlaceThreatenedHits(CardController.HitTypes[] threats, int cardId, Players player, bool pause, bool protectedByError, bool protectedByContact)
    {
        var cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

        for (var i = 0; i < threats.Length; i++)
        {
            print("Processing Threat" + i);
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(player, null));
            // When pause is set, each threat is followed by a globalPause wait, so the pawns
            // appear one at a time.
            PlaceThreat(threats[i], cardDictionaryController.GetSpeed(cardId), protectedByError, protectedByContact);
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitPlace);
            if (pause)
                yield return new WaitForSeconds(globalPause);
        }

        // -1 means no pending next-card effect. The cardId check keeps the card that set up the
        // effect from triggering it on itself.
        if (activeImmediateActionNextCardId != -1 && activeImmediateActionNextCardId != cardId)
        {
            if (cardDictionaryController.GetOffensiveImmediateActionType(activeImmediateActionNextCardId) == CardController.OffensiveImmediateActionType.RallyNext)
            {
                yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(player, null));
                yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>()
                    .ShowText("Adding Rally Hits.", 0.5f));
                // GetRallyHits returns a collection that is converted to a HitTypes array. Every
                // rally hit is then placed in order.
                var rallyHits = (CardController.HitTypes[]) (cardDictionaryController.GetRallyHits(activeImmediateActionNextCardId).ToArray(typeof (CardController.HitTypes)));
                for (var i = 0; i < rallyHits.Length; i++)
                {
                    print("Processing RallyHit" + i);
                    PlaceThreat(rallyHits[i], cardDictionaryController.GetSpeed(cardId), protectedByError, protectedByContact);
                    audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitPlace);
                    if (pause)
                        yield return new WaitForSeconds(globalPause);
                }
                yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().Hide());
            } else if (cardDictionaryController.GetOffensiveImmediateActionType(activeImmediateActionNextCardId) == CardController.OffensiveImmediateActionType.TeamworkNext &&
                       cardDictionaryController.GetPlayerType(cardId) == CardController.PlayerTypes.Natural)
            {
                // Teamwork adds one hit of the teamwork card's type, and only when the played card
                // is a Natural player type.
                print("Processing TeamworkHit");
                yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(player, null));
                yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>()
                    .ShowText("Adding Teamwork Hits.", 0.5f));
                PlaceThreat(cardDictionaryController.GetTeamworkHitType(activeImmediateActionNextCardId), cardDictionaryController.GetSpeed(cardId), protectedByError, protectedByContact);
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitPlace);
                yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().Hide());
                if (pause)
                    yield return new WaitForSeconds(globalPause);
            }
        }

        // Every entry stored in activeImmediateActionNextAllCardIds is checked, and each one whose
        // playedCardId differs from the current card adds all of its rally hits. This method does
        // not remove any entries.
        if (activeImmediateActionNextAllCardIds.Count > 0)
        {
            var immediateActionNextAllCardIds =
                (ImmediateActionNextAllCardIds[]) (activeImmediateActionNextAllCardIds.ToArray(typeof (ImmediateActionNextAllCardIds)));
            for (var i = 0; i < immediateActionNextAllCardIds.Length; i++)
            {
                if (immediateActionNextAllCardIds[i].playedCardId != cardId)
                {
                    yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(player, null));
                    // The prompt is shown only if it is not already up, so several entries share
                    // one prompt.
                    if (!cardPlayInfoPrompt.activeInHierarchy)
                        yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>()
                            .ShowText("Adding Rally Hits.", 0.5f));
                    var rallyHits =
                        (CardController.HitTypes[])
                        (cardDictionaryController.GetRallyHits(immediateActionNextAllCardIds[i].immActionCardId)
                            .ToArray(typeof (CardController.HitTypes)));
                    for (var j = 0; j < rallyHits.Length; j++)
                    {
                        print("Processing RallyAllHit" + j);
                        PlaceThreat(rallyHits[j], cardDictionaryController.GetSpeed(cardId), protectedByError, protectedByContact);
                        audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitPlace);
                        if (pause)
                            yield return new WaitForSeconds(globalPause);
                    }
                }
            }

            // The prompt is hidden once after all entries, and only if one of them showed it.
            if (cardPlayInfoPrompt.activeInHierarchy)
            {
                yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().Hide());
            }
        }
    }
}
