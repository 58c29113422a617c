/*
 * Simulates a turn of the card game on a snapshot of both players' positions and scores the
 * outcome for the AI, which is player 2. toPlay decides which position acts as attacker and which
 * defends; immediate-action cards are sent to the matching position, and hit resolution is handed
 * to a position. GetBestCloneAction searches by cloning the evaluation, playing each eligible
 * discard on the copy, resolving hits and comparing GetScore. ResolveImmediateAction runs that
 * search when a Cloning card is played, and PlayCard runs the immediate action before hits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Evaluation
{
    public PlayerPosition player1Position { get; set; }
    public PlayerPosition player2Position { get; set; }

    /// <summary>
    /// Picks the attacker for immediate actions and the clone search, and the other side for hit
    /// resolution.
    /// </summary>
    public GameControlScript.Players toPlay { get; set; }

    /// <summary>
    /// Used for speeds, threats and action types; every clone gets the same dictionary.
    /// </summary>
    CardDictionaryControllerIFace cardDictionary;

    public Evaluation(PlayerPosition player1Position, PlayerPosition player2Position, GameControlScript.Players toPlay, CardDictionaryControllerIFace cardDictionary)
    {
        this.player1Position = player1Position;
        this.player2Position = player2Position;
        this.toPlay = toPlay;
        this.cardDictionary = cardDictionary;

    }

    //override true deep clone from shallow clone
    public Evaluation Clone()
    {

        // Runners and batter are rebuilt as new objects for each occupied slot, and empty slots
        // stay null; runs, hand, discards, last card and on-deck card go to PlayerPosition as they
        // are. The rebuilt batter keeps the source batter's threatenedHits array itself, so both
        // refer to the same array.
        BaseRunner thirdBasePlayer1 = null;
        BaseRunner secondBasePlayer1 = null;
        BaseRunner firstBasePlayer1 = null;
        Batter batterPlayer1 = null;


        if (player1Position.board.thirdBase != null)
        {
            thirdBasePlayer1 = new BaseRunner(player1Position.board.thirdBase.speed);
        }

        if (player1Position.board.secondBase != null)
        {
            secondBasePlayer1 = new BaseRunner(player1Position.board.secondBase.speed);
        }

        if (player1Position.board.firstBase != null)
        {
            firstBasePlayer1 = new BaseRunner(player1Position.board.firstBase.speed);
        }

        if (player1Position.board.batter != null)
        {

            batterPlayer1 = new Batter(player1Position.board.batter.speed, player1Position.board.batter.threatenedHits);

        }

        PlayerPosition clonePlayer1Position = new PlayerPosition(thirdBasePlayer1,
          secondBasePlayer1,
          firstBasePlayer1,
          batterPlayer1,
          player1Position.runs,
          player1Position.handCards,
          player1Position.discardCards,
          player1Position.lastCardPlayed,
            player1Position.cardOnDeck,
          cardDictionary
          );



        // Player 2 is rebuilt the same way as player 1 above.
        BaseRunner thirdBasePlayer2 = null;
        BaseRunner secondBasePlayer2 = null;
        BaseRunner firstBasePlayer2 = null;
        Batter batterPlayer2 = null;


        if (player2Position.board.thirdBase != null)
        {
            thirdBasePlayer2 = new BaseRunner(player2Position.board.thirdBase.speed);
        }

        if (player2Position.board.secondBase != null)
        {
            secondBasePlayer2 = new BaseRunner(player2Position.board.secondBase.speed);
        }

        if (player2Position.board.firstBase != null)
        {
            firstBasePlayer2 = new BaseRunner(player2Position.board.firstBase.speed);
        }

        if (player2Position.board.batter != null)
        {

            batterPlayer2 = new Batter(player2Position.board.batter.speed, player2Position.board.batter.threatenedHits);


        }

        PlayerPosition clonePlayer2Position = new PlayerPosition(thirdBasePlayer2,
             secondBasePlayer2,
             firstBasePlayer2,
             batterPlayer2,
             player2Position.runs,
             player2Position.handCards,
             player2Position.discardCards,
             player2Position.lastCardPlayed,
             player2Position.cardOnDeck,
             cardDictionary
             );



        // toPlay and the dictionary carry over, so the copy resolves actions for the same side.
        Evaluation evaluation = new Evaluation(clonePlayer1Position, clonePlayer2Position, toPlay, cardDictionary);


        return evaluation;
    }

    /// <summary>
    /// Player 2 is printed before player 1, each on its own line after the side to play.
    /// </summary>
    public override string ToString()
    {

        string results = String.Empty;
        results += "To Play =  " + toPlay + "\n";
        results += "AI / Player 2 Position = " + this.player2Position.ToString() + "\n";
        results += "Player 1 Position = " + player1Position.ToString() + "\n";
        return results;
    }

    /// <summary>
    /// Positive results favour player 2: with player 2 scoring 5 and player 1 scoring 3 the result
    /// is 2. Scoring for player 1 needs the sign flipped, as GetBestCloneAction does.
    /// </summary>
    public float GetScore()
    {
        return player2Position.GetScore() - player1Position.GetScore();
    }

    /// <summary>
    /// The acting side's last card is resolved first, so any board change it makes is in place
    /// before hits are resolved.
    /// </summary>
    public void PlayCard()
    {
        PlayerPosition playerPosition = null;

        if (toPlay == GameControlScript.Players.Player1)
        {
            playerPosition = player1Position;
        }
        else
        {
            playerPosition = player2Position;
        }

        // Resolve ImmediateAction Card
        ResolveImmediateAction(playerPosition.lastCardPlayed);

        // Simulate Hits
        ResolveHits();

    }

    /// <summary>
    /// Lets the defending side answer the attacker's on-deck card when that card is a Defensive
    /// immediate action; the on-deck card itself is left where it is.
    /// </summary>
    public void ResolveVisitorSaveWithOnDeck()
    {
        PlayerPosition attackingPlayer = null;
        PlayerPosition defensingPlayer = null;

        // Both flags are from the defending side's view: isPlayerWinning when the defender has
        // more runs, isPlayerTying when it has fewer, and both stay false on equal runs. With
        // toPlay Player1, player 2 on 4 runs and player 1 on 2, isPlayerWinning is true.
        bool isPlayerWinning = false;
        bool isPlayerTying = false;

        if (toPlay == GameControlScript.Players.Player1)
        {

            attackingPlayer = player1Position;
            defensingPlayer = player2Position;


            if (player2Position.runs > player1Position.runs)
            {
                isPlayerWinning = true;

            }
            else if (player2Position.runs < player1Position.runs)
            {
                isPlayerTying = true;
            }
        }
        else
        {
            attackingPlayer = player2Position;
            defensingPlayer = player1Position;

            if (player1Position.runs > player2Position.runs)
            {
                isPlayerWinning = true;

            }
            else if (player1Position.runs < player2Position.runs)
            {
                isPlayerTying = true;
            }
        }


        // On-deck ids of 0 or below are skipped, which covers the -1 that marks an empty slot.
        if (attackingPlayer.cardOnDeck > 0)
        {
            if (cardDictionary.GetImmediateActionType(attackingPlayer.cardOnDeck) == CardController.ImmediateActionType.Defensive)
            {
                defensingPlayer.ProcessDefensiveImmediateAction(attackingPlayer.cardOnDeck, isPlayerWinning, isPlayerTying);

            }
        }



    }

    /// <summary>
    /// Plays cardId from the hand in place of the on-deck card: cardId leaves the hand and becomes
    /// the last card played, the on-deck card moves to the discards and is then resolved as an
    /// immediate action. Nothing happens when the on-deck slot holds -1.
    /// </summary>
    public void ResolvePinchHitWithOnDeck(int cardId)
    {

        PlayerPosition attackingPlayer = null;


        if (toPlay == GameControlScript.Players.Player1)
        {
            attackingPlayer = player1Position;

        }
        else
        {
            attackingPlayer = player2Position;

        }


        if (attackingPlayer.cardOnDeck != -1)
        {

            // Kept here because cardOnDeck is reset to -1 before the action is resolved.
            int cardInOndeck = attackingPlayer.cardOnDeck;


            ArrayList handList = new ArrayList(attackingPlayer.handCards);
            // ArrayList.Remove drops only the first matching id and does nothing when cardId is
            // not in the hand.
            handList.Remove(cardId);
            attackingPlayer.handCards = (int[])handList.ToArray(typeof(int));

            attackingPlayer.lastCardPlayed = cardId;

            ArrayList discardList = new ArrayList(attackingPlayer.discardCards);
            discardList.Add(attackingPlayer.cardOnDeck);
            attackingPlayer.discardCards = (int[])discardList.ToArray(typeof(int));

            // The slot is emptied and the card already sits in the discards before its action
            // runs, so the action works on the position as it stands after the swap.
            attackingPlayer.cardOnDeck = -1;
            ResolveImmediateAction(cardInOndeck);

        }



    }


    /// <summary>
    /// Hits go to the side that is not toPlay: with toPlay Player1 it is player 2's position,
    /// whereas ResolveImmediateAction treats toPlay as the attacker.
    /// </summary>
    public void ResolveHits()
    {
        PlayerPosition attackingPlayer = null;

        if (toPlay == GameControlScript.Players.Player1)
        {
            attackingPlayer = player2Position;
        }
        else
        {
            attackingPlayer = player1Position;
        }


        attackingPlayer.ResolveHits();


    }


    /// <summary>
    /// Picks the acting side's discard whose immediate action, followed by hit resolution, gives
    /// the best score for toPlay, or -1 when no discard qualifies.
    /// </summary>
    public int GetBestCloneAction()
    {
        PlayerPosition attackingPlayer = null;

        if (toPlay == GameControlScript.Players.Player1)
        {
            attackingPlayer = player1Position;
        }
        else
        {
            attackingPlayer = player2Position;
        }

        // -1 means no choice; any score above -9999 replaces the start value.
        int bestCloneAction = -1;
        float BestCloneActionScore = -9999;


        if (attackingPlayer.discardCards.Length > 0)
        {

            for (int i = 0; i < attackingPlayer.discardCards.Length; i++)
            {

                // Only discards with an immediate action count. Cloning cards are excluded, which
                // also keeps the copy's ResolveImmediateAction from starting another search;
                // Leadoff cards are excluded too.
                if (cardDictionary.GetImmediateActionType(attackingPlayer.discardCards[i]) != CardController.ImmediateActionType.None)
                {
                    if (cardDictionary.GetOffensiveImmediateActionType(attackingPlayer.discardCards[i]) != CardController.OffensiveImmediateActionType.Cloning)
                    {



                        if (cardDictionary.GetOffensiveImmediateActionType(attackingPlayer.discardCards[i]) != CardController.OffensiveImmediateActionType.Leadoff)
                        {



                            // Each candidate gets its own fresh clone, so one card's result does
                            // not carry into the next.
                            Evaluation cloneEvaluation = this.Clone();

                            Debug.Log("GetBestCloneAction() - Instatiating copy of position Init Score =  " + cloneEvaluation.GetScore());

                            // The candidate runs on the copy as the acting side's immediate
                            // action, then hits are resolved on the copy the same way PlayCard
                            // does.
                            cloneEvaluation.ResolveImmediateAction(attackingPlayer.discardCards[i]);

                            Debug.Log("GetBestCloneAction() - evaluating cardID " + attackingPlayer.discardCards[i]);
                            Debug.Log("GetBestCloneAction() - Player 1 position before = " + player1Position.board.ToString());
                            Debug.Log("GetBestCloneAction() - Player 2 position before = " + player2Position.board.ToString());

                            cloneEvaluation.ResolveHits();

                            // GetScore favours player 2, so it is negated when player 1 is to
                            // play; a copy scoring -2 then counts as 2.
                            float cloneScore = (toPlay == GameControlScript.Players.Player1) ? -cloneEvaluation.GetScore() : cloneEvaluation.GetScore();


                            Debug.Log("GetBestCloneAction() - Score =  " + cloneScore);
                            Debug.Log("GetBestCloneAction() - Player 1 position after = " + cloneEvaluation.player1Position.board.ToString());
                            Debug.Log("GetBestCloneAction() - Player 2 position after = " + cloneEvaluation.player2Position.board.ToString());

                            // The strict comparison keeps the earlier discard on ties: scores 1.5,
                            // 3 and 3 select the second card.
                            if (cloneScore > BestCloneActionScore)
                            {
                                Debug.Log("GetBestCloneAction() - Best so far.");
                                bestCloneAction = attackingPlayer.discardCards[i];

                                BestCloneActionScore = cloneScore;
                            }


                        }

                    }
                }
            }
        }

        Debug.Log("GetBestCloneAction() - choosing cardId " + bestCloneAction);
        return bestCloneAction;
    }


    public void ResolveImmediateAction(int cardId)
    {

        PlayerPosition attackingPlayer = null;
        PlayerPosition defensingPlayer = null;

        // The flags are set as in ResolveVisitorSaveWithOnDeck, from the defending side's view.
        bool isPlayerWinning = false;
        bool isPlayerTying = false;

        if (toPlay == GameControlScript.Players.Player1)
        {

            attackingPlayer = player1Position;
            defensingPlayer = player2Position;


            if (player2Position.runs > player1Position.runs)
            {
                isPlayerWinning = true;

            }
            else if (player2Position.runs < player1Position.runs)
            {
                isPlayerTying = true;
            }
        }
        else
        {
            attackingPlayer = player2Position;
            defensingPlayer = player1Position;

            if (player1Position.runs > player2Position.runs)
            {
                isPlayerWinning = true;

            }
            else if (player1Position.runs < player2Position.runs)
            {
                isPlayerTying = true;
            }
        }

        // A Cloning card is swapped for the best discard found; if none qualifies, the Cloning
        // card's own action type is resolved below.
        if (cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Cloning)
        {

            int bestCloneId = GetBestCloneAction();

            if (bestCloneId != -1)
            {
                cardId = bestCloneId;
            }
        }

        // Defensive actions go to the defending position with both run flags; Offensive actions go
        // to the attacker together with the defender's last card and isPlayerWinning. Any other
        // type changes nothing.
        switch (cardDictionary.GetImmediateActionType(cardId))
        {

            case CardController.ImmediateActionType.Defensive:

                defensingPlayer.ProcessDefensiveImmediateAction(cardId, isPlayerWinning, isPlayerTying);
                break;

            case CardController.ImmediateActionType.Offensive:

                attackingPlayer.ProcessOffensiveImmediateAction(cardId, defensingPlayer.lastCardPlayed, isPlayerWinning);

                break;
        }

    }

}
