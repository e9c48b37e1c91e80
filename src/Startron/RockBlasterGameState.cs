/*
 * Shared static state for one game: ship position and facing, fixed bullet and rock pools with
 * next-slot indices, alive flag, spawn counter and score.
 */
using Startron.RockBlaster;
namespace Startron
{
    class RockBlasterGameState
    {
        public static byte shipDirection = 0;
        public static int shipX = 40;
        public static int shipY = 20;

        public static int lastBullet = 0;
        public static int lastRock = 0;
        public static Bullet[] bullets = new Bullet[16];
        public static Rock[] rocks = new Rock[64];

        public static bool alive = false;

        public static int rockTicks = 0;
        public static int points = 0;
    }
}
