/*
 * Draws only overlays for the overview screen, with no scene of its own. These are the right-hand
 * menu listing all six screens, including overview even while self-destruct is on, then the
 * transmission, message and warning banners.
 */
namespace Startron {
    class OverviewRendering {

        public static void Draw() {     
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, GameState.screenWidth - 16, GameState.screenHeight - 8, GameState.screenWidth, GameState.screenHeight);
            GeneralDrawUtil.DrawText(GameState.text.GetText("log"), GameState.screenWidth - 15, GameState.screenHeight - 7, '`');
            GeneralDrawUtil.DrawText(GameState.text.GetText("transmissions") + (GameState.flashTransmission ? "‼" : ""), GameState.screenWidth - 15, GameState.screenHeight - 6, 'r');
            GeneralDrawUtil.DrawText(GameState.text.GetText("bridge"), GameState.screenWidth - 15, GameState.screenHeight - 5, 'b');
            GeneralDrawUtil.DrawText(GameState.text.GetText("overview"), GameState.screenWidth - 15, GameState.screenHeight - 4, 'v');
            GeneralDrawUtil.DrawText(GameState.text.GetText("cargoBay"), GameState.screenWidth - 15, GameState.screenHeight - 3, 'c');
            GeneralDrawUtil.DrawText(GameState.text.GetText("engineering"), GameState.screenWidth - 15, GameState.screenHeight - 2, 'e');
            
            // The banner flashes until the latest transmission is seen. warning is drawn after
            // message at the same position, so it wins when both are set.
            if (GameState.GetLastTransmission() != null && !GameState.GetLastTransmission().seen) GeneralDrawUtil.DrawButton(GameState.flashTransmission ? GameState.text.GetText("incomingTransmission") : GameState.text.GetText("incomingTransmissionBlank"), GameState.actionInterfaceColour, GameState.midScreenX - 13, -1, 2, 'r');
            if (GameState.message != null) GeneralDrawUtil.DrawButton(GameState.message, 9, 18, GameState.screenHeight - 8);
            if (GameState.warning != null) GeneralDrawUtil.DrawButton(GameState.warning, 4, 18, GameState.screenHeight - 8);
        }
        
    }
}
