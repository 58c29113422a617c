/*
 * Writes a non-network game in the GamePlay scene to Unity PlayerPrefs and reads it back into the
 * same scene objects. SaveGame collects values from the GameControlScript, the camera, the card
 * piles, the pawns and the scoreboards reached through the inspector fields, and stores each under
 * a fixed string key, with one key per card or pawn index. LoadGame reads the same keys, pushes
 * them back into those components, and then refreshes the shown cards and both HUDs. DeleteAll is
 * the shared reset: SaveGame calls it before writing so that no key from an older save survives,
 * and it carries a small set of settings across the wipe. Several lists are saved without a count
 * and are read back until the first missing key, which works only because of that reset.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds inspector references to every scene object whose state is saved. Each one must carry the
/// component that SaveGame and LoadGame fetch from it, such as a DeckController on player1Deck. If
/// a component is missing, GetComponent gives null and the first access to its fields fails partway
/// through, leaving the save or the restore half done.
/// </summary>
public class SaveRestoreGame : MonoBehaviour
{
    // -------------------------------------------------------------------------
    // VARIABLES
    // --- Objects ---
    public GameObject gameController;
    /// <summary>
    /// Must carry a CameraController. Its displayShown and playerShown values are stored as ints,
    /// and on load they are set back before RestoreCamera is called.
    /// </summary>
    public GameObject mainCamera;
    // --- Decks ---
    public GameObject freeAgentDeck;
    /// <summary>
    /// Must carry a PurchasedPlayersDeckController. Its keys use the freeAgentPurchasedPlayerDeck
    /// prefix rather than a name matching this field, so both methods must keep that exact prefix.
    /// </summary>
    public GameObject purchasedPlayerDeck;
    /// <summary>
    /// Must carry a SentToMinorsDeckController. Its keys use the freeAgentSentToMinorsDeck prefix
    /// in both SaveGame and LoadGame.
    /// </summary>
    public GameObject sentToMinorsDeck;
    // --- Pawns ---
    public GameObject player1HomePlatePawns;
    /// <summary>
    /// Each home plate object must carry a HomePlatePawnController. Every pawn up to pawnCount is
    /// stored under its index with four values: speed, hit type, and the error and contact
    /// protection flags.
    /// </summary>
    public GameObject player2HomePlatePawns;
    /// <summary>
    /// A base pawn is saved only while it is active in the hierarchy, and only its speed is kept.
    /// LoadGame treats a missing speed key as an empty base.
    /// </summary>
    public GameObject player1FirstBasePawn;
    public GameObject player1SecondBasePawn;
    public GameObject player1ThirdBasePawn;
    public GameObject player2FirstBasePawn;
    public GameObject player2SecondBasePawn;
    public GameObject player2ThirdBasePawn;
    // --- Scoreboards ---
    public GameObject scoreboard1;
    /// <summary>
    /// Never read when saving. Both players' scores come from scoreboard1, and on load this board
    /// is given the same values so that the two boards match.
    /// </summary>
    public GameObject scoreboard2;
    /// <summary>
    /// Supplies the games-won count for both players when saving. seriesScoreboard2 is only written
    /// on load, mirrored from the same saved numbers.
    /// </summary>
    public GameObject seriesScoreboard1;
    public GameObject seriesScoreboard2;
    // --- Player 1 ---
    public GameObject player1Discards;
    /// <summary>
    /// Must carry a DeckController. Its team is saved along with the card ids, and on load every
    /// one of the DeckController.deckSize slots is hidden before the saved cards are shown.
    /// </summary>
    public GameObject player1Deck;
    public GameObject player1OnDeck;
    public GameObject player1Dugout;
    /// <summary>
    /// Must carry a HUDOpponentBoard. Nothing is read from it when saving, but Adjust is called on
    /// it as the last step of LoadGame so that it reflects the restored piles.
    /// </summary>
    public GameObject player1Hud;
    public GameObject player1Minors;
    // --- Player 2 ---
    public GameObject player2Discards;
    public GameObject player2Deck;
    public GameObject player2OnDeck;
    public GameObject player2Dugout;
    public GameObject player2Hud;
    public GameObject player2Minors;
    // --- Dictionary ---
    public GameObject cardDictionary;

    // -------------------------------------------------------------------------
    // SAVE
    // Saves state information to disk.
    public void SaveGame()
    {
        // Don't save network games currently as there are lots of rules how all
        // the random stuff is done to ensure it is fair. A finished series stays erased.
        if (gameController.GetComponent<GameControlScript>().gameType != GameTypeButton.GameTypes.Network && gameController.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.EndOfSeries)
        {
            // This runs before the scene-name check, so it also happens when the save is later
            // skipped because the active scene is not GamePlay.
            gameController.GetComponent<GameControlScript>().SanityCheck();
            print("Saving game");
            // Don't care if not on a scene with saveable data.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GamePlay")
            {
                // Clear previous information, if any.
                DeleteAll();
                // --- Game Data ---
                GameControlScript controlScript = gameController.GetComponent<GameControlScript>();
                // The scalar game data comes first. Enums are stored as their int values and bools
                // as 1 or 0, so LoadGame must cast back to the same enum types and treat any
                // nonzero value as true.
                PlayerPrefs.SetInt("preGameBuyRounds", controlScript.preGameBuyRounds);
                PlayerPrefs.SetInt("numBuyRounds", controlScript.numBuyRounds);
                PlayerPrefs.SetInt("maxBuyRounds", controlScript.maxBuyRounds);
                PlayerPrefs.SetInt("numPlayers", controlScript.numPlayers);
                PlayerPrefs.SetInt("gameType", (int)controlScript.gameType);
                PlayerPrefs.SetInt("aiDifficulty", (int)controlScript.aiDifficulty);
                PlayerPrefs.SetInt("homeTeam", (int)controlScript.homeTeam);
                PlayerPrefs.SetInt("visitingTeam", (int)controlScript.visitingTeam);
                PlayerPrefs.SetInt("homeFieldAdvantage", (int)controlScript.homeFieldAdvantage);
                PlayerPrefs.SetInt("preseason", controlScript.preseason ? 1 : 0);
                PlayerPrefs.SetInt("gameState", (int)controlScript.gameState);
                PlayerPrefs.SetInt("prevGameState", (int)controlScript.previousGameState);
                PlayerPrefs.SetInt("activeTeam", (int)controlScript.activeTeam);
                PlayerPrefs.SetInt("player1SuperLongExtraInnings", controlScript.player1SuperlongExtraInnings ? 1 : 0);
                PlayerPrefs.SetInt("player2SuperLongExtraInnings", controlScript.player2SuperlongExtraInnings ? 1 : 0);
                PlayerPrefs.SetInt("player1BuyPoints", controlScript.player1BuyPoints);
                PlayerPrefs.SetInt("player2BuyPoints", controlScript.player2BuyPoints);
                // Expansions.
                PlayerPrefs.SetInt("useExpansion1", controlScript.useExpansion1 ? 1 : 0);
                PlayerPrefs.SetInt("useExpansion2", controlScript.useExpansion2 ? 1 : 0);
                PlayerPrefs.SetInt("useExpansion3", controlScript.useExpansion3 ? 1 : 0);
                PlayerPrefs.SetInt("useExpansion4", controlScript.useExpansion4 ? 1 : 0);
                PlayerPrefs.SetInt("useExpansion5", controlScript.useExpansion5 ? 1 : 0);
                // Immediate action next cards.
                PlayerPrefs.SetInt("player1ImmediateActionNextCardId", controlScript.player1ImmediateActionNextCardId);
                PlayerPrefs.SetInt("player2ImmediateActionNextCardId", controlScript.player2ImmediateActionNextCardId);
                // I am using a different set to keep track of which immediate
                // actions are played in a round.
                ImmediateActionNextAllCardIds[] immediateActionNextAllCardIdsArray = (ImmediateActionNextAllCardIds[])controlScript.player1ImmediateActionNextAllCardIds.ToArray(typeof(ImmediateActionNextAllCardIds));
                for (int i = 0; i < immediateActionNextAllCardIdsArray.Length; i++)
                {
                    // Given two stored pairs, this loop writes indices 0 and 1. Index 2 is absent
                    // because DeleteAll just ran, and that absence is what ends the read loop in
                    // LoadGame.
                    PlayerPrefs.SetInt("player1ImmediateActionNextAllCardIdsPlayedCardId" + i, immediateActionNextAllCardIdsArray[i].playedCardId);
                    PlayerPrefs.SetInt("player1ImmediateActionNextAllCardIdsImmActionCardId" + i, immediateActionNextAllCardIdsArray[i].immActionCardId);
                }
                immediateActionNextAllCardIdsArray = (ImmediateActionNextAllCardIds[])controlScript.player2ImmediateActionNextAllCardIds.ToArray(typeof(ImmediateActionNextAllCardIds));
                for (int i = 0; i < immediateActionNextAllCardIdsArray.Length; i++)
                {
                    PlayerPrefs.SetInt("player2ImmediateActionNextAllCardIdsPlayedCardId" + i, immediateActionNextAllCardIdsArray[i].playedCardId);
                    PlayerPrefs.SetInt("player2ImmediateActionNextAllCardIdsImmActionCardId" + i, immediateActionNextAllCardIdsArray[i].immActionCardId);
                }
                // Misc.
                PlayerPrefs.SetInt("player1Hits", controlScript.player1Hits);
                PlayerPrefs.SetInt("player2Hits", controlScript.player2Hits);
                PlayerPrefs.SetInt("player1CancelledHits", controlScript.player1CancelledHits);
                PlayerPrefs.SetInt("player2CancelledHits", controlScript.player2CancelledHits);
                PlayerPrefs.SetInt("player1HomeRuns", controlScript.player1HomeRuns);
                PlayerPrefs.SetInt("player2HomeRuns", controlScript.player2HomeRuns);
                PlayerPrefs.SetInt("player1ExtraInningWins", controlScript.player1ExtraInningWins);
                PlayerPrefs.SetInt("player2ExtraInningWins", controlScript.player2ExtraInningWins);
                PlayerPrefs.SetInt("player1VisitorSaves", controlScript.player1VisitorSaves);
                PlayerPrefs.SetInt("player2VisitorSaves", controlScript.player2VisitorSaves);
                PlayerPrefs.SetInt("player1ErrorPlayed", controlScript.player1ErrorPlayed ? 1 : 0);
                PlayerPrefs.SetInt("player2ErrorPlayed", controlScript.player2ErrorPlayed ? 1 : 0);
                PlayerPrefs.SetInt("player1ContactPlayed", controlScript.player1ContactPlayed ? 1 : 0);
                PlayerPrefs.SetInt("player2ContactPlayed", controlScript.player2ContactPlayed ? 1 : 0);
                PlayerPrefs.SetInt("player1GamblerPlayed", controlScript.player1GamblerPlayed ? 1 : 0);
                PlayerPrefs.SetInt("player2GamblerPlayed", controlScript.player2GamblerPlayed ? 1 : 0);
                // --- Camera Controller ---
                CameraController cameraController = mainCamera.GetComponent<CameraController>();
                PlayerPrefs.SetInt("cameraDisplayShown", (int)cameraController.displayShown);
                PlayerPrefs.SetInt("cameraPlayerShown", (int)cameraController.playerShown);
                // --- FreeAgentDeck ---
                FreeAgentDeckController freeAgentDeckController = freeAgentDeck.GetComponent<FreeAgentDeckController>();
                // Piles of this form write a count followed by ids at indices 0 to count minus 1.
                // LoadGame reads exactly count ids back into the same slot positions.
                PlayerPrefs.SetInt("freeAgentDeckCardCount", freeAgentDeckController.cardCount);
                for (int i = 0; i < freeAgentDeckController.cardCount; i++)
                {
                    PlayerPrefs.SetInt("freeAgentDeckCard" + i, freeAgentDeckController.cards[i].GetComponent<FreeAgentDeckCardController>().cardId);
                }
                // --- FreeAgentBuyDeck ---
                FreeAgentBuyDeckController freeAgentBuyDeckController = gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>();
                // The count is stored here, but the loop below is bounded by maxHandSize instead.
                // That means the cards array must have at least maxHandSize entries.
                PlayerPrefs.SetInt("freeAgentBuyDeckCardCount", freeAgentBuyDeckController.cardCount);
                // Every slot is written, empty ones as 0: a card sent to the minors leaves a gap.
                for (int i = 0; i < freeAgentBuyDeckController.maxHandSize; i++)
                {
                    // LoadGame reads these slots back through AddCard in slot order. A 0 is
                    // skipped and a missing key ends the read.
                    PlayerPrefs.SetInt("freeAgentBuyDeckCard" + i, freeAgentBuyDeckController.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId);
                }
                // --- PurchasedPlayerDeck ---
                PurchasedPlayersDeckController purchasedPlayersDeckController = purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>();
                // The saved id order follows the controller's cards array, and LoadGame puts each
                // id back into the slot with the same index.
                PlayerPrefs.SetInt("freeAgentPurchasedPlayerDeckCardCount", purchasedPlayersDeckController.cardCount);
                for (int i = 0; i < purchasedPlayersDeckController.cardCount; i++)
                {
                    PlayerPrefs.SetInt("freeAgentPurchasedPlayerDeckCard" + i, purchasedPlayersDeckController.cards[i].GetComponent<PurchasedPlayerDeckCardController>().cardId);
                }
                // --- SentToMinorsDeck ---
                SentToMinorsDeckController sentToMinorsDeckController = sentToMinorsDeck.GetComponent<SentToMinorsDeckController>();
                PlayerPrefs.SetInt("freeAgentSentToMinorsDeckCardCount", sentToMinorsDeckController.cardCount);
                for (int i = 0; i < sentToMinorsDeckController.cardCount; i++)
                {
                    PlayerPrefs.SetInt("freeAgentSentToMinorsDeckCard" + i, sentToMinorsDeckController.cards[i].GetComponent<SentToMinorsDeckCardController>().cardId);
                }
                // --- Player 1 ---
                MinorsDeckController player1MinorsDeckController = player1Minors.GetComponent<MinorsDeckController>();
                // The two minors piles are stored the same way, under separate player1 and player2
                // prefixes.
                PlayerPrefs.SetInt("player1MinorsDeckCardCount", player1MinorsDeckController.cardCount);
                for (int i = 0; i < player1MinorsDeckController.cardCount; i++)
                {
                    PlayerPrefs.SetInt("player1MinorsDeckCard" + i, player1MinorsDeckController.cards[i].GetComponent<MinorsCardController>().cardId);
                }
                // --- Player 2 ---
                MinorsDeckController player2MinorsDeckController = player2Minors.GetComponent<MinorsDeckController>();
                PlayerPrefs.SetInt("player2MinorsDeckCardCount", player2MinorsDeckController.cardCount);
                for (int i = 0; i < player2MinorsDeckController.cardCount; i++)
                {
                    PlayerPrefs.SetInt("player2MinorsDeckCard" + i, player2MinorsDeckController.cards[i].GetComponent<MinorsCardController>().cardId);
                }
                // --- FreeAgentHand ---
                FreeAgentHandController freeAgentHandController = gameController.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>();
                // The free agent hand is saved up to its current cardCount. Its maxHandSize is not
                // stored, because LoadGame picks it from the expansion settings instead.
                PlayerPrefs.SetInt("freeAgentHandCardCount", freeAgentHandController.cardCount);
                for (int i = 0; i < freeAgentHandController.cardCount; i++)
                {
                    PlayerPrefs.SetInt("freeAgentHandCard" + i, freeAgentHandController.cards[i].GetComponent<FreeAgentHandCardController>().cardId);
                }
                // pointsToSpend sits on a FreeAgentBuyPointPromptController component of the game
                // controller itself, not on any of the decks.
                PlayerPrefs.SetInt("freeAgentPointsToSpend", gameController.GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend);
                // --- CardDictionary ---
                CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
                // Cards that have appeared in the game.
                int cardAppearedInGameCount = 0;
                // Only cards flagged appearedInGame are written, and only their ids are kept.
                // Cards without the flag leave no key, so a missing card means it never appeared.
                foreach (var card in cardDictionaryController.dict)
                {
                    CardController cardController = card.Value.GetComponent<CardController>();
                    if (cardController.appearedInGame)
                    {
                        // The counter is increased before the write, so keys start at
                        // cardAppearedInGame1. This matches the LoadGame loop, which starts at 1.
                        // With three flagged cards the keys are 1, 2 and 3, and key 4 is absent.
                        cardAppearedInGameCount++;
                        PlayerPrefs.SetInt("cardAppearedInGame" + cardAppearedInGameCount, cardController.cardId);
                    }
                }
                // --- Player 1 ---
                HomePlatePawnController player1HomePlatePawnController = player1HomePlatePawns.GetComponent<HomePlatePawnController>();
                PlayerPrefs.SetInt("player1HomePlatePawnsPawnCount", player1HomePlatePawnController.pawnCount);
                for (int i = 0; i < player1HomePlatePawnController.pawnCount; i++)
                {
                    // The pawn component is fetched four times per index. All four keys share the
                    // index i, so LoadGame can rebuild each pawn from one index.
                    PlayerPrefs.SetInt("player1HomePlatePawnsPawnSpeed" + i, (int)player1HomePlatePawnController.pawns[i].GetComponent<PawnController>().playerSpeed);
                    PlayerPrefs.SetInt("player1HomePlatePawnsPawnHitType" + i, (int)player1HomePlatePawnController.pawns[i].GetComponent<PawnController>().hitType);
                    PlayerPrefs.SetInt("player1HomePlatePawnsPawnProtectedByError" + i, player1HomePlatePawnController.pawns[i].GetComponent<PawnController>().protectedByError ? 1 : 0);
                    PlayerPrefs.SetInt("player1HomePlatePawnsPawnHitProtectedByContact" + i, player1HomePlatePawnController.pawns[i].GetComponent<PawnController>().protectedByContact ? 1 : 0);
                }
                // An inactive base pawn writes no key at all. Because DeleteAll removed any older
                // key, LoadGame's default of -1 marks that base as empty.
                if (player1FirstBasePawn.activeInHierarchy)
                {
                    PawnController pawnController = player1FirstBasePawn.GetComponent<PawnController>();
                    PlayerPrefs.SetInt("player1FirstBasePawnSpeed", (int)pawnController.playerSpeed);
                }
                if (player1SecondBasePawn.activeInHierarchy)
                {
                    PawnController pawnController = player1SecondBasePawn.GetComponent<PawnController>();
                    PlayerPrefs.SetInt("player1SecondBasePawnSpeed", (int)pawnController.playerSpeed);
                }
                if (player1ThirdBasePawn.activeInHierarchy)
                {
                    PawnController pawnController = player1ThirdBasePawn.GetComponent<PawnController>();
                    PlayerPrefs.SetInt("player1ThirdBasePawnSpeed", (int)pawnController.playerSpeed);
                }
                // Both scores are read from scoreboard1 through GetPlayer1Score and
                // GetPlayer2Score. Games won for both players come from seriesScoreboard1.
                PlayerPrefs.SetInt("player1Score", scoreboard1.GetComponent<Scoreboard>().GetPlayer1Score());
                PlayerPrefs.SetInt("player1GamesWon", seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1));
                // Hand.
                HandController player1HandController = gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
                PlayerPrefs.SetInt("player1HandCardCount", player1HandController.cardCount);
                // Every slot up to the fixed HandController.maxHandSize is checked, but only
                // active slots are written, so empty slots leave gaps. For example, if slots 0 and
                // 2 are active, only player1HandCard0 and player1HandCard2 exist, and LoadGame
                // fills exactly those two slots.
                for (int i = 0; i < HandController.maxHandSize; i++)
                {
                    if (player1HandController.cards[i].activeInHierarchy)
                    {
                        PlayerPrefs.SetInt("player1HandCard" + i, player1HandController.cards[i].GetComponent<HandCardController>().cardId);
                    }
                }
                // Discards.
                DiscardsController player1DiscardsController = player1Discards.GetComponent<DiscardsController>();
                // Discards, deck, on-deck and dugout all use the count-then-ids form. LoadGame
                // shows discards and dugout face up, and deck and on-deck cards face down.
                PlayerPrefs.SetInt("player1DiscardsCardCount", player1DiscardsController.cardCount);
                for (int i = 0; i < player1DiscardsController.cardCount; i++)
                {
                    DiscardsCardController temp = player1DiscardsController.cards[i].GetComponent<DiscardsCardController>();
                    PlayerPrefs.SetInt("player1DiscardsCardId" + i, temp.cardId);
                }
                // Deck.
                DeckController player1DeckController = player1Deck.GetComponent<DeckController>();
                // The deck's team is stored as the int value of its enum, and LoadGame casts it
                // back to CardController.Teams.
                PlayerPrefs.SetInt("player1DeckTeam", (int)player1DeckController.team);
                PlayerPrefs.SetInt("player1DeckCardCount", player1DeckController.cardCount);
                for (int i = 0; i < player1DeckController.cardCount; i++)
                {
                    DeckCardController temp = player1DeckController.cards[i].GetComponent<DeckCardController>();
                    PlayerPrefs.SetInt("player1DeckCardId" + i, temp.cardId);
                }
                // OnDeck.
                OnDeckController player1OnDeckController = player1OnDeck.GetComponent<OnDeckController>();
                PlayerPrefs.SetInt("player1OnDeckCardCount", player1OnDeckController.cardCount);
                for (int i = 0; i < player1OnDeckController.cardCount; i++)
                {
                    OnDeckCardController temp = player1OnDeckController.cards[i].GetComponent<OnDeckCardController>();
                    PlayerPrefs.SetInt("player1OnDeckCardId" + i, temp.cardId);
                }
                // Dugout.
                DugoutController player1DugoutController = player1Dugout.GetComponent<DugoutController>();
                PlayerPrefs.SetInt("player1DugoutCardCount", player1DugoutController.cardCount);
                for (int i = 0; i < player1DugoutController.cardCount; i++)
                {
                    DugoutCardController temp = player1DugoutController.cards[i].GetComponent<DugoutCardController>();
                    PlayerPrefs.SetInt("player1DugoutCardId" + i, temp.cardId);
                }
                // --- Player 2 ---
                HomePlatePawnController player2HomePlatePawnController = player2HomePlatePawns.GetComponent<HomePlatePawnController>();
                // Player 2 repeats player 1's layout with a player2 prefix. A key added for one
                // player needs the same key for the other, in both methods.
                PlayerPrefs.SetInt("player2HomePlatePawnsPawnCount", player2HomePlatePawnController.pawnCount);
                for (int i = 0; i < player2HomePlatePawnController.pawnCount; i++)
                {
                    PlayerPrefs.SetInt("player2HomePlatePawnsPawnSpeed" + i, (int)player2HomePlatePawnController.pawns[i].GetComponent<PawnController>().playerSpeed);
                    PlayerPrefs.SetInt("player2HomePlatePawnsPawnHitType" + i, (int)player2HomePlatePawnController.pawns[i].GetComponent<PawnController>().hitType);
                    PlayerPrefs.SetInt("player2HomePlatePawnsPawnProtectedByError" + i, player2HomePlatePawnController.pawns[i].GetComponent<PawnController>().protectedByError ? 1 : 0);
                    PlayerPrefs.SetInt("player2HomePlatePawnsPawnHitProtectedByContact" + i, player2HomePlatePawnController.pawns[i].GetComponent<PawnController>().protectedByContact ? 1 : 0);
                }
                if (player2FirstBasePawn.activeInHierarchy)
                {
                    PawnController pawnController = player2FirstBasePawn.GetComponent<PawnController>();
                    PlayerPrefs.SetInt("player2FirstBasePawnSpeed", (int)pawnController.playerSpeed);
                }
                if (player2SecondBasePawn.activeInHierarchy)
                {
                    PawnController pawnController = player2SecondBasePawn.GetComponent<PawnController>();
                    PlayerPrefs.SetInt("player2SecondBasePawnSpeed", (int)pawnController.playerSpeed);
                }
                if (player2ThirdBasePawn.activeInHierarchy)
                {
                    PawnController pawnController = player2ThirdBasePawn.GetComponent<PawnController>();
                    PlayerPrefs.SetInt("player2ThirdBasePawnSpeed", (int)pawnController.playerSpeed);
                }
                // This also reads scoreboard1, which holds both players' scores. The same goes for
                // seriesScoreboard1 on the next line.
                PlayerPrefs.SetInt("player2Score", scoreboard1.GetComponent<Scoreboard>().GetPlayer2Score());
                PlayerPrefs.SetInt("player2GamesWon", seriesScoreboard1.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2));
                HandController player2HandController = gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();
                PlayerPrefs.SetInt("player2HandCardCount", player2HandController.cardCount);
                // As for player 1, only active hand slots are written, each keyed by its slot
                // index.
                for (int i = 0; i < HandController.maxHandSize; i++)
                {
                    if (player2HandController.cards[i].activeInHierarchy)
                    {
                        PlayerPrefs.SetInt("player2HandCard" + i, player2HandController.cards[i].GetComponent<HandCardController>().cardId);
                    }
                }
                // Discards.
                DiscardsController player2DiscardsController = player2Discards.GetComponent<DiscardsController>();
                PlayerPrefs.SetInt("player2DiscardsCardCount", player2DiscardsController.cardCount);
                for (int i = 0; i < player2DiscardsController.cardCount; i++)
                {
                    DiscardsCardController temp = player2DiscardsController.cards[i].GetComponent<DiscardsCardController>();
                    PlayerPrefs.SetInt("player2DiscardsCardId" + i, temp.cardId);
                }
                // Deck.
                DeckController player2DeckController = player2Deck.GetComponent<DeckController>();
                PlayerPrefs.SetInt("player2DeckTeam", (int)player2DeckController.team);
                PlayerPrefs.SetInt("player2DeckCardCount", player2DeckController.cardCount);
                for (int i = 0; i < player2DeckController.cardCount; i++)
                {
                    DeckCardController temp = player2DeckController.cards[i].GetComponent<DeckCardController>();
                    PlayerPrefs.SetInt("player2DeckCardId" + i, temp.cardId);
                }
                // OnDeck.
                OnDeckController player2OnDeckController = player2OnDeck.GetComponent<OnDeckController>();
                PlayerPrefs.SetInt("player2OnDeckCardCount", player2OnDeckController.cardCount);
                for (int i = 0; i < player2OnDeckController.cardCount; i++)
                {
                    OnDeckCardController temp = player2OnDeckController.cards[i].GetComponent<OnDeckCardController>();
                    PlayerPrefs.SetInt("player2OnDeckCardId" + i, temp.cardId);
                }
                // Dugout.
                DugoutController player2DugoutController = player2Dugout.GetComponent<DugoutController>();
                PlayerPrefs.SetInt("player2DugoutCardCount", player2DugoutController.cardCount);
                for (int i = 0; i < player2DugoutController.cardCount; i++)
                {
                    DugoutCardController temp = player2DugoutController.cards[i].GetComponent<DugoutCardController>();
                    PlayerPrefs.SetInt("player2DugoutCardId" + i, temp.cardId);
                }
                // Season Scores.
                for (int i = 0; i < 3; i++)
                {
                    // The counts are fixed at 3 season scores and 7 World Series scores. Both
                    // players' arrays must be at least that long, or the indexing throws before
                    // anything reaches disk.
                    PlayerPrefs.SetInt("player1SeasonScores" + i, controlScript.player1SeasonScores[i]);
                    PlayerPrefs.SetInt("player2SeasonScores" + i, controlScript.player2SeasonScores[i]);
                }
                // World Series Scores.
                for (int i = 0; i < 7; i++)
                {
                    // LoadGame reads these with a default of -1, so a save made without them
                    // restores -1 in every position.
                    PlayerPrefs.SetInt("player1WorldSeriesScores" + i, controlScript.player1WorldSeriesScores[i]);
                    PlayerPrefs.SetInt("player2WorldSeriesScores" + i, controlScript.player2WorldSeriesScores[i]);
                }
                print("Writing to disk.");
                float startWriteTime = Time.time;
                // Every SetInt above, and the DeleteAll before them, only change PlayerPrefs in
                // memory. This call writes them to disk.
                PlayerPrefs.Save();
                float endWriteTime = Time.time;
                print("Finished writing to disk. Time = " + (endWriteTime - startWriteTime));
            }
        }
    }

    // -------------------------------------------------------------------------
    // RESTORE
    // Reads game state information from disk.
    public void LoadGame()
    {
        // Nothing checks that a save exists or which scene is active. A key that is missing reads
        // as 0 unless a default is given, so loading with no save sets most values to 0 or to
        // their first enum member.
        print("Loading game");
        // ---------------------------------------------------------------------
        // Set restored state.
        GameControlScript controlScript = gameController.GetComponent<GameControlScript>();
        // These are the counterparts of the SaveGame writes, key for key. The enum casts assume
        // the enum definitions have not been reordered since the save was written.
        controlScript.preGameBuyRounds = PlayerPrefs.GetInt("preGameBuyRounds");
        controlScript.numBuyRounds = PlayerPrefs.GetInt("numBuyRounds");
        controlScript.maxBuyRounds = PlayerPrefs.GetInt("maxBuyRounds");
        controlScript.numPlayers = PlayerPrefs.GetInt("numPlayers");
        controlScript.gameType = (GameTypeButton.GameTypes)PlayerPrefs.GetInt("gameType");
        controlScript.aiDifficulty = (GameControlScript.AIDifficulty)PlayerPrefs.GetInt("aiDifficulty");
        controlScript.homeTeam = (GameControlScript.Players)PlayerPrefs.GetInt("homeTeam");
        controlScript.visitingTeam = (GameControlScript.Players)PlayerPrefs.GetInt("visitingTeam");
        controlScript.homeFieldAdvantage = (GameControlScript.Players)PlayerPrefs.GetInt("homeFieldAdvantage");
        // Any nonzero stored value is taken as true, which matches the 1 and 0 that SaveGame
        // writes.
        controlScript.preseason = PlayerPrefs.GetInt("preseason") == 0 ? false : true;
        controlScript.gameState = (GameControlScript.GameStates)PlayerPrefs.GetInt("gameState");
        controlScript.previousGameState = (GameControlScript.GameStates)PlayerPrefs.GetInt("prevGameState");
        controlScript.activeTeam = (GameControlScript.Players)PlayerPrefs.GetInt("activeTeam");
        controlScript.player1SuperlongExtraInnings = PlayerPrefs.GetInt("player1SuperLongExtraInnings") == 0 ? false : true;
        controlScript.player2SuperlongExtraInnings = PlayerPrefs.GetInt("player2SuperLongExtraInnings") == 0 ? false : true;
        controlScript.player1BuyPoints = PlayerPrefs.GetInt("player1BuyPoints");
        controlScript.player2BuyPoints = PlayerPrefs.GetInt("player2BuyPoints");
        // Expansions.
        controlScript.useExpansion1 = PlayerPrefs.GetInt("useExpansion1") == 0 ? false : true;
        controlScript.useExpansion2 = PlayerPrefs.GetInt("useExpansion2") == 0 ? false : true;
        controlScript.useExpansion3 = PlayerPrefs.GetInt("useExpansion3") == 0 ? false : true;
        controlScript.useExpansion4 = PlayerPrefs.GetInt("useExpansion4") == 0 ? false : true;
        controlScript.useExpansion5 = PlayerPrefs.GetInt("useExpansion5") == 0 ? false : true;
        // Misc.
        controlScript.player1Hits = PlayerPrefs.GetInt("player1Hits");
        controlScript.player2Hits = PlayerPrefs.GetInt("player2Hits");
        controlScript.player1CancelledHits = PlayerPrefs.GetInt("player1CancelledHits");
        controlScript.player2CancelledHits = PlayerPrefs.GetInt("player2CancelledHits");
        controlScript.player1HomeRuns = PlayerPrefs.GetInt("player1HomeRuns");
        controlScript.player2HomeRuns = PlayerPrefs.GetInt("player2HomeRuns");
        controlScript.player1ExtraInningWins = PlayerPrefs.GetInt("player1ExtraInningWins");
        controlScript.player2ExtraInningWins = PlayerPrefs.GetInt("player2ExtraInningWins");
        controlScript.player1VisitorSaves = PlayerPrefs.GetInt("player1VisitorSaves");
        controlScript.player2VisitorSaves = PlayerPrefs.GetInt("player2VisitorSaves");
        controlScript.player1ErrorPlayed = PlayerPrefs.GetInt("player1ErrorPlayed") == 0 ? false : true;
        controlScript.player2ErrorPlayed = PlayerPrefs.GetInt("player2ErrorPlayed") == 0 ? false : true;
        controlScript.player1ContactPlayed = PlayerPrefs.GetInt("player1ContactPlayed") == 0 ? false : true;
        controlScript.player2ContactPlayed = PlayerPrefs.GetInt("player2ContactPlayed") == 0 ? false : true;
        controlScript.player1GamblerPlayed = PlayerPrefs.GetInt("player1GamblerPlayed") == 0 ? false : true;
        controlScript.player2GamblerPlayed = PlayerPrefs.GetInt("player2GamblerPlayed") == 0 ? false : true;
        // Max hand size for Free Agent Hand may vary depending on expansions.
        if (controlScript.UsingAnyExpansions())
        {
            // This choice comes after the expansion flags have been restored from the save, and
            // before the free agent hand's cards are placed further down. With any expansion in
            // use, the hand holds up to 10 cards; otherwise it holds up to 6.
            Debug.Log("MaxHandSize set to 10.");
            GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().maxHandSize = 10;
        }
        else
        {
            Debug.Log("MaxHandSize set to 6.");
            GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().maxHandSize = 6;
        }
        // Immediate.
        controlScript.player1ImmediateActionNextCardId = PlayerPrefs.GetInt("player1ImmediateActionNextCardId");
        controlScript.player2ImmediateActionNextCardId = PlayerPrefs.GetInt("player2ImmediateActionNextCardId");
        // A fresh list replaces whatever the game already held, so pairs from the session in
        // progress do not mix with the loaded ones.
        controlScript.player1ImmediateActionNextAllCardIds = new System.Collections.ArrayList(2);
        bool keepGoing = true;
        int i = 0;
        while (keepGoing)
        {
            // A default of -1 marks a missing key. For example, if pairs exist at indices 0 and 1,
            // index 2 returns -1 and the loop stops with two entries. A stored played id of 0 or
            // below would also end the loop at that index.
            int x = PlayerPrefs.GetInt("player1ImmediateActionNextAllCardIdsPlayedCardId" + i, -1);
            int y = PlayerPrefs.GetInt("player1ImmediateActionNextAllCardIdsImmActionCardId" + i, -1);
            if (x > 0)
            {
                ImmediateActionNextAllCardIds temp = new ImmediateActionNextAllCardIds(x, y);
                controlScript.player1ImmediateActionNextAllCardIds.Add(temp);
            }
            else
            {
                keepGoing = false;
            }
            i++;
        }
        // Player 2's list is rebuilt the same way from its own keys, again starting at index 0.
        controlScript.player2ImmediateActionNextAllCardIds = new System.Collections.ArrayList(2);
        keepGoing = true;
        i = 0;
        while (keepGoing)
        {
            int x = PlayerPrefs.GetInt("player2ImmediateActionNextAllCardIdsPlayedCardId" + i, -1);
            int y = PlayerPrefs.GetInt("player2ImmediateActionNextAllCardIdsImmActionCardId" + i, -1);
            if (x > 0)
            {
                ImmediateActionNextAllCardIds temp = new ImmediateActionNextAllCardIds(x, y);
                controlScript.player2ImmediateActionNextAllCardIds.Add(temp);
            }
            else
            {
                keepGoing = false;
            }
            i++;
        }
        // --- Camera ---
        CameraController cameraController = mainCamera.GetComponent<CameraController>();
        // Both camera fields are set first, and RestoreCamera below applies them only after the
        // free agent adjustment.
        cameraController.displayShown = (CameraController.Display)PlayerPrefs.GetInt("cameraDisplayShown");
        cameraController.playerShown = (GameControlScript.Players)PlayerPrefs.GetInt("cameraPlayerShown");
        // If the camera was moved to the Free Agent area, reset so that the
        // Free Agent Buy areas doesn't get shown. This may happen when you save
        // the game during the Free Agent buy originally.
        if (controlScript.gameState == GameControlScript.GameStates.FreeAgentBuy1 || controlScript.gameState == GameControlScript.GameStates.FreeAgentBuy2)
        {
            // This relies on gameState having already been restored above. Moving this block
            // earlier would test the state from before loading.
            cameraController.displayShown = CameraController.Display.FreeAgent;
        }
        // This is called once, after both saved fields and any free agent override have been
        // applied.
        cameraController.RestoreCamera();
        // --- FreeAgentDeck ---
        FreeAgentDeckController freeAgentDeckController = freeAgentDeck.GetComponent<FreeAgentDeckController>();
        // The count is set before the loops. The first loop still hides every slot in the cards
        // array, so cards past the saved count from the current session do not stay visible.
        freeAgentDeckController.cardCount = PlayerPrefs.GetInt("freeAgentDeckCardCount");
        // Hide current cards.
        for (int i2 = 0; i2 < freeAgentDeckController.cards.Length; i2++)
        {
            // All slots are hidden first, and the saved cards are then shown back over them.
            freeAgentDeckController.cards[i2].GetComponent<FreeAgentDeckCardController>().HideCard();
        }
        // Show proper cards.
        for (int i2 = 0; i2 < freeAgentDeckController.cardCount; i2++)
        {
            // Each restored free agent deck card gets its id and is shown face down.
            freeAgentDeckController.cards[i2].GetComponent<FreeAgentDeckCardController>().cardId = PlayerPrefs.GetInt("freeAgentDeckCard" + i2);
            freeAgentDeckController.cards[i2].GetComponent<FreeAgentDeckCardController>().ShowBack();
        }
        // --- FreeAgentBuyDeck ---
        FreeAgentBuyDeckController freeAgentBuyDeckController = gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>();
        // keepGoing is reused from the immediate action loops and reset here so that the buy deck
        // loop can stop on its own.
        keepGoing = true;
        // The deck is rebuilt through AddCard until the first missing id, skipping empty slots
        // (0), and never past maxHandSize.
        for (int i2 = 0; i2 < freeAgentBuyDeckController.maxHandSize && keepGoing; i2++)
        {
            // A missing key gives -1 and ends the loop. A stored 0 is an empty slot and is stepped
            // over. Saved slots [12, 0, 7] with maxHandSize 3 give AddCard(12) followed by
            // AddCard(7).
            int buyDeckCardId = PlayerPrefs.GetInt("freeAgentBuyDeckCard" + i2, -1);
            if (buyDeckCardId > 0)
            {
                // Unlike the other piles, these cards are placed through AddCard rather than by
                // setting slot ids and cardCount directly.
                freeAgentBuyDeckController.AddCard(buyDeckCardId);
            }
            else if (buyDeckCardId < 0)
            {
                keepGoing = false;
            }
        }
        // --- PurchasedPlayerDeck ---
        PurchasedPlayersDeckController purchasedPlayersDeckController = purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>();
        // The purchased, sent-to-minors, minors and free agent hand piles are restored face up at
        // the same indices they were saved from. Only slots below the saved count are touched.
        purchasedPlayersDeckController.cardCount = PlayerPrefs.GetInt("freeAgentPurchasedPlayerDeckCardCount");
        for (int i2 = 0; i2 < purchasedPlayersDeckController.cardCount; i2++)
        {
            purchasedPlayersDeckController.cards[i2].GetComponent<PurchasedPlayerDeckCardController>().cardId = PlayerPrefs.GetInt("freeAgentPurchasedPlayerDeckCard" + i2);
            purchasedPlayersDeckController.cards[i2].GetComponent<PurchasedPlayerDeckCardController>().ShowFace();
        }
        // --- SentToMinorsDeck ---
        SentToMinorsDeckController sentToMinorsDeckController = sentToMinorsDeck.GetComponent<SentToMinorsDeckController>();
        sentToMinorsDeckController.cardCount = PlayerPrefs.GetInt("freeAgentSentToMinorsDeckCardCount");
        for (int i2 = 0; i2 < sentToMinorsDeckController.cardCount; i2++)
        {
            sentToMinorsDeckController.cards[i2].GetComponent<SentToMinorsDeckCardController>().cardId = PlayerPrefs.GetInt("freeAgentSentToMinorsDeckCard" + i2);
            sentToMinorsDeckController.cards[i2].GetComponent<SentToMinorsDeckCardController>().ShowFace();
        }
        // --- Player 1 ---
        MinorsDeckController player1MinorsDeckController = player1Minors.GetComponent<MinorsDeckController>();
        // Each player's minors pile uses its own count key. A pile saved empty leaves its slots
        // untouched.
        player1MinorsDeckController.cardCount = PlayerPrefs.GetInt("player1MinorsDeckCardCount");
        for (int i2 = 0; i2 < player1MinorsDeckController.cardCount; i2++)
        {
            player1MinorsDeckController.cards[i2].GetComponent<MinorsCardController>().cardId = PlayerPrefs.GetInt("player1MinorsDeckCard" + i2);
            player1MinorsDeckController.cards[i2].GetComponent<MinorsCardController>().ShowFace();
        }
        // --- Player 2 ---
        MinorsDeckController player2MinorsDeckController = player2Minors.GetComponent<MinorsDeckController>();
        player2MinorsDeckController.cardCount = PlayerPrefs.GetInt("player2MinorsDeckCardCount");
        for (int i2 = 0; i2 < player2MinorsDeckController.cardCount; i2++)
        {
            player2MinorsDeckController.cards[i2].GetComponent<MinorsCardController>().cardId = PlayerPrefs.GetInt("player2MinorsDeckCard" + i2);
            player2MinorsDeckController.cards[i2].GetComponent<MinorsCardController>().ShowFace();
        }
        // --- FreeAgentHand ---
        FreeAgentHandController freeAgentHandController = gameController.GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>();
        // Only slots below the saved count are filled. That count is expected to fit the
        // maxHandSize chosen above.
        freeAgentHandController.cardCount = PlayerPrefs.GetInt("freeAgentHandCardCount");
        for (int i2 = 0; i2 < freeAgentHandController.cardCount; i2++)
        {
            freeAgentHandController.cards[i2].GetComponent<FreeAgentHandCardController>().cardId = PlayerPrefs.GetInt("freeAgentHandCard" + i2);
            freeAgentHandController.cards[i2].GetComponent<FreeAgentHandCardController>().ShowFace();
        }
        // This restores the points value onto the same game controller component it was read from
        // when saving.
        gameController.GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend = PlayerPrefs.GetInt("freeAgentPointsToSpend");
        // --- CardDictionary ---
        CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
        // Cards that have appeared in the game.
        for (int i2 = 1; PlayerPrefs.GetInt("cardAppearedInGame" + i2, -1) != -1; i2++)
        {
            // Each key is read twice, once in the loop test and once here. The loop ends at the
            // first missing index, so ids must be stored under consecutive numbers starting at 1.
            cardDictionaryController.SetAppearedInGame(PlayerPrefs.GetInt("cardAppearedInGame" + i2), true);
        }
        // --- Player 1 ---
        HomePlatePawnController player1HomePlatePawnController = player1HomePlatePawns.GetComponent<HomePlatePawnController>();
        // pawnCount is set before the loop so that the loop restores exactly the saved number of
        // pawns. Show receives the speed and hit type, and the two protection flags are set after
        // it.
        player1HomePlatePawnController.pawnCount = PlayerPrefs.GetInt("player1HomePlatePawnsPawnCount");
        for (int i2 = 0; i2 < player1HomePlatePawnController.pawnCount; i2++)
        {
            // Both casts assume that Speed and HitTypes keep the same int values they had when the
            // save was written.
            player1HomePlatePawnController.pawns[i2].GetComponent<PawnController>().Show((CardController.Speed)PlayerPrefs.GetInt("player1HomePlatePawnsPawnSpeed" + i2), (CardController.HitTypes)PlayerPrefs.GetInt("player1HomePlatePawnsPawnHitType" + i2));
            player1HomePlatePawnController.pawns[i2].GetComponent<PawnController>().protectedByContact = PlayerPrefs.GetInt("player1HomePlatePawnsPawnHitProtectedByContact" + i2) == 0 ? false : true;
            player1HomePlatePawnController.pawns[i2].GetComponent<PawnController>().protectedByError = PlayerPrefs.GetInt("player1HomePlatePawnsPawnProtectedByError" + i2) == 0 ? false : true;
        }
        PawnController player1FirstBasePawnController = player1FirstBasePawn.GetComponent<PawnController>();
        // -1 means SaveGame found the base empty and wrote no key. Otherwise the pawn is shown
        // with its saved speed and no hit type.
        int speed = PlayerPrefs.GetInt("player1FirstBasePawnSpeed", -1);
        if (speed != -1)
        {
            player1FirstBasePawnController.Show((CardController.Speed)speed, CardController.HitTypes.None);
        }
        PawnController player1SecondBasePawnController = player1SecondBasePawn.GetComponent<PawnController>();
        speed = PlayerPrefs.GetInt("player1SecondBasePawnSpeed", -1);
        if (speed != -1)
        {
            player1SecondBasePawnController.Show((CardController.Speed)speed, CardController.HitTypes.None);
        }
        PawnController player1ThirdBasePawnController = player1ThirdBasePawn.GetComponent<PawnController>();
        speed = PlayerPrefs.GetInt("player1ThirdBasePawnSpeed", -1);
        if (speed != -1)
        {
            player1ThirdBasePawnController.Show((CardController.Speed)speed, CardController.HitTypes.None);
        }
        // Both score boards receive the same saved value, because SaveGame read both scores from
        // scoreboard1 alone.
        scoreboard1.GetComponent<Scoreboard>().SetScore(GameControlScript.Players.Player1, PlayerPrefs.GetInt("player1Score"));
        scoreboard2.GetComponent<Scoreboard>().SetScore(GameControlScript.Players.Player1, PlayerPrefs.GetInt("player1Score"));
        seriesScoreboard1.GetComponent<SeriesScoreboard>().SetGamesWon(GameControlScript.Players.Player1, PlayerPrefs.GetInt("player1GamesWon"));
        seriesScoreboard2.GetComponent<SeriesScoreboard>().SetGamesWon(GameControlScript.Players.Player1, PlayerPrefs.GetInt("player1GamesWon"));
        // Hand.
        HandController player1HandController = gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        // cardCount comes from its own key, while the loop below fills slots by index. The two
        // stay consistent only because the slots were saved from the same hand.
        player1HandController.cardCount = PlayerPrefs.GetInt("player1HandCardCount");
        int cardId;
        for (int i2 = 0; i2 < HandController.maxHandSize; i2++)
        {
            // -1 marks a slot that was empty when saving. Such slots are left as they are, not
            // hidden.
            cardId = PlayerPrefs.GetInt("player1HandCard" + i2, -1);
            if (cardId != -1)
            {
                // The slot is activated before its id is set and its back is shown, which mirrors
                // SaveGame's rule of writing only active slots.
                player1HandController.cards[i2].gameObject.SetActive(true);
                player1HandController.cards[i2].GetComponent<HandCardController>().cardId = cardId;
                player1HandController.cards[i2].GetComponent<HandCardController>().ShowBack();
            }
        }
        // Might need to adjust.
        if (gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>() != null)
        {
            // This runs only when the hand also carries a SmallScreenHandController, and only
            // after all slots have been filled.
            gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().AdjustAFterSetup();
        }
        // Discards.
        DiscardsController player1DiscardsController = player1Discards.GetComponent<DiscardsController>();
        player1DiscardsController.cardCount = PlayerPrefs.GetInt("player1DiscardsCardCount");
        for (int i2 = 0; i2 < player1DiscardsController.cardCount; i2++)
        {
            DiscardsCardController temp = player1DiscardsController.cards[i2].GetComponent<DiscardsCardController>();
            // Discard slots are activated explicitly before their id is set and they are shown
            // face up.
            temp.gameObject.SetActive(true);
            temp.cardId = PlayerPrefs.GetInt("player1DiscardsCardId" + i2);
            temp.ShowFace();
        }
        // Deck.
        DeckController player1DeckController = player1Deck.GetComponent<DeckController>();
        // The team is restored before the card ids, so it is already in place when the face-down
        // cards are shown.
        player1DeckController.team = (CardController.Teams)PlayerPrefs.GetInt("player1DeckTeam");
        player1DeckController.cardCount = PlayerPrefs.GetInt("player1DeckCardCount");
        // Make sure to hide all cards first.
        for (int i2 = 0; i2 < DeckController.deckSize; i2++)
        {
            // All deckSize slots are hidden, not just the saved count, so a deck that was larger
            // before loading shrinks correctly.
            player1DeckController.cards[i2].GetComponent<DeckCardController>().HideCard();
        }
        for (int i2 = 0; i2 < player1DeckController.cardCount; i2++)
        {
            DeckCardController temp = player1DeckController.cards[i2].GetComponent<DeckCardController>();
            temp.gameObject.SetActive(true);
            temp.cardId = PlayerPrefs.GetInt("player1DeckCardId" + i2);
            temp.ShowBack();
        }
        // OnDeck.
        OnDeckController player1OnDeckController = player1OnDeck.GetComponent<OnDeckController>();
        // On-deck cards are shown face down, matching the deck.
        player1OnDeckController.cardCount = PlayerPrefs.GetInt("player1OnDeckCardCount");
        for (int i2 = 0; i2 < player1OnDeckController.cardCount; i2++)
        {
            OnDeckCardController temp = player1OnDeckController.cards[i2].GetComponent<OnDeckCardController>();
            temp.cardId = PlayerPrefs.GetInt("player1OnDeckCardId" + i2);
            temp.ShowBack();
        }
        // Dugout.
        DugoutController player1DugoutController = player1Dugout.GetComponent<DugoutController>();
        // Dugout cards are shown face up, matching discards. Unlike discards, their slots are not
        // activated here.
        player1DugoutController.cardCount = PlayerPrefs.GetInt("player1DugoutCardCount");
        for (int i2 = 0; i2 < player1DugoutController.cardCount; i2++)
        {
            DugoutCardController temp = player1DugoutController.cards[i2].GetComponent<DugoutCardController>();
            temp.cardId = PlayerPrefs.GetInt("player1DugoutCardId" + i2);
            temp.ShowFace();
        }
        // --- Player 2 ---
        HomePlatePawnController player2HomePlatePawnController = player2HomePlatePawns.GetComponent<HomePlatePawnController>();
        // Player 2 is restored in the same order as player 1, from its own keys.
        player2HomePlatePawnController.pawnCount = PlayerPrefs.GetInt("player2HomePlatePawnsPawnCount");
        for (int i2 = 0; i2 < player2HomePlatePawnController.pawnCount; i2++)
        {
            player2HomePlatePawnController.pawns[i2].GetComponent<PawnController>().Show((CardController.Speed)PlayerPrefs.GetInt("player2HomePlatePawnsPawnSpeed" + i2), (CardController.HitTypes)PlayerPrefs.GetInt("player2HomePlatePawnsPawnHitType" + i2));
            player2HomePlatePawnController.pawns[i2].GetComponent<PawnController>().protectedByContact = PlayerPrefs.GetInt("player2HomePlatePawnsPawnHitProtectedByContact" + i2) == 0 ? false : true;
            player2HomePlatePawnController.pawns[i2].GetComponent<PawnController>().protectedByError = PlayerPrefs.GetInt("player2HomePlatePawnsPawnProtectedByError" + i2) == 0 ? false : true;
        }
        PawnController player2FirstBasePawnController = player2FirstBasePawn.GetComponent<PawnController>();
        speed = PlayerPrefs.GetInt("player2FirstBasePawnSpeed", -1);
        if (speed != -1)
        {
            player2FirstBasePawnController.Show((CardController.Speed)speed, CardController.HitTypes.None);
        }
        PawnController player2SecondBasePawnController = player2SecondBasePawn.GetComponent<PawnController>();
        // As for player 1, a -1 speed means the base was empty when saving.
        speed = PlayerPrefs.GetInt("player2SecondBasePawnSpeed", -1);
        if (speed != -1)
        {
            player2SecondBasePawnController.Show((CardController.Speed)speed, CardController.HitTypes.None);
        }
        PawnController player2ThirdBasePawnController = player2ThirdBasePawn.GetComponent<PawnController>();
        speed = PlayerPrefs.GetInt("player2ThirdBasePawnSpeed", -1);
        if (speed != -1)
        {
            player2ThirdBasePawnController.Show((CardController.Speed)speed, CardController.HitTypes.None);
        }
        // Player 2's score is also copied onto both boards from one saved value.
        scoreboard1.GetComponent<Scoreboard>().SetScore(GameControlScript.Players.Player2, PlayerPrefs.GetInt("player2Score"));
        scoreboard2.GetComponent<Scoreboard>().SetScore(GameControlScript.Players.Player2, PlayerPrefs.GetInt("player2Score"));
        seriesScoreboard1.GetComponent<SeriesScoreboard>().SetGamesWon(GameControlScript.Players.Player2, PlayerPrefs.GetInt("player2GamesWon"));
        seriesScoreboard2.GetComponent<SeriesScoreboard>().SetGamesWon(GameControlScript.Players.Player2, PlayerPrefs.GetInt("player2GamesWon"));
        HandController player2HandController = gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();
        player2HandController.cardCount = PlayerPrefs.GetInt("player2HandCardCount");
        for (int i2 = 0; i2 < HandController.maxHandSize; i2++)
        {
            // Only slots that were active when saving have a key. All other slots keep their
            // current state.
            cardId = PlayerPrefs.GetInt("player2HandCard" + i2, -1);
            if (cardId != -1)
            {
                player2HandController.cards[i2].gameObject.SetActive(true);
                player2HandController.cards[i2].GetComponent<HandCardController>().cardId = cardId;
                player2HandController.cards[i2].GetComponent<HandCardController>().ShowBack();
            }
        }
        // Might need to adjust.
        if (gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<SmallScreenHandController>() != null)
        {
            gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<SmallScreenHandController>().AdjustAFterSetup();
        }
        DiscardsController player2DiscardsController = player2Discards.GetComponent<DiscardsController>();
        // The player 2 piles below follow player 1's rules for activation and for face-up or
        // face-down display.
        player2DiscardsController.cardCount = PlayerPrefs.GetInt("player2DiscardsCardCount");
        for (int i2 = 0; i2 < player2DiscardsController.cardCount; i2++)
        {
            DiscardsCardController temp = player2DiscardsController.cards[i2].GetComponent<DiscardsCardController>();
            temp.gameObject.SetActive(true);
            temp.cardId = PlayerPrefs.GetInt("player2DiscardsCardId" + i2);
            temp.ShowFace();
        }
        // Deck.
        DeckController player2DeckController = player2Deck.GetComponent<DeckController>();
        player2DeckController.team = (CardController.Teams)PlayerPrefs.GetInt("player2DeckTeam");
        // The team and count are set before all deckSize slots are hidden and the saved cards are
        // shown face down.
        player2DeckController.cardCount = PlayerPrefs.GetInt("player2DeckCardCount");
        // Make sure to hide all cards first.
        for (int i2 = 0; i2 < DeckController.deckSize; i2++)
        {
            player2DeckController.cards[i2].GetComponent<DeckCardController>().HideCard();
        }
        for (int i2 = 0; i2 < player2DeckController.cardCount; i2++)
        {
            DeckCardController temp = player2DeckController.cards[i2].GetComponent<DeckCardController>();
            temp.gameObject.SetActive(true);
            temp.cardId = PlayerPrefs.GetInt("player2DeckCardId" + i2);
            temp.ShowBack();
        }
        // OnDeck.
        OnDeckController player2OnDeckController = player2OnDeck.GetComponent<OnDeckController>();
        player2OnDeckController.cardCount = PlayerPrefs.GetInt("player2OnDeckCardCount");
        for (int i2 = 0; i2 < player2OnDeckController.cardCount; i2++)
        {
            OnDeckCardController temp = player2OnDeckController.cards[i2].GetComponent<OnDeckCardController>();
            temp.cardId = PlayerPrefs.GetInt("player2OnDeckCardId" + i2);
            temp.ShowBack();
        }
        // Dugout.
        DugoutController player2DugoutController = player2Dugout.GetComponent<DugoutController>();
        player2DugoutController.cardCount = PlayerPrefs.GetInt("player2DugoutCardCount");
        for (int i2 = 0; i2 < player2DugoutController.cardCount; i2++)
        {
            DugoutCardController temp = player2DugoutController.cards[i2].GetComponent<DugoutCardController>();
            temp.cardId = PlayerPrefs.GetInt("player2DugoutCardId" + i2);
            temp.ShowFace();
        }
        // --- Season Scores ---
        for (int i2 = 0; i2 < 3; i2++)
        {
            // -1 is the fallback for a save that lacks a score. SaveGame always writes all 3
            // season and 7 World Series entries.
            controlScript.player1SeasonScores[i2] = PlayerPrefs.GetInt("player1SeasonScores" + i2, -1);
            controlScript.player2SeasonScores[i2] = PlayerPrefs.GetInt("player2SeasonScores" + i2, -1);
        }
        // --- World Series Scores ---
        for (int i2 = 0; i2 < 7; i2++)
        {
            controlScript.player1WorldSeriesScores[i2] = PlayerPrefs.GetInt("player1WorldSeriesScores" + i2, -1);
            controlScript.player2WorldSeriesScores[i2] = PlayerPrefs.GetInt("player2WorldSeriesScores" + i2, -1);
        }
        // This runs after every pile has been restored, so it works on the loaded cards rather
        // than the earlier ones.
        controlScript.ShowActiveTeamCards(true);
        // Refresh the HUD.
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        player2Hud.GetComponent<HUDOpponentBoard>().Adjust();
    }

    // -------------------------------------------------------------------------
    // DELETE ALL 
    // Removes everything stored in the registry so that treated as a new game.
    // Always want to preserve certain settings.
    public void DeleteAll()
    {
        // Every value to keep is read before PlayerPrefs.DeleteAll wipes all keys. Missing keys
        // fall back to 1 for volume, 0 for counts, false for flags and an empty handle.
        float audioVolume = PlayerPrefs.GetFloat("audioVolume", 1f);
        int rateAppPromptCount = PlayerPrefs.GetInt("rateAppPromptCount", 0);
        // The key names come from the Purchaser constants, so a name change there is carried
        // through here without editing this method.
        int expansion1 = PlayerPrefs.GetInt(Purchaser.expansion1, 0);
        int expansion2 = PlayerPrefs.GetInt(Purchaser.expansion2, 0);
        int expansion3 = PlayerPrefs.GetInt(Purchaser.expansion3, 0);
        int expansion4 = PlayerPrefs.GetInt(Purchaser.expansion4, 0);
        int expansion5 = PlayerPrefs.GetInt(Purchaser.expansion5, 0);
        // Tutorial and animation flags are read as nonzero-is-true, matching how they are written
        // back below.
        bool tutorial1Done = PlayerPrefs.GetInt("tutorial1Done") == 0 ? false : true;
        bool tutorial2Done = PlayerPrefs.GetInt("tutorial2Done") == 0 ? false : true;
        bool tutorial3Done = PlayerPrefs.GetInt("tutorial3Done") == 0 ? false : true;
        bool tutorial4Done = PlayerPrefs.GetInt("tutorial4Done") == 0 ? false : true;
        bool tutorial5Done = PlayerPrefs.GetInt("tutorial5Done") == 0 ? false : true;
        bool tutorial6Done = PlayerPrefs.GetInt("tutorial6Done") == 0 ? false : true;
        bool fastAnimations = PlayerPrefs.GetInt("fastAnimations") == 0 ? false : true;
        int onLineWins = PlayerPrefs.GetInt("onLineWins", 0);
        int onLineLosses = PlayerPrefs.GetInt("onLineLosses", 0);
        string onLineHandle= PlayerPrefs.GetString("onLineHandle", string.Empty);
        // Clear
        PlayerPrefs.DeleteAll();
        // Restore
        PlayerPrefs.SetFloat("audioVolume", audioVolume);
        PlayerPrefs.SetInt("rateAppPromptCount", rateAppPromptCount);
        PlayerPrefs.SetInt("fastAnimations", fastAnimations ? 1 : 0);
        // Only an expansion stored above 0 is written back, and always as 1. A stored 3 becomes 1,
        // while a stored 0 or a missing key stays absent.
        if (expansion1 > 0)
        {
            PlayerPrefs.SetInt(Purchaser.expansion1, 1);
        }
        if (expansion2 > 0)
        {
            PlayerPrefs.SetInt(Purchaser.expansion2, 1);
        }
        if (expansion3 > 0)
        {
            PlayerPrefs.SetInt(Purchaser.expansion3, 1);
        }
        if (expansion4 > 0)
        {
            PlayerPrefs.SetInt(Purchaser.expansion4, 1);
        }
        if (expansion5 > 0)
        {
            PlayerPrefs.SetInt(Purchaser.expansion5, 1);
        }
        // Each finished tutorial is written back.
        if (tutorial1Done)
        {
            PlayerPrefs.SetInt("tutorial1Done", 1);
        }
        if (tutorial2Done)
        {
            PlayerPrefs.SetInt("tutorial2Done", 1);
        }
        if (tutorial3Done)
        {
            PlayerPrefs.SetInt("tutorial3Done", 1);
        }
        if (tutorial4Done)
        {
            PlayerPrefs.SetInt("tutorial4Done", 1);
        }
        if (tutorial5Done)
        {
            PlayerPrefs.SetInt("tutorial5Done", 1);
        }
        if (tutorial6Done)
        {
            PlayerPrefs.SetInt("tutorial6Done", 1);
        }
        // The online wins, losses and handle are kept across every reset, and SaveGame runs this
        // reset on each save.
        PlayerPrefs.SetInt("onLineWins", onLineWins);
        PlayerPrefs.SetInt("onLineLosses", onLineLosses);
        PlayerPrefs.SetString("onLineHandle", onLineHandle);
    }

    /// <summary>
    /// DeleteAll alone only changes PlayerPrefs in memory. Calling Save writes the wiped state,
    /// with the kept settings, to disk at once.
    /// </summary>
    public void EraseSave()
    {
        DeleteAll();
        PlayerPrefs.Save();
    }

    // -------------------------------------------------------------------------
    // STANDARD UNITY
    // --- Start ---
    // Use this for initialization
    void Start()
    {

    }

    // --- Update ---
    // Update is called once per frame
    void Update()
    {

    }
}
