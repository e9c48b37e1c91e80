using System;

namespace Startron.Spacejack;

/// <summary>
/// A round at the table: two cards to each seat, the player's draws, the opponents' draws, one
/// round of bets from the bottom seat round to the right, and the reveal. The hand closest to
/// GOAL_VALUE without going over takes the pot; a tie goes to the first of the tied seats.
/// </summary>
class SpacejackProcessing {
  const int BET_STEP=10;
  /// <summary>
  /// How long halt pauses the table between dealt cards and the opponents' moves, in ms.
  /// </summary>
  const int HALT_TIME=500;
  static readonly Random random=new Random();
  static long lastHaltTime;

  /// <summary>
  /// The station calls this on entering the table: a new table with three new opponents. A round
  /// left unfinished is given up, with its bets.
  /// </summary>
  public static void SetUp() {
    Clear();
    SpacejackGameState.mode=SpacejackConstant.END;
    SpacejackGameState.leftFrame=GameUtil.GetRandomFrame((byte)(1 + random.Next(3)));
    SpacejackGameState.topFrame=GameUtil.GetRandomFrame((byte)(1 + random.Next(3)));
    SpacejackGameState.rightFrame=GameUtil.GetRandomFrame((byte)(1 + random.Next(3)));
  }

  /// <summary>
  /// The table waits while the captain's log is open, so typing into it plays no cards.
  /// </summary>
  public static void Process(Input input,Beeper beeper) {
    if (GameState.captainsLogOpen) return;
    if (SpacejackGameState.halt) {
      if (ProgramUtil.GetMillis() >= lastHaltTime + HALT_TIME) SpacejackGameState.halt=false;
      // The pause holds the table's own moves; the player's prompts take their keys at once.
      else if (SpacejackGameState.mode != SpacejackConstant.DRAW && SpacejackGameState.mode != SpacejackConstant.REVEAL) return;
    }
    switch (SpacejackGameState.mode) {
      case SpacejackConstant.END:
        if (input.dKey) {
          Clear();
          SpacejackGameState.mode=SpacejackConstant.DEAL;
        }
        break;

      case SpacejackConstant.DEAL:
        DrawCard((byte)(SpacejackGameState.dealCounter++ % 4));
        Halt();
        if (SpacejackGameState.dealCounter == 8) SpacejackGameState.mode=SpacejackConstant.DRAW;
        break;

      case SpacejackConstant.DRAW:
        if (input.dKey && SpacejackGameState.playerBottomLastCard < SpacejackConstant.MAX_HAND) {
          beeper.BeepMessage();
          DrawCard(SpacejackConstant.BOTTOM_PLAYER);
        }
        if (input.bKey) SpacejackGameState.mode=SpacejackConstant.OTHER_PLAYERS_DRAW;
        break;

      case SpacejackConstant.OTHER_PLAYERS_DRAW:
        // One card a pause, to the first opponent short of its comfort zone.
        for (byte seat=SpacejackConstant.LEFT_PLAYER; seat <= SpacejackConstant.RIGHT_PLAYER; seat++) {
          if (Count(seat) < SpacejackConstant.MAX_HAND && GetTotal(Hand(seat)) < SpacejackConstant.GOAL_VALUE - DrawComfortZone(seat)) {
            DrawCard(seat);
            Halt();
            return;
          }
        }
        SpacejackGameState.mode=SpacejackConstant.BET;
        SpacejackGameState.playerBetting=SpacejackConstant.BOTTOM_PLAYER;
        SpacejackGameState.playerBottomBet=BET_STEP;
        break;

      case SpacejackConstant.BET:
        if (SpacejackGameState.playerBetting == SpacejackConstant.BOTTOM_PLAYER) {
          BetBottom(input,beeper);
        } else {
          BetOpponent(SpacejackGameState.playerBetting);
        }
        break;

      case SpacejackConstant.REVEAL:
        if (input.pKey) {
          Clear();
          SpacejackGameState.mode=SpacejackConstant.DEAL;
        }
        break;
    }
  }

