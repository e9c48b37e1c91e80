/*
 * Draws the credits splash: a colour 9 box spanning x - 7 to x + 8 with two credit lines centred
 * on x, where x comes from two shared splash positions.
 */
namespace Startron {

    class SplashRendering {

        public static void Draw () {

            short x;

            // While position 2 sits at the centre, position 1 is used only when it is right of
            // centre, so x never falls left of midScreenX.
            if (GameState.creditsSplashPosition2 == GameState.midScreenX) {
                if (GameState.creditsSplashPosition1 > GameState.midScreenX) {
                    x = GameState.creditsSplashPosition1;
                } else {
                    x = GameState.midScreenX;
                }
            } else {
                x = GameState.creditsSplashPosition2;
            }

            GeneralDrawUtil.DrawBox(9, x - 7, GameState.midScreenY - 2, x + 8, GameState.midScreenY + 2);
            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits1"), x, GameState.midScreenY - 1);
            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits2"), x, GameState.midScreenY);

        }
    }
}
