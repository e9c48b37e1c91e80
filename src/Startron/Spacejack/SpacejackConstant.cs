namespace Startron.Spacejack
{
	internal class SpacejackConstant	// CONSTANT
	{
		/// <summary>
		/// A hand holds at most five cards, which caps drawing for the bottom player.
		/// </summary>
		public const byte MAX_HAND = 5;
		public const byte GOAL_VALUE = 21;
		public const byte AVERAGE_VALUE = 7;


		/// <summary>
		/// Mode values run in round order from END through REVEAL and are compared by value.
		/// </summary>
		public const byte END = 0;				// MODE
		public const byte DEAL = 1;
		public const byte DRAW = 2;
		public const byte OTHER_PLAYERS_DRAW = 3;
		public const byte BET = 4;
		public const byte REVEAL = 5;

		/// <summary>
		/// Seat values double as playerBetting and playerWon values; NO_PLAYER marks no seat.
		/// </summary>
		public const byte BOTTOM_PLAYER = 0;	// PLAYER POSITION
		public const byte LEFT_PLAYER = 1;
		public const byte TOP_PLAYER = 2;
		public const byte RIGHT_PLAYER = 3;
		public const byte NO_PLAYER = 4;

		/// <summary>
		/// Each opponent has its own thresholds, so the three play with different risk levels.
		/// </summary>
		public const byte LEFT_DRAW_COMFORT_ZONE = 3;		// COMFORT ZONE (NUMBER OF POINTS WHERE THE PLAYER WILL NOT DRAW)
		public const byte TOP_DRAW_COMFORT_ZONE = 2;
		public const byte RIGHT_DRAW_COMFORT_ZONE = 1;
		public const byte LEFT_BET_COMFORT_ZONE = 4;		// COMFORT ZONE (NUMBER OF POINT OVERCOMPENSATION)
		public const byte TOP_BET_COMFORT_ZONE = 5;
		public const byte RIGHT_BET_COMFORT_ZONE = 6;

		/// <summary>
		/// Declared as int, while the other limits here fit in a byte.
		/// </summary>
		public const int HIGHEST_BET = 10000;

	}
}
