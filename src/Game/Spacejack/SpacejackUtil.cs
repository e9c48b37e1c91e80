/*
 * Drives a four-seat card game whose state lives in SpacejackGameState. Initialise picks opponent
 * species and calls Reset, which clears per-hand state and makes the round counter the first seat
 * to act. Deal sends a drawn card from the table centre to the acting seat. Bet and Fold record
 * that seat's move and then call EndGo, which passes the turn on and checks for phase changes:
 * phase 4 becomes betting phase 5, and phase 5 ends in phase 6 when one seat is left or at
 * showdown. Showdown scores each hand with GetTotalsWithAces and GetClosestTotal.
 */
namespace Game.Spacejack
{
    using System;
    using static Graphics2D;
    using static ProgramState;

    internal class SpacejackUtil
    {
        /// <summary>
        /// One generator serves species rolls, card draws, halt delays and shiftyness rolls.
        /// </summary>
        private static readonly Random random;

        static SpacejackUtil()
        {
            random = new Random();
        }

        public static void Initialise()
        {
            SpacejackGameState.mode = 1;
            SpacejackGameState.phase = 0;
            SpacejackGameState.introTicks = 0;
            SpacejackGameState.playerWalkTicks = 0;
            // Next(6) + 1 gives 1 to 6, and a 1 is replaced below by GameState.species, so each
            // opponent gets that species or 2 to 6.
            SpacejackGameState.player1Species = (byte)(random.Next(6) + 1);
            SpacejackGameState.player2Species = (byte)(random.Next(6) + 1);
            SpacejackGameState.player3Species = (byte)(random.Next(6) + 1);
            // allCards is created here and not in Reset; Deal only writes into a slot of it that
            // is still null.
            SpacejackGameState.allCards = new Card[52];

            if (SpacejackGameState.player1Species == 1)
            {
                SpacejackGameState.player1Species = GameState.species;
            }

            if (SpacejackGameState.player2Species == 1)
            {
                SpacejackGameState.player2Species = GameState.species;
            }

            if (SpacejackGameState.player3Species == 1)
            {
                SpacejackGameState.player3Species = GameState.species;
            }

            Reset();
        }

        public static void Reset()
        {
            SpacejackGameState.shuffleTicks = 0;
            SpacejackGameState.haltTicks = 0;
            SpacejackGameState.cardsInPlay = new bool[52];
            SpacejackGameState.folds = new bool[4];
            SpacejackGameState.overs = new bool[4];
            SpacejackGameState.lastCard = 0;
            SpacejackGameState.lastCards = new byte[4];
            SpacejackGameState.hands = new[] { new Card[5], new Card[5], new Card[5], new Card[5] };
            SpacejackGameState.dealCount = 0;
            SpacejackGameState.pot = 0;
            SpacejackGameState.winPot = 0;
            SpacejackGameState.bet = 15;
            // The starting seat is the round counter, so each CycleRound moves the first player
            // one seat on.
            SpacejackGameState.turn = SpacejackGameState.round;
            SpacejackGameState.roundBegun = false;
            SpacejackGameState.foldCount = 0;
            SpacejackGameState.lastFoldCount = 0;
            SpacejackGameState.bets = new int[4];
            // 5 lies outside seats 0-3 and marks that no winner is set yet.
            SpacejackGameState.winner = 5;
            SpacejackGameState.last0Bet = 0;
            SpacejackGameState.last1Bet = 0;
            SpacejackGameState.last2Bet = 0;
            SpacejackGameState.last3Bet = 0;
        }

        public static void End()
        {
            SpacejackGameState.mode = 0;

            // Advancing the round only when one was under way makes the next Reset start from the
            // following seat.
            if (SpacejackGameState.roundBegun)
            {
                CycleRound();
            }
        }

