namespace Startron {
    /// <summary>
    /// Draws the captain's log over the screen: sixteen lines, with the line being edited shown
    /// from typedString and a cursor that blinks with the shared flash.
    /// </summary>
    class CaptainsLogRendering {

        public static void Draw() {
            GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, 1, 10, 67, 31);
            GeneralDrawUtil.DrawText(GameState.text.GetText("log"), 2, 11, '`');
            GeneralDrawUtil.DrawBox(0, 2, 12, 66, 29);
            for (int i = 0; i < 16; i++) {
                string line = i == GameState.captainsLogLine ? GameState.typedString + (GameState.flash ? "_" : "") : GameState.captainsLog[i];
                GeneralDrawUtil.DrawText(line ?? "", 4, 13 + i);
            }
            GeneralDrawUtil.DrawCharacter(4, '→', 3, 13 + GameState.captainsLogLine);
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("logKeys"), 66, 29);
        }
    }
}
