/*
 * Drives the game's state machine between phases of play: the start of play, the visitor save, the
 * end of a game, extra innings, on-deck discards and the free-agent buy rounds. Each setup
 * coroutine sets gameState and activeTeam, points the camera at the active team, and lets the AI
 * act when Player2 is the AI's turn. Network games send a wait notice to the remote client.
 * CheckEndOfGame is the hub: when both hands are empty in normal play it moves to the visitor
 * save; after a game-over it resolves hits and then starts extra innings on a tie or ends the game
 * otherwise. DoTwoPlayerDeviceTransfer is awaited before a new team acts, so a shared device can
 * change hands with cards hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;
using DG.Tweening;

public partial class GameControlScript : MonoBehaviour
{
	/// <summary>
	/// Ends the game without a visitor save. The network notice is posted only by the client whose
	/// local player is the active team, so only one side sends it. gameState must be GameOver
	/// before CheckEndOfGame runs, or that coroutine takes another branch. Passing false for all
	/// three flags means no save stat can be awarded.
	/// </summary>
	public void RefuseVisitorSave() {
		if (gameType == GameTypeButton.GameTypes.Network && netMatchController.GetLocalPlayerNum() == activeTeam) {
			Debug.Log ("GameControlScript.RefuseVisitorSave() - Posting notification for network game");
			netMatchController.localPlayer.NetRefuseVisitorSave (activeTeam);
		}

		gameState = GameStates.GameOver;
		StartCoroutine (CheckEndOfGame(false, false, false));
	}

	public void SetupForPinchHitterSelection() {
		SetGameObjects (activeTeam);
		gameState = GameStates.SelectPinchHitter;
	}

	/// <summary>
	/// Entered from CheckEndOfGame once both hands are empty in normal play. If the visitor's deck
	/// has run out, the whole dugout is returned to the deck first, so the save step has cards to
	/// draw from.
	/// </summary>
	public IEnumerator SetupForVisitorSave() {
		SetGameObjects(activeTeam);

		gameState = GameStates.VisitorSave;

		if (gameType == GameTypeButton.GameTypes.Network) {
			netMatchController.localPlayer.NetWaitForVisitorSave (activeTeam);
		}

		if (activeDeck.GetComponent<DeckController> ().cardCount == 0) {
			yield return StartCoroutine (activeDugout.GetComponent<DugoutController> ().ReturnAllCardsToDeck ());
		}

		yield return null;
	}

	/// <summary>
	/// The order of steps matters here. The AI's message and the device hand-off finish before any
	/// cards are shown. The camera reaches the visitor before the game is saved. The AI only plays
	/// its card after that save, and only when it is the visiting team.
	/// </summary>
	public IEnumerator SetupForStartOfPlay() {
		audioSource.GetComponent<Audio> ().Play(Audio.Sounds.PlayBall);

		gameState = GameStates.NormalPlay;

		activeTeam = visitingTeam;

		if (gameType == GameTypeButton.GameTypes.SoloAI) {
			yield return StartCoroutine (GetComponent<AI> ().ShowFavoriteMessage ());
		}
			
		yield return StartCoroutine (DoTwoPlayerDeviceTransfer (false, true));

		if (gameType == GameTypeButton.GameTypes.Hotseat) {
			ShowActiveTeamCards (true);
		}

		yield return StartCoroutine( mainCamera.GetComponent<CameraController>().AnimateToPlayer(activeTeam, null) );

		UpdateImmediateActionIndicators ();

		GetComponent<SaveRestoreGame> ().SaveGame ();

		if (gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2) {
			yield return StartCoroutine (GetComponent<AI> ().PlayCard ());
		}

		if (gameType == GameTypeButton.GameTypes.Network) {
			netMatchController.localPlayer.NetWaitForMove (activeTeam);
		}
	}

	/// <summary>
	/// In a network game entered while Idle, this polls every frame until waitForFreeAgentBuys is
	/// cleared, so both clients start buying together. It then deals the free-agent hand, chooses
	/// the buy phase, fills the buy display, loads the team's buy points and wipes the camera to
	/// the free-agent view.
	/// </summary>
	public IEnumerator SetupForFreeAgentBuy(Players team) {
		Debug.Log ("Entering GameControlScript.SetupForFreeAgentBuy()");

		// This is to make sure the other client is finished showing any cards played to DoDamage.
		if (gameType == GameTypeButton.GameTypes.Network && gameState == GameStates.Idle) {
			waitForFreeAgentBuys = true;

			netMatchController.localPlayer.NetWaitToStartFreeAgentBuys (netMatchController.GetLocalPlayerNum ());

			while (waitForFreeAgentBuys) {
				yield return null;
			}
			Debug.Log ("GameControlScript.SetupForFreeAgentBuy - Continuing.");
		}

		activeTeam = team;
		// When it is the remote team's turn to buy, the local client is told to wait for that
		// team's purchases.
		if (gameType == GameTypeButton.GameTypes.Network && team != netMatchController.GetLocalPlayerNum ()) {
			netMatchController.localPlayer.NetWaitForCardBuys (team);
		}

		SetGameObjects(activeTeam);

		GetComponent<LayoutManager> ().GetFreeAgentBuyDeck ().GetComponent<FreeAgentBuyDeckController> ().Initialize ();

		freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToFreeAgentHand();

		// The phase is chosen in this order: solo standard always uses FreeAgentBuy2; a second
		// pass that follows FreeAgentSendToMinors1 also uses FreeAgentBuy2; every other case
		// starts at FreeAgentBuy1.
		if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloStandard) {
			gameState = GameStates.FreeAgentBuy2;
		} else if (gameState == GameStates.ProcessingFreeAgentBuys && previousGameState == GameStates.FreeAgentSendToMinors1) {
			gameState = GameStates.FreeAgentBuy2;
		} else {
			gameState = GameStates.FreeAgentBuy1;
		}

		// Six cards are dealt from the deck only outside the tutorial, before either team has won
		// a series game, and while the team's discards are empty. For example, after one finished
		// game the series score is 1-0, so the discard pile is shown instead.
		if (SceneManager.GetActiveScene ().name != "Tutorial"
			&& seriesScoreboard1.GetComponent<SeriesScoreboard> ().GetGamesWon (Players.Player1) == 0
			&& seriesScoreboard1.GetComponent<SeriesScoreboard> ().GetGamesWon (Players.Player2) == 0
			&& activeDiscards.GetComponent<DiscardsController> ().cardCount == 0) {
		
			Debug.Log ("GameControlScript.SetupForFreeAgentBuy() - calling DealToFreeAgentBuyDeck()");
			yield return StartCoroutine(activeDeck.GetComponent<DeckController> ().DealToFreeAgentBuyDeck (6));
		} else {
			activeDiscards.GetComponent<DiscardsController> ().SendAllCardsToFreeAgentDisplay ();
			// In superlong extra innings the deck and dugout cards are also offered, along with
			// the discards.
			if (activeSuperlongExtraInnings) {
				activeDeck.GetComponent<DeckController> ().SendAllCardsToFreeAgentDisplay ();
				activeDugout.GetComponent<DugoutController> ().SendAllCardsToFreeAgentDisplay ();
			}
		}

		// Only the buying team's points are loaded into the prompt. These are player1BuyPoints or
		// player2BuyPoints, picked by the team passed in, not by activeTeam.
		if (team == Players.Player1) {
			GetComponent<FreeAgentBuyPointPromptController> ().pointsToSpend = player1BuyPoints;
		} else {
			GetComponent<FreeAgentBuyPointPromptController> ().pointsToSpend = player2BuyPoints;
		}

		GetComponent<LayoutManager> ().GetFreeAgentBuyDeck ().GetComponent<FreeAgentBuyDeckController> ().MaskCards ();

		// Started without yield, so the wipe animation runs while this coroutine goes on to start
		// the AI's purchase.
		StartCoroutine( mainCamera.GetComponent<CameraController>().WipeToFreeAgent() );

		// In a vs AI game the AI buys on Player2's turn, using Player2's points.
		if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && team == Players.Player2) {
			StartCoroutine (GetComponent<AI> ().FreeAgentBuy (player2BuyPoints));
		}
	}

	/// <summary>
	/// The extra-inning dialog is shown once per game object's lifetime, because the flag is never
	/// reset here. The visitor always leads the extra inning. Both HUD boards are turned on and
	/// adjusted before the camera moves.
	/// </summary>
	IEnumerator SetupForExtraInnings() {
		if (!extraInningPromptShown) {
			yield return StartCoroutine (extraInningPrompt.GetComponent<ExtraInningPrompt2Controller> ().ShowDialog ());
			extraInningPromptShown = true;
		}
		gameState = GameStates.ExtraInningStart;

		activeTeam = visitingTeam;
		yield return StartCoroutine (DoTwoPlayerDeviceTransfer (false, true));

		player1Hud.transform.parent.gameObject.SetActive (true);
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		player2Hud.transform.parent.gameObject.SetActive (true);
		player2Hud.GetComponent<HUDOpponentBoard> ().Adjust ();

		UpdateImmediateActionIndicators ();

		yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer (visitingTeam, null));

		// Deal cards.
		if (GetComponent<LayoutManager> ().GetHand (Players.Player1).GetComponent<HandController> ().cardCount == 0 &&
			GetComponent<LayoutManager> ().GetHand (Players.Player2).GetComponent<HandController> ().cardCount == 0) {
			
			audioSource.GetComponent<Audio> ().Play (Audio.Sounds.ExtraInningStart);

			GameObject visitingTeamDeck;
			GameObject homeTeamDeck;

			if (activeTeam == Players.Player1) {
				visitingTeamDeck = player1TeamDeck;
				homeTeamDeck = player2TeamDeck;
			} else {
				visitingTeamDeck = player2TeamDeck;
				homeTeamDeck = player1TeamDeck;
			}

			// Since && binds tighter than ||, each test reads as (SoloAI and condition) or
			// (Network and condition). The visitor's deal is face up unless it belongs to the AI
			// or the remote player. The home deal is face down unless it is the local human's. So
			// in Hotseat the visitor deals face up and the home team face down.
			bool visitorDealVisible = true;
			if (gameType == GameTypeButton.GameTypes.SoloAI && visitingTeamDeck != player1TeamDeck
				|| gameType == GameTypeButton.GameTypes.Network && netMatchController.GetLocalPlayerNum () != visitingTeam) {
				visitorDealVisible = false;
			}
			bool homeDealVisible = false;
			if (gameType == GameTypeButton.GameTypes.SoloAI && homeTeamDeck == player1TeamDeck
				|| gameType == GameTypeButton.GameTypes.Network && netMatchController.GetLocalPlayerNum () == homeTeam) {
				homeDealVisible = true;
			}

			yield return StartCoroutine (visitingTeamDeck.GetComponent<DeckController> ().DealToHand (3, visitorDealVisible, true, null));
			yield return StartCoroutine (homeTeamDeck.GetComponent<DeckController> ().DealToHand (3, homeDealVisible, false, null));
			// Small-screen hands are re-laid out after the deal; hands without that component are
			// skipped.
			if (GetComponent<LayoutManager> ().GetHand (Players.Player1).GetComponent<SmallScreenHandController> () != null) {
				GetComponent<LayoutManager> ().GetHand (Players.Player1).GetComponent<SmallScreenHandController> ().AdjustAFterCardPlay ();
			}
			if (GetComponent<LayoutManager> ().GetHand (Players.Player2).GetComponent<SmallScreenHandController> () != null) {
				GetComponent<LayoutManager> ().GetHand (Players.Player2).GetComponent<SmallScreenHandController> ().AdjustAFterCardPlay ();
			}
		}

		if (gameType == GameTypeButton.GameTypes.Hotseat) {
			ShowActiveTeamCards (true);
		}

		// The state moves to ExtraInningVisitor only after dealing, so no play can happen while
		// the deal is still running.
		gameState = GameStates.ExtraInningVisitor;

		if (gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum ()) {
			Debug.Log ("GameControlScript.CheckEndOfGame() - Send WaitForMove notification");
			netMatchController.localPlayer.NetWaitForMove (activeTeam); 
		}

		// When the AI is the visitor it plays at once, since the visitor acts first in extra
		// innings.
		if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2) {
			yield return StartCoroutine (GetComponent<AI> ().PlayCard ());
		}
	}

	/// <summary>
	/// Credits the game to the higher scorer on both series scoreboards and plays a win sound. It
	/// stores the final score by game number and then starts any on-deck discards, unless a team
	/// has reached four wins. Outside the tutorial only; in the tutorial nothing happens.
	/// </summary>
	public IEnumerator DoEndOfGame() {
		if (SceneManager.GetActiveScene ().name != "Tutorial") {
			GetComponent<LayoutManager> ().GetHand (Players.Player1).GetComponent<HandController> ().SendAllCardsToDugout ();
			GetComponent<LayoutManager> ().GetHand (Players.Player2).GetComponent<HandController> ().SendAllCardsToDugout ();

			// Ties never get here from CheckEndOfGame, so any score that is not a Player1 win is
			// counted for Player2.
			if (scoreboard1.GetComponent<Scoreboard> ().GetPlayer1Score () > scoreboard1.GetComponent<Scoreboard> ().GetPlayer2Score ()) {
				seriesScoreboard1.GetComponent<SeriesScoreboard> ().AddGameWon (Players.Player1);
				seriesScoreboard2.GetComponent<SeriesScoreboard> ().AddGameWon (Players.Player1);

				// Add statistic for extra inning win
				if (gameState == GameStates.ExtraInningResolve) {
					AddExtraInningWinStat (Players.Player1);
				}

				switch (player1TeamDeck.GetComponent<DeckController> ().team) {
				case CardController.Teams.Boston:
					audioSource.GetComponent<Audio> ().Play (Audio.Sounds.HumanWinBoston);
					break;
				case CardController.Teams.LosAngeles:
					audioSource.GetComponent<Audio> ().Play (Audio.Sounds.HumanWinLA);
					break;
				case CardController.Teams.NewYork:
					audioSource.GetComponent<Audio> ().Play (Audio.Sounds.HumanWinNewYork);
					break;
				case CardController.Teams.SanFrancisco:
					audioSource.GetComponent<Audio> ().Play (Audio.Sounds.HumanWinSanFrancisco);
					break;
				}
			} else {
				seriesScoreboard1.GetComponent<SeriesScoreboard> ().AddGameWon (Players.Player2);
				seriesScoreboard2.GetComponent<SeriesScoreboard> ().AddGameWon (Players.Player2);

				// Add statistic for extra inning win
				if (gameState == GameStates.ExtraInningResolve) {
					AddExtraInningWinStat (Players.Player2);
				}

				// In one-player games a Player2 win is the computer's. Its third series win plays
				// ComputerWin3, except in preseason. Its fourth plays ComputerWin4, and any other
				// win plays ComputerWin.
				if (numPlayers == 1) {
					if (seriesScoreboard1.GetComponent<SeriesScoreboard> ().GetGamesWon (Players.Player2) == 3) {
						if (!preseason) {
							audioSource.GetComponent<Audio> ().Play (Audio.Sounds.ComputerWin3);
						} else {
							audioSource.GetComponent<Audio> ().Play (Audio.Sounds.ComputerWin);
						}
					} else if (seriesScoreboard1.GetComponent<SeriesScoreboard> ().GetGamesWon (Players.Player2) == 4) {
						audioSource.GetComponent<Audio> ().Play (Audio.Sounds.ComputerWin4);
					} else {
						audioSource.GetComponent<Audio> ().Play (Audio.Sounds.ComputerWin);
					}
				} else {
					switch (player2TeamDeck.GetComponent<DeckController> ().team) {
					case CardController.Teams.Boston:
						audioSource.GetComponent<Audio> ().Play (Audio.Sounds.HumanWinBoston);
						break;
					case CardController.Teams.LosAngeles:
						audioSource.GetComponent<Audio> ().Play (Audio.Sounds.HumanWinLA);
						break;
					case CardController.Teams.NewYork:
						audioSource.GetComponent<Audio> ().Play (Audio.Sounds.HumanWinNewYork);
						break;
					case CardController.Teams.SanFrancisco:
						audioSource.GetComponent<Audio> ().Play (Audio.Sounds.HumanWinSanFrancisco);
						break;
					}
				}
			}

			// AddGameWon has already counted this game, so the index is total wins minus one. For
			// example, at 2-1 after the game, gameIdx is 2, the third game's slot. Preseason
			// scores go to the season arrays, others to the World Series arrays.
			int gameIdx = seriesScoreboard1.GetComponent<SeriesScoreboard> ().GetGamesWon (Players.Player1)
			              + seriesScoreboard1.GetComponent<SeriesScoreboard> ().GetGamesWon (Players.Player2) - 1;
			if (preseason) {
				player1SeasonScores [gameIdx] = scoreboard1.GetComponent<Scoreboard> ().GetPlayer1Score ();
				player2SeasonScores [gameIdx] = scoreboard1.GetComponent<Scoreboard> ().GetPlayer2Score ();
			} else {
				player1WorldSeriesScores [gameIdx] = scoreboard1.GetComponent<Scoreboard> ().GetPlayer1Score ();
				player2WorldSeriesScores [gameIdx] = scoreboard1.GetComponent<Scoreboard> ().GetPlayer2Score ();
			}

			gameState = GameStates.Idle;

			// See if anybody wants to discard from on-deck.
			if (seriesScoreboard1.GetComponent<SeriesScoreboard> ().GetGamesWon (Players.Player1) < 4 &&
			    seriesScoreboard1.GetComponent<SeriesScoreboard> ().GetGamesWon (Players.Player2) < 4) {
				OnDeckController homeOnDeck;
				OnDeckController visitorOnDeck;
				if (visitingTeam == Players.Player1) {
					homeOnDeck = player2OnDeckCard.GetComponent<OnDeckController> ();
					visitorOnDeck = player1OnDeckCard.GetComponent<OnDeckController> ();
				} else {
					homeOnDeck = player1OnDeckCard.GetComponent<OnDeckController> ();
					visitorOnDeck = player2OnDeckCard.GetComponent<OnDeckController> ();
				}

				// The game is saved before and after the hand-off and again after any AI discard,
				// so a restore lands in the discard state at each step.
				if (visitorOnDeck.GetComponent<OnDeckController> ().cardCount > 0) {
					activeTeam = visitingTeam;
					gameState = GameStates.VisitorDiscardOnDeck;

					if (gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum ()) {
						Debug.Log ("GameControl.DoEndOfGame() sending WaitForDiscardOnDeckCard notify");
						netMatchController.localPlayer.NetWaitForDiscardOnDeckCard (activeTeam);
					}

					GetComponent<SaveRestoreGame> ().SaveGame ();

					yield return StartCoroutine (DoTwoPlayerDeviceTransfer(false, true));

					if (gameType == GameTypeButton.GameTypes.Hotseat) {
						ShowActiveTeamCards (true);
					}

					yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer (activeTeam, null));

					GetComponent<SaveRestoreGame> ().SaveGame ();

					if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2) {
						yield return StartCoroutine (GetComponent<AI> ().DiscardOnDeck ());
					}

					GetComponent<SaveRestoreGame> ().SaveGame ();
				} else if (homeOnDeck.cardCount > 0) {
					activeTeam = homeTeam;
					gameState = GameStates.HomeDiscardOnDeck;
					if (gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum ()) {
						Debug.Log ("GameControl.DoEndOfGame() sending WaitForDiscardOnDeckCard notify");
						netMatchController.localPlayer.NetWaitForDiscardOnDeckCard (activeTeam);
					}

					GetComponent<SaveRestoreGame> ().SaveGame ();

					yield return StartCoroutine (DoTwoPlayerDeviceTransfer(false, true));

					if (gameType == GameTypeButton.GameTypes.Hotseat) {
						ShowActiveTeamCards (true);
					}

					yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer (activeTeam, null));

					if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && homeTeam == Players.Player2) {
						yield return StartCoroutine (GetComponent<AI> ().DiscardOnDeck ());
					}

					GetComponent<SaveRestoreGame> ().SaveGame ();
				}
			}
		}
	}

	/// <summary>
	/// The three flags only matter on the game-over path. There, after the final hits are resolved,
	/// the visitor gets a save in two cases. It can have led before the save and still lead. Or it
	/// can have been tied before the save with the home team not ahead now. For example, tied 3-3
	/// before the save and 3-3 after still counts, because the home team is not winning.
	/// </summary>
	public IEnumerator CheckEndOfGame(bool saveSituation, bool visitorWinningBeforeSave, bool visitorTiedBeforeSave) {
		if (gameState == GameStates.NormalPlay
		    && GetComponent<LayoutManager> ().GetHand (Players.Player1).GetComponent<HandController> ().cardCount == 0
		    && GetComponent<LayoutManager> ().GetHand (Players.Player2).GetComponent<HandController> ().cardCount == 0) {
			yield return StartCoroutine( SetupForVisitorSave () );
		} else if (gameState == GameStates.GameOver) {

			print ("Resolving Final Hits");
			yield return StartCoroutine( ResolveHits (activeTeam, null) );

			print ("Done resolving Final Hits");

			Debug.Log ("SaveSituation = " + saveSituation);
			Debug.Log ("visitorWinningBeforeSave = " + visitorWinningBeforeSave);
			Debug.Log ("visitorTiedBeforeSave = " + visitorTiedBeforeSave);
			Debug.Log ("visitorWinning = " + IsPlayerWinning (visitingTeam));
			Debug.Log ("homeTeamNotWinning = " + !IsPlayerWinning (homeTeam));
			if (saveSituation) {
				if ((visitorWinningBeforeSave && IsPlayerWinning (visitingTeam))
					|| (visitorTiedBeforeSave && !IsPlayerWinning (homeTeam))) {
					Debug.Log ("Adding Save");
					AddSaveStat (visitingTeam);
				}
			}

			// Check tie
			if (scoreboard1.GetComponent<Scoreboard> ().GetPlayer1Score () ==
				scoreboard1.GetComponent<Scoreboard> ().GetPlayer2Score ()) {
				yield return StartCoroutine (SetupForExtraInnings ());
			} else {
				yield return StartCoroutine (DoEndOfGame ());
			}


		} else if (gameState == GameStates.ExtraInningResolve) {
			if (scoreboard1.GetComponent<Scoreboard> ().GetPlayer1Score () ==
				scoreboard1.GetComponent<Scoreboard> ().GetPlayer2Score ()) {
				yield return StartCoroutine (SetupForExtraInnings ());
			} else {
				yield return StartCoroutine (DoEndOfGame ());
			}
		} else if (gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum ()) {
			Debug.Log ("GameControlScript.CheckEndOfGame() - Send WaitForMove notification");
			netMatchController.localPlayer.NetWaitForMove (activeTeam);
		}

		yield return null;
	}

	/// <summary>
	/// Swaps the current and previous states instead of copying, so calling it twice returns to
	/// where it started.
	/// </summary>
	public void RevertGameState() {
		GameStates temp = gameState;
		gameState = previousGameState;
		previousGameState = temp;
	}

	/// <summary>
	/// Ends one team's buy turn. Purchases go to the deck, the minors pile is cleared and the
	/// displayed cards return to the dugout in display order. It then either starts the next
	/// mini-game or the next buy turn. The round count is tested for equality, so the mini-game
	/// starts on the call that brings numBuyRounds to exactly maxBuyRounds. For example, from 0
	/// with a max of 2, the first call hands over to the other team and the second starts the
	/// mini-game.
	/// </summary>
	public void ProcessFreeAgentBuys() {
		SetGameObjects (activeTeam);

		// Put purchased players back into deck
		purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController> ().SendAllToPlayerDeck (activeDeck.GetComponent<DeckController>());

		// Put sent to minors players back into deck
		sentToMinorsDeck.GetComponent<SentToMinorsDeckController> ().Clear (activeTeam);

		// Return cards to dugout in order of display
		GetComponent<LayoutManager> ().GetFreeAgentBuyDeck ().GetComponent<FreeAgentBuyDeckController> ().SendAllToDugout (activeDugout.GetComponent<DugoutController>());

		numBuyRounds++;

		if (numBuyRounds == maxBuyRounds) {
			if (gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum ()) {
				Debug.Log ("GameControlScript.ProcessFreeAgentBuys() - sending AllBuysComplete notification.");
				netMatchController.localPlayer.NetAllBuysComplete ();
			}

			StartCoroutine (StartNewMiniGame());
		}		
		else if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloStandard) {
			StartCoroutine (SetupForFreeAgentBuy(visitingTeam));
		} else {
			activeTeam = OtherTeam (activeTeam);
			StartCoroutine (SetupForFreeAgentBuy(activeTeam));
		}
	}

	/// <summary>
	/// Passing puts the displayed cards back in the discards and hands the buy turn to the other
	/// team, without counting a buy round.
	/// </summary>
	public void PassFreeAgentBuy() {
		// Send cards back to discards

		GetComponent<LayoutManager> ().GetFreeAgentBuyDeck ().GetComponent<FreeAgentBuyDeckController> ().SendAllToDiscards(activeDiscards.GetComponent<DiscardsController>());
		Players oppTeam = GetComponent<GameControlScript> ().OtherTeam (GetComponent<GameControlScript> ().activeTeam);
		StartCoroutine (GetComponent<GameControlScript> ().SetupForFreeAgentBuy (oppTeam));
	}

	/// <summary>
	/// Shows the active team's hand and on-deck card and hides the opponent's. Discard piles for
	/// both teams are shown only when showInPlay is true.
	/// </summary>
	public void ShowActiveTeamCards(bool showInPlay) {
		activeHand.GetComponent<HandController> ().ShowHand (true);
		opponentHand.GetComponent<HandController> ().ShowHand (false);

		activeOnDeckCard.GetComponent<OnDeckController> ().ShowCard (true);
		opponentOnDeckCard.GetComponent<OnDeckController> ().ShowCard (false);

		if (showInPlay) {
			activeDiscards.GetComponent<DiscardsController> ().Show (true);
			opponentDiscards.GetComponent<DiscardsController> ().Show (true);
		}
	}

	/// <summary>
	/// Hides both hands and both on-deck cards. Discard piles are hidden only when hideInPlay is
	/// true.
	/// </summary>
	public void HideAllCards(bool hideInPlay) {
		activeHand.GetComponent<HandController> ().ShowHand (false);
		opponentHand.GetComponent<HandController> ().ShowHand (false);

		activeOnDeckCard.GetComponent<OnDeckController> ().ShowCard (false);
		opponentOnDeckCard.GetComponent<OnDeckController> ().ShowCard (false);

		if (hideInPlay) {
			activeDiscards.GetComponent<DiscardsController> ().Show (false);
			opponentDiscards.GetComponent<DiscardsController> ().Show (false);
		}
	}
		
	/// <summary>
	/// The team with fewer buy points in its discards buys first. On equal points the lower scorer
	/// goes first, and a tied score gives Player2 the first turn. For example, 5 points against 7
	/// makes Player1 first; 5 against 5 at a 4-4 score makes Player2 first.
	/// </summary>
	public Players GetFirstRoundFreeAgentTeam() {
		Players first = Players.Player1;
		int p1points = player1TeamDiscards.GetComponent<DiscardsController> ().GetBuyPoints ();
		int p2points = player2TeamDiscards.GetComponent<DiscardsController> ().GetBuyPoints ();
		if (p1points < p2points) {
			first = Players.Player1;
		} else if (p2points < p1points) {
			first = Players.Player2;
		} else {
			int p1Score = scoreboard1.GetComponent<Scoreboard> ().GetPlayer1Score ();
			int p2Score = scoreboard1.GetComponent<Scoreboard> ().GetPlayer2Score ();
			if (p1Score < p2Score) {
				first = Players.Player1;
			} else {
				first = Players.Player2;
			}
		}
		return first;
	}

	/// <summary>
	/// Only two-player games that are not network games enter the transfer state. The coroutine
	/// then polls every frame until gameState changes. In other modes the loop is skipped unless
	/// the state was already set, so doAfter runs at once.
	/// </summary>
	public IEnumerator DoTwoPlayerDeviceTransfer(bool hideInPlayCards, bool hideCards, System.Action doAfter=null) {
		if (numPlayers == 2 && gameType != GameTypeButton.GameTypes.Network) {
			if (hideCards) {
				HideAllCards (hideInPlayCards);
			}
			gameState = GameStates.TwoPlayerDeviceTransfer;
		}

		while (gameState == GameStates.TwoPlayerDeviceTransfer) {
			yield return null;
		}

		if (doAfter != null) {
			doAfter ();
		}

		yield return null;
	}

	/// <summary>
	/// Moves the active team's on-deck card to the dugout or the deck, depending on which one the
	/// destination is. After the visitor's turn, it hands the turn to the home team if that team
	/// has an on-deck card, and to Idle if not. After the home team's turn it always returns to
	/// Idle.
	/// </summary>
	public IEnumerator DiscardPinchHitter(GameObject destination) {
		
		if (gameState == GameStates.VisitorDiscardOnDeck) {
			if (destination == activeDugout) {
				activeOnDeckCard.GetComponent<OnDeckController> ().SendAllCardsToDugout (false);
			} else {
				activeOnDeckCard.GetComponent<OnDeckController> ().SendAllCardsToDeck (false);
			}

			GameObject homeOnDeckCard;
			if (homeTeam == Players.Player1) {
				homeOnDeckCard = player1OnDeckCard;
			} else {
				homeOnDeckCard = player2OnDeckCard;
			}

			if (homeOnDeckCard.GetComponent<OnDeckController> ().cardCount > 0) {
				activeTeam = homeTeam;
				gameState = GameStates.HomeDiscardOnDeck;
				if (gameType == GameTypeButton.GameTypes.Network && activeTeam != netMatchController.GetLocalPlayerNum ()) {
					Debug.Log ("GameControl.DoEndOfGame() sending WaitForDiscardOnDeckCard notify");
					netMatchController.localPlayer.NetWaitForDiscardOnDeckCard (activeTeam);
				}

				// Cards are not hidden during this hand-off, since the visitor's discard has
				// already happened face up.
				yield return StartCoroutine (DoTwoPlayerDeviceTransfer(false, false));

				if (gameType == GameTypeButton.GameTypes.Hotseat) {
					ShowActiveTeamCards (false);
				}

				yield return StartCoroutine (mainCamera.GetComponent<CameraController> ().AnimateToPlayer (homeTeam, null));

				opponentOnDeckCard.GetComponent<OnDeckController> ().DeleteAllCards ();

				if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && homeTeam == Players.Player2) {
					// Started without yield, so this coroutine ends while the AI's discard is
					// still running.
					StartCoroutine (GetComponent<AI> ().DiscardOnDeck ());
				}
			} else {
				gameState = GameStates.Idle;
				activeOnDeckCard.GetComponent<OnDeckController> ().DeleteAllCards ();
			}
		} else if (gameState == GameStates.HomeDiscardOnDeck) {
			if (destination == activeDugout) {
				activeOnDeckCard.GetComponent<OnDeckController> ().SendAllCardsToDugout (true);
			} else {
				activeOnDeckCard.GetComponent<OnDeckController> ().SendAllCardsToDeck (true);
			}

			gameState = GameStates.Idle;
		}
	}

	// ************* Debugging Methods ************ //
	public void SanityCheck() {
		if (player1TeamDeck.GetComponent<DeckController> ().cardCount > 0 && !player1TeamDeck.GetComponent<DeckController> ().cards [0].activeInHierarchy) {
			Debug.Log ("Problem with player1 deck - card[0] is inactive");
		}
		if (player2TeamDeck.GetComponent<DeckController> ().cardCount > 0 && !player2TeamDeck.GetComponent<DeckController> ().cards [0].activeInHierarchy) {
			Debug.Log ("Problem with player2 deck - card[0] is inactive");
		}
	}

	// ******** Helper Methods ******** //

	public void ApplyAnimationSpeed(bool fastAnimations) {
		// The fast setting is ten times the normal one: cards go from 100 to 1000 and pawns from
		// 30 to 300. Both teams' base pawns and every home-plate pawn slot get the pawn speed.
		float cardSpeed = 100f;
		float pawnSpeed = 30f;
		if (fastAnimations) {
			cardSpeed = 1000f;
			pawnSpeed = 300f;
		}

		player1TeamFirstBasePawn.GetComponent<ObjectAnimator> ().positionSpeed = pawnSpeed;
		player1TeamSecondBasePawn.GetComponent<ObjectAnimator> ().positionSpeed = pawnSpeed;
		player1TeamThirdBasePawn.GetComponent<ObjectAnimator> ().positionSpeed = pawnSpeed;
		HomePlatePawnController hpc1 = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController> ();
		for (int i = 0; i < HomePlatePawnController.maxPawnCount; i++) {
			hpc1.pawns [i].GetComponent<ObjectAnimator> ().positionSpeed = pawnSpeed;
		}

		player2TeamFirstBasePawn.GetComponent<ObjectAnimator> ().positionSpeed = pawnSpeed;
		player2TeamSecondBasePawn.GetComponent<ObjectAnimator> ().positionSpeed = pawnSpeed;
		player2TeamThirdBasePawn.GetComponent<ObjectAnimator> ().positionSpeed = pawnSpeed;
		HomePlatePawnController hpc2 = player2TeamHomePlatePawns.GetComponent<HomePlatePawnController> ();
		for (int i = 0; i < HomePlatePawnController.maxPawnCount; i++) {
			hpc2.pawns [i].GetComponent<ObjectAnimator> ().positionSpeed = pawnSpeed;
		}

		// Only Player2's hand receives the card speed. Its slots are walked up to maxHandSize, and
		// slots with no ObjectAnimator are skipped.
		HandController hc = GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>();
		for (int i = 0; i < HandController.maxHandSize; i++) {
			if (hc.cards [i].GetComponent<ObjectAnimator> () != null) {
				hc.cards [i].GetComponent<ObjectAnimator> ().positionSpeed = cardSpeed;
			}
		}
	}

	/// <summary>
	/// Both scoreboards are given the team for this player. Then only that player's deck gets the
	/// team, and its deck is rebuilt.
	/// </summary>
	public void SetTeam(Players player, CardController.Teams playerTeam) {
		Debug.Log ("Executing GameControlScript.SetTeam() player = " + player + " player1Team = " + playerTeam);
		scoreboard1.GetComponent<Scoreboard> ().Initialize (player, playerTeam);
		scoreboard2.GetComponent<Scoreboard> ().Initialize (player, playerTeam);

		if (player == Players.Player1) {
			player1TeamDeck.GetComponent<DeckController> ().team = playerTeam;
			player1TeamDeck.GetComponent<DeckController> ().BuildDeck ();
		} else {
			player2TeamDeck.GetComponent<DeckController> ().team = playerTeam;
			player2TeamDeck.GetComponent<DeckController> ().BuildDeck ();
		}
	}

}
