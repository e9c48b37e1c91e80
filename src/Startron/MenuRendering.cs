/*
 * Draws the title screen each frame from shared GameState. The backdrop is always drawn first,
 * then, according to menuMode, either the planet with clouds and the main menu, the credits panel,
 * or the planet with the options panel. The planet is drawn from its entity's tile map with a lit
 * band worked out from the entity's angle, and the clouds use the same band test. Main menu
 * buttons read WriteUtil's save and generation task status and are greyed while work is running.
 * Later draws paint over earlier ones, so call order sets what is on top.
 */
using System.Threading.Tasks;

namespace Startron {

    class MenuRendering {

        /// <summary>
        /// Offset of the dev-mode canvas from the screen's top-left corner. The frame is drawn one
        /// cell outside it, so it spans columns 23 to 57 and rows 11 to 45.
        /// </summary>
        const int DRAW_PAD_X = 24;
        const int DRAW_PAD_Y = 12;

        /// <summary>
        /// The backdrop goes first in every mode so the mode's content overlays it. A menuMode
        /// other than 0, 1 or 2 leaves only the backdrop.
        /// </summary>
        public static void Draw () {

            SpaceDrawUtil.DrawBackdrop(GameState.menuSystem, GameState.menuPlanet);

            switch (GameState.menuMode) {
                case 0: // Regular menu
                    DrawPlanet(GameState.menuPlanet);
                    DrawClouds(GameState.menuPlanet);
                    DrawMainMenu();
                    break;
                case 1: // Credits
                    DrawCredits();
                    break;
                case 2: // Options
                    DrawPlanet(GameState.menuPlanet);
                    DrawClouds(GameState.menuPlanet);
                    DrawOptionsMenu();
                    break;
            }
        }

