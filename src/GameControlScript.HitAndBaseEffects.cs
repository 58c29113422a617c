/*
 * Resolves card effects that act on hits and baserunners, as Unity coroutines on the game
 * controller. They cancel or lower the opponent's pending home-plate hits, swap the opponent's
 * last-played player for a minor league card, pick off or advance runners, and add extra hits for
 * the active team. Routines call SetGameObjects(team) so the shared active and opponent object
 * references point at the right side, then read card data through CardDictionaryController and
 * drive pawns, discards, camera and the info prompt. Because they yield on prompts, one-second
 * pauses and pawn animations, callers must run them with StartCoroutine and wait for them before
 * reading the board.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameControlScript : MonoBehaviour
{
  /// <summary>
  /// Acts only when the opponent's top discard is a Cyborg. A passing Robot check for team then
  /// cancels every threatened hit on the opponent's home plate. If the opponent's minor league has
  /// cards, it also replaces that Cyborg with a minors card and moves the opponent's buy points by
  /// the difference in value.
  /// </summary>
  IEnumerator DoKillCyborg(int cardId, Players team)
  {
    Debug.Log("Entering DoKillCyborg()");

    // Must come first: the opponent and active object fields read below are set from team here.
    SetGameObjects(team);
    CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    DiscardsController opponentDiscardsController = opponentDiscards.GetComponent<DiscardsController>();

    // An id of 0 is read as "no top discard", and the test below stops before looking up a player
    // type for it.
    int lastOppPlayedCardId = opponentDiscardsController.GetTopCardId();

    if (lastOppPlayedCardId != 0 && cardDictionaryController.GetPlayerType(lastOppPlayedCardId) == CardController.PlayerTypes.Cyborg)
    {
      // The camera pans to the other team because the effect lands on their side of the field.
      yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(OtherTeam(team)));

      yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Performing " + CardController.PlayerTypes.Robot + " check...", .5f));

      bool robotCheckResult = false;
      // DoPlayerCheck reports through a callback, so the result lands in this local, which is only
      // meaningful once this yield has returned.
      yield return StartCoroutine(DoPlayerCheck(team, CardController.PlayerTypes.Robot,
          delegate (bool robotCheck)
          {
            robotCheckResult = robotCheck;
          }));
      if (robotCheckResult)
      {
        if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)          // Cancel threatened hits
        { yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Cancelling Threatened Hits.", .5f)); }
        // pawnCount is re-read on each pass, and pawns are only hidden and set to HitTypes.None
        // here, not removed, so every threatened hit is cancelled one per second with a YerOut
        // sound and a cancelled-hit stat for team.
        for (int i = 0; i < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; i++)
        {
          GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i];
          print("Hiding Pawn #" + (i + 1));
          pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
          pawn.GetComponent<Renderer>().enabled = false;
          audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
          AddCancelledHitStat(team);
          yield return new WaitForSeconds(1f);
        }

        // A replacement must exist before the Cyborg is taken out; with an empty minor league its
        // card stays on the discards and only the two messages show.
        if (opponentMinors.GetComponent<MinorsDeckController>().cardCount == 0)   // remove player if minors has cards
        {
          yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Minor League Is Empty.", 1f));
          yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Player Will not be deleted.", 1f));
        }
        else
        {
          yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Deleting Player From Game.", 1f));

          // Kept for the buy-point adjustment below, where it is subtracted from the opponent's
          // total.
          int cyborgValue = cardDictionaryController.GetValue(lastOppPlayedCardId);
          yield return StartCoroutine(opponentDiscardsController.DeleteAndFadeOutTopCard());

          // -1 means "no card chosen yet", the same value the selection dialog uses while waiting.
          int minorsCardId = -1;
          MinorsDeckController minorsDeckController = opponentMinors.GetComponent<MinorsDeckController>();

          // Network game with the local player active: the replacement is chosen on the other
          // machine, so this sends a wait request and polls once per frame until the network state
          // reports a received minor league card id.
          if (gameType == GameTypeButton.GameTypes.Network && activeTeam == netMatchController.GetLocalPlayerNum())
          {
            Debug.Log("Waiting for minor league selectionn");
            netMatchController.localPlayer.NetWaitForMinorLeagueCardId(netMatchController.GetLocalPlayerNum());
            while (netGameControl.networkGameState != NetworkGameControl.NetworkGameStates.ReceivedMinorLeagueCardId)
            {
              yield return null;
            }
            minorsCardId = netGameControl.minorLeagueCardId;
          }
          else if (activeTeam == GameControlScript.Players.Player1 && gameType == GameTypeButton.GameTypes.SoloAI)
          {
            // In a vs AI game the AI picks when Player1 is active, so the replacement comes
            // from the AI's minors.
            minorsCardId = GetComponent<AI>().ReplaceKilledPlayer();
            yield return GetComponent<AI>().DisplayKilledPlayerReplacementMessage(minorsCardId);
          }
          else
          {
            // Local choice: the info prompt is hidden while the selection dialog shows the
            // opponent's minors, and the loop below polls each frame until selectedCardId leaves
            // -1.
            yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Choosing Replacement Player From Minors.", 1f));
            cardPlayInfoPrompt.SetActive(false);

            minorsDeckController.CopyToCardSelectionDialog();
            selectionDialog.SetActive(true);

            while (selectionDialog.GetComponent<CardSelectionPanel>().selectedCardId == -1)
            {
              yield return null;
            }

            minorsCardId = selectionDialog.GetComponent<CardSelectionPanel>().selectedCardId;
            // Reset to -1 so the next use of the dialog waits for a fresh pick instead of reading
            // this one.
            selectionDialog.GetComponent<CardSelectionPanel>().selectedCardId = -1;
            cardPlayInfoPrompt.SetActive(true);
            // When the remote player is active in a network game, the pick made here is sent so
            // the other side's wait loop can end.
            if (gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum())
            {
              netMatchController.localPlayer.NetMinorLeagueCardId(netMatchController.GetLocalPlayerNum(), minorsCardId);
            }
          }

          Debug.Log("CardSelectionPanel SelectedCard = " + minorsCardId);
          opponentDiscardsController.AddCard(minorsCardId, true);
          
          // Fade In the card
          GameObject newTopCard = opponentDiscardsController.cards[opponentDiscardsController.cardCount - 1];
          // The new top card is given alpha 0 so the FadeIn below starts from fully transparent
          // and keeps its own RGB.
          Color oldColor = newTopCard.GetComponent<Renderer>().material.color;
          Color newColor = new Color(oldColor.r, oldColor.g, oldColor.b, 0);
          newTopCard.GetComponent<Renderer>().material.color = newColor;

          // Taking the chosen id out of the minors means it cannot be picked again; DeleteCards
          // takes an array, hence the one-element array.
          minorsDeckController.DeleteCards(new int[] { minorsCardId });
          // Yielding the IEnumerator directly makes Unity run FadeIn as a nested coroutine and
          // wait for it to finish.
          yield return opponentDiscardsController.cards[opponentDiscardsController.cardCount - 1].GetComponent<CardAnimations>().FadeIn();
          // The buy points changed are those of the team that lost the Cyborg, the other team.
          // Example: a Cyborg worth 5 replaced by a card worth 3 leaves that team's buy points 2
          // lower.
          if (team == Players.Player1)
          {
            player2BuyPoints -= cyborgValue;
            player2BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(minorsCardId);
          }
          else
          {
            player1BuyPoints -= cyborgValue;
            player1BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(minorsCardId);
          }
        }

      }
      // Runs whether or not the Robot check passed, so the prompt never stays on screen after a
      // Cyborg was found.
      yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().Hide());
    }
  }

  /// <summary>
  /// Same flow as DoKillCyborg, but it targets whatever the opponent played last, as long as they
  /// have any discards, and the check is against that card's own player type rather than Robot. The
  /// AI picks the replacement when Player1 is active in both SoloAI and SoloStandard games.
  /// </summary>
  IEnumerator DoBeanball(int cardId, Players team)
  {
    Debug.Log("Entering DoBeanball()");

    DiscardsController opponentDiscardsController = opponentDiscards.GetComponent<DiscardsController>();
    // With no opponent discards nothing happens at all: no camera move, prompt or check.
    if (opponentDiscardsController.cardCount > 0)
    {
      SetGameObjects(team);
      CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

      int lastOppPlayedCardId = opponentDiscardsController.GetTopCardId();

      yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(OtherTeam(team)));

      // The check type follows the targeted card; for example, a Robot top card needs a Robot
      // check from team.
      yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Performing " + cardDictionaryController.GetPlayerType(lastOppPlayedCardId) + " check...", .5f));

      bool playerCheckResult = false;
      yield return StartCoroutine(DoPlayerCheck(team, cardDictionaryController.GetPlayerType(lastOppPlayedCardId),
          delegate (bool playerCheck)
          {
            playerCheckResult = playerCheck;
          }));
      if (playerCheckResult)
      {
        if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)          // Cancel threatened hits
        { yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Cancelling Threatened Hits.", .5f)); }
        // Each threatened hit is cancelled in place: hit type set to None, renderer off, a YerOut
        // sound, a cancelled-hit stat for team and a one-second pause.
        for (int i = 0; i < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; i++)
        {
          GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i];
          print("Hiding Pawn #" + (i + 1));
          pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
          pawn.GetComponent<Renderer>().enabled = false;
          audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
          AddCancelledHitStat(team);
          yield return new WaitForSeconds(1f);
        }

        // With an empty minor league the targeted player stays in play, though any hits above are
        // already cancelled.
        if (opponentMinors.GetComponent<MinorsDeckController>().cardCount == 0)   // remove player if minors has cards
        {
          yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Minor League Is Empty.", 1f));
          yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Player Will not be deleted.", 1f));
        }
        else
        {
          yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Deleting Player From Game.", .5f));
          // Read for the buy-point adjustment made after the replacement arrives.
          int playerValue = cardDictionaryController.GetValue(lastOppPlayedCardId);
          yield return StartCoroutine(opponentDiscardsController.DeleteAndFadeOutTopCard());

          int minorsCardId = -1;
          MinorsDeckController minorsDeckController = opponentMinors.GetComponent<MinorsDeckController>();

          // Network with the local player active: the choice comes from the other machine, polled
          // once per frame.
          if (gameType == GameTypeButton.GameTypes.Network && activeTeam == netMatchController.GetLocalPlayerNum())
          {
            Debug.Log("Waiting for minor league selectionn");
            netMatchController.localPlayer.NetWaitForMinorLeagueCardId(netMatchController.GetLocalPlayerNum());
            while (netGameControl.networkGameState != NetworkGameControl.NetworkGameStates.ReceivedMinorLeagueCardId)
            {
              yield return null;
            }
            minorsCardId = netGameControl.minorLeagueCardId;
          }
          else
          {
            // The AI chooses for Player1 turns in either solo mode; otherwise the local selection
            // dialog is used.
            if (activeTeam == GameControlScript.Players.Player1 && (gameType == GameTypeButton.GameTypes.SoloAI || gameType == GameTypeButton.GameTypes.SoloStandard))
            {
              minorsCardId = GetComponent<AI>().ReplaceKilledPlayer();
              yield return GetComponent<AI>().DisplayKilledPlayerReplacementMessage(minorsCardId);
            }
            else
            {
              yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Choosing Replacement Player From Minors.", .5f));
              cardPlayInfoPrompt.SetActive(false);
              minorsDeckController = opponentMinors.GetComponent<MinorsDeckController>();

              minorsDeckController.CopyToCardSelectionDialog();
              selectionDialog.SetActive(true);

              while (selectionDialog.GetComponent<CardSelectionPanel>().selectedCardId == -1)
              {
                yield return null;
              }

              minorsCardId = selectionDialog.GetComponent<CardSelectionPanel>().selectedCardId;
              // Reset to the -1 sentinel so the next dialog use waits for a new pick.
              selectionDialog.GetComponent<CardSelectionPanel>().selectedCardId = -1;
              cardPlayInfoPrompt.SetActive(true);
              // Sends the local pick when the remote player is the active one, ending their wait
              // loop.
              if (gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum())
              {
                netMatchController.localPlayer.NetMinorLeagueCardId(netMatchController.GetLocalPlayerNum(), minorsCardId);
              }
            }

          }
          Debug.Log("CardSelectionPanel SelectedCard = " + minorsCardId);
          opponentDiscardsController.AddCard(minorsCardId, true);
          // The chosen card leaves the minors so it cannot be picked again.
          minorsDeckController.DeleteCards(new int[] { minorsCardId });
          yield return opponentDiscardsController.cards[opponentDiscardsController.cardCount - 1].GetComponent<CardAnimations>().FadeIn();
          // The opponent's buy points drop by the removed player's value and rise by the
          // replacement's; example: 4 out and 6 in gives +2.
          if (team == Players.Player1)
          {
            player2BuyPoints -= playerValue;
            player2BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(minorsCardId);
          }
          else
          {
            player1BuyPoints -= playerValue;
            player1BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(minorsCardId);
          }
        }

      }
      // Hides the prompt on every path inside the discards check, passed or failed.
      yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().Hide());
    }
  }


  /// <summary>
  /// Lowers each of the opponent's pending home-plate hits by one base. Walks and singles are
  /// cancelled, while doubles, triples and home runs become singles, doubles and triples. Pawns
  /// already at None, and any other hit type, are left unchanged.
  /// </summary>
  IEnumerator DoHitsMinusBase(int cardId, Players team)
  {
    Debug.Log("Entering DoHitsMinusBase()");


    SetGameObjects(team);
    HomePlatePawnController opponentHomePlatePawnController = opponentHomePlatePawns.GetComponent<HomePlatePawnController>();
    for (int i = 0; i < opponentHomePlatePawnController.pawnCount; i++)
    {
      // The camera move is started once per pawn, before that pawn's hit type is read.
      yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(OtherTeam(team)));
      switch (opponentHomePlatePawnController.pawns[i].GetComponent<PawnController>().hitType)
      {
        case CardController.HitTypes.Walk:
        // Cancelled pawns stay in the list but are hidden and set to None, so they fall through
        // this switch if it runs again.
        case CardController.HitTypes.Single:       // Cancelled hits
          {
            opponentHomePlatePawnController.pawns[i].GetComponent<PawnController>().hitType = CardController.HitTypes.None;
            opponentHomePlatePawnController.pawns[i].GetComponent<PawnController>().GetComponent<Renderer>().enabled = false;
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
            AddCancelledHitStat(team);
            yield return new WaitForSeconds(1f);
          }
          break;
        // Demotion is a single step with no pause or sound; a Triple becomes a Double, never a
        // Single, from one card.
        case CardController.HitTypes.Double:       // Demoted hits
          opponentHomePlatePawnController.pawns[i].GetComponent<PawnController>().hitType = CardController.HitTypes.Single;
          break;
        case CardController.HitTypes.Triple:
          opponentHomePlatePawnController.pawns[i].GetComponent<PawnController>().hitType = CardController.HitTypes.Double;
          break;
        case CardController.HitTypes.HomeRun:
          opponentHomePlatePawnController.pawns[i].GetComponent<PawnController>().hitType = CardController.HitTypes.Triple;
          break;
      }
    }
  }

  /// <summary>
  /// Sets every pawn on the opponent's home plate to a Walk, including pawns already cancelled to
  /// None, and changes no renderer. The single yield just lets it run as a coroutine like the other
  /// effects.
  /// </summary>
  IEnumerator DoHitsToWalks(int cardId, Players team)
  {
    Debug.Log("Entering DoHitsToWalks()");

    SetGameObjects(team);
    HomePlatePawnController opponentHomePlatePawnController = opponentHomePlatePawns.GetComponent<HomePlatePawnController>();
    for (int i = 0; i < opponentHomePlatePawnController.pawnCount; i++)
    {
      opponentHomePlatePawnController.pawns[i].GetComponent<PawnController>().hitType = CardController.HitTypes.Walk;
    }
    yield return null;
  }

  /// <summary>
  /// Removes up to GetNumRunnersToPickoff(cardId) opponent runners whose speed is on the card's
  /// pickoff list. Each pass hides at most one runner, testing third, then second, then first, so
  /// the runner nearest home is taken first. A pass where no active runner matches removes nothing;
  /// with a count of 1 and matching runners on second and first, only the second-base runner is
  /// hidden.
  /// </summary>
  IEnumerator DoPickoff(int cardId, Players team)
  {
    Debug.Log("Entering DoPickoff()");


    SetGameObjects(team);
    CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    // The runner count is fetched again from the dictionary on every pass, as is the speed list in
    // each test below.
    for (int i = 0; i < cardDictionaryController.GetNumRunnersToPickoff(cardId); i++)
    {
      if (opponentThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetPickOffRunnerSpeeds(cardId).Contains(opponentThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed()))
      {
        // Each removal pans to the other team, plays YerOut, hides the pawn and pauses one second.
        yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(OtherTeam(team)));
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
        opponentThirdBasePawn.GetComponent<PawnController>().Hide();
        yield return new WaitForSeconds(1f);
      }
      else if (opponentSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetPickOffRunnerSpeeds(cardId).Contains(opponentSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed()))
      {
        yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(OtherTeam(team)));
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
        opponentSecondBasePawn.GetComponent<PawnController>().Hide();
        yield return new WaitForSeconds(1f);
      }
      else if (opponentFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetPickOffRunnerSpeeds(cardId).Contains(opponentFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed()))
      {
        yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(OtherTeam(team)));
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
        opponentFirstBasePawn.GetComponent<PawnController>().Hide();
        yield return new WaitForSeconds(1f);
      }
    }
  }

  /// <summary>
  /// Acts only when the active team has a runner on second or third. Those runners score, a runner
  /// on first goes to third on a Single clutch hit and home on any other type, and the batter joins
  /// as a home-plate pawn running the hit. All moves are collected into one list and played
  /// together by PawnAnimationManager.
  /// </summary>
  IEnumerator DoCluchHit(int cardId, Players team, int cloneCardId)
  {
    Debug.Log("Entering DoClutchHit()");

    List<PawnAnimation> animations = new List<PawnAnimation>();

    SetGameObjects(team);
    CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled || activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
    {
      // One hit stat per clutch play, counted before any movement.
      AddHitStat(team);
      if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)                                  // Third base
      {
        PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
        animations.Add(newAnimation);
      }
      if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)                                // Second Base
      {
        PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome, activeSecondBasePawn);
        animations.Add(newAnimation);
      }

      // The first-base runner's move depends on the clutch hit type: Single moves it two bases to
      // third, anything else sends it home.
      if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
      {
        if (cardDictionaryController.GetClutchHitType(cardId) == CardController.HitTypes.Single)               // First Base for single
        {
          PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToThird, activeFirstBasePawn);
          animations.Add(newAnimation);
        }
        else                                                                                                    // First Base for Double 
        {
          PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToHome, activeFirstBasePawn);
          animations.Add(newAnimation);
        }
      }

      HomePlatePawnController pawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();
      // A clone card lends its speed: a cloneCardId above 0 replaces the speed of cardId; 0 or
      // below keeps it.
      CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
      if (cloneCardId > 0)
      {
        speed = cardDictionaryController.GetSpeed(cloneCardId);
      }
      yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(team));
      yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().ShowText("Clutch - ALL baserunners get +1 base.", .5f));
      yield return new WaitForSeconds(1f);

      // AddPawn appends the batter, which is why it is read back from index pawnCount - 1.
      pawnController.AddPawn(speed, cardDictionaryController.GetClutchHitType(cardId), false, false);
      GameObject homeplatePawn = pawnController.pawns[pawnController.pawnCount - 1];
      yield return StartCoroutine(GetComponent<CardPlayInfoPrompt>().Hide());
      // Only Single and Double give the batter an animation and a hit sound; other clutch hit
      // types leave it without one.
      switch (cardDictionaryController.GetClutchHitType(cardId))
      {
        case CardController.HitTypes.Single:
          {
            PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.Single, homeplatePawn);
            animations.Add(newAnimation);
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitSingle);
          }
          break;
        case CardController.HitTypes.Double:
          {
            PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.Double, homeplatePawn);
            animations.Add(newAnimation);
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitDouble);
          }
          break;
      }

      // Baserunner and batter moves run in one batch, in the order they were added: third, second,
      // first, then batter.
      yield return StartCoroutine(GetComponent<PawnAnimationManager>().RunAnimations(animations, team));
      // Called once all animations have finished.
      pawnController.RemovePawn();
    }
  }

  /// <summary>
  /// Advances the active team's runners one base when their speed is on the card's stolen base
  /// list. It works from third to first so that a runner moves only into a base the runner ahead
  /// has left or never held.
  /// </summary>
  IEnumerator DoStolenBase(int cardId, Players team)
  {
    Debug.Log("Entering DoStolenBase()");

    bool thirdBaseOccupied = false;
    bool secondBaseOccupied = false;
    bool runScored = false;
    List<PawnAnimation> animations = new List<PawnAnimation>();

    SetGameObjects(team);
    CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
    {
      // A matching runner on third steals home and scores; a non-matching one stays and blocks
      // second.
      if (cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed()))
      {
        PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
        animations.Add(newAnimation);
        runScored = true;
      }
      else
      {
        thirdBaseOccupied = true;
      }
    }
    // Second moves only if its runner matches and third is not held by a runner that stayed;
    // otherwise second counts as occupied.
    if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
    {
      if (cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !thirdBaseOccupied)
      {
        PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToThird, activeSecondBasePawn);
        animations.Add(newAnimation);
      }
      else
      {
        secondBaseOccupied = true;
      }
    }
    // Example: speeds {Fast}, Slow on third, Fast on second and first: third stays, second is
    // blocked by it, and first is blocked by second, so nothing moves.
    if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
    {
      if (cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !secondBaseOccupied)
      {
        PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToSecond, activeFirstBasePawn);
        animations.Add(newAnimation);
      }
    }
    // The stolen base sound plays only when a runner moved without scoring; when a run scores,
    // nothing is played here.
    if (!runScored && animations.Count > 0)
    {
      audioSource.GetComponent<Audio>().Play(Audio.Sounds.StolenBase);
    }
    // Called even with an empty list.
    yield return StartCoroutine(GetComponent<PawnAnimationManager>().RunAnimations(animations, team));
  }

  /// <summary>
  /// When the opponent's top discard is a Cyborg, every active runner advances one base with no
  /// speed check: third scores, second goes to third and first to second, all in one batch.
  /// </summary>
  IEnumerator DoWildPitch(int cardId, Players team, int cloneCardId)
  {
    Debug.Log("Entering DoWildPitch()");

    SetGameObjects(team);
    CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    DiscardsController opponentDiscardsController = opponentDiscards.GetComponent<DiscardsController>();

    int lastOppPlayedCardId = opponentDiscardsController.GetTopCardId();

    if (lastOppPlayedCardId != 0 && cardDictionaryController.GetPlayerType(lastOppPlayedCardId) == CardController.PlayerTypes.Cyborg)
    {
      bool runScored = false;
      List<PawnAnimation> animations = new List<PawnAnimation>();
      if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
      {
        PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
        animations.Add(newAnimation);
        runScored = true;
      }
      if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
      {
        PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToThird, activeSecondBasePawn);
        animations.Add(newAnimation);
      }
      if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
      {
        PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToSecond, activeFirstBasePawn);
        animations.Add(newAnimation);
      }

      // The wild pitch sound plays only when runners moved and none scored.
      if (!runScored && animations.Count > 0)
      {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.WildPitch);
      }
      yield return StartCoroutine(GetComponent<PawnAnimationManager>().RunAnimations(animations, team));
    }
    yield return null;
  }

  /// <summary>
  /// Acts only when the active hand holds exactly five cards. It adds one home-plate pawn per hit
  /// type on the card, one second apart with a placement sound, then hands off to ResolveHits with
  /// the other team passed in.
  /// </summary>
  IEnumerator DoLeadOffHit(int cardId, Players team)
  {
    Debug.Log("Entering DoLeadOffHit()");

    SetGameObjects(team);
    HandController handController = activeHand.GetComponent<HandController>();
    if (handController.cardCount == 5)
    {
      CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
      // ToArray(Type) builds an array of the given element type, so every entry in the lead-off
      // list must be a HitTypes for the cast to hold.
      CardController.HitTypes[] hits = (CardController.HitTypes[])cardDictionaryController.GetLeadOffHitTypes(cardId).ToArray(typeof(CardController.HitTypes));
      for (int i = 0; i < hits.Length; i++)
      {
        // Every pawn takes the lead-off card's own speed, whatever its hit type.
        activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(cardDictionaryController.GetSpeed(cardId), hits[i], false, false);
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitPlace);
        yield return new WaitForSeconds(1f);
      }
      yield return StartCoroutine(ResolveHits(OtherTeam(team)));
    }
    yield return null;
  }

  /// <summary>
  /// Adds one hit for the active team when the opponent's top discard has a player type on the
  /// card's quick eye list. The batter takes the clone card's speed when cloneCardId is above 0, is
  /// resolved through ProcessHit, and then RemovePawn is called on the home plate.
  /// </summary>
  public IEnumerator DoQuickEye(int cardId, Players team, int cloneCardId)
  {
    Debug.Log("Entering DoQuickEye()");

    SetGameObjects(team);
    CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    DiscardsController opponentDiscardsController = opponentDiscards.GetComponent<DiscardsController>();
    int lastOppPlayedCardId = opponentDiscardsController.GetTopCardId();
    // A top id of 0, no discard, skips the effect before any player-type lookup.
    if (lastOppPlayedCardId != 0 && cardDictionaryController.GetQuickEyeHitAgainst(cardId).Contains(cardDictionaryController.GetPlayerType(lastOppPlayedCardId)))
    {
      HomePlatePawnController pawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();

      CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
      if (cloneCardId > 0)
      {
        speed = cardDictionaryController.GetSpeed(cloneCardId);
      }
      // The new pawn is appended, so pawnCount - 1 in the next line indexes it for ProcessHit.
      pawnController.AddPawn(speed, cardDictionaryController.GetQuickEyeHitType(cardId), false, false);
      yield return StartCoroutine(ProcessHit(pawnController.pawns[pawnController.pawnCount - 1], team));
      activeHomePlatePawns.GetComponent<HomePlatePawnController>().RemovePawn();
    }
  }
}
