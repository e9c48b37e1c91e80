/*
 * Draws the ready room over the current system's backdrop: a two-shelf case for the sixteen
 * collectibles with ids 240 to 255, a blinking marker and name for the slot being looked at,
 * cobwebs and dust when none are owned, and the usual overlays. Draw paints the backdrop first,
 * then the scene, then the UI, so each layer covers the one before.
 */
namespace Startron {
    class ReadyroomRendering {
        public static void Draw() {
            SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
            DrawReadyroom();
            DrawUi();
        }

        static void DrawReadyroom() {
            // Set by the first loop and read by the second, so the two loops must stay in this
            // order.
            var haveAny = false;
            
            ImageDrawUtil.DrawScene(Resource.readyroomScene);

            // Slot i holds collectible i + 240, which stays within a byte for i up to 15. Slots 8
            // to 15 sit on the upper shelf at y 10 and x = 40 + 10*(i - 8); slots 0 to 7 sit on
            // the lower shelf at y 19 and x = 40 + 10*i. The marker blinks five columns right and
            // one row above, so slot 10 puts the item at (60, 10) and the marker at (65, 9).
            for (byte i = 0; i < 16; i++) {
                if (GameState.lookingAtCollectible == i && GameState.flash) {
                    if (i >= 8) GeneralDrawUtil.DrawCharacter(1, '▼', 45 + (i - 8) * 10, 9);
                    else GeneralDrawUtil.DrawCharacter(1, '▼', 45 + i * 10, 18);
                }
                if (AttributeUtil.Contains(GameState.collectibles, (byte)(i + 240))) {
                    haveAny = true;
                    if (i >= 8) ImageDrawUtil.DrawImage(Resource.items[i + 240], 40 + (i - 8) * 10, 10);
                    else ImageDrawUtil.DrawImage(Resource.items[i + 240], 40 + i * 10, 19);
                    if (GameState.lookingAtCollectible == i) GeneralDrawUtil.DrawButton(GameState.text.GetTileName((byte)(i + 240)), GameState.actionInterfaceColour, 40, 4);
                }
            }

            // With at least one collectible, an empty slot being looked at gets the noCollectible
            // label. With none, cobwebs go where i % 6 == 2, which is slots 2, 8 and 14, and every
            // other slot is labelled dust.
            for (byte i = 0; i < 16; i++) {
                if (haveAny) {
                    if (!AttributeUtil.Contains(GameState.collectibles, (byte)(i + 240)) && GameState.lookingAtCollectible == i) {
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("noCollectible"), GameState.actionInterfaceColour, 40, 4);
                    }
                }
                else {
                    if (i % 6 == 2) {
                        if (i >= 8) ImageDrawUtil.DrawImage(Resource.cobweb, 40 + (i - 8) * 10, 10);
                        else ImageDrawUtil.DrawImage(Resource.cobweb, 40 + i * 10, 19);
                    }
                    if (GameState.lookingAtCollectible == i) GeneralDrawUtil.DrawButton(GameState.text.GetText(i % 6 == 2 ? "cobweb" : "dust"), GameState.actionInterfaceColour, 40, 4);
                }
            }

            // A colour-4 box at fixed coordinates blinks while the countdown runs.
            if (GameState.destructionSystemOn && GameState.destructionCountdown > 0 && GameState.flash) {
                GeneralDrawUtil.DrawBox(4, 110, 35, 112, 37);
            }
        }

        static void DrawUi() {
            // This left box is one row shorter than on the other screens, because it holds only
            // the music and quit entries.
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, 0, GameState.screenHeight - 4, 16, GameState.screenHeight);
            if (ProgramUtil.isWindows) GeneralDrawUtil.DrawText(GameState.text.GetText("music"), 1, GameState.screenHeight - 3, 'm');
            GeneralDrawUtil.DrawText(GameState.text.GetText("quit"), 1, GameState.screenHeight - 2, 'q');

            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, GameState.screenWidth - 16, GameState.screenHeight - 8, GameState.screenWidth, GameState.screenHeight);
            GeneralDrawUtil.DrawText(GameState.text.GetText("log"), GameState.screenWidth - 15, GameState.screenHeight - 7, '`');
            GeneralDrawUtil.DrawText(GameState.text.GetText("transmissions") + (GameState.flashTransmission ? "‼" : ""), GameState.screenWidth - 15, GameState.screenHeight - 6, 'r');
            GeneralDrawUtil.DrawText(GameState.text.GetText("bridge"), GameState.screenWidth - 15, GameState.screenHeight - 5, 'b');
            if (!GameState.destructionSystemOn) GeneralDrawUtil.DrawText(GameState.text.GetText("overview"), GameState.screenWidth - 15, GameState.screenHeight - 4, 'v');
            GeneralDrawUtil.DrawText(GameState.text.GetText("cargoBay"), GameState.screenWidth - 15, GameState.screenHeight - 3, 'c');
            GeneralDrawUtil.DrawText(GameState.text.GetText("engineering"), GameState.screenWidth - 15, GameState.screenHeight - 2, 'e');

            // The shelf-select hint box sits beside the left box, in the action colour.
            GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, 18, GameState.screenHeight - 3, 34, GameState.screenHeight);
            GeneralDrawUtil.DrawText(GameState.text.GetText("shelfSelect"), 19, GameState.screenHeight - 2);
            
            if (GameState.GetLastTransmission() != null && !GameState.GetLastTransmission().seen) GeneralDrawUtil.DrawButton(GameState.flashTransmission ? GameState.text.GetText("incomingTransmission") : GameState.text.GetText("incomingTransmissionBlank"), GameState.actionInterfaceColour, GameState.midScreenX - 13, -1, 2, 'r');
            if (GameState.message != null) GeneralDrawUtil.DrawButton(GameState.message, 9, 18, GameState.screenHeight - 8);
            if (GameState.warning != null) GeneralDrawUtil.DrawButton(GameState.warning, 4, 18, GameState.screenHeight - 8);
        }
    }
}