        /// <summary>
        /// Draws the left 128 of the map's 256 columns, in 64 rows, each at its position scaled by
        /// menuZoom. Every tile is passed a lit flag from the angle band. Road and wire tiles also
        /// get their four neighbour connections.
        /// </summary>
        static void DrawPlanet (Entity entity) {

            // size is the full map width in columns.
            int size = 256;
            // Number of rows in the ground layer. It is also the offset from a ground row to its
            // overlay row.
            int layerHeight = 64;
            // Only half the map width is drawn, but the lit test still works over the full 256
            // columns.
            int columnsDrawn = 128;

            // The defaults are reset on every call so that a planet that is not type 3, or has a
            // subType above 4, does not keep the colours from an earlier call.
            GameState.litGroundColour = 7;
            GameState.darkGroundColour = 8;

            int xStart = GameState.midScreenX - 6;
            int yStart = GameState.midScreenY;

            // A and B bound a half-turn band of columns. At angle 0, A = 270/360*256 = 192 and B =
            // 450/360*256 = 320, so columns 193 to 255 and, through x < 320 - 256, columns 0 to 63
            // are lit. At angle 300, A = -30/360*256 = -21 after truncation and B = 106, so
            // columns 0 to 105 and, through x > 256 - 21, columns 236 to 255 are lit.
            int littleAngleA = (int)((360 - entity.angle - 90f) / 360f * size);
            int littleAngleB = (int)((360 - entity.angle + 90f) / 360f * size);

            if (entity.type == 3) {

                switch (entity.subType) {
                    case 0:
                        GameState.litGroundColour = 12;
                        GameState.darkGroundColour = 4;
                        break;
                    case 1:
                        GameState.litGroundColour = 14;
                        GameState.darkGroundColour = 6;
                        break;
                    case 2:
                        GameState.litGroundColour = 13;
                        GameState.darkGroundColour = 5;
                        break;
                    case 3:
                        GameState.litGroundColour = 7;
                        GameState.darkGroundColour = 8;
                        break;
                    case 4:
                        GameState.litGroundColour = 7;
                        GameState.darkGroundColour = 14;
                        break;
                }

                // The atmosphere is centred 64 columns and 32 rows past the planet origin, which
                // is the middle of the 128 by 64 drawn area. It is 62 by 68 units before zoom, and
                // all values are scaled by menuZoom.
                SpaceDrawUtil.DrawAtmosphere(9, (int)((xStart + 64) * GameState.menuZoom), (int)((yStart + 32) * GameState.menuZoom),
                    (int)(31 * 2f * GameState.menuZoom), (int)(34 * 2f * GameState.menuZoom));
            }

            for (int x = 0; x < columnsDrawn; x++) {

                // Only the ground rows are looped over; each overlay cell is read as y +
                // layerHeight inside the loop.
                for (int y = 0; y < layerHeight; y++) {

                    // Rows 0 to layerHeight - 1 hold the ground layer and rows layerHeight to
                    // 2 * layerHeight - 1 hold an overlay for the same cell, so the map must be at
                    // least 2 * layerHeight rows tall.
                    byte type = entity.map[x, y];

                    if (type >= 184 && type <= 195) {
                        // Tiles 184 to 195 join to neighbours that connect as road, 196 to 203 to
                        // neighbours that connect as wire. Each side is checked on both the ground
                        // tile and the overlay tile layerHeight rows below it. The y and x bounds
                        // checks short-circuit, so an edge tile never reads off the map.
                        SpaceDrawUtil.DrawConnector(entity.map[x, y], (int)((xStart + x) * GameState.menuZoom), (int)((yStart + y) * GameState.menuZoom), x, y, (x > littleAngleA && x < littleAngleB) || x > size + littleAngleA || x < littleAngleB - size,
                                                    y > 0 && (TileUtil.ConnectsRoad(entity.map[x, y - 1]) || TileUtil.ConnectsRoad(entity.map[x, y + layerHeight - 1])),
                                                    x < size - 1 && (TileUtil.ConnectsRoad(entity.map[x + 1, y]) || TileUtil.ConnectsRoad(entity.map[x + 1, y + layerHeight])),
                                                    y < layerHeight - 1 && (TileUtil.ConnectsRoad(entity.map[x, y + 1]) || TileUtil.ConnectsRoad(entity.map[x, y + layerHeight + 1])),
                                                    x > 0 && (TileUtil.ConnectsRoad(entity.map[x - 1, y]) || TileUtil.ConnectsRoad(entity.map[x - 1, y + layerHeight])));
                    } else if (type >= 196 && type <= 203) {
                        // Same as the road case, but neighbours are tested with ConnectsWire.
                        SpaceDrawUtil.DrawConnector(entity.map[x, y], (int)((xStart + x) * GameState.menuZoom), (int)((yStart + y) * GameState.menuZoom), x, y, (x > littleAngleA && x < littleAngleB) || x > size + littleAngleA || x < littleAngleB - size,
                                                    y > 0 && (TileUtil.ConnectsWire(entity.map[x, y - 1]) || TileUtil.ConnectsWire(entity.map[x, y + layerHeight - 1])),
                                                    x < size - 1 && (TileUtil.ConnectsWire(entity.map[x + 1, y]) || TileUtil.ConnectsWire(entity.map[x + 1, y + layerHeight])),
                                                    y < layerHeight - 1 && (TileUtil.ConnectsWire(entity.map[x, y + 1]) || TileUtil.ConnectsWire(entity.map[x, y + layerHeight + 1])),
                                                    x > 0 && (TileUtil.ConnectsWire(entity.map[x - 1, y]) || TileUtil.ConnectsWire(entity.map[x - 1, y + layerHeight])));
                    } else {
                        // The lit test also counts x > size + A and x < B - size, so the lit
                        // band wraps around column 0 of the 256-wide map.
                        SpaceDrawUtil.DrawTile(entity.map[x, y], (int)((xStart + x) * GameState.menuZoom), (int)((yStart + y) * GameState.menuZoom), (x > littleAngleA && x < littleAngleB) || x > size + littleAngleA || x < littleAngleB - size);
                    }

                    // The overlay is drawn after the ground tile at the same screen cell, so it
                    // paints over it. Overlay values 0 and 15 are not drawn.
                    if (entity.map[x, y + layerHeight] != 15 && entity.map[x, y + layerHeight] != 0) {
                        SpaceDrawUtil.DrawTile(entity.map[x, y + layerHeight], (int)((xStart + x) * GameState.menuZoom), (int)((yStart + y) * GameState.menuZoom), (x > littleAngleA && x < littleAngleB) || x > size + littleAngleA || x < littleAngleB - size);
                    }
                }
            }
        }

