/*
 * Advances the intro slideshow every 100 ms, moving on once the current slide has shown for more
 * than its displayFor frames. It switches to title mode after the last slide, or at once when
 * keyLock is set.
 */
namespace Startron
{
    class IntroProcessing
    {
        private static short frameCount = 0;
        private static long lastTick = 0;

        public static void Process(Input input, Beeper beeper)
        {
            if(GameState.keyLock)
            {
                GameState.mode = SystemConstants.modeTitle;
            }

            long now = ProgramUtil.GetMillis();
            if(now >= lastTick + 100)
            {
                frameCount++;
                GameState.introFrame++;
                if(GameState.introSlide >= Resource.introSlides.Length)
                {
                    GameState.mode = SystemConstants.modeTitle;
                }
                else if(frameCount > Resource.introSlides[GameState.introSlide].displayFor)
                {
                    frameCount = 0;
                    GameState.introSlide++;
                }
                lastTick = now;
            }
        }
    }
}
