namespace Startron.MazeBase {
    // Temporary stand-in until issue 9's MazeBaseProcessing joins the build.
    class MazeBaseProcessing {
        public static void Process(Input input, Beeper beeper) {
        }
    }
}
