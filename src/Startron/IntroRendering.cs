namespace Startron {
    /// <summary>
    /// Draws the intro slide in view. Past the last slide (for the one frame before the processing
    /// moves on to the menu) nothing is drawn.
    /// </summary>
    class IntroRendering {

        public static void Draw() {
            if (GameState.introSlide < Resource.introSlides.Length) DrawSlide(Resource.introSlides[GameState.introSlide]);
        }

        /// <summary>
        /// Mode 0 shows image1, 1 alternates image1 and image2 with the flash, 2 steps through the
        /// three images with tileFrame, and 3 shows image1 on the left half and image2 on the
        /// right, either of which may be missing. The three lines of text go centred below.
        /// </summary>
        public static void DrawSlide(Slide slide) {
            int centreY = GameState.midScreenY - 6;
            switch (slide.mode) {
                case 0:
                    DrawCentredImage(slide.image1, GameState.midScreenX, centreY);
                    break;
                case 1:
                    DrawCentredImage(GameState.flash ? slide.image2 : slide.image1, GameState.midScreenX, centreY);
                    break;
                case 2:
                    DrawCentredImage(GameState.tileFrame == 0 ? slide.image1 : GameState.tileFrame == 1 ? slide.image2 : slide.image3, GameState.midScreenX, centreY);
                    break;
                case 3:
                    DrawCentredImage(slide.image1, GameState.halfMidScreenX, centreY);
                    DrawCentredImage(slide.image2, GameState.midScreenX + GameState.halfMidScreenX, centreY);
                    break;
            }
            GeneralDrawUtil.DrawCentreText(slide.topLine, GameState.midScreenX, GameState.midScreenY + 14);
            GeneralDrawUtil.DrawCentreText(slide.middleLine, GameState.midScreenX, GameState.midScreenY + 16);
            GeneralDrawUtil.DrawCentreText(slide.bottomLine, GameState.midScreenX, GameState.midScreenY + 18);
        }

        /// <summary>
        /// Images are two pixel rows to a cell, so an image h pixels high takes h / 2 rows.
        /// </summary>
        static void DrawCentredImage(short[,] image, int x, int y) {
            if (image != null) ImageDrawUtil.DrawImage(image, x - image.GetLength(0) / 2, y - image.GetLength(1) / 4);
        }
    }
}
