namespace Startron {
    /// <summary>
    /// The ready room's keys: the arrows move along the shelves (slots 0 to 7 below, 8 to 15
    /// above), then r, b, v, c and e as on the other ship screens.
    /// </summary>
    class ReadyroomProcessing {

        public static void Process(Input input, Beeper beeper) {
            if (GameState.keyLock || GameState.captainsLogOpen || GameState.transitionStage != 0) return;

            if (input.leftKey && GameState.lookingAtCollectible % 8 > 0) {
                beeper.BeepMessage();
                GameState.lookingAtCollectible--;
            }
            else if (input.rightKey && GameState.lookingAtCollectible % 8 < 7) {
                beeper.BeepMessage();
                GameState.lookingAtCollectible++;
            }
            else if (input.upKey && GameState.lookingAtCollectible < 8) {
                beeper.BeepMessage();
                GameState.lookingAtCollectible += 8;
            }
            else if (input.downKey && GameState.lookingAtCollectible >= 8) {
                beeper.BeepMessage();
                GameState.lookingAtCollectible -= 8;
            }
            else if (input.rKey) TransmissionsProcessing.Toggle(beeper);
            else if (input.bKey) BridgeProcessing.Go(beeper, Core.perspectiveBridge);
            else if (input.vKey && !GameState.destructionSystemOn) BridgeProcessing.Go(beeper, Core.perspectiveOverview);
            else if (input.cKey) BridgeProcessing.Go(beeper, Core.perspectiveCargo);
            else if (input.eKey) BridgeProcessing.Go(beeper, Core.perspectiveEngineering);
        }
    }
}
