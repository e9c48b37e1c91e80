/*
 * Process-wide story progress: two supply flags and a stage counter.
 */
namespace Game
{
    class StoryState
    {
        public static bool suppliedMineFlag = false;
        public static bool suppliedRefineryFlag = false;

        public static byte storyStage = 0;
    }
}