        /// <summary>
        /// Colours each cloud 15 when it falls in the planet's lit band and 8 otherwise, using the
        /// same A and B formula as DrawPlanet with 256 written out. The band test uses cloud.x - 4,
        /// while the cloud is drawn at cloud.x + 54, scaled by zoom. Big clouds use a full block
        /// and the others a small square.
        /// </summary>
        static void DrawClouds (Entity entity) {

            int littleAngleA = (int)((360 - entity.angle - 90f) / 360f * 256f);
            int littleAngleB = (int)((360 - entity.angle + 90f) / 360f * 256f);

            foreach (Cloud cloud in GameState.clouds) {
                // Empty slots in the clouds array are skipped.
                if (cloud != null) {

                    int xp = cloud.x - 4;

                    GeneralDrawUtil.DrawCharacter((xp > littleAngleA && xp < littleAngleB) || xp > 256 + littleAngleA || xp < littleAngleB - 256 ? (short)15 : (short)8,
                                                  cloud.big ? '█' : '■', (int)((cloud.x + 64 - 10) * GameState.menuZoom), (int)((cloud.y + 32 - 2) * GameState.menuZoom));
                }
            }
        }

        /// <summary>
        /// Draws the title, the credits line, the version text, the buttons, status labels and
        /// optional overlays. The buttons' state depends on whether a cosmos exists and whether
        /// saving or generation is running.
        /// </summary>
        static void DrawMainMenu () {

            // Four title images sit 16 columns apart, starting 32 left of the screen centre, all
            // on the menuTitlePosition row.
            ImageDrawUtil.DrawImage(Resource.title1, GameState.midScreenX - 32, (int)GameState.menuTitlePosition);
            ImageDrawUtil.DrawImage(Resource.title2, GameState.midScreenX - 16, (int)GameState.menuTitlePosition);
            ImageDrawUtil.DrawImage(Resource.title3, GameState.midScreenX, (int)GameState.menuTitlePosition);
            ImageDrawUtil.DrawImage(Resource.title4, GameState.midScreenX + 16, (int)GameState.menuTitlePosition);

            // Draw the lovely credits tip!
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("credits1") + " " + GameState.text.GetText("credits2"), GameState.screenWidth - 1, GameState.screenHeight - 1);
            // Centring uses integer division. A 7-letter label starts at midScreenX - 3 - 4, that
            // is, midScreenX - 7.
            GeneralDrawUtil.DrawButton(GameState.text.GetText("credits"), GameState.neutralInterfaceColour, GameState.midScreenX - GameState.text.GetText("credits").Length / 2 - 4, GameState.screenHeight - 2, 2, 'c');
            GeneralDrawUtil.DrawText("v0.84", 0, GameState.screenHeight - 1);

            if (GameState.cosmosReadout != null && GameState.cosmosReadout.Length > 0) {
                // The readout is drawn only when it is non-null and non-empty, as a multiline
                // button from the left edge at mid-screen height.
                GeneralDrawUtil.DrawMultilineButton(GameState.cosmosReadout, GameState.actionInterfaceColour, 0, GameState.midScreenY, 2);
            }

            // Harder to get help text.
            if (GameState.squished) {
                GeneralDrawUtil.DrawCentreText(GameState.text.GetText("squishedHelp1"), GameState.midScreenX, GameState.screenHeight - 4);
                GeneralDrawUtil.DrawCentreText(GameState.text.GetText("squishedHelp2"), GameState.midScreenX, GameState.screenHeight - 3);
            }

