/*
 * Keeps add-ons in the first four slots of GameState.addons, with zero marking an empty slot; Give
 * fills the earliest free slot and Contains checks all four.
 */
namespace Startron
{
    class Addon
    {
        public static void Give(byte addon)
        {
            // Stops at the first empty slot; when all four are full, the add-on is dropped.
            for (int a = 0; a < 4; a++)
            {
                if (GameState.addons[a] == 0)
                {
                    GameState.addons[a] = addon;
                    return;
                }
            }
        }
        public static bool Contains(byte addon)
        {
            for (int a = 0; a < 4; a++)
            {
                if (GameState.addons[a] == addon)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
