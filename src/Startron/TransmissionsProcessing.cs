namespace Startron {
    /// <summary>
    /// Runs while the transmissions panel is open: - and + scroll through the transmissions, and
    /// the one in view counts as seen. The screens open and close the panel with r through Toggle.
    /// </summary>
    class TransmissionsProcessing {

        public static void Process(Input input, Beeper beeper) {
            if (GameState.transmissions == null || GameState.transmissions.Count == 0) return;

            if (!GameState.keyLock && !GameState.captainsLogOpen) {
                if (input.minusKey && GameState.viewingTransmission > 0) {
                    beeper.BeepMessage();
                    GameState.viewingTransmission--;
                }
                else if (input.plusKey && GameState.viewingTransmission < GameState.transmissions.Count - 1) {
                    beeper.BeepMessage();
                    GameState.viewingTransmission++;
                }
            }

            if (GameState.viewingTransmission >= GameState.transmissions.Count) GameState.viewingTransmission = GameState.transmissions.Count - 1;
            GameState.transmissions[GameState.viewingTransmission].seen = true;
        }

        /// <summary>
        /// Opens the panel on the newest transmission, closing the log (and keeping its line, as
        /// closing it with ` does), or closes the panel.
        /// </summary>
        public static void Toggle(Beeper beeper) {
            beeper.BeepMessage();
            if (!GameState.transmissionsOpen) {
                if (GameState.captainsLogOpen) {
                    GameState.captainsLog[GameState.captainsLogLine] = GameState.typedString;
                    GameState.captainsLogOpen = false;
                }
                if (GameState.transmissions != null && GameState.transmissions.Count > 0) GameState.viewingTransmission = GameState.transmissions.Count - 1;
            }
            GameState.transmissionsOpen = !GameState.transmissionsOpen;
        }
    }
}
