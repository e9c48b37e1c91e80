namespace Startron {
    /// <summary>
    /// The bridge's keys: r transmissions, v the overview (not while the self-destruct runs), c the
    /// cargo bay, e engineering and y the ready room.
    /// </summary>
    class BridgeProcessing {

        public static void Process(Input input, Beeper beeper) {
            if (GameState.keyLock || GameState.captainsLogOpen || GameState.transitionStage != 0) return;

            if (input.rKey) TransmissionsProcessing.Toggle(beeper);
            else if (input.vKey && !GameState.destructionSystemOn) Go(beeper, Core.perspectiveOverview);
            else if (input.cKey) Go(beeper, Core.perspectiveCargo);
            else if (input.eKey) Go(beeper, Core.perspectiveEngineering);
            else if (input.yKey) Go(beeper, Core.perspectiveReadyRoom);
        }

        /// <summary>
        /// Moves to another screen of the ship, staying where the ship is.
        /// </summary>
        public static void Go(Beeper beeper, byte perspective) {
            beeper.BeepAcknowledge();
            GameUtil.Transition(GameState.location, perspective);
        }
    }
}