            // Draw the buttons!
            if (GameState.savingTick != 0 || WriteUtil.saveThread.Status == TaskStatus.Running) {

                // While savingTick is non-zero or the save task is running, Regenerate is drawn in
                // colour 8 with no key character. Play keeps the action colour and its 'p' key
                // only if a cosmos exists.
                if (GameState.cosmosExists) {
                    GeneralDrawUtil.DrawButton(GameState.text.GetText("regenerate"), 8, 1, GameState.screenHeight + (int)GameState.menuButtonPosition, 4);
                    GeneralDrawUtil.DrawButton(GameState.text.GetText("play"), GameState.actionInterfaceColour, 36, GameState.screenHeight + (int)GameState.menuButtonPosition, 4, 'p');
                } else {
                    GeneralDrawUtil.DrawButton(GameState.text.GetText("regenerate"), 8, 1, GameState.screenHeight + (int)GameState.menuButtonPosition, 4);
                    GeneralDrawUtil.DrawButton(GameState.text.GetText("play"), 8, 36, GameState.screenHeight + (int)GameState.menuButtonPosition, 4);
                }

            } else if (GameState.cosmosExists) {

                GeneralDrawUtil.DrawButton(GameState.text.GetText("regenerate"), GameState.neutralInterfaceColour, 1, GameState.screenHeight + (int)GameState.menuButtonPosition, 4, 'g');
                GeneralDrawUtil.DrawButton(GameState.text.GetText("play"), GameState.actionInterfaceColour, 36, GameState.screenHeight + (int)GameState.menuButtonPosition, 4, 'p');

            } else {

                // With no cosmos and nothing busy, New Game takes Regenerate's slot and its 'g'
                // key, and no Play button is shown.
                GeneralDrawUtil.DrawButton(GameState.text.GetText("newGame"), GameState.actionInterfaceColour, 1, GameState.screenHeight + (int)GameState.menuButtonPosition, 4, 'g');

            }

            // Quit is drawn in colour 8 without its 'q' key while the save task runs, and in
            // colour 12 with the key otherwise. In both cases it is right-aligned at screenWidth -
            // length - 11.
            if (WriteUtil.saveThread.Status == TaskStatus.Running) {

                GeneralDrawUtil.DrawButton(GameState.text.GetText("quit"), 8, GameState.screenWidth - GameState.text.GetText("quit").Length - 11, GameState.screenHeight + (int)GameState.menuButtonPosition, 4);

            } else {

                GeneralDrawUtil.DrawButton(GameState.text.GetText("quit"), 12, GameState.screenWidth - GameState.text.GetText("quit").Length - 11, GameState.screenHeight + (int)GameState.menuButtonPosition, 4, 'q');

            }

            GeneralDrawUtil.DrawButton(GameState.text.GetText("options"), GameState.neutralInterfaceColour, GameState.midScreenX - GameState.text.GetText("options").Length / 2 - 4, GameState.screenHeight + (int)GameState.menuButtonPosition, 4, 'o');

            // If both tasks are running, the generating label wins. Both labels use the same
            // corner spot.
            if (WriteUtil.generationThread.Status == TaskStatus.Running) {
                GeneralDrawUtil.DrawButton(GameState.text.GetText("generating"), GameState.actionInterfaceColour, 1, 1, 4);
            } else if (WriteUtil.saveThread.Status == TaskStatus.Running) {
                GeneralDrawUtil.DrawButton(GameState.text.GetText("saving"), GameState.actionInterfaceColour, 1, 1, 4);
            }

            // Dev mode time!
            if (GameState.devMode) {

                // In dev mode, a 32 by 32 paint canvas of GameState.picture is drawn in a white
                // frame, with a colour marker and a cursor.
                ImageDrawUtil.DrawColourTest();

                // Paint box.
                GeneralDrawUtil.DrawBox(15, DRAW_PAD_X - 1, DRAW_PAD_Y - 1, DRAW_PAD_X + 33, DRAW_PAD_Y + 33);

                // Canvas.
                for (int x = 0; x < 32; x++) {
                    for (int y = 0; y < 32; y++) {
                        // The cell value is passed for both colour arguments, so each block is one
                        // solid colour.
                        GeneralDrawUtil.DrawCharacter(GameState.picture[x, y], GameState.picture[x, y], '█', DRAW_PAD_X + x, DRAW_PAD_Y + y);
                    }
                }

                // Draw cursors.
                GeneralDrawUtil.DrawCharacter(4, 0, '→', 0, 10 + GameState.drawColour);
                // The arrow on column 0 marks the chosen colour, at row 10 + drawColour;
                // drawColour 3 puts it on row 13. When flash is set the cursor takes 15 minus the
                // cell's value, so it stands out against that cell; otherwise it shows drawColour.
                GeneralDrawUtil.DrawCharacter(GameState.flash ? (short)(15 - GameState.picture[GameState.cursorX, GameState.cursorY]) : GameState.drawColour, '►', DRAW_PAD_X + GameState.cursorX, DRAW_PAD_Y + GameState.cursorY);

            }

