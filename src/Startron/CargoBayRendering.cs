/*
 * Draws the cargo bay from shared GameState each frame: the scene, a crew member whose pose
 * changes at random, a 5-by-6 grid of the 30 inventory slots with the selected one boxed, a label
 * for the selected cargo, a self-destruct countdown, and the navigation and message overlays. Draw
 * paints the bay before DrawUi so that the overlays land on top. The only state kept here is the
 * crew pose and the time it last had a chance to change.
 */
using System;

namespace Startron {
    class CargoBayRendering {

        static byte crewFrame;
        /// <summary>
        /// Stays zero until the first check and is then updated at every half-second check, whether
        /// or not the pose changed.
        /// </summary>
        static long lastMovementTime;
        static readonly Random random;

        static CargoBayRendering() {
            random = new Random();
            crewFrame = GameUtil.GetRandomFrame(GameState.crew[0, 0]);
        }

        public static void Draw() {
            DrawCargoBay();
            DrawUi();
        }

        static void DrawCargoBay() {
            ImageDrawUtil.DrawScene(Resource.cargoBayScene, false);

            long currentTime = ProgramUtil.GetMillis();
            // Every 500 GetMillis units the pose gets one chance to change: 1 in 2 while the
            // self-destruct system is on, and 1 in 10 otherwise. The new random frame can be the
            // same as the old one.
            if (currentTime >= lastMovementTime + 500) {
                if (random.Next(GameState.destructionSystemOn ? 2 : 10) == 0) crewFrame = GameUtil.GetRandomFrame(GameState.crew[0, 0]);
                lastMovementTime = currentTime;
            }
            
            ImageDrawUtil.DrawCharacterFrame(crewFrame, 10, 20);

            // Slot i sits in column i % 5 and row i / 5, at x = 22 + 18*column and y = 18 + 7*row,
            // so slot 7 is at (58, 25). A slot counts as filled only when its item id is non-zero
            // and its count is positive.
            for (int i = 0; i < 30; i++) {
                if (GameState.inventory[i, 0] != 0 && GameState.inventory[i, 1] > 0) {
                    if (GameState.cargoChoice == i) {
                        GeneralDrawUtil.DrawBox(8, 22 + i % 5 * 18, 18 + i / 5 * 7, 38 + i % 5 * 18, 24 + i / 5 * 7);
                        // With GameState.flash, the selected item bobs between one and two rows
                        // above its resting y, while its box stays put.
                        ImageDrawUtil.DrawImage(Resource.items[GameState.inventory[i, 0]], 22 + i % 5 * 18, (GameState.flash ? 16 : 17) + i / 5 * 7);
                    }
                    else {
                        ImageDrawUtil.DrawImage(Resource.items[GameState.inventory[i, 0]], 22 + i % 5 * 18, 18 + i / 5 * 7);
                    }
                }
                else if (GameState.cargoChoice == i) {
                    GeneralDrawUtil.DrawBox(8, 22 + i % 5 * 18, 18 + i / 5 * 7, 38 + i % 5 * 18, 24 + i / 5 * 7);
                }
            }

            var text = GameState.text.GetText("noCargo");
            if (GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0) {
                text = GameState.text.GetResourceName((byte)GameState.inventory[GameState.cargoChoice, 0]) + " (x" + GameState.inventory[GameState.cargoChoice, 1] + ")";
            }
            // Shifting left by half its length roughly centres the label on the slot's left edge,
            // six rows above the slot. A 10-character label on slot 0 starts at (17, 12).
            GeneralDrawUtil.DrawButton(text, 9, 22 + (GameState.cargoChoice % 5) * 18 - text.Length / 2, 12 + (GameState.cargoChoice / 5) * 7, 3);

            if (GameState.destructionSystemOn && GameState.destructionCountdown > 0) {
                GeneralDrawUtil.DrawBox(4, (GameState.screenWidth - 22), 8, GameState.screenWidth - 10, 13);
                GeneralDrawUtil.DrawBox(0, (GameState.screenWidth - 21), 9, (GameState.screenWidth - 11), 12);
                GeneralDrawUtil.DrawRightText("T - " + GameState.destructionCountdown, GameState.screenWidth - 14, 10);
            }
        }

        static void DrawUi() {
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, 0, GameState.screenHeight - 5, 16, GameState.screenHeight);

            // The beam-down hint needs all of these: a body location, an entity of type 1 to 4,
            // being inside a system or entity, none of the three named systems, and a filled
            // selected slot.
            if (GameState.location == Core.locationBody) {
                var currentEntity = GameUtil.GetCurrentEntity();
                if (currentEntity.type == 2 || currentEntity.type == 3 || currentEntity.type == 1 || currentEntity.type == 4) {
                    if (GameState.inSystem != 0 || GameState.inEntity != 0) {
                        if (GameState.inSystem != GameState.lintorianSystem && GameState.inSystem != GameState.beeboopSystem && GameState.inSystem != GameState.grogSystem && GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0) {
                            GeneralDrawUtil.DrawText(GameState.text.GetText("beamDown"), 1, GameState.screenHeight - 4);
                        }
                    }
                }
            }

            if (ProgramUtil.isWindows) GeneralDrawUtil.DrawText(GameState.text.GetText("music"), 1, GameState.screenHeight - 3, 'm');
            GeneralDrawUtil.DrawText(GameState.text.GetText("quit"), 1, GameState.screenHeight - 2, 'q');

            // The right menu lists the other screens and hides overview while self-destruct is on.
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, GameState.screenWidth - 16, GameState.screenHeight - 8, GameState.screenWidth, GameState.screenHeight);
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, GameState.screenWidth - 16, GameState.screenHeight - 8, GameState.screenWidth, GameState.screenHeight);
            GeneralDrawUtil.DrawText(GameState.text.GetText("log"), GameState.screenWidth - 15, GameState.screenHeight - 7, '`');
            GeneralDrawUtil.DrawText(GameState.text.GetText("transmissions") + (GameState.flashTransmission ? "‼" : ""), GameState.screenWidth - 15, GameState.screenHeight - 6, 'r');
            GeneralDrawUtil.DrawText(GameState.text.GetText("bridge"), GameState.screenWidth - 15, GameState.screenHeight - 5, 'b');
            if (!GameState.destructionSystemOn) GeneralDrawUtil.DrawText(GameState.text.GetText("overview"), GameState.screenWidth - 15, GameState.screenHeight - 4, 'v');
            GeneralDrawUtil.DrawText(GameState.text.GetText("engineering"), GameState.screenWidth - 15, GameState.screenHeight - 2, 'e');

            if (GameState.GetLastTransmission() != null && !GameState.GetLastTransmission().seen) GeneralDrawUtil.DrawButton(GameState.flashTransmission ? GameState.text.GetText("incomingTransmission") : GameState.text.GetText("incomingTransmissionBlank"), GameState.actionInterfaceColour, GameState.midScreenX - 13, -1, 2, 'r');
            // message and warning share one position; warning is drawn second, so it covers
            // message when both are set.
            if (GameState.message != null) GeneralDrawUtil.DrawButton(GameState.message, 9, 18, GameState.screenHeight - 8);
            if (GameState.warning != null) GeneralDrawUtil.DrawButton(GameState.warning, 4, 18, GameState.screenHeight - 8);
        }

    }
}