        public static void Deal(bool shown)
        {
            var currentPlayerNumber = SpacejackGameState.turn;

            // Earlier cards slide over first so the new card can land on the seat's fixed
            // destination beside them. For example, each new card moves seat 0's earlier cards 11
            // columns right.
            MoveHandOver(currentPlayerNumber);

            // The shift above happens even when this slot is already filled and no card is
            // created.
            if (SpacejackGameState.allCards[SpacejackGameState.lastCard] == null)
            {
                int destinationX;
                int destinationY;
                bool sideways = false;

                switch (currentPlayerNumber)
                {
                    // Seats 1 and 3 sit near the left and right edges with sideways cards, seat 2
                    // is upper, and the default case, which covers seat 0, is lower.
                    case 1: destinationX = 21; destinationY = 13; sideways = true; break;
                    case 2: destinationX = midScreenX + 20; destinationY = 13; break;
                    case 3: destinationX = screenWidth - 21; destinationY = 35; sideways = true; break;
                    default: destinationX = midScreenX - 20; destinationY = 36; break;
                }

                // Every card starts at (midScreenX, 24) and travels to its seat's destination.
                var card = new Card(GetRandomCard(), shown, midScreenX, 24, destinationX, destinationY, sideways);
                SpacejackGameState.allCards[SpacejackGameState.lastCard] = card;
                // Each hand has five slots and lastCards[seat] is the next free one, so a seat
                // takes at most five cards between Resets.
                SpacejackGameState.hands[currentPlayerNumber][SpacejackGameState.lastCards[currentPlayerNumber]] = card;
                SpacejackGameState.lastCards[currentPlayerNumber]++;
                SpacejackGameState.lastCard++;
            }
        }

        private static void MoveHandOver(int playerNumber)
        {
            // Cards move 11 columns for the seats that spread horizontally (0 and 2) and 6 rows
            // for seats 1 and 3; other values move nothing.
            switch (playerNumber)
            {
                case 0:
                    {
                        foreach (var c in SpacejackGameState.hands[0])
                        {
                            if (c != null)
                            {
                                c.destinationX += 11;
                            }
                        }

                        break;
                    }
                case 1:
                    {
                        foreach (var c in SpacejackGameState.hands[1])
                        {
                            if (c != null)
                            {
                                c.destinationY += 6;
                            }
                        }

                        break;
                    }
                case 2:
                    {
                        foreach (var c in SpacejackGameState.hands[2])
                        {
                            if (c != null)
                            {
                                c.destinationX -= 11;
                            }
                        }

                        break;
                    }
                case 3:
                    {
                        foreach (var c in SpacejackGameState.hands[3])
                        {
                            if (c != null)
                            {
                                c.destinationY -= 6;
                            }
                        }

                        break;
                    }
            }
        }

        private static byte GetRandomCard()
        {
            // Rerolls until it finds an index not yet marked, then marks it, so no index repeats
            // until Reset rebuilds cardsInPlay.
            var card = (byte)random.Next(52);

            while (SpacejackGameState.cardsInPlay[card])
            {
                card = (byte)random.Next(52);
            }

            SpacejackGameState.cardsInPlay[card] = true;

            return card;
        }

        public static void EndGo()
        {
            // The turn moves first so CheckConditions sees the next seat. After that, only a seat
            // other than 0 that has not folded gets a halt delay.
            CycleTurn();
            CheckConditions();

            if (SpacejackGameState.turn != 0 && !SpacejackGameState.folds[SpacejackGameState.turn])
            {
                Halt();
            }
        }

