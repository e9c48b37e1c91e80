namespace Startron {
    /// <summary>
    /// The overview's keys: r transmissions, b the bridge, c the cargo bay and e engineering. The
    /// keys of the place itself are read by CosmosProcessing, SystemProcessing and BodyProcessing.
    /// </summary>
    class OverviewProcessing {

        public static void Process(Input input, Beeper beeper) {
            if (GameState.keyLock || GameState.captainsLogOpen || GameState.transitionStage != 0) return;

            if (input.rKey) TransmissionsProcessing.Toggle(beeper);
            else if (input.bKey) BridgeProcessing.Go(beeper, Core.perspectiveBridge);
            else if (input.cKey) BridgeProcessing.Go(beeper, Core.perspectiveCargo);
            else if (input.eKey) BridgeProcessing.Go(beeper, Core.perspectiveEngineering);
        }
    }
}
