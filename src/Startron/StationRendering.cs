/*
 * Draws the space-station screens each frame. Draw renders the current room through DrawRooms,
 * then lays the shared corner panels, transmission alert and message lines over it with
 * DrawGeneralUi. DrawRooms picks the view from GameState.room. Corridor and database rooms render
 * the station map through Draw3D, and the corridor then reuses that pass's projected node
 * positions (drawX) to place the shop, bank, bar, database and exit buttons. Shop-like rooms share
 * DrawShop, which lists a wrapping window of GameState.currentMenu around the selection, and
 * mini-game rooms hand drawing to their own renderers. Apart from the graphics buffers, the only
 * state written here is GameState.currentMap and each node's angleToNode, drawX and drawY.
 */
using System;
using Startron.MazeBase;
using Startron.Spacejack;

namespace Startron {
    /// <summary>
    /// Static-only renderer with no fields of its own, so everything it draws is read from
    /// GameState, Resource and the text table at call time.
    /// </summary>
    class StationRendering {
        /// <summary>
        /// The room is drawn first so that the general panels, alerts and messages from
        /// DrawGeneralUi land on top of it.
        /// </summary>
        public static void Draw() {
            DrawRooms();
            DrawGeneralUi();
        }

        /// <summary>
        /// Renders the station map in stages: project every node to screen space, queue visible
        /// faces into the depth buffer, draw ceilings and floors, draw edge lines on maps without a
        /// ceiling, draw walls, and finally copy the screen buffer out at the top-left corner.
        /// </summary>
        public static void Draw3D() {
            // Forces the station map so that this pass and the button placement in DrawRooms both
            // read the same node array.
            GameState.currentMap = GameState.spaceStationMap;

            Graphics3DUtil.ClearBuffers();

            // Null slots still count toward lastNode, so the loop covers the first lastNode
            // entries of the array rather than lastNode real nodes.
            int nodeCount = 0; //draw up to lastNode
            foreach (Node3D node in GameState.currentMap.nodes) {
                if (node != null) {
                    // Bearing from the camera to the node in degrees, offset by the camera's yaw.
                    // Example: camera yaw 0 at the origin and a node at x = -10, z = 10 gives
                    // atan2(10, 10) = 45 degrees.
                    node.angleToNode = GameState.cam3DAY + Math.Atan2(GameState.cam3DX - node.x, node.z - GameState.cam3DZ) * (180D / Math.PI);
                    // Sine of the bearing: 0 straight ahead, 1 at 90 degrees. A node at 180
                    // degrees also gives 0 and lands at screen centre, which is why faces and
                    // lines are filtered by angle later.
                    double rightness = Math.Sin(node.angleToNode * (Math.PI / 180D));
                    // Scales the height by up to ten percent across the view: rightness -1 gives
                    // 1.1 and rightness 1 gives 0.9.
                    double closeness = 1D - rightness * 0.1D;

                    // Horizontal position moves up to 150 pixels from centre. At 90 degrees,
                    // rightness 1 puts the node 150 pixels left of midScreenX.
                    node.drawX = (int) (Graphics3DUtil.midScreenX - rightness * 150D);
                    // Half-height shrinks with the log of the horizontal distance. With closeness
                    // 1, distance 1 gives 45, distance 10 gives 20, about 63 gives 0, and 100
                    // gives -5.
                    node.drawY = closeness * (45D - 25D * Math.Log10(Math.Sqrt((GameState.cam3DX - node.x) * (GameState.cam3DX - node.x) + (GameState.cam3DZ - node.z) * (GameState.cam3DZ - node.z))));
                    // Clamping stops distant nodes from getting a negative height, which would
                    // flip the top and bottom of their faces.
                    if (node.drawY < 0D) {
                        node.drawY = 0D;
                    }
                }
                nodeCount++;
                if (nodeCount >= GameState.currentMap.lastNode) {
                    break;
                }
            }

            // Faces are counted the same way as nodes, nulls included, up to lastFace.
            int faceCount = 0; //draw up to lastFace
            foreach (Face3D face in GameState.currentMap.faces) {
                if (face != null) {
                    Node3D nodeA = GameState.currentMap.nodes[face.nodeIndexA];
                    Node3D nodeB = GameState.currentMap.nodes[face.nodeIndexB];
                    // A face is queued only when its first node projects left of its second. Pairs
                    // in reverse order, or collapsed onto the same column, are skipped.
                    if (nodeA.drawX < nodeB.drawX) {
                        double angleA = nodeA.angleToNode;
                        double angleB = nodeB.angleToNode;
                        // Brings both bearings onto the same side of the wrap. Example: A = -170
                        // and B = 170 becomes A = 190, so the midpoint is 180 (behind) instead of
                        // 0 (straight ahead).
                        if (angleA < angleB - 180D) angleA += 360D; //normalise angular difference ( value closer to zero)
                        if (angleB < angleA - 180D) angleB += 360D;
                        double midAngle = ProgramUtil.WrapValue((angleA + angleB) / 2D);
                        // Keeps faces whose midpoint lies within 120 degrees of 0 or of 360.
                        // Testing both bands lets a midpoint of 350 pass as readily as -10.
                        if ((midAngle < 120D && midAngle > -120D) || (midAngle < 480D && midAngle > 240D)) {
                            // The texture's bufferType picks the buffer. The top edge comes from
                            // node A's height and the bottom from node B's, each doubled around
                            // midScreenY. Depth is twice node A's height relative to the camera.
                            Graphics3DUtil.AddFaceToDepthBuffer(Resource.textures[face.textureIndex].bufferType, face.textureIndex,
                                    nodeA.drawX, (int) (Graphics3DUtil.midScreenY - nodeA.drawY * 2D), nodeB.drawX, (int) (Graphics3DUtil.midScreenY + nodeB.drawY * 2D), //positions
                                    (int) ((nodeA.y - GameState.cam3DY) * 2D)); //depth
                        }
                    }
                }
                faceCount++;
                if (faceCount >= GameState.currentMap.lastFace) {
                    break;
                }
            }

            // Runs after every visible face has been queued, so ceilings and floors are drawn from
            // the complete depth buffer.
            Graphics3DUtil.DrawCeilingsAndFloors();

            //draw lines
            if (!GameState.currentMap.drawCeiling) {
                // Edge lines are drawn only on maps without a ceiling. Nulls count toward lastLine
                // just as for nodes and faces.
                int lineCount = 0; //draw up to lastLine
                foreach (Line3D line in GameState.currentMap.lines) {
                    if (line != null) {
                        Node3D nodeA = GameState.currentMap.nodes[line.nodeIndexA];
                        Node3D nodeB = GameState.currentMap.nodes[line.nodeIndexB];
                        double angleA = nodeA.angleToNode;
                        double angleB = nodeB.angleToNode;
                        if (angleA < angleB - 180D) angleA += 360D; //normalise angular difference (value closer to zero)
                        if (angleB < angleA - 180D) angleB += 360D;
                        double midAngle = ProgramUtil.WrapValue((angleA + angleB) / 2D);
                        // Lines use a narrower band than faces, within 60 degrees of 0 or 360, so
                        // they vanish toward the view edges before the walls do.
                        if ((midAngle < 60D && midAngle > -60D) || (midAngle < 420D && midAngle > 300D)) {
                            // At least one endpoint must lie within 80 pixels beyond either screen
                            // edge. A line whose two ends both fall outside that margin is skipped
                            // even if it crosses the screen.
                            if (((nodeA.drawX >= -80 && nodeA.drawX < Graphics3DUtil.screenWidth + 80)) //within horizontal bounds
                                || ((nodeB.drawX >= -80 && nodeB.drawX < Graphics3DUtil.screenWidth + 80))) {
                                double aY;
                                double bY;
                                // Top lines sit at each node's height; bottom lines mirror it by
                                // negating y.
                                if (line.top) {
                                    aY = nodeA.y;
                                    bY = nodeB.y;
                                } else {
                                    aY = -nodeA.y;
                                    bY = -nodeB.y;
                                }
                                // Screen y is midScreenY minus twice (drawY + height - camera
                                // height). Example: drawY 20, height 0 and camera 0 put the point
                                // 40 pixels above the middle. The three strokes at x-1, x and x+1
                                // make a three-pixel line with a light left edge.
                                Graphics3DUtil.DrawLine(line.lightColour, nodeA.drawX - 1, (int) (Graphics3DUtil.midScreenY - ((nodeA.drawY + aY - GameState.cam3DY) * 2D)),
                                        nodeB.drawX - 1, (int) (Graphics3DUtil.midScreenY - ((nodeB.drawY + bY - GameState.cam3DY) * 2D)));
                                Graphics3DUtil.DrawLine(line.darkColour, nodeA.drawX, (int) (Graphics3DUtil.midScreenY - ((nodeA.drawY + aY - GameState.cam3DY) * 2D)),
                                        nodeB.drawX, (int) (Graphics3DUtil.midScreenY - ((nodeB.drawY + bY - GameState.cam3DY) * 2D)));
                                Graphics3DUtil.DrawLine(line.darkColour, nodeA.drawX + 1, (int) (Graphics3DUtil.midScreenY - ((nodeA.drawY + aY - GameState.cam3DY) * 2D)),
                                        nodeB.drawX + 1, (int) (Graphics3DUtil.midScreenY - ((nodeB.drawY + bY - GameState.cam3DY) * 2D)));
                            }
                        }
                    }
                    lineCount++;
                    if (lineCount >= GameState.currentMap.lastLine) {
                        break;
                    }
                }
            }
            // Walls are drawn after the lines, followed by the copy of the finished buffer to the
            // screen.
            Graphics3DUtil.DrawWalls();

            Graphics3DUtil.DrawScreenBuffer(0, 0);
        }