        private static void CheckConditions()
        {
            switch (SpacejackGameState.phase)
            {
                case 4:
                    {
                        // Betting starts once roundBegun is true and the turn is back at the
                        // starting seat, which means after a full pass of the table.
                        if (SpacejackGameState.roundBegun && SpacejackGameState.turn == SpacejackGameState.round)
                        {
                            SpacejackGameState.phase = 5;
                            SpacejackGameState.betX = midScreenX + 15;
                            SpacejackGameState.betY = 19;
                            // bet starts 5 above lastBet, the same step the turn-0 branch below
                            // applies during betting.
                            SpacejackGameState.bet = 15;
                            SpacejackGameState.lastBet = 10;
                            SpacejackGameState.bets[0] = 10;
                            SpacejackGameState.bets[1] = 10;
                            SpacejackGameState.bets[2] = 10;
                            SpacejackGameState.bets[3] = 10;

                            if (SpacejackGameState.turn == 0)
                            {
                                // The opening 15 comes out of GameState.chits here only when seat
                                // 0 is the starting seat.
                                GameState.chits -= SpacejackGameState.bet;
                            }

                            SpacejackGameState.lastFoldCount = SpacejackGameState.foldCount;
                            SpacejackGameState.roundBegun = false;
                        }

                        break;
                    }
                case 5:
                    {
                        // With three or more folds, the first seat that has not folded takes the
                        // pot at once. If all four folded, no seat matches and the showdown check
                        // below runs instead.
                        if (SpacejackGameState.foldCount >= 3)
                        {
                            for (byte playerNumber = 0; playerNumber < 4; playerNumber++)
                            {
                                if (!SpacejackGameState.folds[playerNumber])
                                {
                                    SpacejackGameState.winner = playerNumber;
                                    SpacejackGameState.winPot = SpacejackGameState.pot;
                                    SpacejackGameState.phase = 6;
                                    SpacejackGameState.lastFoldCount = SpacejackGameState.foldCount;
                                    SpacejackGameState.roundBegun = false;
                                    return;
                                }
                            }
                        }

                        if (SpacejackGameState.roundBegun && SpacejackGameState.turn == SpacejackGameState.round)
                        {
                            SpacejackGameState.winner = 0;
                            // Each hand scores the best of its 16 ace readings, so an ace counts
                            // 11 only where that brings the total nearer 21 without going over.
                            var handTotals = new[] { GetClosestTotal(GetTotalsWithAces(SpacejackGameState.hands[0])), GetClosestTotal(GetTotalsWithAces(SpacejackGameState.hands[1])), GetClosestTotal(GetTotalsWithAces(SpacejackGameState.hands[2])), GetClosestTotal(GetTotalsWithAces(SpacejackGameState.hands[3])) };
                            var adjustedTotals = new int[4];

                            for (int playerNumber = 0; playerNumber < 4; playerNumber++)
                            {
                                // A total over 21, or a folded hand, scores 0, so neither outranks
                                // a hand in play at or under 21.
                                if (handTotals[playerNumber] > 21 || SpacejackGameState.folds[playerNumber])
                                {
                                    adjustedTotals[playerNumber] = 0;
                                }
                                else
                                {
                                    adjustedTotals[playerNumber] = handTotals[playerNumber];
                                }
                            }

                            // maxTotal is seeded with seat 0 and the loop starts at 0, so seat 0
                            // first enters as an equal, and a higher score restarts the list. For
                            // {18, 20, 20, 0} the list goes [0], then [1], then [1, 2], so
                            // winnerCount is 2.
                            var maxTotal = adjustedTotals[0];
                            var winners = new byte[4];
                            var winnerCount = 0;

                            for (byte i = 0; i < adjustedTotals.Length; i++)
                            {
                                if (adjustedTotals[i] > maxTotal)
                                {
                                    maxTotal = adjustedTotals[i];
                                    winners[0] = i;
                                    winnerCount = 1;
                                }
                                else if (adjustedTotals[i] == maxTotal)
                                {
                                    winners[winnerCount] = i;
                                    winnerCount++;
                                }
                            }

                            // Check for tie: every seat on the best score counts.

                            winnerCount = 0;

                            for (int playerNumber = 0; playerNumber < 4; playerNumber++)
                            {
                                if (adjustedTotals[playerNumber] == maxTotal)
                                {
                                    winnerCount++;
                                }
                            }

                            if (winnerCount > 1)
                            {
                                // We've got a tie: highest number of face cards, then

                                var faceCountHands = new byte[4];
                                var faceCardHands = new byte[4];
                                var faceTotalHands = new int[4];
                                var aceFound = false;

                                // Only tied seats are scanned. GetCardValue returns 1 only for
                                // faces 0, 13, 26 and 39, so these arrays track aces: their count,
                                // a bit per ace (1, 2, 4, 8), and a decimal digit per ace (1, 10,
                                // 100, 1000).
                                for (int playerNumber = 0; playerNumber < winnerCount; playerNumber++)
                                {
                                    foreach (var card in SpacejackGameState.hands[winners[playerNumber]])
                                    {
                                        if (card != null && GetCardValue(card.face) == 1)
                                        {
                                            switch (card.face)
                                            {
                                                case 13: { faceCardHands[winners[playerNumber]] += 2; aceFound = true; break; }
                                                case 26: { faceCardHands[winners[playerNumber]] += 4; aceFound = true; break; }
                                                case 39: { faceCardHands[winners[playerNumber]] += 8; aceFound = true; break; }
                                                default: { faceCardHands[winners[playerNumber]] += 1; aceFound = true; break; }
                                            }

                                            // Among aces, face 0 is the only one at or under 12.
                                            if (card.face <= 12)
                                            {
                                                faceTotalHands[winners[playerNumber]] += 1;
                                            }
                                            else if (card.face <= 25)
                                            {
                                                faceTotalHands[winners[playerNumber]] += 10;
                                            }
                                            else if (card.face <= 38)
                                            {
                                                faceTotalHands[winners[playerNumber]] += 100;
                                            }
                                            else
                                            {
                                                faceTotalHands[winners[playerNumber]] += 1000;
                                            }

                                            faceCountHands[winners[playerNumber]]++;
                                        }
                                    }
                                }

                                // 5 is the same no-winner value Reset uses; seats are 0-3.
                                // An equal count on the highest so far marks a tie again, until a
                                // later seat holds more aces.
                                byte actualWinner = 5;
                                byte highestCount = 0;

                                // Seats outside the tie count 0, and a count equal to the highest
                                // so far marks a tie. For {1, 1, 2, 0}, seat 0 leads, seat 1 ties
                                // it (5), seat 2 beats both, and the result is 2.
                                for (byte playerNumber = 0; playerNumber < 4; playerNumber++)
                                {
                                    if (faceCountHands[playerNumber] > highestCount)
                                    {
                                        actualWinner = playerNumber;
                                        highestCount = faceCountHands[playerNumber];
                                    }
                                    else if (faceCountHands[playerNumber] == highestCount)
                                    {
                                        actualWinner = 5;
                                    }
                                }

                                // If actualWinner is still 5, we've got a tie

                                if (actualWinner == 5)
                                {
                                    // The higher ace bitmask wins. Each ace exists once, so tied
                                    // hands with equal nonzero counts never share a mask, and a
                                    // hand holding face 39 beats any without it (8 > 1 + 2 + 4).
                                    if (aceFound)
                                    {
                                        actualWinner = 0;
                                        var highestFaceCardValue = faceCardHands[actualWinner];

                                        for (byte playerNumber = 0; playerNumber < 4; playerNumber++)
                                        {
                                            if (faceCardHands[playerNumber] > highestFaceCardValue)
                                            {
                                                actualWinner = playerNumber;
                                                highestFaceCardValue = faceCardHands[playerNumber];
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no ace in the tied hands every faceTotalHands entry
                                        // is 0, so no seat beats winners[0], the lowest-numbered
                                        // tied seat.
                                        actualWinner = winners[0];
                                        var highestFaceTotal = faceTotalHands[actualWinner];

                                        for (byte playerNumber = 0; playerNumber < 4; playerNumber++)
                                        {
                                            if (faceTotalHands[playerNumber] > highestFaceTotal)
                                            {
                                                actualWinner = playerNumber;
                                                highestFaceTotal = faceTotalHands[playerNumber];
                                            }
                                        }
                                    }
                                }

                                SpacejackGameState.winner = actualWinner;
                            }
                            else
                            {
                                SpacejackGameState.winner = winners[0];
                            }

                            SpacejackGameState.winPot = SpacejackGameState.pot;
                            SpacejackGameState.phase = 6;
                            SpacejackGameState.lastFoldCount = SpacejackGameState.foldCount;
                            SpacejackGameState.roundBegun = false;
                            // Unfolded hands turn face up at showdown, while folded hands keep
                            // their shown state.
                            RevealUnfoldedHands();
                        }
                        else
                        {
                            // Before the pass completes, seat 0's offered bet is set 5 above the
                            // last bet placed.
                            if (SpacejackGameState.turn == 0)
                            {
                                SpacejackGameState.bet = SpacejackGameState.lastBet + 5;
                            }
                        }

                        break;
                    }
            }
        }

        public static void Halt()
        {
            // The delay is 100 to 114 ticks.
            SpacejackGameState.haltTicks = (short)(100 + random.Next(15));
        }

        public static void Fold(bool over)
        {
            var currentPlayerNumber = SpacejackGameState.turn;
            SpacejackGameState.folds[currentPlayerNumber] = true;
            SpacejackGameState.foldCount++;
            SpacejackGameState.overs[SpacejackGameState.turn] = over;

            // Each slot moves toward the table centre: seat 0 up 3, seat 2 down 3, seat 1 right 6,
            // seat 3 left 6. It also fans along the other axis by 5, 3, 0, 3, 5, with the sign
            // mirrored between opposite seats. index counts empty slots too, so an offset depends
            // on the card's slot.
            switch (currentPlayerNumber)
            {
                case 0:
                    {
                        var index = 0;

                        foreach (var c in SpacejackGameState.hands[currentPlayerNumber])
                        {
                            if (c != null)
                            {
                                switch (index)
                                {
                                    case 0: c.destinationX -= 5; c.destinationY -= 3; break;
                                    case 1: c.destinationX -= 3; c.destinationY -= 3; break;
                                    case 2: c.destinationY -= 3; break;
                                    case 3: c.destinationX += 3; c.destinationY -= 3; break;
                                    case 4: c.destinationX += 5; c.destinationY -= 3; break;
                                }
                            }

                            index++;
                        }

                        break;
                    }
                case 1:
                    {
                        var index = 0;

                        foreach (var c in SpacejackGameState.hands[currentPlayerNumber])
                        {
                            if (c != null)
                            {
                                switch (index)
                                {
                                    case 0: c.destinationX += 6; c.destinationY -= 5; break;
                                    case 1: c.destinationX += 6; c.destinationY -= 3; break;
                                    case 2: c.destinationX += 6; break;
                                    case 3: c.destinationX += 6; c.destinationY += 3; break;
                                    case 4: c.destinationX += 6; c.destinationY += 5; break;
                                }
                            }

                            index++;
                        }

                        break;
                    }
                case 2:
                    {
                        var index = 0;

                        foreach (var c in SpacejackGameState.hands[currentPlayerNumber])
                        {
                            if (c != null)
                            {
                                switch (index)
                                {
                                    case 0: c.destinationX += 5; c.destinationY += 3; break;
                                    case 1: c.destinationX += 3; c.destinationY += 3; break;
                                    case 2: c.destinationY += 3; break;
                                    case 3: c.destinationX -= 3; c.destinationY += 3; break;
                                    case 4: c.destinationX -= 5; c.destinationY += 3; break;
                                }
                            }

                            index++;
                        }

                        break;
                    }
                case 3:
                    {
                        var index = 0;

                        foreach (var c in SpacejackGameState.hands[currentPlayerNumber])
                        {
                            if (c != null)
                            {
                                switch (index)
                                {
                                    case 0: c.destinationX -= 6; c.destinationY += 5; break;
                                    case 1: c.destinationX -= 6; c.destinationY += 3; break;
                                    case 2: c.destinationX -= 6; break;
                                    case 3: c.destinationX -= 6; c.destinationY -= 3; break;
                                    case 4: c.destinationX -= 6; c.destinationY -= 5; break;
                                }
                            }

                            index++;
                        }

                        break;
                    }
            }

            // foldCount has just grown, so EndGo may end the hand with a single seat left.
            EndGo();
        }

        public static int GetHandSize(int playerNumber)
        {
            var handSize = 0;

            foreach (var c in SpacejackGameState.hands[playerNumber])
            {
                if (c != null)
                {
                    handSize++;
                }
            }

            return handSize;
        }

        public static int GetLowestTotal(int[] totals)
        {
            // An empty array returns int.MaxValue.
            var lowestTotal = int.MaxValue;

            foreach (var total in totals)
            {
                if (total < lowestTotal)
                {
                    lowestTotal = total;
                }
            }

            return lowestTotal;
        }

        public static int GetHighestTotal(int[] totals)
        {
            // Starting at 0 makes an empty or all-negative array return 0.
            var highestTotal = 0;

            foreach (var total in totals)
            {
                if (total > highestTotal)
                {
                    highestTotal = total;
                }
            }

            return highestTotal;
        }

        /// <summary>
        /// Picks the total nearest 21 without going over, and an equal distance keeps the earlier
        /// entry. A total over 21 is only taken when every total is over, and then the lowest:
        /// from {12, 22} it returns 12. An empty array returns 0.
        /// </summary>
        public static int GetClosestTotal(int[] totals)
        {
            var closestTotal = 0;
            long closestDifference = int.MaxValue;

            foreach (var total in totals)
            {
                // A total over 21 uses itself as its distance (22 or more), which exceeds any
                // in-range distance (at most 21), so over totals come last.
                var difference = total > 21 ? total : 21 - total;

                if (difference < closestDifference)
                {
                    closestTotal = total;
                    closestDifference = difference;
                }
            }

            return closestTotal;
        }

        public static int[] GetTotalsWithAces(Card[] hand)
        {
            var totals = new int[16];

            for (byte i = 0; i < 16; i++)
            {
                // Bits 8, 4, 2 and 1 of i choose whether faces 0, 13, 26 and 39 count 11. For
                // example, i = 9 counts faces 0 and 39 high. Aces missing from the hand give
                // repeated totals.
                totals[i] = GetTotal(hand, (i & 8) != 0, (i & 4) != 0, (i & 2) != 0, (i & 1) != 0);
            }

            return totals;
        }

        private static int GetTotal(Card[] hand, bool heartsAceHigh, bool diamondsAceHigh, bool clubsAceHigh, bool spadesAceHigh)
        {
            var total = 0;

            foreach (var card in hand)
            {
                if (card != null)
                {
                    // A flagged ace scores 11 instead of the 1 GetCardValue gives it.
                    if ((heartsAceHigh && card.face == 0) || (diamondsAceHigh && card.face == 13) || (clubsAceHigh && card.face == 26) || (spadesAceHigh && card.face == 39))
                    {
                        total += 11;
                    }
                    else
                    {
                        total += GetCardValue(card.face);
                    }
                }
            }

            return total;
        }

        public static byte GetCardValue(byte card)
        {
            // card % 13 is the rank, and adding 1 then capping at 10 maps face 0 to 1, 9 to 10,
            // and 25 to 13 and then 10.
            var value = (card % 13) + 1;

            return (byte)(value > 10 ? 10 : value);
        }

        public static void Bet()
        {
            // lastBet keeps this stake as the base for the next offer. The chip position and
            // per-seat last bet are set while turn still names the acting seat, before EndGo moves
            // it on.
            SpacejackGameState.lastBet = SpacejackGameState.bet;

            switch (SpacejackGameState.turn)
            {
                case 0: { SpacejackGameState.betX = midScreenX; SpacejackGameState.betY = midScreenY + 10; SpacejackGameState.last0Bet = SpacejackGameState.lastBet; break; }
                case 1: { SpacejackGameState.betX = midScreenX - 30; SpacejackGameState.betY = midScreenY; SpacejackGameState.last1Bet = SpacejackGameState.lastBet; break; }
                case 2: { SpacejackGameState.betX = midScreenX; SpacejackGameState.betY = 5; SpacejackGameState.last2Bet = SpacejackGameState.lastBet; break; }
                case 3: { SpacejackGameState.betX = midScreenX + 30; SpacejackGameState.betY = midScreenY; SpacejackGameState.last3Bet = SpacejackGameState.lastBet; break; }
            }

            // The stake goes into the pot and against the acting seat; chits are not touched here.
            SpacejackGameState.pot += SpacejackGameState.bet;
            SpacejackGameState.bets[SpacejackGameState.turn] = SpacejackGameState.bet;

            EndGo();
        }

        public static void RevealAllCards()
        {
            // Unlike RevealUnfoldedHands, this flips every dealt card, folded hands included.
            foreach (var card in SpacejackGameState.allCards)
            {
                if (card != null)
                {
                    card.shown = true;
                }
            }
        }

        public static void RevealUnfoldedHands()
        {
            for (int i = 0; i < 4; ++i)
            {
                if (!SpacejackGameState.folds[i])
                {
                    foreach (var card in SpacejackGameState.hands[i])
                    {
                        if (card != null)
                        {
                            card.shown = true;
                        }
                    }
                }
            }
        }

        public static void ShufflePlayer()
        {
            // Gives the acting seat a value from 0 to 3; other turn values change nothing.
            switch (SpacejackGameState.turn)
            {
                case 0: { SpacejackGameState.player0Shiftyness = (byte)random.Next(4); break; }
                case 1: { SpacejackGameState.player1Shiftyness = (byte)random.Next(4); break; }
                case 2: { SpacejackGameState.player2Shiftyness = (byte)random.Next(4); break; }
                case 3: { SpacejackGameState.player3Shiftyness = (byte)random.Next(4); break; }
            }
        }

        public static void CycleTurn()
        {
            // Seats go 0 to 3 in order and wrap from 3 back to 0.
            SpacejackGameState.turn++;

            if (SpacejackGameState.turn >= 4)
            {
                SpacejackGameState.turn = 0;
            }
        }

        public static void CycleRound()
        {
            // Wraps the same way; Reset copies this value into turn as the starting seat.
            SpacejackGameState.round++;

            if (SpacejackGameState.round >= 4)
            {
                SpacejackGameState.round = 0;
            }
        }
    }
}
