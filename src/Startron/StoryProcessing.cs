namespace Startron {
    /// <summary>
    /// Moves the story on once per gameplay frame. storyPoint 0 is a new game, which gets the
    /// first transmission. Each of the next three steps waits for its powered flag from
    /// BodyProcessing (a mine, then a refinery, then a yard) and sends its transmission; the last
    /// one starts the self-destruct countdown, which ends in the cutscene.
    /// </summary>
    class StoryProcessing {
        /// <summary>
        /// Seconds on the self-destruct countdown.
        /// </summary>
        const byte countdownLength = 60;

        public static void Process() {
            switch (GameState.storyPoint) {
                case 0:
                    Step("story0");
                    break;
                case 1:
                    if (GameState.poweredMineFlag) Step("story1");
                    break;
                case 2:
                    if (GameState.poweredRefineryFlag) Step("story2");
                    break;
                case 3:
                    if (GameState.poweredYardFlag) {
                        Step("story3");
                        GameState.destructionSystemOn = true;
                        GameState.destructionCountdown = countdownLength;
                        GameState.lastCountdownTime = ProgramUtil.GetMillis();
                    }
                    break;
                case 4:
                    long now = ProgramUtil.GetMillis();
                    if (now >= GameState.lastCountdownTime + 1000) {
                        GameState.lastCountdownTime = now;
                        GameState.destructionCountdown--;
                        if (GameState.destructionCountdown == 0) {
                            GameState.destructionSystemOn = false;
                            GameState.storyPoint++;
                            GameState.cutsceneSlide = 0;
                            GameState.cutsceneFrame = 0;
                            GameState.mode = Core.modeCutscene;
                        }
                    }
                    break;
            }
        }

        static void Step(string key) {
            GameUtil.SendTransmission(GameState.storyPoint == 3 ? (byte)0 : Transmission.colourYellow, GameState.text.GetText(key));
            GameState.storyPoint++;
        }
    }
}
