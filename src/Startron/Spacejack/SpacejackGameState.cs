/*
 * Holds the whole Spacejack round as static fields, shared without any instance.
 * SpacejackRendering reads the mode, fold flags, bets, pot, winner, character frames and cards
 * from here on each draw.
 */
namespace Startron.Spacejack
{
	internal class SpacejackGameState	// GAMESTATE
	{
		public static bool halt;					// HALT
		public static bool playerBottomFold;
		public static bool playerLeftFold;
		public static bool playerTopFold;
		public static bool playerRightFold;
	
		public static bool[ ] cardsInPlay;			// GAMEPLAY

		/// <summary>
		/// Holds one of the SpacejackConstant modes END to REVEAL; the renderer treats any other
		/// value as END.
		/// </summary>
		public static byte mode;
		public static byte dealCounter;
		public static byte lastCard;
		public static byte playerBottomLastCard;
		public static byte playerLeftLastCard;
		public static byte playerTopLastCard;
		public static byte playerRightLastCard;
		/// <summary>
		/// The renderer compares this with BOTTOM_PLAYER during BET to decide whether to draw the
		/// bet controls.
		/// </summary>
		public static byte playerBetting;
		/// <summary>
		/// A player position constant; any other value, such as NO_PLAYER, is drawn as no win.
		/// </summary>
		public static byte playerWon;

		public static byte leftFrame;				// GRAPHICS
		public static byte topFrame;
		public static byte rightFrame;
	
		public static int pot;						//	PAYOUT
		public static int lastPot;
		public static int playerBottomBet;
		public static int playerLeftBet;
		public static int playerTopBet;
		public static int playerRightBet;
		public static int lastHighestBet;
		/// <summary>
		/// The renderer iterates this and skips null entries.
		/// </summary>
		public static Card[ ] cards;

		public static Card[ ] playerBottomHand;		// ARRAYS
		public static Card[ ] playerLeftHand;
		public static Card[ ] playerTopHand;
		public static Card[ ] playerRightHand;
	}
}
