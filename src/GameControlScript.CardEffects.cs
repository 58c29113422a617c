/*
 * Implements the card effects of the game controller as Unity coroutines, each run through
 * StartCoroutine and awaited by its caller. Most effects first call SetGameObjects(team), which
 * sets the shared active and opponent fields for the acting team. They then change pawns,
 * discards, the clone and replace/gamble slots, or per-team flags. Hits are run by adding a
 * temporary pawn to the team's home plate, awaiting ProcessHit on it, and removing it. Dealt free
 * agent cards are shown with a camera zoom (no zoom on tablets), read by id, acted on and deleted,
 * and the cancel effects get DoPlayerCheck's result through a callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// This class runs the game
public partial class GameControlScript : MonoBehaviour
{
    /////////////////////

    // Card Effects //

    ///////////////////// 

    private IEnumerator DoSlider(int cardId, Players team, bool visitorSave)
    {

        // Cancels the opponent's home plate threats one pawn at a time, but only when the discards
        // report more than one cyborg for the given visitorSave flag. With one cyborg or none it
        // does nothing.
        Debug.Log("Entering DoSlider()");

        // Called before any active or opponent field is read, since those shared fields decide
        // which side's discards and pawns the lookups below use.
        SetGameObjects(team);

        DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();

        if (activeDiscardsController.GetCyborgCount(visitorSave) > 1)
        {
            // pawnCount is read again on each pass, and the loop stops at the smaller of it and
            // 99. The camera moves to the opponent before each pawn, so each pawn is on screen
            // when it is hidden.
            for (int i = 0; i < 99 && i < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; i++)
            {
                yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(OtherTeam(team)));
                print("Hiding Pawn #" + (i+1));
                GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i];
                pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
                pawn.GetComponent<Renderer>().enabled = false;
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
                // The cancelled hit is credited to the acting team, not to the team whose pawn was
                // hidden.
                AddCancelledHitStat(team);
                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    /// <summary>
    /// Lets the team choose a card from its discards and replays that card's immediate action. The
    /// choice comes from the remote player in a network match, from the AI for Player2 in a solo AI
    /// game, or from the on-screen selector. With exactly one candidate it is taken without asking.
    /// With none, clonedCardId stays 0 and nothing is cloned.
    /// </summary>
    private IEnumerator DoCloning(int cardId, Players team)
    {
        Debug.Log("Entering DoCloning()");

        SetGameObjects(team);

        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();

        // Initialize clone selection menu
        Debug.Log("Initializing Clone Selection dialog");
        // Initialize fills the selector from this team's discards, and activeButtonCnt below is
        // the number of cards it offers.
        cloneSelector.GetComponent<CloneSelector>().Initialize(activeDiscardsController);

        // 0 means no card was chosen, and the cloning block after the selector closes runs only
        // for a nonzero id.
        int clonedCardId = 0;

        Debug.Log("Clone Selection dialog - activeButtonCnt = " + cloneSelector.GetComponent<CloneSelector>().activeButtonCnt);
        if (cloneSelector.GetComponent<CloneSelector>().activeButtonCnt > 1)
        {
            // This test uses activeTeam, not the team argument. When the turn is not the local
            // player's, this side only waits for the id sent over the network.
            if (gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum()) {
                Debug.Log("Waiting for remote clone decision");
                netMatchController.localPlayer.NetWaitForCloneCardId(netMatchController.GetLocalPlayerNum());
                // Polls once per frame until the network state reports the clone id. There is no
                // timeout, so the coroutine stays here until the id arrives.
                while (netGameControl.networkGameState != NetworkGameControl.NetworkGameStates.ReceivedCloneCardId)
                {
                    yield return null;
                }
                clonedCardId = netGameControl.cloneCardId;
            } else {
                // In a one-player vs AI game the AI picks for Player2.
                if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && team == Players.Player2)
                {
                    // The AI's pick is used directly, and the selector is never shown in this
                    // case.
                    clonedCardId = gameObject.GetComponent<AI>().GetBestCloneAction();
                }
                else
                {
                    // Show card's selector GUI buttons
                    cloneSelector.SetActive(true);
                    // Both HUD opponent boards are shown and adjusted while the selector is up,
                    // and they are hidden again once a card is picked.
                    player1Hud.transform.parent.gameObject.SetActive(true);
                    player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
                    player2Hud.transform.parent.gameObject.SetActive(true);
                    player2Hud.GetComponent<HUDOpponentBoard>().Adjust();

                    Debug.Log("Stalling for user selection");
                    // A selectedCardId of -1 means no choice yet, so this yields a frame at a time
                    // until a button sets it.
                    while (cloneSelector.GetComponent<CloneSelector>().selectedCardId == -1)
                    {
                        yield return null;
                    }

                    clonedCardId = cloneSelector.GetComponent<CloneSelector>().selectedCardId;
                    player1Hud.transform.parent.gameObject.SetActive(false);
                    player2Hud.transform.parent.gameObject.SetActive(false);

                    // Only the local player who made the pick sends it. That message is what the
                    // waiting branch above polls for.
                    if (gameType == GameTypeButton.GameTypes.Network && activeTeam == netMatchController.GetLocalPlayerNum())
                    {
                        netMatchController.localPlayer.NetCloneCardId(netMatchController.GetLocalPlayerNum(), clonedCardId);
                    }                    
                }
            }
        }
        else if (cloneSelector.GetComponent<CloneSelector>().activeButtonCnt == 1)
        {
            // With a single candidate, the first button's card id is used.
            Debug.Log("Automatically choosing button 1. Card ID = " + cloneSelector.GetComponent<CloneSelector>().buttons[0].GetComponent<CloneSelectorButton>().cardId);
            clonedCardId = cloneSelector.GetComponent<CloneSelector>().buttons[0].GetComponent<CloneSelectorButton>().cardId;
        }

        // The selector is hidden on every path, including when nothing was cloned.
        cloneSelector.SetActive(false);

        if (clonedCardId != 0)
        {
            Debug.Log("Cloning Card ID = " + clonedCardId);

            Debug.Log("Moving cloned card to clone slot");
            // The chosen card moves from the discards into the clone slot, and the zoom below
            // reads its position there as cards[0].
            yield return StartCoroutine(activeDiscards.GetComponent<DiscardsController>().MoveCardToClone(clonedCardId));
            
            // Don't zoom for tablets
            if (!MainMenu.isTablet())
            {
                // The zoom target takes only x and z from the card and keeps the camera's own y,
                // so the camera moves over the card without changing height.
                Vector3 zoomTarget = new Vector3(activeClone.GetComponent<CloneController>().cards[0].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, activeClone.GetComponent<CloneController>().cards[0].transform.position.z);
                yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
                yield return new WaitForSeconds(globalPause * 2);
                yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());
            }

            yield return new WaitForSeconds(globalPause);

            // Do immediate action with clone selected
            Debug.Log("Performing Immediate Action");
            // Runs the cloned card's immediate action for this team, with the played card's id as
            // the last argument. DoReplace passes -1 in that place.
            yield return StartCoroutine(DoImmediateAction(clonedCardId, team, false, cardId));
            cloneSelector.SetActive(false);

            Debug.Log("Adjusting Home Plate Pawns For Clone");
            // After the cloned action, SetSpeed is given the speed of the played card (cardId),
            // not the speed of the cloned one.
            activeHomePlatePawns.GetComponent<HomePlatePawnController>().SetSpeed(cardDictionaryController.GetSpeed(cardId));

            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(team));

            // Clear clone slot
            Debug.Log("Clearing Clone Slot");
            // The cloned card is deleted from the clone slot only after its action and the camera
            // move back have finished.
            yield return StartCoroutine(activeClone.GetComponent<CloneController>().DeleteTopCard());
        }

        Debug.Log("Clone complete.");
    }

    /// <summary>
    /// Marks that this team played its gamble and deals one free agent card into the team's
    /// replace/gamble slot. It shows that card, then places the dealt card's threat list as hits
    /// through PlaceThreatenedHits before deleting it. The hits come from the dealt card, while the
    /// played cardId is still passed along.
    /// </summary>
    private IEnumerator DoGambler(int cardId, Players team)
    {
        Debug.Log("Entering DoGambler()");

        if (team == Players.Player1)
        {
            // These per-team flags are shared state, and this method only ever sets them to true.
            player1GamblerPlayed = true;
        }
        else
        {
            player2GamblerPlayed = true;
        }

        SetGameObjects(team);

        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

        audioSource.GetComponent<Audio>().Play(Audio.Sounds.Gamble);
        // DealToReplaceGamble is asked for one card, so cards[0] and GetTopCardId below refer to
        // that card.
        yield return StartCoroutine(freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToReplaceGamble(1, activeReplaceGamble.GetComponent<ReplaceGambleController>()));

        // Don't zoom for tablets
        if (!MainMenu.isTablet())
        {
            // Same zoom as in DoCloning: x and z from the dealt card and the camera's own y.
            // Tablets skip the zoom and go straight to the pause.
            Vector3 zoomTarget = new Vector3(activeReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, activeReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.z);
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
            yield return new WaitForSeconds(globalPause * 2);
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());
        }

        yield return new WaitForSeconds(globalPause);

        // Remove gambled card
        int freeAgentCardId = activeReplaceGamble.GetComponent<ReplaceGambleController>().GetTopCardId();

        // GetThreats' collection is converted with ToArray(Type), and the cast turns it into a
        // HitTypes array. An empty threat list gives an empty array.
        CardController.HitTypes[] threats = (CardController.HitTypes[])cardDictionaryController.GetThreats(freeAgentCardId).ToArray(typeof(CardController.HitTypes));
        yield return StartCoroutine(PlaceThreatenedHits(threats, cardId, team, true, false, false));
        // The dealt card is deleted only after its hits are placed, because its id was read from
        // the top of this slot.
        yield return StartCoroutine(activeReplaceGamble.GetComponent<ReplaceGambleController>().DeleteTopCard());
    }

    /// <summary>
    /// Swaps the top card of this team's discards for a newly dealt free agent card, then runs the
    /// new card's immediate action. The steps are: deal into the replace/gamble slot, show it,
    /// delete the discards' top card, move the dealt card onto the discards, then read the
    /// discards' top id, which is now the dealt card.
    /// </summary>
    private IEnumerator DoReplace(int cardId, Players team)
    {
        Debug.Log("Entering DoReplace()");

        SetGameObjects(team);

        DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();

        audioSource.GetComponent<Audio>().Play(Audio.Sounds.Replace);
        yield return StartCoroutine(freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToReplaceGamble(1, activeReplaceGamble.GetComponent<ReplaceGambleController>()));

        // Don't zoom for tablets
        if (!MainMenu.isTablet())
        {
            Vector3 zoomTarget = new Vector3(activeReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, activeReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.z);
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
            yield return new WaitForSeconds(globalPause * 2);
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());
        }

        // Remove replaced card
        yield return new WaitForSeconds(globalPause);
        // The delete must come before the move. In the other order, DeleteTopCard would remove the
        // card just dealt.
        yield return StartCoroutine(activeDiscardsController.DeleteTopCard());

        // Move gamble card to discard immediately
        yield return StartCoroutine(activeReplaceGamble.GetComponent<ReplaceGambleController>().MoveToDiscards());

        // The immediate action gets -1 as its last argument, where DoCloning passes its own card
        // id.
        yield return StartCoroutine(DoImmediateAction(activeDiscardsController.GetTopCardId(), team, false, -1));
    }

    /// <summary>
    /// Runs one hit per natural in this team's discards, each using the card's teamwork hit type.
    /// For example, with 3 naturals counted it adds a pawn, awaits ProcessHit on it, removes a pawn
    /// and waits 1 second, three times. With 0 naturals it does nothing.
    /// </summary>
    private IEnumerator DoTeamworkForEach(int cardId, Players team, int cloneCardId)
    {
        Debug.Log("Entering DoTeamworkForEach()");

        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        SetGameObjects(team);

        DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();
        // The naturals are counted once before the loop, so the hits processed inside cannot
        // change how many are run.
        int naturalCount = activeDiscardsController.GetNaturalCount(false);

        // If Clone is used, use the Speed of the cloned card instead of the played card (teamwork card)
        CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
        // A cloneCardId of 0 or less keeps the played card's speed, while the hit type always
        // comes from cardId.
        if (cloneCardId > 0)
        {
            speed = cardDictionaryController.GetSpeed(cloneCardId);
        }

        for (int i = 0; i < naturalCount; i++)
        {
            HomePlatePawnController pawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();
            // The index pawnCount - 1 on the next line is used as the pawn just added.
            pawnController.AddPawn(speed, cardDictionaryController.GetTeamworkHitType(cardId), false, false);

            yield return StartCoroutine(ProcessHit(pawnController.pawns[pawnController.pawnCount - 1], team));

            // Every pass pairs one AddPawn with one RemovePawn, so the hits do not leave extra
            // pawns behind.
            activeHomePlatePawns.GetComponent<HomePlatePawnController>().RemovePawn();
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Runs a single teamwork hit, only if this team's discards hold at least the card's threshold
    /// of naturals. For example, a threshold of 3 with 2 naturals does nothing, and 3 or more runs
    /// exactly one hit, unlike DoTeamworkForEach, which runs one hit per natural.
    /// </summary>
    private IEnumerator DoTeamworkThreshold(int cardId, Players team, int cloneCardId)
    {
        Debug.Log("Entering DoTeamworkThreshold()");

        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        SetGameObjects(team);

        DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();
        int naturalCount = activeDiscardsController.GetNaturalCount(false);

        if (naturalCount >= cardDictionaryController.GetTeamworkThreshold(cardId))
        {
            HomePlatePawnController pawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();

            // If Clone is used, use the Speed of the cloned card instead of the played card (teamwork card)
            CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
            if (cloneCardId > 0)
            {
                speed = cardDictionaryController.GetSpeed(cloneCardId);
            }

            pawnController.AddPawn(speed, cardDictionaryController.GetTeamworkHitType(cardId), false, false);

            yield return StartCoroutine(ProcessHit(pawnController.pawns[pawnController.pawnCount - 1], team));

            activeHomePlatePawns.GetComponent<HomePlatePawnController>().RemovePawn();
        }
    }

    /// <summary>
    /// Only stores the card id in saveImmActionNext for later code to act on. The field holds one
    /// id, so a later store replaces it, and yielding null ends the coroutine after one frame.
    /// </summary>
    private IEnumerator DoTeamworkNext(int cardId, Players team)
    {
        Debug.Log("Entering DoTeamworkNext()");
        saveImmActionNext = cardId;
        yield return null;
    }

    /// <summary>
    /// Only while IsPlayerLosing(team) is true, runs each of the card's rally hits in order. Each
    /// hit gets a temporary pawn and a 1 second pause afterward. The speed follows the same clone
    /// rule as the teamwork effects.
    /// </summary>
    private IEnumerator DoRally(int cardId, Players team, int cloneCardId)
    {
        Debug.Log("Entering DoRally()");

        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        SetGameObjects(team);

        if (IsPlayerLosing(team))
        {
            // The rally hit list becomes a HitTypes array the same way as the gambled threats, and
            // an empty list runs no hits.
            CardController.HitTypes[] rallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(cardId).ToArray(typeof(CardController.HitTypes));

            // If Clone is used, use the Speed of the cloned card instead of the played card (rally card)
            CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
            if (cloneCardId > 0)
            {
                speed = cardDictionaryController.GetSpeed(cloneCardId);
            }

            for (int i = 0; i < rallyHits.Length; i++)
            {
                HomePlatePawnController pawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();
                pawnController.AddPawn(speed, rallyHits[i], false, false);

                yield return StartCoroutine(ProcessHit(pawnController.pawns[pawnController.pawnCount - 1], team));

                activeHomePlatePawns.GetComponent<HomePlatePawnController>().RemovePawn();
            
                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    /// <summary>
    /// Works like DoTeamworkNext, but stores the id only if the team is losing when the card is
    /// played. Otherwise saveImmActionNext is left as it was.
    /// </summary>
    private IEnumerator DoRallyNext(int cardId, Players team)
    {
        Debug.Log("Entering DoRallyNext()");

        // only allow if losing
        if (IsPlayerLosing(team))
        {
            saveImmActionNext = cardId;
        }

        yield return null;
    }

    // Adds card to a list of one or more cards to automatically play on opponent's turn if this player is losing
    private IEnumerator DoRallyAllNext(int cardId, Players team, int cloneCardId)
    {
        // Each call appends one entry, so a team can have several queued cards. Each entry pairs
        // two ids: first the clone's id (or cardId when cloneCardId is -1), then cardId.
        Debug.Log("Entering DoRallyAllNext()");

        // only allow if losing
        if (IsPlayerLosing(team))
        {
            ImmediateActionNextAllCardIds immActionNextAllCardIds;

            if(cloneCardId == -1)
            {
                immActionNextAllCardIds = new ImmediateActionNextAllCardIds(cardId, cardId);
            }
            else
            {
                immActionNextAllCardIds = new ImmediateActionNextAllCardIds(cloneCardId, cardId);
            }

            // Player1 goes to its own list, and any other value goes to Player2's list.
            if (team == Players.Player1)
            {
                player1ImmediateActionNextAllCardIds.Add(immActionNextAllCardIds);
            }
            else
            {
                player2ImmediateActionNextAllCardIds.Add(immActionNextAllCardIds);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Outside extra innings it only sets this team's contact flag. In extra innings the home
    /// team's home plate pawns controller is marked protected by contact. The visitor only sees a
    /// message, and nothing else changes.
    /// </summary>
    private IEnumerator DoContact(int cardId, Players team)
    {
        Debug.Log("Entering DoContact()");

        bool gameInExtraInnings = IsGameInExtraInnings();

        // Bypass contact effect for visiting team in extra innings
        if (!gameInExtraInnings)
        {
            if (team == Players.Player1)
            {
                player1ContactPlayed = true;
            }
            else
            {
                player2ContactPlayed = true;
            }
        }
        else
        {
            if (team == homeTeam)
            {
                // Starts as null, but both branches below assign it before use.
                HomePlatePawnController activeHomePlatePawnsController = null;

                if (team == Players.Player1)
                {
                    activeHomePlatePawnsController = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>();
                }
                else
                {
                    activeHomePlatePawnsController = player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>();
                }

                activeHomePlatePawnsController.SetProtectedByContact(true);
            }
            else
            {
                // The message is hidden again before the coroutine ends, so the effect leaves no
                // prompt on screen.
                yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText("Contact has no effect for Visitor team in extra innings", 1));
                yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().Hide());
            }
        }
    }

    /// <summary>
    /// Mirrors DoContact, using the error flags and SetProtectedByError. It sets the flag in normal
    /// innings, marks the home team's controller in extra innings, and shows only a message to the
    /// visitor.
    /// </summary>
    private IEnumerator DoError(int cardId, Players team)
    {
        Debug.Log("Entering DoError()");

        bool gameInExtraInnings = IsGameInExtraInnings();

        // Bypass error effect for visiting team in extra innings
        if (!gameInExtraInnings)
        {
            if (team == Players.Player1)
            {
                player1ErrorPlayed = true;
            }
            else
            {
                player2ErrorPlayed = true;
            }
        }
        else
        {
            if (team == homeTeam)
            {
                HomePlatePawnController activeHomePlatePawnsController = null;

                if (team == Players.Player1)
                {
                    activeHomePlatePawnsController = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>();
                }
                else
                {
                    activeHomePlatePawnsController = player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>();
                }

                activeHomePlatePawnsController.SetProtectedByError(true);
            }
            else
            {
                yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText("Error has no effect for Visitor team in extra innings.", 1));
                yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().Hide());
            }
        }
    }

    /// <summary>
    /// Deals one free agent card to the opponent's replace/gamble slot, shows it, and reports true
    /// only if that card's player type equals playerType. A coroutine cannot return a value, so the
    /// result comes through callback, and callers read a captured variable after awaiting this.
    /// opponentReplaceGamble is shared state, so the slot used is the one set by the caller's last
    /// SetGameObjects.
    /// </summary>
    private IEnumerator DoPlayerCheck(Players team, CardController.PlayerTypes playerType, System.Action<bool> callback)
    {
        bool playerCheck = false;
        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

        yield return StartCoroutine(freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToReplaceGamble(1, opponentReplaceGamble.GetComponent<ReplaceGambleController>()));
        
        // Don't zoom for tablets
        if (!MainMenu.isTablet())
        {
            Vector3 zoomTarget = new Vector3(opponentReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, opponentReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.z);

            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
            yield return new WaitForSeconds(globalPause * 2);
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());
        }
        else
        {
            // On tablets the same two-pause wait runs without the zoom, so the card stays on
            // screen for about as long.
            yield return new WaitForSeconds(globalPause * 2);
        }

        int freeAgentCardId = opponentReplaceGamble.GetComponent<ReplaceGambleController>().GetTopCardId();

        if (cardDictionaryController.GetPlayerType(freeAgentCardId) == playerType)
        {
            playerCheck = true;
            // The message is the enum name followed by "check passed." or "check failed.".
            yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText(playerType + " check passed.", 1));
        }
        else
        {
            yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText(playerType + " check failed.", 1));
        }

        // The dealt card is deleted before callback runs, so callers never see it still in the
        // slot.
        yield return StartCoroutine(opponentReplaceGamble.GetComponent<ReplaceGambleController>().DeleteTopCard());

        // Called once, at the very end; if the coroutine is stopped early, the callback never
        // runs.
        callback(playerCheck);
    }

    // Traps only
    private IEnumerator DoCancelHits(int cardId, Players team)
    {
        // Cancels the opponent's strongest threats, up to the card's number of hits to cancel. It
        // acts only if the opponent's top discard has a player type listed in this card's
        // cancel-versus types and the opponent has at least one pawn. A top id of 0 means no card,
        // and the effect is skipped.
        Debug.Log("Entering DoCancelHits()");

        SetGameObjects(team);

        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        DiscardsController opponentDiscardsController = opponentDiscards.GetComponent<DiscardsController>();
        int lastOppPlayedCardId = opponentDiscardsController.GetTopCardId();

        // Only works if this player last played card has one of the play types in the list of this card's cancel hit versus types
        if (lastOppPlayedCardId != 0 && cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(cardDictionaryController.GetPlayerType(lastOppPlayedCardId)) && 
            opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
        {
            // Both arrays are sized to the pawn maximum, but only the first pawnCount entries are
            // filled here and the rest stay 0.
            int[] pawnThreats = new int[HomePlatePawnController.maxPawnCount];
            int[] indices = new int[HomePlatePawnController.maxPawnCount];

            for (int i = 0; i < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; i++)
            {
                GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i];
                pawnThreats[i] = (int)pawn.GetComponent<PawnController>().hitType;
                indices[i] = i;
            }

            // Reverse (descending) sort
            IComparer revComparer = new ReverseComparer();
            // Array.Sort with two arrays reorders indices along with pawnThreats, so indices[i]
            // becomes the slot of the i-th highest threat. For example, threats [1, 3, 2] with
            // indices [0, 1, 2] become [3, 2, 1] and [1, 2, 0], so the pawn in slot 1 is handled
            // first.
            System.Array.Sort(pawnThreats, indices, revComparer);

            // The natural check runs at most once per call, and later error-protected pawns reuse
            // its result. The result starts true and stays true on a pass, which lets those pawns
            // be cancelled.
            bool protectedByErrorNaturalCheckPerformed = false;
            bool protectedByErrorNaturalResult = true;

            // Stops at the smaller of the card's hit count and the number of pawns present.
            for (int i = 0; i < cardDictionaryController.GetNumHitsToCancel(cardId) && i < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; i++)
            {
                yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(OtherTeam(team)));

                GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[indices[i]];
                bool cancelHit = true;

                // Error and contact protection only count for glove cards. For other cards,
                // protected pawns are cancelled like any other.
                if (pawn.GetComponent<PawnController>().protectedByError && cardDictionaryController.IsGlove(cardId))
                {
                    yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText("Threat(s) protected by Error", 0.5f));

                    yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText("Performing " + CardController.PlayerTypes.Natural + " check...", 0.5f));

                    if (!protectedByErrorNaturalCheckPerformed)
                    {
                        yield return StartCoroutine(DoPlayerCheck(team, CardController.PlayerTypes.Natural, naturalCheck => {
                            protectedByErrorNaturalCheckPerformed = true;
                            protectedByErrorNaturalResult = naturalCheck;
                        }));
                    }

                    // If the natural check failed, cancelHit becomes false and the pawn is left as
                    // it is.
                    if (cardDictionaryController.IsGlove(cardId) && !protectedByErrorNaturalResult)
                    {
                        cancelHit = false;
                    }
                }
                else if(pawn.GetComponent<PawnController>().protectedByContact && cardDictionaryController.IsGlove(cardId))
                {
                    yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText("Threat(s) protected by Contact", 0.5f));
                    // Contact protection does not keep the hit intact: it is cut down to a single
                    // instead of being cancelled.
                    pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.Single;
                    cancelHit = false;
                }

                if (cancelHit)
                {
                    print("Hiding Pawn #" + (indices[i] + 1));
                    // A cancelled pawn is not removed. Its hit type becomes None and it is hidden,
                    // and each cancel adds to the acting team's stat.
                    pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
                    pawn.GetComponent<Renderer>().enabled = false;
                    audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
                    AddCancelledHitStat(team);
                    yield return new WaitForSeconds(1.0f);
                }
            }

            // The prompt is hidden only if a protection message was shown during the loop.
            if (cardPlayInfoPrompt.activeInHierarchy)
            {
                yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().Hide());
            }
        }
    }

    // Natural Catfish only
    private IEnumerator DoRobotGlove(int cardId, Players team)
    {
        // Needs a card on top of the opponent's discards and at least one opponent pawn, then runs
        // a robot check. Only if that check passes is the single strongest opponent threat
        // cancelled. Error and contact protection work as in DoCancelHits.
        Debug.Log("Entering DoRobotGlove()");

        SetGameObjects(team);

        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        DiscardsController opponentDiscardsController = opponentDiscards.GetComponent<DiscardsController>();
        int lastOppPlayedCardId = opponentDiscardsController.GetTopCardId();

        // Opponent must have played a card and pawns must be present
        if (lastOppPlayedCardId != 0 && opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
        {
        
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(OtherTeam(team)));
            yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText("Performing " + CardController.PlayerTypes.Robot + " check...", 0.5f));

            bool robotCheckResult = false;
            yield return StartCoroutine(DoPlayerCheck(team, CardController.PlayerTypes.Robot, robotCheck => { robotCheckResult = robotCheck; }));

            if (robotCheckResult)
            {
                int[] pawnThreats = new int[HomePlatePawnController.maxPawnCount];
                int[] indices = new int[HomePlatePawnController.maxPawnCount];

                for (int i = 0; i < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; i++)
                {
                    GameObject currPawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i];
                    pawnThreats[i] = (int)currPawn.GetComponent<PawnController>().hitType;
                    indices[i] = i;
                }

                // Reverse (descending) sort
                IComparer revComparer = new ReverseComparer();
                System.Array.Sort(pawnThreats, indices, revComparer);

                bool protectedByErrorNaturalCheckPerformed = false;
                bool protectedByErrorNaturalResult = true;

                // After the descending sort, indices[0] is the slot of the highest threat, so only
                // that pawn is targeted.
                GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[indices[0]];
                bool cancelHit = true;

                // Here the protection prompts show whether or not the card is a glove. The IsGlove
                // checks below decide whether the protection blocks the cancel.
                if (pawn.GetComponent<PawnController>().protectedByError)
                {
                    yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText("Threat protected by Error", 0.5f));
                    yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText("Performing " + CardController.PlayerTypes.Natural + " check...", 0.5f));
                    
                    if (!protectedByErrorNaturalCheckPerformed)
                    {
                        yield return StartCoroutine(DoPlayerCheck(team, CardController.PlayerTypes.Natural, naturalCheck => {
                            protectedByErrorNaturalCheckPerformed = true;
                            protectedByErrorNaturalResult = naturalCheck;
                        }));
                    }

                    if (cardDictionaryController.IsGlove(cardId) && !protectedByErrorNaturalResult)
                    {
                        cancelHit = false;
                    }
                }
                else if (pawn.GetComponent<PawnController>().protectedByContact)
                {
                    yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().ShowText("Threat protected by Contact", 0.5f));

                    // For a card that is not a glove, contact protection only shows the message,
                    // and the pawn is still cancelled below.
                    if (cardDictionaryController.IsGlove(cardId))
                    {
                        pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.Single;
                        cancelHit = false;
                    }
                }

                if (cancelHit)
                {
                    print("Hiding Pawn #" + (indices[0] + 1));
                    pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
                    pawn.GetComponent<Renderer>().enabled = false;
                    audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
                    AddCancelledHitStat(team);
                    yield return new WaitForSeconds(1.0f);
                }
            }

            // Hide runs on every path that passed the opening test, because the robot check prompt
            // is always shown there.
            yield return StartCoroutine(gameObject.GetComponent<CardPlayInfoPrompt>().Hide());
        }
    }
}
