/*
 * Runs one card play and sets up each new mini-game for a two-team card baseball game, all as
 * Unity coroutines that yield to camera moves, deals, prompts and AI turns. PlayCard branches on
 * gameState: normal play runs the card's immediate action, resolves hits, places threatened hits
 * and hands the turn over, while the extra-inning states collect one card from each side before
 * ResolveExtraInning replays both. SetGameObjects points the shared active* and opponent* fields
 * at one team's board objects, and later code reads those fields, so it must run for the right
 * team first. StartNewMiniGame resets per-game state, picks home and visitor from the series
 * score, deals six cards to each side and routes into pinch-hitter placement or start of play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;
using TMPro;
using UnityEngine.SceneManagement;

public partial class GameControlScript : MonoBehaviour {

	/// <summary>
	/// Looks up the card's threats in the card dictionary and hands them to the array overload,
	/// then sets this player's pending next-card id from saveImmActionNext (-1 clears it). PlayCard
	/// resets saveImmActionNext to -1 before each play, so a stale value from an earlier play is
	/// not carried over. The new id reaches activeImmediateActionNextCardId only on the next
	/// SetGameObjects call, since that field holds a copied int.
	/// </summary>
	public IEnumerator PlaceThreatenedHits( int cardId, Players player, bool pause, bool protectedByError, bool protectedByContact ) {
		print ( "Inside PlaceThreatenedHits()" );
		// Points the active and opponent fields at this player's board before the threats are
		// placed.
		SetGameObjects ( player );
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		// GetThreats returns an ArrayList here, so it is converted to a typed array for the
		// overload.
		CardController.HitTypes[] threats = ( CardController.HitTypes[] )cardDictionaryController.GetThreats( cardId ).ToArray( typeof ( CardController.HitTypes ) );
		yield return PlaceThreatenedHits( threats, cardId, player, pause, protectedByError, protectedByContact ); 
		if ( saveImmActionNext != -1 ) {
			if ( player == Players.Player1 ) {
				player1ImmediateActionNextCardId = saveImmActionNext;
			} else {
				player2ImmediateActionNextCardId = saveImmActionNext;
			}
		} else {
			if ( player == Players.Player1 ) {
				player1ImmediateActionNextCardId = -1;
			} else {
				player2ImmediateActionNextCardId = -1;
			}
		}
	}

	/**
	 * This method will resolve an Extra Inning.
	 * 
	 * Step 1: Play the top card of the visiting team's discard pile and the top card of the home team's discard pile.
	 * Step 2: Put Threatened Hits on the bases as though the players played the cards
	 * Step 3: Do Immediate Actions as though the player played the cards
	 * Step 4: Resolve hits
	 */ 
	private IEnumerator ResolveExtraInning() {
		print ( "Resolving Extra Inning" );
		// In a vs AI game Player2 is the AI side, so this brief close-up on a Player2 discard happens
		// only when the AI is visiting and the device is not a tablet.
		if ( gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2 && !MainMenu.isTablet() ) {
			// The close-up targets element 0 of Player2's discard array at the camera's current
			// height, so the camera slides across without changing altitude.
			Vector3 zoomTarget = new Vector3 ( player2TeamDiscards.GetComponent<DiscardsController>().cards[0].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, player2TeamDiscards.GetComponent<DiscardsController>().cards[0].transform.position.z );
			yield return StartCoroutine ( mainCamera.GetComponent<CameraController>().Zoom ( zoomTarget ) );
			yield return new WaitForSeconds ( globalPause * 2.0f );
			yield return StartCoroutine ( mainCamera.GetComponent<CameraController>().Unzoom() );
		}

		DiscardsController player1DiscardsController = player1TeamDiscards.GetComponent<DiscardsController>();
		DiscardsController player2DiscardsController = player2TeamDiscards.GetComponent<DiscardsController>();
		// The top card of a pile is element cardCount - 1, so both discard piles must hold at
		// least one card here or the index becomes -1.
		DiscardsCardController player1DiscardsCardController = player1DiscardsController.cards[player1DiscardsController.cardCount - 1].GetComponent<DiscardsCardController>();
		DiscardsCardController player2DiscardsCardController = player2DiscardsController.cards[player2DiscardsController.cardCount - 1].GetComponent<DiscardsCardController>();
		int player1CardId = player1DiscardsCardController.cardId;
		int player2CardId = player2DiscardsCardController.cardId;

		int homeCardId;
		int visitorCardId;
		// Maps the two top cards to sides: if Player1 is visiting, the home card is Player2's top
		// card and the visitor card is Player1's, and the reverse otherwise.
		if ( visitingTeam == Players.Player1 ) {
			homeCardId = player2CardId;
			visitorCardId = player1CardId;
		} else {
			homeCardId = player1CardId;
			visitorCardId = player2CardId;
		}
		print ( "Playing card: " + homeCardId + " for home team" );
		print ( "Playing card: " + visitorCardId + " for visiting team" );

		// The steps run in this order: visitor then home threatened hits, home then visitor
		// immediate actions, visitor then home hit resolution. activeTeam is set before each step
		// so it always names the team that step acts on.
		activeTeam = visitingTeam;
	    yield return StartCoroutine ( mainCamera.GetComponent<CameraController>().AnimateToPlayer ( activeTeam ) );		
	    print ( "Visiting team threatened hits" );
	    // Unlike a normal PlayCard, these threatened hits are never protected by an Error or
	    // Contact card, since both protection flags are passed as false.
	    yield return StartCoroutine ( PlaceThreatenedHits ( visitorCardId, activeTeam, true, false, false ) );
	    yield return new WaitForSeconds ( globalPause );

	    activeTeam = homeTeam;
	    yield return StartCoroutine ( mainCamera.GetComponent<CameraController>().AnimateToPlayer ( activeTeam ) );		
	    print ( "Home team threatened hits" );
	    yield return StartCoroutine ( PlaceThreatenedHits ( homeCardId, activeTeam, true, false, false ) );

		print ( "Home team immediate action" );
	    activeTeam = homeTeam;
	    yield return StartCoroutine ( DoImmediateAction ( homeCardId, activeTeam ) );

		print ( "Visiting team immediate action" );
	    activeTeam = visitingTeam;
	    yield return StartCoroutine ( DoImmediateAction ( visitorCardId, activeTeam ) );

		print ( "Visiting team resolve hits" );
	    activeTeam = visitingTeam;
	    yield return StartCoroutine ( ResolveHits ( activeTeam ) );

	    print ( "Home team resolve hits" );
	    activeTeam = homeTeam;
	    yield return StartCoroutine ( ResolveHits ( activeTeam ) );

        // The game-end check runs only after both sides' hits are resolved, and the save follows
        // it.
        yield return StartCoroutine(CheckEndOfGame ( false, false, false ) );
		GetComponent<SaveRestoreGame>().SaveGame();
	}


	/// <summary>
	/// Central coroutine for one card play by team. It discards the card, then by gameState either
	/// runs a full normal-play turn, hands the extra inning from visitor to home, or, on the home
	/// card, starts ResolveExtraInning. The menu and HUDs are off and cardBeingPlayed is true from
	/// the start until near the end. Buy points use the card id after any Replace swap.
	/// </summary>
	public IEnumerator PlayCard ( int cardId, Players team, bool skipFinalCameraMove, bool closeUpOnPlayedCard ) {
		// Resets the per-play flags for the team playing: -1 in saveImmActionNext means no pending
		// next-card action, and the Gambler, Error and Contact flags start false for each play.
		saveImmActionNext = -1;
		if ( team == Players.Player1 ) {
			player1GamblerPlayed = false;
			player1ErrorPlayed = false;
			player1ContactPlayed = false;
		} else {
			player2GamblerPlayed = false;
			player2ErrorPlayed = false;
			player2ContactPlayed = false;
		}
		print ( "Playing card: " + cardId + " for team: " + team );

		// Marks the card as seen this game; StartNewMiniGame clears these marks.
		cardDictionary.GetComponent<CardDictionaryController>().SetAppearedInGame(cardId, true);

		gamePlayMenu.GetComponent<GameplayMenu>().DisableAll();
		player1Hud.transform.parent.gameObject.SetActive( false );
		player2Hud.transform.parent.gameObject.SetActive( false );

		if ( activeHand.GetComponent<SmallScreenHandController>() != null ) {
			activeHand.GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
		}

        if ( gameType == GameTypeButton.GameTypes.Hotseat ) {
            HideAllCards ( false );
        }

		if (cardDictionary.GetComponent<CardDictionaryController>().GetPlayerType(cardId) == CardController.PlayerTypes.Robot) {
			// Robot sounds play outside the extra-inning card collection, or in single-player
			// standard solo even then.
			if ((gameState != GameStates.ExtraInningHome && gameState != GameStates.ExtraInningVisitor) || (numPlayers==1 && gameType == GameTypeButton.GameTypes.SoloStandard)) {
				bool dummySB;
				// Each special sound is checked with the usefulness of its group's first id: card
				// 164, for example, plays Clone only if IsImmediateActionUseful(163) is true. For
				// the 181 to 183 group no sound plays; any other robot, or a group whose action is
				// not useful, plays RobotAtBat.
				if (cardId==161 && IsImmediateActionUseful(161, false, false, out dummySB)) {
					audioSource.GetComponent<Audio>().Play (Audio.Sounds.StartMeUp);
				} else if ( ( cardId == 163 || cardId == 164 || cardId == 168 ) && IsImmediateActionUseful ( 163, false, false, out dummySB ) ) {
					audioSource.GetComponent<Audio>().Play (Audio.Sounds.Clone);
				} else if ( ( cardId == 181 || cardId == 182 || cardId == 183 ) && IsImmediateActionUseful ( 181, false, false, out dummySB ) ) {

                } else {
					audioSource.GetComponent<Audio>().Play (Audio.Sounds.RobotAtBat);
				}
			}
		}

		cardBeingPlayed = true;
		DiscardsController discardsController = activeDiscards.GetComponent<DiscardsController>();
		// During the visitor's extra-inning card the card is added with showCard false in network
		// games and when the AI is visiting, and it stays that way until both piles are shown in
		// the ExtraInningHome branch.
		bool showCard=true;
		if (gameState == GameStates.ExtraInningVisitor) {
			if (gameType == GameTypeButton.GameTypes.Network || (gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2)) {
				showCard=false;
			}
		}
		discardsController.AddCard( cardId, showCard);


		if ( closeUpOnPlayedCard ) {
			// The close-up targets slot 14 of the discard pile's card array, keeping the camera's
			// current height.
			Vector3 zoomTarget = new Vector3 (discardsController.cards[14].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, discardsController.cards[14].transform.position.z);
			yield return StartCoroutine ( mainCamera.GetComponent<CameraController>().Zoom ( zoomTarget ) );
			yield return new WaitForSeconds ( globalPause * 2.0f );
			yield return StartCoroutine ( mainCamera.GetComponent<CameraController>().Unzoom() );
		}

		yield return new WaitForSeconds ( globalPause );

        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

		// Normal play order: immediate action, hit resolution, any Replace swap, threatened hits,
		// turn handover, end-of-game check, then prompts and the AI's reply.
		if ( gameState == GameStates.NormalPlay ) {
			print ( "Call DoImmediateAction()" );
			yield return StartCoroutine ( DoImmediateAction ( cardId, team ) );
			print ( "After DoImmediateAction()" );
			print ( "Call ResolveHits()" );
			yield return StartCoroutine ( ResolveHits ( team ) );
			print ( "After ResolveHits()" );

			// After a Replace action the card on top of the discards is the one that counts, so
			// cardId is swapped and the threatened hits, the prompt checks and the buy points
			// below all use the new id.
			if ( cardDictionary.GetComponent<CardDictionaryController>().GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetComponent<CardDictionaryController>().GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Replace ) {
				cardId = discardsController.GetTopCardId();
				print ( "Card ID changed due to Replace - new cardId = " + cardId );
			}

			// When a Gambler was played the threatened hits are skipped for this card.
			if ( !activeGamblerPlayed ) {
				print ( "Call PlaceThreatenedHits()" );
	            yield return StartCoroutine ( PlaceThreatenedHits ( cardId, team, true, activeErrorPlayed, activeContactPlayed ) );
				print ( "After PlaceThreatenedHits()" );
			}

			// Refreshes the active fields for the team that just played before activeTeam flips,
			// so the next-card checks below read that team's pending actions while activeTeam
			// already names the other team.
			SetGameObjects ( team );
			activeTeam = OtherTeam ( activeTeam );
			yield return StartCoroutine ( DoTwoPlayerDeviceTransfer ( false, true ) );
	        yield return StartCoroutine(CheckEndOfGame( false, false, false ) );
            if (!skipFinalCameraMove)
            {
                yield return StartCoroutine(mainCamera.GetComponent<CameraController>().WipeToPlayer(activeTeam));
            }

	        // Cards are revealed in hotseat, or online only on the device whose local player now
	        // has the turn.
	        if ( gameType == GameTypeButton.GameTypes.Hotseat || ( gameType == GameTypeButton.GameTypes.Network && netMatchController.GetLocalPlayerNum() == activeTeam ) ) {
	        	ShowActiveTeamCards ( true );
	        }

	        // A pending next-card action prompts only when it came from a card other than the one
	        // just played and the game is not in VisitorSave.
	        if ( activeImmediateActionNextCardId != -1 && activeImmediateActionNextCardId != cardId && gameState != GameStates.VisitorSave ) {
				if ( cardDictionaryController.GetOffensiveImmediateActionType(activeImmediateActionNextCardId) == CardController.OffensiveImmediateActionType.RallyNext ) {
					yield return StartCoroutine ( GetComponent<CardPlayInfoPrompt>().ShowText ( "Rally Hits will be added.", 1.0f ) );
				} else if ( cardDictionaryController.GetOffensiveImmediateActionType(activeImmediateActionNextCardId) == CardController.OffensiveImmediateActionType.TeamworkNext ) {
					yield return StartCoroutine ( GetComponent<CardPlayInfoPrompt>().ShowText ( "Teamwork Hits will be added if Natural played.", 1.0f ) );
				}

				yield return StartCoroutine ( GetComponent<CardPlayInfoPrompt>().Hide() );
	        }

	        // Each pending next-all action from a card other than the one just played can show the
	        // Rally prompt, but the activeInHierarchy check skips showing it again while the
	        // prompt is already up; one Hide closes it afterwards.
	        if ( activeImmediateActionNextAllCardIds.Count > 0 && gameState != GameStates.VisitorSave ) {
	        	ImmediateActionNextAllCardIds[] immediateActionNextAllCardIds = ( ImmediateActionNextAllCardIds[] )activeImmediateActionNextAllCardIds.ToArray( typeof ( ImmediateActionNextAllCardIds ) );
	        	for (int i = 0; i < immediateActionNextAllCardIds.Length; ++i) {
	        		if (immediateActionNextAllCardIds[i].playedCardId != cardId && !cardPlayInfoPrompt.activeInHierarchy) {
						yield return StartCoroutine ( GetComponent<CardPlayInfoPrompt>().ShowText ( "Rally Hits will be added.", 1.0f ) );
	        		}
	        	}
	        	if ( cardPlayInfoPrompt.activeInHierarchy ) {
					yield return StartCoroutine ( GetComponent<CardPlayInfoPrompt>().Hide() );
				}
	        }

            // If the active team is a robot, play a card for it
            if (activeTeam == Players.Player2 && numPlayers == 1) {
               	if (gameType == GameTypeButton.GameTypes.SoloStandard) {
                	yield return StartCoroutine ( GetComponent<LayoutManager>().GetHand ( Players.Player2 ).GetComponent<HandController>().AIPlayFirstCard() );
                } else {
               		// When the AI is visiting and the state is VisitorSave, it plays a visitor
               		// save instead of a normal card.
               		if (visitingTeam == Players.Player2 && gameState == GameStates.VisitorSave) {
	                    yield return StartCoroutine ( GetComponent<AI>().PlayVisitorSave() );
	               	} else {
		            	yield return StartCoroutine ( GetComponent<AI>().PlayCard() );
		            }
		        }
            } 
		} else if ( gameState == GameStates.ExtraInningVisitor ) {
			// The visitor's extra-inning card is in, so the state moves to ExtraInningHome and the
			// turn passes to the home team. Online, the home side is told to move when it is not
			// the local player.
			gameState = GameStates.ExtraInningHome;
			activeTeam = OtherTeam ( activeTeam );
			if ( gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum() ) {
				Debug.Log ( "GameControlScript.CheckEndOfGame() - Send WaitForMove notification" );
				netMatchController.localPlayer.NetWaitForMove ( activeTeam );
			}
			yield return StartCoroutine ( DoTwoPlayerDeviceTransfer ( true, true ) );
			yield return StartCoroutine ( mainCamera.GetComponent<CameraController>().AnimateToPlayer ( activeTeam ) );
            if (gameType == GameTypeButton.GameTypes.Hotseat) {
		        ShowActiveTeamCards ( false );
			}
            // If the home team is a robot, play a card for it
            if (activeTeam == Players.Player2 && numPlayers == 1) {
               	if (gameType == GameTypeButton.GameTypes.SoloStandard) {
                	yield return StartCoroutine ( GetComponent<LayoutManager>().GetHand ( Players.Player2 ).GetComponent<HandController>().AIPlayFirstCard() );
                } else {
		            yield return StartCoroutine ( GetComponent<AI>().PlayCard() );
		        }
            } 
		} else if ( gameState == GameStates.ExtraInningHome ) {
			// Both discard piles are shown, revealing any face-down visitor card, before the extra
			// inning is resolved.
			activeDiscards.GetComponent<DiscardsController>().Show ( true );
			opponentDiscards.GetComponent<DiscardsController>().Show ( true );
			gameState = GameStates.ExtraInningResolve;
			yield return StartCoroutine ( DoTwoPlayerDeviceTransfer ( false, true ) );
			yield return StartCoroutine ( ResolveExtraInning() );
		}
		cardBeingPlayed = false;

		if ( team == Players.Player1 ) {
			// Buy points grow by the card's value on each play and are reset to 0 by
			// StartNewMiniGame.
			player1BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(cardId);
		} else {
			player2BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(cardId);
		}
		// In solo play the game is saved only when the turn is back with the human (Player1), so a
		// resumed game waits for the human.
		if ( ( activeTeam == Players.Player1 && numPlayers == 1 ) || ( numPlayers == 2 ) ) {
			GetComponent<SaveRestoreGame>().SaveGame();
		}

        gamePlayMenu.GetComponent<GameplayMenu>().EnableAll();
		player1Hud.transform.parent.gameObject.SetActive( true );
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		player2Hud.transform.parent.gameObject.SetActive( true );
		player2Hud.GetComponent<HUDOpponentBoard>().Adjust();

		UpdateImmediateActionIndicators();

		// An empty deck is refilled from that team's dugout at the end of the play.
		if ( player1TeamDeck.GetComponent<DeckController>().cardCount == 0 ) {
			yield return StartCoroutine ( player1Dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck() );
		}
		if ( player2TeamDeck.GetComponent<DeckController>().cardCount == 0 ) {
			yield return StartCoroutine ( player2Dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck() );
		}
	}

	/// <summary>
	/// Repoints every active* field at team's objects and the opponent* fields at the other team's.
	/// Ints and bools such as the next-card id and the Error, Contact and Gambler flags are copied,
	/// so later changes to the player fields show only after another call. The ArrayList is shared
	/// by reference until StartNewMiniGame replaces it. The opponent side gets no deck, dugout,
	/// clone or superlong fields, and the active side gets no minors.
	/// </summary>
	public void SetGameObjects ( Players team ) {
		if ( team == Players.Player1 ) {
			activeHomePlatePawns = player1TeamHomePlatePawns;
			activeThirdBasePawn = player1TeamThirdBasePawn;
			activeSecondBasePawn = player1TeamSecondBasePawn;
			activeFirstBasePawn = player1TeamFirstBasePawn;
			activeHand = GetComponent<LayoutManager>().GetHand ( Players.Player1 );
			activeDiscards = player1TeamDiscards;
			activeDeck = player1TeamDeck;
			activeOnDeckCard = player1OnDeckCard;
			activeDugout = player1Dugout;
			activeReplaceGamble = player1ReplaceGamble;
			activeClone = player1Clone;
			activeSuperlongExtraInnings = player1SuperlongExtraInnings;
			activeImmediateActionNextCardId = player1ImmediateActionNextCardId;
			activeImmediateActionNextAllCardIds = player1ImmediateActionNextAllCardIds;
			activeErrorPlayed = player1ErrorPlayed;
			activeContactPlayed = player1ContactPlayed;
			activeGamblerPlayed = player1GamblerPlayed;

			opponentHomePlatePawns = player2TeamHomePlatePawns;
			opponentThirdBasePawn = player2TeamThirdBasePawn;
			opponentSecondBasePawn = player2TeamSecondBasePawn;
			opponentFirstBasePawn = player2TeamFirstBasePawn;
			opponentHand = GetComponent<LayoutManager>().GetHand ( Players.Player2 );
			opponentDiscards = player2TeamDiscards;
			opponentOnDeckCard = player2OnDeckCard;
			opponentReplaceGamble = player2ReplaceGamble;
			opponentMinors = player2Minors;
		} else {
			activeHomePlatePawns = player2TeamHomePlatePawns;
			activeThirdBasePawn = player2TeamThirdBasePawn;
			activeSecondBasePawn = player2TeamSecondBasePawn;
			activeFirstBasePawn = player2TeamFirstBasePawn;
			activeHand = GetComponent<LayoutManager>().GetHand ( Players.Player2 );
			activeDeck = player2TeamDeck;
			activeDiscards = player2TeamDiscards;
			activeOnDeckCard = player2OnDeckCard;
			activeDugout = player2Dugout;
			activeReplaceGamble = player2ReplaceGamble;
			activeClone = player2Clone;
			activeSuperlongExtraInnings = player2SuperlongExtraInnings;
			activeImmediateActionNextCardId = player2ImmediateActionNextCardId;
			activeImmediateActionNextAllCardIds = player2ImmediateActionNextAllCardIds;
			activeErrorPlayed = player2ErrorPlayed;
			activeContactPlayed = player2ContactPlayed;
			activeGamblerPlayed = player2GamblerPlayed;

			opponentHomePlatePawns = player1TeamHomePlatePawns;
			opponentThirdBasePawn = player1TeamThirdBasePawn;
			opponentSecondBasePawn = player1TeamSecondBasePawn;
			opponentFirstBasePawn = player1TeamFirstBasePawn;
			opponentHand = GetComponent<LayoutManager>().GetHand ( Players.Player1 );
			opponentDiscards = player1TeamDiscards;
			opponentOnDeckCard = player1OnDeckCard;
			opponentReplaceGamble = player1ReplaceGamble;
			opponentMinors = player1Minors;
		}
	}


	
    /// <summary>
    /// Resets the per-game flags, buy points, seen-card marks and pending immediate actions, then
    /// picks home and visitor and sets up both scoreboards. It clears the bases, deals six cards to
    /// the visitor and then six to the home team, and hands off to pinch-hitter placement or start
    /// of play. It saves at the end.
    /// </summary>
    public IEnumerator StartNewMiniGame() {

		GetComponent<EndOfGamePromptController>().dialogDismissed = false;

        player1SuperlongExtraInnings = false;
        player2SuperlongExtraInnings = false;
        extraInningPromptShown = false;

        player1BuyPoints = 0;
        player2BuyPoints = 0;

        cardDictionary.GetComponent<CardDictionaryController>().ResetAppearedInGame();
        
		// New lists replace the old ones, so the active next-all list keeps pointing at the old
		// list until SetGameObjects runs again.
		player1ImmediateActionNextAllCardIds = new ArrayList();
		player2ImmediateActionNextAllCardIds = new ArrayList();
		player1ImmediateActionNextCardId = -1;
		player2ImmediateActionNextCardId = -1;
		
		// A vs AI game counts as two players for the series rules below.
		int effNumPlayers = numPlayers;
		if ( gameType == GameTypeButton.GameTypes.SoloAI ) {
			effNumPlayers = 2;
		}
		// Preseason handling for two-sided games. After three preseason games the side with more
		// wins gets home-field advantage, preseason ends and both series scoreboards reset. Before
		// that the sides alternate: with 0 or 2 games played Player1 visits, and with 1 played
		// Player2 visits.
		if (effNumPlayers==2 && preseason) {
			if ((seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(Players.Player1) + seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(Players.Player2))==3) {
				if (seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(Players.Player1) > seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(Players.Player2)) {
					homeFieldAdvantage = Players.Player1;
				} else {
					homeFieldAdvantage = Players.Player2;
				}
				preseason = false;
		       	seriesScoreboard1.GetComponent<SeriesScoreboard>().ResetScores();
		       	seriesScoreboard2.GetComponent<SeriesScoreboard>().ResetScores();	
	       	} else {
				int totalSeriesGamePlayed = (seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(Players.Player1) + seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(Players.Player2));
				if (totalSeriesGamePlayed == 0 || totalSeriesGamePlayed == 2) {
					visitingTeam = Players.Player1;
					homeTeam = Players.Player2;
				}else{
					visitingTeam = Players.Player2;
					homeTeam = Players.Player1;
				}
	       	}
		}		
		
		// Outside preseason the team with home-field advantage is home for series games 1, 2, 6
		// and 7 (0, 1, 5 or 6 played) and visits for games 3 to 5. For example, after 2 games it
		// visits for game 3. Single-player standard games keep whatever home and visitor were set
		// before.
		if (!preseason && effNumPlayers==2) {
			int totalSeriesGamePlayed = (seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(Players.Player1) + seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(Players.Player2));
			switch (totalSeriesGamePlayed) {
			case 0:
			case 1:
			case 5:
			case 6:
				homeTeam = homeFieldAdvantage;
				visitingTeam = OtherTeam ( homeFieldAdvantage );
				break;
			default:
				homeTeam = OtherTeam ( homeFieldAdvantage );
				visitingTeam = homeFieldAdvantage;
				break;
			}
		}

		// Each scoreboard takes the visiting team's deck team first, then the home team's.
		if (visitingTeam == Players.Player1) {
			scoreboard1.GetComponent<Scoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, true);
			scoreboard2.GetComponent<Scoreboard>().Initialize(player1TeamDeck.GetComponent<DeckController>().team, player2TeamDeck.GetComponent<DeckController>().team, true);
		} else {
			scoreboard1.GetComponent<Scoreboard>().Initialize(player2TeamDeck.GetComponent<DeckController>().team, player1TeamDeck.GetComponent<DeckController>().team, true);
			scoreboard2.GetComponent<Scoreboard>().Initialize(player2TeamDeck.GetComponent<DeckController>().team, player1TeamDeck.GetComponent<DeckController>().team, true);
		}

		activeTeam = visitingTeam;

        player1TeamDiscards.GetComponent<DiscardsController>().SendAllCardsToDugout();
        player2TeamDiscards.GetComponent<DiscardsController>().SendAllCardsToDugout();

        player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1TeamThirdBasePawn.GetComponent<PawnController>().Hide();
        player1TeamSecondBasePawn.GetComponent<PawnController>().Hide();
        player1TeamFirstBasePawn.GetComponent<PawnController>().Hide();

        player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2TeamThirdBasePawn.GetComponent<PawnController>().Hide();
        player2TeamSecondBasePawn.GetComponent<PawnController>().Hide();
        player2TeamFirstBasePawn.GetComponent<PawnController>().Hide();

        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        player2Hud.GetComponent<HUDOpponentBoard>().Adjust();

		if ( gameType != GameTypeButton.GameTypes.Network ) {
			mainCamera.GetComponent<CameraController>().ShowPlayer(visitingTeam);
		} else {
			mainCamera.GetComponent<CameraController>().ShowPlayer ( netMatchController.GetLocalPlayerNum() );
		}

		GameObject visitingTeamDeck;
		GameObject homeTeamDeck;
		// activeTeam equals visitingTeam here, so this picks the visitor's and home team's decks.
		if ( activeTeam == Players.Player1 ) {
			visitingTeamDeck = player1TeamDeck;
			homeTeamDeck = player2TeamDeck;
		} else {
			visitingTeamDeck = player2TeamDeck;
			homeTeamDeck = player1TeamDeck;
		}

		// The visitor's deal is shown unless the AI is visiting in a vs AI game or, online, the
		// visitor is remote. The home deal is shown only when Player1's deck is at home in a vs AI
		// game or, online, home is local. In hotseat and standard solo the visitor's deal is shown
		// and the home deal is not.
		bool visitorDealVisible = true;
		if ( ( gameType == GameTypeButton.GameTypes.SoloAI && visitingTeamDeck != player1TeamDeck ) || ( gameType == GameTypeButton.GameTypes.Network && netMatchController.GetLocalPlayerNum() != visitingTeam ) ) {
			visitorDealVisible = false;
		}
		bool homeDealVisible = false;
		if ( ( gameType == GameTypeButton.GameTypes.SoloAI && homeTeamDeck == player1TeamDeck ) || ( gameType == GameTypeButton.GameTypes.Network && netMatchController.GetLocalPlayerNum() == homeTeam ) ) {
			homeDealVisible = true;
		}

		yield return StartCoroutine ( DoTwoPlayerDeviceTransfer ( false, true ) );		

		if ( gameType != GameTypeButton.GameTypes.Network ) {
		// The visitor is always dealt first. The third argument is true for the visitor's deal
		// offline and for the local player's deal online.
		yield return StartCoroutine ( visitingTeamDeck.GetComponent<DeckController>().DealToHand ( 6, visitorDealVisible, true, null ) );
		yield return StartCoroutine ( homeTeamDeck.GetComponent<DeckController>().DealToHand ( 6, homeDealVisible, false, null ) );
		} else {
			if ( visitingTeam == netMatchController.GetLocalPlayerNum() ) {
				Debug.ClearDeveloperConsole();
				Debug.Log ( "GameControlScript.StartNewMiniGame() - Dealing to VISITING TEAM" );
				yield return StartCoroutine ( visitingTeamDeck.GetComponent<DeckController>().DealToHand ( 6, visitorDealVisible, true, null ) );
				Debug.Log ( "GameControlScript.StartNewMiniGame() - Dealing to HOME TEAM" );
				yield return StartCoroutine ( homeTeamDeck.GetComponent<DeckController>().DealToHand ( 6, homeDealVisible, false, null ) );
			} else {
				Debug.ClearDeveloperConsole();
				Debug.Log ( "GameControlScript.StartNewMiniGame() - Dealing to VISITING TEAM" );
				yield return StartCoroutine ( visitingTeamDeck.GetComponent<DeckController>().DealToHand ( 6, visitorDealVisible, false, null ) );
				Debug.Log ( "GameControlScript.StartNewMiniGame() - Dealing to HOME TEAM" );
				yield return StartCoroutine ( homeTeamDeck.GetComponent<DeckController>().DealToHand ( 6, homeDealVisible, true, null ) );
			}
		}
		// On any difficulty above Easy the AI's hand gets a hidden shuffle after the deal.
		if ( gameType == GameTypeButton.GameTypes.SoloAI && aiDifficulty != AIDifficulty.Easy ) {
			HandController h = GetComponent<LayoutManager>().GetHand ( Players.Player2 ).GetComponent<HandController>();
			h.HiddenShuffle();
		}

		//empty on Deck Detection
		gameState = GameStates.VisitorOnDeck;
        if ( gameType == GameTypeButton.GameTypes.Hotseat ) {
            ShowActiveTeamCards ( true );
        }
        // An empty visitor on-deck slot takes priority over an empty home slot. The active and
        // opponent on-deck objects come from the most recent SetGameObjects call, which this
        // method does not make.
        if ( activeOnDeckCard.GetComponent<OnDeckController>().cardCount == 0 ) {
			yield return StartCoroutine ( SetupForVisitorPinchHitterPlacement() );
		} else if ( opponentOnDeckCard.GetComponent<OnDeckController>().cardCount == 0 ) {
			yield return StartCoroutine ( SetupForHomePinchHitterPlacement() );
		} else {
			yield return StartCoroutine ( SetupForStartOfPlay() );
		}

		// The free agent hand is dealt only after the opening placement coroutine has finished.
		freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToFreeAgentHand();

		UpdateImmediateActionIndicators();

		GetComponent<SaveRestoreGame>().SaveGame();

    }
    /// <summary>
    /// メインで選手交代するところ
    /// </summary>
	public IEnumerator SetupForHomePinchHitterPlacement() {
		print ( "Entering SetupForHomePinchHitterPlacement()" );
		if ( gameType == GameTypeButton.GameTypes.Network ) {
			netMatchController.localPlayer.NetChooseOnDeckCard ( homeTeam );
		}
		gameState = GameStates.HomeOnDeck;
		activeTeam = homeTeam;
		yield return StartCoroutine ( DoTwoPlayerDeviceTransfer ( false, true ) );
        if ( gameType == GameTypeButton.GameTypes.Hotseat ) {
            ShowActiveTeamCards ( true );
        }
	    yield return StartCoroutine ( mainCamera.GetComponent<CameraController>().AnimateToPlayer ( activeTeam ) );		
		if ( numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && homeTeam == Players.Player2 ) {
			gamePlayMenu.GetComponent<GameplayMenu>().DisableAll();
			yield return StartCoroutine ( GetComponent<AI>().ChoosePinchHitter() );
			gamePlayMenu.GetComponent<GameplayMenu>().EnableAll();		
		}
		GetComponent<SaveRestoreGame>().SaveGame();
		print ( "Leaving SetupForHomePinchHitterPlacement()" );
	}
    /// <summary>
    /// Visitorでデッキを確認してる選手
    /// </summary>
	public IEnumerator SetupForVisitorPinchHitterPlacement() {
		print ( "Entering SetupForVisitingPinchHitterPlacement()" );
		if ( gameType == GameTypeButton.GameTypes.Network && netMatchController.GetLocalPlayerNum() == visitingTeam ) {
			netMatchController.localPlayer.NetChooseOnDeckCard ( visitingTeam );
		}
		gameState = GameStates.VisitorOnDeck;
		activeTeam = visitingTeam;
		if ( numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2 ) {
			gamePlayMenu.GetComponent<GameplayMenu>().DisableAll();
			yield return StartCoroutine ( GetComponent<AI>().ChoosePinchHitter() );
			gamePlayMenu.GetComponent<GameplayMenu>().EnableAll();		
		}
		print ( "Leaving SetupForVisitingPinchHitterPlacement()" );
    }

	/// <summary>
	/// Moves on after team declines its on-deck player. Online the local side reports -1 as its
	/// choice. A visitor's refusal passes the choice to the home team and a home refusal starts
	/// play, while single-player standard solo goes straight to start of play. The next step is
	/// started as a coroutine and not awaited, so this method returns at once.
	/// </summary>
	public void RefuseOnDeckPlayer ( Players team ) {
		Debug.Log ( "Entering GameControlScript.RefuseOnDeckPlayer()" );
		int effectiveNumPlayers = numPlayers;
		if ( gameType == GameTypeButton.GameTypes.SoloAI ) {
			effectiveNumPlayers = 2;
		}
		if ( gameType == GameTypeButton.GameTypes.Network && netMatchController.GetLocalPlayerNum() == team ) {
			Debug.Log ( "GameControlScript.RefuseOnDeckPlayer() - Posting notification for network game" );
			netMatchController.localPlayer.NetOnDeckCardComplete ( team, -1 );
		}
		if ( effectiveNumPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloStandard ) {
			StartCoroutine ( SetupForStartOfPlay() );
		} else {
			if ( team == visitingTeam ) {
				StartCoroutine ( SetupForHomePinchHitterPlacement() );
			} else {
				StartCoroutine ( SetupForStartOfPlay() );
			}
		}
	}
}