        /// <summary>
        /// Every case except the mini-games draws the system backdrop first, then its own scene or
        /// 3D view, then its panel. pirate is computed up front but only the database room reads
        /// it.
        /// </summary>
        public static void DrawRooms() {
            System currentSystem = GameUtil.GetCurrentSystem();
            Entity currentEntity = GameUtil.GetCurrentEntity(currentSystem);
            // Set when exactly one of n, s, e, w is above -1 and the system is a planet, worm hole
            // or black hole system. It decides which database the info pages show.
            bool pirate = (currentSystem.n > -1 && currentSystem.s == -1 && currentSystem.e == -1 && currentSystem.w == -1
                    || currentSystem.n == -1 && currentSystem.s > -1 && currentSystem.e == -1 && currentSystem.w == -1
                    || currentSystem.n == -1 && currentSystem.s == -1 && currentSystem.e > -1 && currentSystem.w == -1
                    || currentSystem.n == -1 && currentSystem.s == -1 && currentSystem.e == -1 && currentSystem.w > -1)
                    && (currentSystem.type == SystemConstants.systemPlanet || currentSystem.type == SystemConstants.systemWormHole || currentSystem.type == SystemConstants.systemBlackHole);

            switch (GameState.room) {
                //exit lift
                case 2:
                // Room 5 and any room number not listed here share the corridor view. Room 5 also
                // gets the walk label in DrawGeneralUi.
                case 5:
                default:
                    SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
                    // Must run before the buttons below, because they read node drawX values from
                    // this frame's projection.
                    Draw3D();
                    GeneralDrawUtil.DrawButton(currentEntity.name, GameState.actionInterfaceColour, 0, 0, 2);
                    string chits;
                    // An outstanding fine is shown after the balance as a subtraction, e.g. "¢500
                    // - ¢120".
                    if (GameState.fine > 0) {
                        chits = GameState.text.GetText("chits") + ": ¢" + GameState.chits + " - ¢" + GameState.fine;
                    } else {
                        chits = GameState.text.GetText("chits") + ": ¢" + GameState.chits;
                    }
                    // Right-aligned: the start column is the screen width minus the text length
                    // minus 6.
                    GeneralDrawUtil.DrawButton(chits, GameState.actionInterfaceColour, GameState.screenWidth - chits.Length - 6, 0, 2);
                    // Buttons appear while the torus angle is inside a band and are anchored on a
                    // station node. Bands can overlap: from 12 to 20 both the database and shop
                    // buttons show. Database buttons use the node's drawX directly, while the
                    // others add GameState.midScreenX.
                    if (GameState.stationTorusAngle >= 0D && GameState.stationTorusAngle <= 20D) {
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("database"), GameState.actionInterfaceColour, GameState.currentMap.nodes[42].drawX, GameState.midScreenY, 1, 'd');
                    }
                    if (GameState.stationTorusAngle >= 12D && GameState.stationTorusAngle <= 42D) {
                        // The parity of inEntity decides whether this station's shop is the addons
                        // store or the parts shop.
                        if (GameState.inEntity % 2 == 0) {
                            GeneralDrawUtil.DrawButton(GameState.text.GetText("addonsShop"), GameState.actionInterfaceColour, GameState.currentMap.nodes[21].drawX + GameState.midScreenX, GameState.midScreenY, 1, 'a');
                        } else {
                            GeneralDrawUtil.DrawButton(GameState.text.GetText("partsShop"), GameState.actionInterfaceColour, GameState.currentMap.nodes[21].drawX + GameState.midScreenX, GameState.midScreenY, 1, 'p');
                        }
                    }
                    if (GameState.stationTorusAngle >= 60D && GameState.stationTorusAngle <= 90D) {
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("bank"), GameState.actionInterfaceColour, GameState.currentMap.nodes[23].drawX + GameState.midScreenX, GameState.midScreenY, 1, 'k');
                    }
                    if (GameState.stationTorusAngle >= 102D && GameState.stationTorusAngle <= 132D) {
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("scrapShop"), GameState.actionInterfaceColour, GameState.currentMap.nodes[9].drawX + GameState.midScreenX, GameState.midScreenY, 1, 'c');
                    }
                    if (GameState.stationTorusAngle >= 160D && GameState.stationTorusAngle <= 200D) {
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("database"), GameState.actionInterfaceColour, GameState.currentMap.nodes[44].drawX, GameState.midScreenY, 1, 'd');
                    }
                    if (GameState.stationTorusAngle >= 238D && GameState.stationTorusAngle <= 270D) {
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("leave"), GameState.actionInterfaceColour, GameState.currentMap.nodes[15].drawX + GameState.midScreenX, GameState.midScreenY, 1, 'l');
                    }
                    if (GameState.stationTorusAngle >= 282D && GameState.stationTorusAngle <= 312D) {
                        // Uses the same inEntity % 6 text key as the bar room's title, so the
                        // corridor label matches the bar the player enters.
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("bar" + (GameState.inEntity % 6)), GameState.actionInterfaceColour, GameState.currentMap.nodes[17].drawX + GameState.midScreenX, GameState.midScreenY, 1, 'b');
                    }
                    // Repeats the node 42 database button from the 0 to 20 band, so the doorway
                    // stays labelled across the wrap at 360.
                    if (GameState.stationTorusAngle >= 340D && GameState.stationTorusAngle <= 360D) {
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("database"), GameState.actionInterfaceColour, GameState.currentMap.nodes[42].drawX, GameState.midScreenY, 1, 'd');
                    }
                    break;

                //scrap trading
                case 6:
                    SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
                    ImageDrawUtil.DrawScene(Resource.scrapScene);
                    DrawShop(GameState.text.GetText("scrapShop"));
                    break;

                //bar
                case 1:
                    SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
                    // inEntity % 3 fixes the bar type per station: 0 is an arcade with Rock
                    // Blaster, 1 an arcade with MazeBase, 2 a plain bar with no game button.
                    if (GameState.inEntity % 3 == 0) {
                        ImageDrawUtil.DrawScene(Resource.barcadeScene);
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("rockBlaster"), GameState.actionInterfaceColour, GameState.screenWidth - 25, GameState.midScreenY - 13, 0, 'a');
                    } else if (GameState.inEntity % 3 == 1) {
                        ImageDrawUtil.DrawScene(Resource.barcadeScene);
                        GeneralDrawUtil.DrawButton(GameState.text.GetText("mazeBase"), GameState.actionInterfaceColour, GameState.screenWidth - 25, GameState.midScreenY - 13, 0, 'a');
                    } else {
                        ImageDrawUtil.DrawScene(Resource.barScene);
                    }

                    // With no conversation open, the bar shows its trade menu plus the talk,
                    // Spacejack and work actions on hotkeys t, p and o.
                    if (GameState.conversation == null) {
                        DrawShop(GameState.text.GetText("bar" + (GameState.inEntity % 6)));

                        GeneralDrawUtil.DrawText(GameState.text.GetText("talk"), GameState.midScreenX - 39, GameState.midScreenY + 10, 't');
                        GeneralDrawUtil.DrawText(GameState.text.GetText("playSpacejack"), GameState.midScreenX - 19, GameState.midScreenY + 10, 'p');
                        GeneralDrawUtil.DrawText(GameState.text.GetText("work"), GameState.midScreenX, GameState.midScreenY + 10, 'o');
                    } else {
                        // The conversation frame grows one row per line of conversation text. The
                        // leave and hand-in actions below are placed at the same offset.
                        GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, 10, 20, 76, 29 + GameState.conversation.lineCount);
                        if (GameState.jobIndex > -1) {
                            // Column 4 of the selected WORK_OPTIONS row picks the header: 1 is
                            // tourism, 2 is production, and any other value falls to science.
                            switch ((byte) Constant.WORK_OPTIONS[GameState.jobIndex, 4]) {
                                default:
                                    GeneralDrawUtil.DrawText(GameState.text.GetText("scienceDelegate"), 11, 21);
                                    break;
                                case 1:
                                    GeneralDrawUtil.DrawText(GameState.text.GetText("tourismDelegate"), 11, 21);
                                    break;
                                case 2:
                                    GeneralDrawUtil.DrawText(GameState.text.GetText("productionDelegate"), 11, 21);
                                    break;
                            }
                        } else {
                            GeneralDrawUtil.DrawText(GameState.text.GetText("randomPatron"), 11, 21);
                        }
                        // Small box framing the speaker portrait, then a text box whose bottom
                        // edge follows lineCount.
                        GeneralDrawUtil.DrawBox(0, 11, 23, 19, 27);
                        GeneralDrawUtil.DrawBox(0, 20, 23, 74, 26 + GameState.conversation.lineCount);
                        ImageDrawUtil.DrawCharacterFrame(GameState.conversation.frame, 12, 23);
                        GeneralDrawUtil.DrawMultilineText(GameState.conversation.text, 21, 24);
                        GeneralDrawUtil.DrawRightText(GameState.text.GetText("leave"), 73, 27 + GameState.conversation.lineCount, 'l');
                        // Hand-in is offered only while a job is selected; otherwise only leave is
                        // shown.
                        if (GameState.jobIndex > -1) {
                            GeneralDrawUtil.DrawText(GameState.text.GetText("handIn"), 11, 27 + GameState.conversation.lineCount, 'h');
                        }
                    }
                    // The headline marquee is drawn whether or not a conversation is open.
                    GeneralDrawUtil.DrawMarquee(GameState.headline, GameState.screenWidth - 33, 7, GameState.screenWidth - 18);
                    break;

                //parts trading
                case 3:
                    SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
                    ImageDrawUtil.DrawScene(Resource.partsScene);
                    DrawShop(GameState.text.GetText("partsShop"));
                    break;

                //addons store
                case 4:
                    SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
                    ImageDrawUtil.DrawScene(Resource.addonsScene);
                    // Seven fixed rows at midScreenY + 0 through + 6, each priced from column 1 of
                    // the matching ADDONS_MENU row. The arrow sits at midScreenY + menuChoice, so
                    // menuChoice 0 to 6 maps straight to a row.
                    GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, GameState.midScreenX - 40, GameState.midScreenY - 5, GameState.midScreenX + 20, GameState.midScreenY + 10);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("addonsShop"), GameState.midScreenX - 39, GameState.midScreenY - 4);
                    GeneralDrawUtil.DrawRightText("¢" + GameState.chits, GameState.midScreenX + 18, GameState.midScreenY - 4);
                    GeneralDrawUtil.DrawRightText(GameState.text.GetText("buy"), GameState.midScreenX + 18, GameState.midScreenY - 2);
                    GeneralDrawUtil.DrawCharacter(4, '→', GameState.midScreenX - 23, GameState.midScreenY + GameState.menuChoice);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("grabberAddon"), GameState.midScreenX - 22, GameState.midScreenY);
                    GeneralDrawUtil.DrawRightText("¢" + Constant.ADDONS_MENU[0, 1], GameState.midScreenX + 18, GameState.midScreenY);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("wormHoleAddon"), GameState.midScreenX - 22, GameState.midScreenY + 1);
                    GeneralDrawUtil.DrawRightText("¢" + Constant.ADDONS_MENU[1, 1], GameState.midScreenX + 18, GameState.midScreenY + 1);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("pinkThrusters"), GameState.midScreenX - 22, GameState.midScreenY + 2);
                    GeneralDrawUtil.DrawRightText("¢" + Constant.ADDONS_MENU[2, 1], GameState.midScreenX + 18, GameState.midScreenY + 2);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("mintThrusters"), GameState.midScreenX - 22, GameState.midScreenY + 3);
                    GeneralDrawUtil.DrawRightText("¢" + Constant.ADDONS_MENU[3, 1], GameState.midScreenX + 18, GameState.midScreenY + 3);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("cyanThrusters"), GameState.midScreenX - 22, GameState.midScreenY + 4);
                    GeneralDrawUtil.DrawRightText("¢" + Constant.ADDONS_MENU[4, 1], GameState.midScreenX + 18, GameState.midScreenY + 4);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("zoomDriveAddon"), GameState.midScreenX - 22, GameState.midScreenY + 5);
                    GeneralDrawUtil.DrawRightText("¢" + Constant.ADDONS_MENU[5, 1], GameState.midScreenX + 18, GameState.midScreenY + 5);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("radiationNeutraliserAddon"), GameState.midScreenX - 22, GameState.midScreenY + 6);
                    GeneralDrawUtil.DrawRightText("¢" + Constant.ADDONS_MENU[6, 1], GameState.midScreenX + 18, GameState.midScreenY + 6);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("leave"), GameState.midScreenX - 39, GameState.midScreenY + 8, 'l');
                    break;

                //database
                case 0:
                    SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
                    // The database panel is drawn over a live 3D view of the station.
                    Draw3D();
                    GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, GameState.midScreenX - 30, GameState.midScreenY - 10, GameState.midScreenX + 30, GameState.midScreenY + 10);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("database"), GameState.midScreenX - 29, GameState.midScreenY - 9);
                    // pirate picks the table. The first dimension is the page and the second the
                    // lines on each page, and page 0 is shown as "1 of N".
                    if (pirate) {
                        for (int i = 0; i < GameState.text.pirateDatabase.GetLength(1); i++) {
                            GeneralDrawUtil.DrawText(GameState.text.pirateDatabase[GameState.page, i], GameState.midScreenX - 29, GameState.midScreenY - 7 + i);
                        }
                        GeneralDrawUtil.DrawRightText(GameState.text.GetText("page") + (GameState.page + 1) + GameState.text.GetText("of") + GameState.text.pirateDatabase.GetLength(0), GameState.midScreenX + 28, GameState.midScreenY + 8);
                    } else {
                        for (int i = 0; i < GameState.text.database.GetLength(1); i++) {
                            GeneralDrawUtil.DrawText(GameState.text.database[GameState.page, i], GameState.midScreenX - 29, GameState.midScreenY - 7 + i);
                        }
                        GeneralDrawUtil.DrawRightText(GameState.text.GetText("page") + (GameState.page + 1) + GameState.text.GetText("of") + GameState.text.database.GetLength(0), GameState.midScreenX + 28, GameState.midScreenY + 8);
                    }
                    GeneralDrawUtil.DrawText(GameState.text.GetText("leave"), GameState.midScreenX - 29, GameState.midScreenY + 8, 'l');
                    break;

                //pirate station
                case 8:
                    SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
                    ImageDrawUtil.DrawScene(Resource.pirateScene);
                    DrawShop(GameState.text.GetText("pirateHideout"));
                    break;

                //game rockBlaster
                case 7:
                    // Mini-game rooms draw the whole screen themselves, with no station backdrop.
                    RockBlasterRendering.Draw();
                    break;

                //game mazebase
                case 11:
                    MazeBaseRendering.Draw();
                    break;

                //game spacejack
                case 9:
                    SpacejackRendering.Draw();
                    break;

                //bank
                case 10:
                    SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
                    ImageDrawUtil.DrawScene(Resource.bankScene);
                    // Bank actions use hotkeys i and e to change the transaction size, w and d to
                    // withdraw and deposit, and l to leave.
                    GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, GameState.midScreenX - 20, GameState.midScreenY - 5, GameState.midScreenX + 20, GameState.midScreenY + 8);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("bank"), GameState.midScreenX - 19, GameState.midScreenY - 4);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("you") + ": ¢" + GameState.chits, GameState.midScreenX - 18, GameState.midScreenY - 1);
                    GeneralDrawUtil.DrawRightText(GameState.text.GetText("inBank") + ": ¢" + GameState.bankChits, GameState.midScreenX + 18, GameState.midScreenY - 1);
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("increase"), GameState.midScreenX, GameState.midScreenY + 1, 'i');
                    GeneralDrawUtil.DrawCentreText("¢" + GameState.bankTransactionSize, GameState.midScreenX, GameState.midScreenY + 2);
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("decrease"), GameState.midScreenX, GameState.midScreenY + 3, 'e');
                    GeneralDrawUtil.DrawText(GameState.text.GetText("withdraw"), GameState.midScreenX - 18, GameState.midScreenY + 4, 'w');
                    GeneralDrawUtil.DrawRightText(GameState.text.GetText("deposit"), GameState.midScreenX + 18, GameState.midScreenY + 4, 'd');
                    GeneralDrawUtil.DrawText(GameState.text.GetText("leave"), GameState.midScreenX - 19, GameState.midScreenY + 6, 'l');
                    break;

                //tax
                case 12:
                    SpaceDrawUtil.DrawBackdrop(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
                    ImageDrawUtil.DrawScene(Resource.administrationScene);
                    // Draws character frame 26 above the panel. The outer box in colour 4 is two
                    // cells wider than the inner box on each side and forms a border around it.
                    ImageDrawUtil.DrawCharacterFrame(26, GameState.midScreenX - 3, 16);
                    GeneralDrawUtil.DrawBox(4, GameState.midScreenX - 42, GameState.midScreenY - 6, GameState.midScreenX + 42, GameState.midScreenY + 9);
                    GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, GameState.midScreenX - 40, GameState.midScreenY - 5, GameState.midScreenX + 40, GameState.midScreenY + 8);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("administration"), GameState.midScreenX - 39, GameState.midScreenY - 4);
                    GeneralDrawUtil.DrawRightText(GameState.text.GetText("you") + ": ¢" + GameState.chits, GameState.midScreenX + 38, GameState.midScreenY - 4);
                    GeneralDrawUtil.DrawRightText(GameState.text.GetText("yourBank") + ": ¢" + GameState.bankChits, GameState.midScreenX + 38, GameState.midScreenY - 3);
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("fine1") + GameState.fine, GameState.midScreenX, GameState.midScreenY - 1);
                    // The entity name is spliced between the fine2 and fine3 texts.
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("fine2") + currentEntity.name + GameState.text.GetText("fine3"), GameState.midScreenX, GameState.midScreenY + 1);
                    GeneralDrawUtil.DrawText(GameState.text.GetText("pay"), GameState.midScreenX - 39, GameState.midScreenY + 6, 'p');
                    GeneralDrawUtil.DrawRightText(GameState.text.GetText("leave"), GameState.midScreenX + 38, GameState.midScreenY + 6, 'l');
                    break;
            }
        }

        /// <summary>
        /// Shared shop panel. Its columns are item name, amount held, buy price and sell price,
        /// with dividers at midScreenX + 1, + 8 and + 13, and a preview image of the selected item
        /// on the left.
        /// </summary>
        static void DrawShop(string title) {
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, GameState.midScreenX - 40, GameState.midScreenY - 10, GameState.midScreenX + 20, GameState.midScreenY + 12);
            GeneralDrawUtil.DrawText(title, GameState.midScreenX - 39, GameState.midScreenY - 9);
            string chits = GameState.text.GetText("chits") + ": ¢" + GameState.chits;
            // Right-aligned in colour 4 so the text ends just before midScreenX + 18.
            GeneralDrawUtil.DrawColouredText(chits, 4, GameState.midScreenX + 18 - chits.Length, GameState.midScreenY - 9);
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("you"), GameState.midScreenX + 7, GameState.midScreenY - 7);
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("buy"), GameState.midScreenX + 12, GameState.midScreenY - 7);
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("sell"), GameState.midScreenX + 18, GameState.midScreenY - 7);
            if (GameState.currentMenu != null) {
                // Shows six rows, from two above the selection to three below it. Row i is drawn
                // at midScreenY - 2 + 2i, so the selected row (i = 0) sits at midScreenY - 2.
                for (int i = -2; i <= 3; i++) {
                    int drawIndex = GameState.menuChoice + i;
                    // The window wraps around the menu. Example: four rows, menuChoice 0 and i =
                    // -2 give index 2. A single add or subtract is enough only when the menu has
                    // at least three rows.
                    if (drawIndex < 0) {
                        drawIndex += GameState.currentMenu.GetLength(0);
                    }
                    if (drawIndex >= GameState.currentMenu.GetLength(0)) {
                        drawIndex -= GameState.currentMenu.GetLength(0);
                    }
                    GeneralDrawUtil.DrawText(GameState.text.GetResourceName((byte) GameState.currentMenu[drawIndex, 0]), GameState.midScreenX - 19, GameState.midScreenY - 2 + i * 2);
                    // Separator lines go between rows, above every row except the topmost.
                    if (i > -2) {
                        GeneralDrawUtil.DrawLine(15, GameState.midScreenX - 20, GameState.midScreenY - 3 + i * 2, GameState.midScreenX + 18, GameState.midScreenY - 3 + i * 2);
                    }
                    int amount = InventoryUtil.GetAmount(GameState.inventory, (byte) GameState.currentMenu[drawIndex, 0]);
                    // The held amount is drawn in colour 4 when the player has any and in colour
                    // 15 when it is zero.
                    GeneralDrawUtil.DrawColouredText("x" + amount, amount > 0 ? (short) 4 : (short) 15, GameState.midScreenX + 2, GameState.midScreenY - 2 + i * 2);
                    // A buy price of -1 or lower hides that row's buy column; the sell price in
                    // column 2 is always shown.
                    if (GameState.currentMenu[drawIndex, 1] > -1) {
                        GeneralDrawUtil.DrawRightText("¢" + GameState.currentMenu[drawIndex, 1], GameState.midScreenX + 12, GameState.midScreenY - 2 + i * 2);
                    }
                    GeneralDrawUtil.DrawRightText("¢" + GameState.currentMenu[drawIndex, 2], GameState.midScreenX + 18, GameState.midScreenY - 2 + i * 2);
                }
                // The arrow marks the selected row at midScreenY - 2, where i = 0 was drawn.
                GeneralDrawUtil.DrawCharacter(4, '→', GameState.midScreenX - 20, GameState.midScreenY - 2);
                GeneralDrawUtil.DrawBox(0, GameState.midScreenX - 39, GameState.midScreenY - 5, GameState.midScreenX - 21, GameState.midScreenY + 3);
                // Indexes the menu with menuChoice directly, so menuChoice must already be a valid
                // row of currentMenu.
                ImageDrawUtil.DrawImage(Resource.items[GameState.currentMenu[GameState.menuChoice, 0]], GameState.midScreenX - 38, GameState.midScreenY - 4);
            }
            GeneralDrawUtil.DrawLine(15, GameState.midScreenX + 1, GameState.midScreenY - 7, GameState.midScreenX + 1, GameState.midScreenY + 4);
            GeneralDrawUtil.DrawLine(15, GameState.midScreenX + 8, GameState.midScreenY - 7, GameState.midScreenX + 8, GameState.midScreenY + 4);
            GeneralDrawUtil.DrawLine(15, GameState.midScreenX + 13, GameState.midScreenY - 7, GameState.midScreenX + 13, GameState.midScreenY + 4);
            GeneralDrawUtil.DrawColouredText(GameState.text.GetText("buyHelp"), 4, GameState.midScreenX - 19, GameState.midScreenY + 6);
            GeneralDrawUtil.DrawColouredText(GameState.text.GetText("sellHelp"), 4, GameState.midScreenX + 18 - GameState.text.GetText("sellHelp").Length, GameState.midScreenY + 6);
            GeneralDrawUtil.DrawLine(15, GameState.midScreenX - 39, GameState.midScreenY + 8, GameState.midScreenX + 18, GameState.midScreenY + 8);
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("leave"), GameState.midScreenX + 18, GameState.midScreenY + 10, 'l');
        }

        /// <summary>
        /// Drawn on top of every room: a bottom-left box with music and quit, a bottom-right box
        /// with log and transmissions, then the transmission alert and any message or warning.
        /// </summary>
        static void DrawGeneralUi() {
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, 0, GameState.screenHeight - 4, 16, GameState.screenHeight);
            // The music toggle is offered only when ProgramUtil.isWindows is set.
            if (ProgramUtil.isWindows) {
                GeneralDrawUtil.DrawText(GameState.text.GetText("music"), 1, GameState.screenHeight - 3, 'm');
            }
            GeneralDrawUtil.DrawText(GameState.text.GetText("quit"), 1, GameState.screenHeight - 2, 'q');

            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, GameState.screenWidth - 16, GameState.screenHeight - 8, GameState.screenWidth, GameState.screenHeight);
            GeneralDrawUtil.DrawText(GameState.text.GetText("log"), GameState.screenWidth - 15, GameState.screenHeight - 7, '`');
            // "‼" is appended while flashTransmission is set, so the label blinks in step with the
            // incoming alert.
            GeneralDrawUtil.DrawText(GameState.text.GetText("transmissions") + (GameState.flashTransmission ? "‼" : ""), GameState.screenWidth - 15, GameState.screenHeight - 6, 'r');
            if (GameState.room == 5) {
                GeneralDrawUtil.DrawText(GameState.text.GetText("walk"), GameState.screenWidth - 15, GameState.screenHeight - 2);
            }

            // The alert shows only while the most recent transmission exists and is unseen. Its
            // text alternates with flashTransmission.
            if (GameState.GetLastTransmission() != null && !GameState.GetLastTransmission().seen) {
                GeneralDrawUtil.DrawButton(GameState.flashTransmission ? GameState.text.GetText("incomingTransmission") : GameState.text.GetText("incomingTransmissionBlank"), GameState.actionInterfaceColour, GameState.midScreenX - 13, -1, 2, 'r');
            }

            if (GameState.message != null) {
                GeneralDrawUtil.DrawButton(GameState.message, 9, 18, GameState.screenHeight - 8);
            }
            // The warning is drawn after the message at the same spot and in colour 4, so it
            // covers the message when both are set.
            if (GameState.warning != null) {
                GeneralDrawUtil.DrawButton(GameState.warning, 4, 18, GameState.screenHeight - 8);
            }
        }
    }
}
