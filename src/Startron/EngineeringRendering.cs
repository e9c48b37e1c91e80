/*
 * Draws the engineering screen from GameState: a centred panel listing fitted add-ons and damage
 * reports, the repair cost of the selected damage, a petroop gauge with upgrade and conversion
 * offers, and a self-destruct countdown, followed by the navigation and message overlays. All
 * panel positions are offsets from the screen midpoint, and separators at midY - 2, + 4, + 8 and +
 * 13 split the panel into bands of fixed height. damageChoice picks the damage row that gets the
 * arrow, the repair cost and the repair key.
 */
namespace Startron {
    class EngineeringRendering {

        public static void Draw() {   
            DrawEngineering();
            DrawUi();
        }

        static void DrawEngineering() {
            ImageDrawUtil.DrawScene(Resource.engineeringScene);

            // The panel spans midX - 20 to midX + 20 and rows midY - 10 to midY + 19, and text
            // starts one column inside it at midX - 19.
            GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, GameState.midScreenX - 20, GameState.midScreenY - 10, GameState.midScreenX + 20, GameState.midScreenY + 19);
            GeneralDrawUtil.DrawText(GameState.text.GetText("engineering"), GameState.midScreenX - 19, GameState.midScreenY - 9);
            GeneralDrawUtil.DrawLine(15, GameState.midScreenX - 19, GameState.midScreenY - 8, GameState.midScreenX + 19, GameState.midScreenY - 8);