            // Item list if you're being tested.
            if (GameState.itemMode) {
                // m counts only non-null items, so gaps in the array leave no gaps on screen.
                // Items are laid 7 per row, 16 columns wide and 6 rows tall; m = 9 is at x 32, y
                // 6.
                int m = 0;
                for (int i = 0; i < Resource.items.Length; i++) {
                    if (Resource.items[i] != null) {
                        ImageDrawUtil.DrawImage(Resource.items[i], 16 * (m % 7), 6 * (m / 7));
                        m++;
                    }
                }
            }

            // Draw the message
            if (GameState.message != null) {
                GeneralDrawUtil.DrawButton(GameState.message, 9, 1, 5, 4);
            }

            // The warning shares the message's position and is drawn after it, so it covers the
            // message when both are set.
            if (GameState.warning != null) {
                GeneralDrawUtil.DrawButton(GameState.warning, 4, 1, 5, 4);
            }
        }

        /// <summary>
        /// Draws the credits panel: a box from the title row down 21 rows, centred text lines at
        /// fixed offsets, and the title images drawn last so they sit over the box's top edge.
        /// </summary>
        static void DrawCredits () {

            GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, GameState.halfMidScreenX, (int)GameState.menuTitlePosition, GameState.screenWidth - GameState.halfMidScreenX, (int)GameState.menuTitlePosition + 21);

            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits3"), GameState.midScreenX, (int)GameState.menuTitlePosition + 7);
            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits4"), GameState.midScreenX, (int)GameState.menuTitlePosition + 8);
            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits5"), GameState.midScreenX, (int)GameState.menuTitlePosition + 9);

            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits6"), GameState.midScreenX, (int)GameState.menuTitlePosition + 11);
            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits7"), GameState.midScreenX, (int)GameState.menuTitlePosition + 13);
            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits8"), GameState.midScreenX, (int)GameState.menuTitlePosition + 14);

            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits9"), GameState.midScreenX, (int)GameState.menuTitlePosition + 16);
            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits10"), GameState.midScreenX, (int)GameState.menuTitlePosition + 17);

            GeneralDrawUtil.DrawCentreText(GameState.text.GetText("credits11"), GameState.midScreenX, (int)GameState.menuTitlePosition + 19);

            ImageDrawUtil.DrawImage(Resource.title1, GameState.midScreenX - 32, (int)GameState.menuTitlePosition);
            ImageDrawUtil.DrawImage(Resource.title2, GameState.midScreenX - 16, (int)GameState.menuTitlePosition);
            ImageDrawUtil.DrawImage(Resource.title3, GameState.midScreenX, (int)GameState.menuTitlePosition);
            ImageDrawUtil.DrawImage(Resource.title4, GameState.midScreenX + 16, (int)GameState.menuTitlePosition);