  static void BetBottom(Input input,Beeper beeper) {
    if (input.upKey && SpacejackGameState.playerBottomBet + BET_STEP <= Math.Min(SpacejackConstant.HIGHEST_BET,GameState.chits)) {
      SpacejackGameState.playerBottomBet+=BET_STEP;
    }
    if (input.downKey && SpacejackGameState.playerBottomBet - BET_STEP >= Math.Max(SpacejackGameState.lastHighestBet,BET_STEP)) {
      SpacejackGameState.playerBottomBet-=BET_STEP;
    }
    if (input.pKey) {
      if (SpacejackGameState.playerBottomBet > GameState.chits) {
        beeper.BeepError();
        GameUtil.SetMessage(GameState.text.GetText("notEnoughChits"));
        return;
      }
      beeper.BeepAcknowledge();
      GameState.chits-=SpacejackGameState.playerBottomBet;
      SpacejackGameState.pot+=SpacejackGameState.playerBottomBet;
      SpacejackGameState.lastHighestBet=SpacejackGameState.playerBottomBet;
      NextBetter();
    } else if (input.fKey) {
      SpacejackGameState.playerBottomFold=true;
      NextBetter();
    }
  }

  /// <summary>
  /// An opponent can't see the others' cards and counts each as AVERAGE_VALUE. It calls (at least
  /// BET_STEP) while its own total, overrated by its bet comfort zone, reaches the player's
  /// expected total, and folds otherwise or when it is over.
  /// </summary>
  static void BetOpponent(byte seat) {
    int total=GetTotal(Hand(seat));
    int expected=Math.Min(SpacejackGameState.playerBottomLastCard * SpacejackConstant.AVERAGE_VALUE,SpacejackConstant.GOAL_VALUE);
    bool bets=total <= SpacejackConstant.GOAL_VALUE && total + BetComfortZone(seat) >= expected;
    int bet=Math.Max(SpacejackGameState.lastHighestBet,BET_STEP);
    switch (seat) {
      case SpacejackConstant.LEFT_PLAYER: if (bets) SpacejackGameState.playerLeftBet=bet; else SpacejackGameState.playerLeftFold=true; break;
      case SpacejackConstant.TOP_PLAYER: if (bets) SpacejackGameState.playerTopBet=bet; else SpacejackGameState.playerTopFold=true; break;
      default: if (bets) SpacejackGameState.playerRightBet=bet; else SpacejackGameState.playerRightFold=true; break;
    }
    if (bets) {
      SpacejackGameState.pot+=bet;
      SpacejackGameState.lastHighestBet=bet;
    }
    Halt();
    NextBetter();
  }

  /// <summary>
  /// After the right seat the hands are revealed and the pot paid out.
  /// </summary>
  static void NextBetter() {
    if (++SpacejackGameState.playerBetting <= SpacejackConstant.RIGHT_PLAYER) return;
    SpacejackGameState.mode=SpacejackConstant.REVEAL;
    SpacejackGameState.playerWon=SpacejackConstant.NO_PLAYER;
    int best=0;
    for (byte seat=SpacejackConstant.BOTTOM_PLAYER; seat <= SpacejackConstant.RIGHT_PLAYER; seat++) {
      int total=GetTotal(Hand(seat));
      if (!Folded(seat) && total <= SpacejackConstant.GOAL_VALUE && total > best) {
        best=total;
        SpacejackGameState.playerWon=seat;
      }
    }
    SpacejackGameState.lastPot=SpacejackGameState.pot;
    if (SpacejackGameState.playerWon == SpacejackConstant.BOTTOM_PLAYER) GameState.chits+=SpacejackGameState.lastPot;
    Halt();
  }

  /// <summary>
  /// Empties the table: hands, cards, bets, folds and pot.
  /// </summary>
  static void Clear() {
    SpacejackGameState.cards=new Card[4 * SpacejackConstant.MAX_HAND];
    SpacejackGameState.playerBottomHand=new Card[SpacejackConstant.MAX_HAND];
    SpacejackGameState.playerLeftHand=new Card[SpacejackConstant.MAX_HAND];
    SpacejackGameState.playerTopHand=new Card[SpacejackConstant.MAX_HAND];
    SpacejackGameState.playerRightHand=new Card[SpacejackConstant.MAX_HAND];
    SpacejackGameState.cardsInPlay=new bool[52];
    SpacejackGameState.lastCard=SpacejackGameState.dealCounter=0;
    SpacejackGameState.playerBottomLastCard=SpacejackGameState.playerLeftLastCard=SpacejackGameState.playerTopLastCard=SpacejackGameState.playerRightLastCard=0;
    SpacejackGameState.playerBottomBet=SpacejackGameState.playerLeftBet=SpacejackGameState.playerTopBet=SpacejackGameState.playerRightBet=0;
    SpacejackGameState.playerBottomFold=SpacejackGameState.playerLeftFold=SpacejackGameState.playerTopFold=SpacejackGameState.playerRightFold=false;
    SpacejackGameState.pot=SpacejackGameState.lastHighestBet=0;
    SpacejackGameState.playerWon=SpacejackConstant.NO_PLAYER;
    SpacejackGameState.halt=false;
  }