            GeneralDrawUtil.DrawText(GameState.text.GetText("addons"), GameState.midScreenX - 19, GameState.midScreenY - 7);
            // Add-on row i sits at midY - 6 + i, so four rows fit between the header at - 7 and
            // the separator at - 2. Codes 1, 2, 6 and 7 have names; any other value, including 0,
            // shows noAddon.
            for (short i = 0; i < GameState.addons.Length; i++) {
                GeneralDrawUtil.DrawText("[", GameState.midScreenX - 19, GameState.midScreenY + i - 6);
                GeneralDrawUtil.DrawText("]", GameState.midScreenX + 18, GameState.midScreenY + i - 6);                
                switch (GameState.addons[i]) {
                    case 1:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("grabberAddon"), GameState.midScreenX - 17, GameState.midScreenY + i - 6);
                        break;
                    case 2:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("wormHoleAddon"), GameState.midScreenX - 17, GameState.midScreenY + i - 6);
                        break;
                    case 6:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("zoomDriveAddon"), GameState.midScreenX - 17, GameState.midScreenY + i - 6);
                        break;
                    case 7:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("radiationNeutraliserAddon"), GameState.midScreenX - 17, GameState.midScreenY + i - 6);
                        break;
                    default:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("noAddon"), GameState.midScreenX - 17, GameState.midScreenY + i - 6);
                        break;
                }
            }

            GeneralDrawUtil.DrawLine(15, GameState.midScreenX - 19, GameState.midScreenY - 2, GameState.midScreenX + 19, GameState.midScreenY - 2);

            GeneralDrawUtil.DrawText(GameState.text.GetText("damage"), GameState.midScreenX - 19, GameState.midScreenY - 1);

            // Damage row i sits at midY + i, between the header at - 1 and the separator at + 4.
            // Codes 1 to 4 have names, and anything else shows noDamage.
            for (short i = 0; i < GameState.addons.Length; i++) {
                GeneralDrawUtil.DrawText("[", GameState.midScreenX - 19, GameState.midScreenY + i);
                GeneralDrawUtil.DrawText("]", GameState.midScreenX + 18, GameState.midScreenY + i);
                switch (GameState.damages[i]) {
                    case 1:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("cosmosDriveDamage"), GameState.midScreenX - 17, GameState.midScreenY + i);
                        break;
                    case 2:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("systemDriveDamage"), GameState.midScreenX - 17, GameState.midScreenY + i);
                        break;
                    case 3:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("communicationsDamage"), GameState.midScreenX - 17, GameState.midScreenY + i);
                        break;
                    case 4:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("telepopperDamage"), GameState.midScreenX - 17, GameState.midScreenY + i);
                        break;
                    default:
                        GeneralDrawUtil.DrawText(GameState.text.GetText("noDamage"), GameState.midScreenX - 17, GameState.midScreenY + i);
                        break;
                }
            }
            // The colour-4 arrow sits in the panel's left border column, on the row given by
            // damageChoice.
            GeneralDrawUtil.DrawCharacter(4, '→', GameState.midScreenX - 20, GameState.midScreenY + GameState.damageChoice);

            GeneralDrawUtil.DrawLine(15, GameState.midScreenX - 19, GameState.midScreenY + 4, GameState.midScreenX + 19, GameState.midScreenY + 4);

            // Takes the first REPAIR_MENU entry whose tile equals the selected damage code; if
            // none matches, the cost band stays empty.
            BuildTemplate repairRecipe = null;
            foreach (var recipe in Constant.REPAIR_MENU) {
                if (recipe.tile == GameState.damages[GameState.damageChoice]) {
                    repairRecipe = recipe;
                    break;
                }
            }
            if (repairRecipe != null) {
                GeneralDrawUtil.DrawText(GameState.text.GetText("repairCost"), GameState.midScreenX - 19, GameState.midScreenY + 5);
                // Each row reads name (held/needed), with held counted from the inventory, on rows
                // from midY + 6 onward; only two rows fit before the separator at + 8.
                for (int i = 0; i < repairRecipe.resources.GetLength(0); i++) {
                    GeneralDrawUtil.DrawText(GameState.text.GetResourceName(repairRecipe.resources[i, 0]) + " (" + InventoryUtil.GetAmount(GameState.inventory, repairRecipe.resources[i, 0]) + "/" + repairRecipe.resources[i, 1] + ")", GameState.midScreenX - 19, GameState.midScreenY + 6 + i);
                }
            }

            GeneralDrawUtil.DrawLine(15, GameState.midScreenX - 19, GameState.midScreenY + 8, GameState.midScreenX + 19, GameState.midScreenY + 8);

            GeneralDrawUtil.DrawText(GameState.text.GetText("petroop"), GameState.midScreenX - 19, GameState.midScreenY + 9);
            // The gauge uses two columns per unit. The box runs from midX - 19 to midX - 19 +
            // 2*maxPetroop, the blocks fill 2*petroop columns on row + 11, and the count label
            // starts one column past the box. With petroop 3 of 10, six blocks are drawn, the box
            // ends at midX + 1, and 3/10 starts at midX + 2.
            GeneralDrawUtil.DrawBox(0, GameState.midScreenX - 19, GameState.midScreenY + 10, GameState.midScreenX + GameState.maxPetroop * 2 - 19, GameState.midScreenY + 13);
            for (short i = 0; i < GameState.petroop * 2; i++) {
                GeneralDrawUtil.DrawCharacter(13, 0, '█', GameState.midScreenX + i - 19, GameState.midScreenY + 11);
            }
            GeneralDrawUtil.DrawText(GameState.petroop + "/" + GameState.maxPetroop, GameState.midScreenX + GameState.maxPetroop * 2 - 18, GameState.midScreenY + 11);

            GeneralDrawUtil.DrawLine(15, GameState.midScreenX - 19, GameState.midScreenY + 13, GameState.midScreenX + 19, GameState.midScreenY + 13);

            // The upgrade offer (key u) shows while capacity is below 15 and costs 10 of resource
            // 144. At 15 the box already reaches midX + 11.
            if (GameState.maxPetroop < 15) {
                GeneralDrawUtil.DrawText(GameState.text.GetText("upgradePetroop"), GameState.midScreenX - 19, GameState.midScreenY + 14, 'u');
                GeneralDrawUtil.DrawText("(" + GameState.text.GetResourceName(144) + " x" + 10 + ")", GameState.midScreenX - 18, GameState.midScreenY + 15);
            }
            // The conversion offer (key f) shows only while the tank is not full and costs 10 of
            // resource 138.
            if (GameState.petroop < GameState.maxPetroop) {
                GeneralDrawUtil.DrawText(GameState.text.GetText("convertFuel"), GameState.midScreenX - 19, GameState.midScreenY + 16, 'f');
                GeneralDrawUtil.DrawText("(" + GameState.text.GetResourceName(138) + " x" + 10 + ")", GameState.midScreenX - 18, GameState.midScreenY + 17);
            }

            // The countdown badge is centred near the top. The extra blinking block uses fixed
            // coordinates, so it does not move with the screen size.
            if (GameState.destructionSystemOn && GameState.destructionCountdown > 0) {
                GeneralDrawUtil.DrawBox(4, (GameState.midScreenX - 5), 2, GameState.midScreenX + 5, 7);
                GeneralDrawUtil.DrawBox(0, (GameState.midScreenX - 4), 3, GameState.midScreenX + 4, 6);
                GeneralDrawUtil.DrawCentreText("T - " + GameState.destructionCountdown, GameState.midScreenX, 4);
                if (GameState.flash) {
                    GeneralDrawUtil.DrawCharacter(4, '█', 92, 33);
                }
            }
        }

        /// <summary>
        /// The left box gains a repair entry (key p) only when the selected damage code is
        /// positive. The right menu shows cargo bay in place of engineering and hides overview
        /// during self-destruct.
        /// </summary>
        static void DrawUi() {
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, 0, GameState.screenHeight - 5, 16, GameState.screenHeight);
            if (GameState.damages[GameState.damageChoice] > 0) GeneralDrawUtil.DrawText(GameState.text.GetText("repair"), 1, GameState.screenHeight - 4, 'p');
            if (ProgramUtil.isWindows) GeneralDrawUtil.DrawText(GameState.text.GetText("music"), 1, GameState.screenHeight - 3, 'm');
            GeneralDrawUtil.DrawText(GameState.text.GetText("quit"), 1, GameState.screenHeight - 2, 'q');

            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, GameState.screenWidth - 16, GameState.screenHeight - 8, GameState.screenWidth, GameState.screenHeight);
            GeneralDrawUtil.DrawText(GameState.text.GetText("log"), GameState.screenWidth - 15, GameState.screenHeight - 7, '`');
            GeneralDrawUtil.DrawText(GameState.text.GetText("transmissions") + (GameState.flashTransmission ? "‼" : ""), GameState.screenWidth - 15, GameState.screenHeight - 6, 'r');
            GeneralDrawUtil.DrawText(GameState.text.GetText("bridge"), GameState.screenWidth - 15, GameState.screenHeight - 5, 'b');
            if (!GameState.destructionSystemOn) GeneralDrawUtil.DrawText(GameState.text.GetText("overview"), GameState.screenWidth - 15, GameState.screenHeight - 4, 'v');
            GeneralDrawUtil.DrawText(GameState.text.GetText("cargoBay"), GameState.screenWidth - 15, GameState.screenHeight - 3, 'c');

            // Banners follow the same rules as the other screens: the transmission banner shows
            // until the transmission is seen, then message is drawn, and warning is drawn last
            // over the same spot.
            if (GameState.GetLastTransmission() != null && !GameState.GetLastTransmission().seen) GeneralDrawUtil.DrawButton(GameState.flashTransmission ? GameState.text.GetText("incomingTransmission") : GameState.text.GetText("incomingTransmissionBlank"), GameState.actionInterfaceColour, GameState.midScreenX - 13, -1, 2, 'r');
            if (GameState.message != null) GeneralDrawUtil.DrawButton(GameState.message, 9, 18, GameState.screenHeight - 8);
            if (GameState.warning != null) GeneralDrawUtil.DrawButton(GameState.warning, 4, 18, GameState.screenHeight - 8);
        }

    }
}