            GeneralDrawUtil.DrawRightText(GameState.text.GetText("credits1") + " " + GameState.text.GetText("credits2"), GameState.screenWidth - 1, GameState.screenHeight - 1);
            GeneralDrawUtil.DrawButton(GameState.text.GetText("credits"), GameState.neutralInterfaceColour, GameState.midScreenX - GameState.text.GetText("credits").Length / 2 - 4, GameState.screenHeight - 2, 2, 'c');
            GeneralDrawUtil.DrawText("v0.84", 0, GameState.screenHeight - 1);

        }

        /// <summary>
        /// Lists the platform's options as right-aligned labels with their current values to the
        /// right. It marks the chosen row with an arrow and shows sample text when the neutral
        /// colour row is selected.
        /// </summary>
        static void DrawOptionsMenu () {

            GeneralDrawUtil.DrawRightText(GameState.text.GetText("credits1") + " " + GameState.text.GetText("credits2"), GameState.screenWidth - 1, GameState.screenHeight - 1);
            GeneralDrawUtil.DrawText("v0.84", 0, GameState.screenHeight - 1);

            GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, GameState.halfMidScreenX, GameState.midScreenY - 10, GameState.screenWidth - GameState.halfMidScreenX, GameState.midScreenY + 10);
            GeneralDrawUtil.DrawText(GameState.text.GetText("options"), GameState.halfMidScreenX + 1, GameState.midScreenY - 9, 'o');

            // i is a byte that advances with o. Row y is midScreenY + 2i - 8, so rows are two
            // apart starting 8 above centre; i = 3 lands at midScreenY - 2.
            byte i = 0;
            byte neutralInterfaceColourPosition = 0;

            // The arrow placement below picks the list in the same way, so the two choices must
            // stay in step.
            string[] gameOptions = ProgramUtil.isWindows ? Constant.WINDOWS_OPTIONS : Constant.LINUX_OPTIONS;

            for (int o = 0; o < gameOptions.Length; i++, o++) {

                string optionName = gameOptions[o];

                GeneralDrawUtil.DrawRightText(GameState.text.GetText(optionName), GameState.midScreenX - 1, GameState.midScreenY + i * 2 - 8);

                switch (optionName) {
                    case "language":
                        GeneralDrawUtil.DrawText(GameState.text.GetText(GameState.language), GameState.midScreenX + 3, GameState.midScreenY + i * 2 - 8);
                        break;
                    case "autosave":
                        // Autosave shows "on" only above 10000; exactly 10000 reads "off".
                        GeneralDrawUtil.DrawText(GameState.text.GetText(GameState.autosaveInterval > 10000 ? "on" : "off"), GameState.midScreenX + 3, GameState.midScreenY + i * 2 - 8);
                        break;
                    case "obfuscateSave":
                        GeneralDrawUtil.DrawText(GameState.text.GetText(GameState.obfuscatePlayerData ? "on" : "off"), GameState.midScreenX + 3, GameState.midScreenY + i * 2 - 8);
                        break;
                    case "transitionCinematics":
                        GeneralDrawUtil.DrawText(GameState.text.GetText(GameState.transitionCinematics ? "on" : "off"), GameState.midScreenX + 3, GameState.midScreenY + i * 2 - 8);
                        break;
                    case "interfaceBeep":
                        GeneralDrawUtil.DrawText(GameState.text.GetText(GameState.beeperOn ? "on" : "off"), GameState.midScreenX + 3, GameState.midScreenY + i * 2 - 8);
                        break;
                    case "linuxWindowRefresh":
                        GeneralDrawUtil.DrawText(GameState.text.GetText(GameState.refreshLinuxTerminalOnDraw ? "on" : "off"), GameState.midScreenX + 3, GameState.midScreenY + i * 2 - 8);
                        break;
                    case "neutralInterfaceColour":
                        GeneralDrawUtil.DrawText(GameState.text.GetColourName(GameState.neutralInterfaceColour), GameState.midScreenX + 3, GameState.midScreenY + i * 2 - 8);
                        neutralInterfaceColourPosition = i;
                        break;
                    case "actionInterfaceColour":
                        GeneralDrawUtil.DrawText(GameState.text.GetColourName(GameState.actionInterfaceColour), GameState.midScreenX + 3, GameState.midScreenY + i * 2 - 8);
                        break;
                }
            }

            // The sample text is drawn at the box's right edge on the neutral colour row, in that
            // colour, only while that row is selected.
            if (GameState.optionsChoice == neutralInterfaceColourPosition) {
                GeneralDrawUtil.DrawButton(GameState.text.GetText("sampleText"), GameState.neutralInterfaceColour, GameState.screenWidth - GameState.halfMidScreenX, GameState.midScreenY + neutralInterfaceColourPosition * 2 - 8);
            }

            // The arrow is moved left by the selected label's length so it sits before the
            // right-aligned label. optionsChoice must be a valid index into the same option list.
            GeneralDrawUtil.DrawCharacter(4, '→', GameState.midScreenX - 2 - GameState.text.GetText((ProgramUtil.isWindows ? Constant.WINDOWS_OPTIONS : Constant.LINUX_OPTIONS)[GameState.optionsChoice]).Length, GameState.midScreenY + GameState.optionsChoice * 2 - 8);

            GeneralDrawUtil.DrawText(GameState.text.GetText("optionsSelect"), GameState.halfMidScreenX + 1, GameState.midScreenY + 8);
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("leave"), GameState.screenWidth - GameState.halfMidScreenX - 2, GameState.midScreenY + 8, 'l');

            // Draw the message
            if (GameState.message != null) {
                GeneralDrawUtil.DrawButton(GameState.message, 9, 1, 5, 4);
            }

            // The warning is drawn after the message at the same spot, so it covers the message
            // when both are set.
            if (GameState.warning != null) {
                GeneralDrawUtil.DrawButton(GameState.warning, 4, 1, 5, 4);
            }

        }

    }
}
