/*
 * Holds game-wide state as public static fields with no methods: twelve placement flags, an array
 * of two-dimensional byte grids, a system count, seed coordinates and system objects.
 */
namespace Game
{
	class Cosmos
	{
		public static bool placedUrchin;
		public static bool placedSocks;
		public static bool placedShip;
		public static bool placedRelic;
		public static bool placed437;
		public static bool placedScrolls;
		public static bool placedBeandog;
		public static bool placedFossil;
		public static bool placedTrash;
		public static bool placedBlade;
		public static bool placedRobuddy;
		public static bool placedFootprint;

		public static byte[][,] soups;

		public static int systemCount;
		public static Coordinates2D[] systemSeeds;
		public static System[] systems;
	}
}
