namespace Startron {
    /// <summary>
    /// Draws the cutscene slide in view, as the intro draws its slides.
    /// </summary>
    class CutsceneRendering {

        public static void Draw() {
            if (GameState.cutsceneSlide < Resource.cutsceneSlides.Length) IntroRendering.DrawSlide(Resource.cutsceneSlides[GameState.cutsceneSlide]);
        }
    }
}
