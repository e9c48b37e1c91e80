namespace Startron.Spacejack {
    // Temporary stand-in until issue 9 adds SpacejackProcessing.
    class SpacejackProcessing {
        public static void Process(Input input, Beeper beeper) {
        }

        public static void SetUp() {
        }
    }
}
