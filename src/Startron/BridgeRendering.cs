/*
 * Paints the bridge view for one frame by drawing layers in order, so each later call covers the
 * cells of the earlier ones. The layers are the space backdrop of the current system and entity,
 * the bridge scene image on top of it, the self-destruct countdown, two hotkey menus, and finally
 * the transmission banner, message and warning. All positions come from the shared GameState
 * screen sizes, so the layout follows the console size.
 */
namespace Startron {
    /// <summary>
    /// Draws the bridge over the current space backdrop, with the self-destruct countdown while it
    /// runs and the hotkey menus.
    /// </summary>
    class BridgeRendering {

        public static void Draw() {
            // The backdrop must come first: the scene image is drawn over it and only covers the
            // cells it fills.
            SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
            ImageDrawUtil.DrawScene(Resource.bridgeScene);

            // The countdown shows only while both hold, so a countdown of 0 is never drawn even
            // with the system on.
            if (GameState.destructionSystemOn && GameState.destructionCountdown > 0) {
                // Two nested boxes make a frame, an outer colour-4 box and an inner colour-0 box
                // inset one cell. With midScreenX 60 the outer box spans x 55 to 65 and the inner
                // one 56 to 64.
                GeneralDrawUtil.DrawBox(4, GameState.midScreenX - 5, 2, GameState.midScreenX + 5, 7);
                GeneralDrawUtil.DrawBox(0, GameState.midScreenX - 4, 3, GameState.midScreenX + 4, 6);
                GeneralDrawUtil.DrawCentreText("T - " + GameState.destructionCountdown, GameState.midScreenX, 4);
            }

            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, 0, GameState.screenHeight - 4, 16, GameState.screenHeight);
            // The music hotkey is offered on Windows only; quit is listed on every platform.
            if (ProgramUtil.isWindows) GeneralDrawUtil.DrawText(GameState.text.GetText("music"), 1, GameState.screenHeight - 3, 'm');
            GeneralDrawUtil.DrawText(GameState.text.GetText("quit"), 1, GameState.screenHeight - 2, 'q');

            // The bridge's own row holds the ready room, which only the bridge leads to.
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, GameState.screenWidth - 16, GameState.screenHeight - 8, GameState.screenWidth, GameState.screenHeight);
            GeneralDrawUtil.DrawText(GameState.text.GetText("log"), GameState.screenWidth - 15, GameState.screenHeight - 7, '`');
            // While flashTransmission is set, a double exclamation mark is appended to the
            // transmissions entry.
            GeneralDrawUtil.DrawText(GameState.text.GetText("transmissions") + (GameState.flashTransmission ? "‼" : ""), GameState.screenWidth - 15, GameState.screenHeight - 6, 'r');
            GeneralDrawUtil.DrawText(GameState.text.GetText("readyRoom"), GameState.screenWidth - 15, GameState.screenHeight - 5, 'y');
            // The overview entry is hidden while the destruction system is on, which leaves its
            // row blank.
            if (!GameState.destructionSystemOn) GeneralDrawUtil.DrawText(GameState.text.GetText("overview"), GameState.screenWidth - 15, GameState.screenHeight - 4, 'v');
            GeneralDrawUtil.DrawText(GameState.text.GetText("cargoBay"), GameState.screenWidth - 15, GameState.screenHeight - 3, 'c');
            GeneralDrawUtil.DrawText(GameState.text.GetText("engineering"), GameState.screenWidth - 15, GameState.screenHeight - 2, 'e');

            // The banner appears only when a last transmission exists and is unseen, and it
            // alternates between two texts as flashTransmission toggles.
            if (GameState.GetLastTransmission() != null && !GameState.GetLastTransmission().seen) GeneralDrawUtil.DrawButton(GameState.flashTransmission ? GameState.text.GetText("incomingTransmission") : GameState.text.GetText("incomingTransmissionBlank"), GameState.actionInterfaceColour, GameState.midScreenX - 13, -1, 2, 'r');
            if (GameState.message != null) GeneralDrawUtil.DrawButton(GameState.message, 9, 18, GameState.screenHeight - 8);
            // The warning is drawn after the message at the same spot, so it covers the message
            // where the two overlap.
            if (GameState.warning != null) GeneralDrawUtil.DrawButton(GameState.warning, 4, 18, GameState.screenHeight - 8);
        }
    }
}