  static void Halt() {
    SpacejackGameState.halt=true;
    lastHaltTime=ProgramUtil.GetMillis();
  }

  /// <summary>
  /// A new card at the seat's next place, 11 columns or 6 rows on from the last; only the bottom
  /// seat's are face up.
  /// </summary>
  static void DrawCard(byte seat) {
    int n, x, y;
    switch (seat) {
      case SpacejackConstant.BOTTOM_PLAYER: n=SpacejackGameState.playerBottomLastCard++; x=GameState.midScreenX - 20 + 11 * n; y=36; break;
      case SpacejackConstant.LEFT_PLAYER: n=SpacejackGameState.playerLeftLastCard++; x=21; y=13 + 6 * n; break;
      case SpacejackConstant.TOP_PLAYER: n=SpacejackGameState.playerTopLastCard++; x=GameState.midScreenX + 20 - 11 * n; y=13; break;
      default: n=SpacejackGameState.playerRightLastCard++; x=GameState.screenWidth - 21; y=35 - 6 * n; break;
    }
    var card=new Card(GetRandomCard(),seat == SpacejackConstant.BOTTOM_PLAYER,x,y,seat == SpacejackConstant.LEFT_PLAYER || seat == SpacejackConstant.RIGHT_PLAYER);
    Hand(seat)[n]=card;
    SpacejackGameState.cards[SpacejackGameState.lastCard++]=card;
  }

  static byte GetRandomCard() {
    var card=(byte)random.Next(52);
    while (SpacejackGameState.cardsInPlay[card]) {
      card=(byte)random.Next(52);
    }
    SpacejackGameState.cardsInPlay[card]=true;
    return card;
  }

  /// <summary>
  /// Ranks above 10 score 10 and an ace 1.
  /// </summary>
  static byte GetCardValue(byte card) {
    var value=(card % 13) + 1;
    return (byte)(value > 10 ? 10 : value);
  }

  /// <summary>
  /// The hand's total, with one ace counted as 11 where that doesn't go over GOAL_VALUE.
  /// </summary>
  static int GetTotal(Card[] hand) {
    int total=0;
    bool ace=false;
    foreach (Card card in hand) {
      if (card != null) {
        total+=GetCardValue(card.face);
        ace|=card.face % 13 == 0;
      }
    }
    return ace && total + 10 <= SpacejackConstant.GOAL_VALUE ? total + 10 : total;
  }

  static Card[] Hand(byte seat) {
    switch (seat) {
      case SpacejackConstant.BOTTOM_PLAYER: return SpacejackGameState.playerBottomHand;
      case SpacejackConstant.LEFT_PLAYER: return SpacejackGameState.playerLeftHand;
      case SpacejackConstant.TOP_PLAYER: return SpacejackGameState.playerTopHand;
      default: return SpacejackGameState.playerRightHand;
    }
  }

  static byte Count(byte seat) {
    switch (seat) {
      case SpacejackConstant.LEFT_PLAYER: return SpacejackGameState.playerLeftLastCard;
      case SpacejackConstant.TOP_PLAYER: return SpacejackGameState.playerTopLastCard;
      default: return SpacejackGameState.playerRightLastCard;
    }
  }

  static bool Folded(byte seat) {
    switch (seat) {
      case SpacejackConstant.BOTTOM_PLAYER: return SpacejackGameState.playerBottomFold;
      case SpacejackConstant.LEFT_PLAYER: return SpacejackGameState.playerLeftFold;
      case SpacejackConstant.TOP_PLAYER: return SpacejackGameState.playerTopFold;
      default: return SpacejackGameState.playerRightFold;
    }
  }

  static int DrawComfortZone(byte seat) {
    return seat == SpacejackConstant.LEFT_PLAYER ? SpacejackConstant.LEFT_DRAW_COMFORT_ZONE : seat == SpacejackConstant.TOP_PLAYER ? SpacejackConstant.TOP_DRAW_COMFORT_ZONE : SpacejackConstant.RIGHT_DRAW_COMFORT_ZONE;
  }

  static int BetComfortZone(byte seat) {
    return seat == SpacejackConstant.LEFT_PLAYER ? SpacejackConstant.LEFT_BET_COMFORT_ZONE : seat == SpacejackConstant.TOP_PLAYER ? SpacejackConstant.TOP_BET_COMFORT_ZONE : SpacejackConstant.RIGHT_BET_COMFORT_ZONE;
  }
}
