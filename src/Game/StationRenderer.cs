/*
 * Draws the station screens for the current frame. Draw paints the room picked by GameState.room,
 * then the bottom and top interface if ProgramState.showUi is set. Rooms 7, 9 and 11 are handed to
 * the three minigame renderers built once in the constructor; the other rooms draw a scene image
 * or the 3D station. The main and database rooms go through Draw3D, which also writes
 * GameState.currentMap as a side effect. Much of the layout is placed relative to
 * ProgramState.midScreenX and midScreenY, and all visible strings come from ProgramState.language.
 */
namespace Game
{
    class StationRenderer
    {
        /// <summary>
        /// Holds the single prompt chosen by the torus-angle checks in DrawMainRoom.
        /// ShowOnScreenPrompt fills these fields, and the same frame reads them back.
        /// onScreenPrompt is reset to null each frame before the checks run.
        /// </summary>
        char onScreenPromptKey;
        string onScreenPrompt;
        /// <summary>
        /// Built once in the constructor and reused every frame, so any state they keep persists
        /// across frames.
        /// </summary>
        Game.RockBlaster.RockBlasterRenderer rockBlasterRenderer;
        Game.MazeBase.MazeBaseRenderer mazeBaseRenderer;
        Game.Spacejack.SpacejackRenderer spacejackRenderer;

        public StationRenderer()
        {
            rockBlasterRenderer = new Game.RockBlaster.RockBlasterRenderer();
            mazeBaseRenderer = new Game.MazeBase.MazeBaseRenderer();
            spacejackRenderer = new Game.Spacejack.SpacejackRenderer();
        }

        /// <summary>
        /// The room is drawn first so the general interface overlays it.
        /// </summary>
        public void Draw()
        {
            DrawRoom();

            if (ProgramState.showUi)
            {
                DrawGeneralUi();
            }
        }

        public void DrawRoom()
        {
            var system = GameUtil.GetCurrentSystem();
            var entity = GameUtil.GetCurrentEntity(system);
            var isPiratePort = GameUtil.IsEntityPiratePort(system, entity);

            // Rooms 7, 9 and 11 go to the minigame renderers below, so the space background is not
            // drawn under them.
            if (GameState.room != 9 && GameState.room != 7 && GameState.room != 11)
            {
                SpaceDrawUtil.DrawBackground(GameUtil.GetCurrentSystem(), GameUtil.GetCurrentEntity());
            }

            // Any number not listed falls to the main room, including 2 and 5; DrawGeneralUi
            // checks for room 5 separately.
            switch (GameState.room)
            {
                case 0: DrawDatabaseRoom(isPiratePort); break;
                case 1: DrawBarRoom(); break;
                case 3: DrawPartsRoom(); break;
                case 4: DrawAddonsRoom(); break;
                case 6: DrawScrapRoom(); break;
                case 7: rockBlasterRenderer.Draw(); break;
                case 8: DrawPirateRoom(); break;
                case 9: spacejackRenderer.Draw(); break;
                case 10: DrawBankRoom(); break;
                case 11: mazeBaseRenderer.Draw(); break;
                case 12: DrawAdministrationRoom(entity); break;
                default: DrawMainRoom(entity, isPiratePort); break;
            }
        }

        void DrawMainRoom(Entity entity, bool isPiratePort)
        {
            Draw3D(isPiratePort);

            if (ProgramState.showUi)
            {
                Graphics2D.DrawButton(entity.name, ProgramState.actionInterfaceColour, 0, 0, 2);

                string chits;
                // With an outstanding fine the label shows both amounts. For example, chits 500
                // and fine 120 give "…: ¢500 - ¢120".
                if (GameState.fine > 0)
                {
                    chits = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits + " - ¢" + GameState.fine;
                }
                else
                {
                    chits = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits;
                }
                // Right-aligns the chits button from its text length. With screenWidth 100 and a
                // 12-character label, x is 100 - 12 - 6 = 82.
                Graphics2D.DrawButton(chits, ProgramState.actionInterfaceColour, ProgramState.screenWidth - chits.Length - 6, 0, 2);
                // Without this reset, the last prompt would stay on screen after the angle leaves
                // every zone.
                onScreenPrompt = null;

                // Angle ranges are inclusive and do not overlap, so at most one prompt is set.
                // Angles in the gaps, such as 31 to 144, show no prompt. In this first zone, an
                // even inEntity offers the addons shop ('a') and an odd one the parts shop ('p').
                if (GameState.stationTorusAngle >= 0 && GameState.stationTorusAngle <= 30)
                {
                    if (GameState.inEntity % 2 == 0)
                    {
                        ShowOnScreenPrompt(ProgramState.language.GetText("addonsShop"), 'a');
                    }
                    else
                    {
                        ShowOnScreenPrompt(ProgramState.language.GetText("partsShop"), 'p');
                    }
                }
                if (GameState.stationTorusAngle >= 145 && GameState.stationTorusAngle <= 170)
                {
                    ShowOnScreenPrompt(ProgramState.language.GetText("leave"), 'l');
                }
                if (GameState.stationTorusAngle >= 230 && GameState.stationTorusAngle <= 260)
                {
                    ShowOnScreenPrompt(ProgramState.language.GetText("database"), 'd');
                }
                if (GameState.stationTorusAngle >= 180 && GameState.stationTorusAngle <= 210)
                {
                    ShowOnScreenPrompt(ProgramState.language.GetText("scrapShop"), 'c');
                }
                if (GameState.stationTorusAngle >= 270 && GameState.stationTorusAngle <= 300)
                {
                    // The bar name key uses inEntity % 6, for example inEntity 14 gives "bar2".
                    // DrawBarRoom uses the same formula, so the prompt and the shop title match.
                    ShowOnScreenPrompt(ProgramState.language.GetText("bar" + (GameState.inEntity % 6)), 'b');
                }
                if (GameState.stationTorusAngle >= 320 && GameState.stationTorusAngle <= 345)
                {
                    ShowOnScreenPrompt(ProgramState.language.GetText("bank"), 'k');
                }                

                if (onScreenPrompt != null)
                {
                    // The prompt button is centred on halfMidScreenX and midScreenY, and its
                    // hotkey is the one stored by ShowOnScreenPrompt.
                    Graphics2D.DrawButton(onScreenPrompt, ProgramState.actionInterfaceColour, ProgramState.halfMidScreenX, ProgramState.midScreenY, 1, onScreenPromptKey);
                }
            }
        }

        void DrawScrapRoom()
        {
            ImageDrawUtil.DrawScene(Resource.scrapScene);

            if (ProgramState.showUi)
            {
                DrawShop(ProgramState.language.GetText("scrapShop"));
            }
        }

        /// <summary>
        /// inEntity % 3 picks the bar layout. 0 shows the arcade scene with a RockBlaster button, 1
        /// the arcade scene with a MazeBase button, and 2 the plain bar with no arcade button. For
        /// example, inEntity 7 gives 1, so MazeBase. Both arcade buttons use hotkey 'a'.
        /// </summary>
        void DrawBarRoom()
        {

            if (GameState.inEntity % 3 == 0)
            {
                ImageDrawUtil.DrawScene(Resource.barcadeScene);
                if (ProgramState.showUi)
                {
                    Graphics2D.DrawButton(ProgramState.language.GetText("rockBlaster"), ProgramState.actionInterfaceColour, ProgramState.screenWidth - 25, ProgramState.midScreenY - 13 , 0, 'a');
                }
            }
            else if (GameState.inEntity % 3 == 1)
            {
                ImageDrawUtil.DrawScene(Resource.barcadeScene);
                if (ProgramState.showUi)
                {
                    Graphics2D.DrawButton(ProgramState.language.GetText("mazeBase"), ProgramState.actionInterfaceColour, ProgramState.screenWidth - 25, ProgramState.midScreenY - 13, 0, 'a');
                }
            }
            else
            {
                ImageDrawUtil.DrawScene(Resource.barScene);
            }

            // The news anchor and the marquee at the end are drawn whether or not showUi is set.
            ImageDrawUtil.DrawNewsAnchor(92, 3);

            if (ProgramState.showUi)
            {
                // With no conversation, the bar shows its shop and the talk/Spacejack/work
                // options. Otherwise it replaces them with a dialogue box.
                if (GameState.conversation == null)
                {
                    DrawShop(ProgramState.language.GetText("bar" + GameState.inEntity % 6));
                    Graphics2D.DrawText(ProgramState.language.GetText("talk"), ProgramState.midScreenX - 39, ProgramState.midScreenY + 10, 't');
                    Graphics2D.DrawText(ProgramState.language.GetText("playSpacejack"), ProgramState.midScreenX - 19, ProgramState.midScreenY + 10, 'p');
                    Graphics2D.DrawText(ProgramState.language.GetText("work"), ProgramState.midScreenX, ProgramState.midScreenY + 10, 'o');
                }
                else
                {
                    // The box heights grow with conversation.lineCount, which keeps the action row
                    // at 27 + lineCount below the multiline text.
                    Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, 10, 20, 76, 29 + GameState.conversation.lineCount);
                    // A jobIndex above -1 marks a job conversation. Column 4 of that WORK_OPTIONS
                    // row, cast to byte, picks the speaker label: 1 is tourism, 2 is production,
                    // and any other value is science.
                    if (GameState.jobIndex > -1)
                    {
                        switch ((byte)Constant.WORK_OPTIONS[GameState.jobIndex, 4])
                        {
                            case 1: Graphics2D.DrawText(ProgramState.language.GetText("tourismDelegate"), 11, 21); break;
                            case 2: Graphics2D.DrawText(ProgramState.language.GetText("productionDelegate"), 11, 21); break;
                            default: Graphics2D.DrawText(ProgramState.language.GetText("scienceDelegate"), 11, 21); break;
                        }
                    }
                    else
                    {
                        Graphics2D.DrawText(ProgramState.language.GetText("randomPatron"), 11, 21);
                    }
                    // Dark colour-0 panels are drawn first, one behind the character frame and one
                    // behind the text, so both are painted on top.
                    Graphics2D.DrawRoundedBox(0, 11, 23, 19, 27);

                    Graphics2D.DrawRoundedBox(0, 20, 23, 74, 26 + GameState.conversation.lineCount);

                    ImageDrawUtil.DrawCharacterFrame(GameState.conversation.frame, 12, 23);
                    Graphics2D.DrawMultilineText(GameState.conversation.text, 21, 24);
                    // The recruit option shares the action row with leave and hand-in, at left,
                    // right and left positions respectively.
                    if (GameState.conversationCanBeRecruited)
                    {
                        Graphics2D.DrawText(ProgramState.language.GetText("recruit"), 11, 27 + GameState.conversation.lineCount, 'e');
                    }
                    Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), 73, 27 + GameState.conversation.lineCount, 'l');
                    if (GameState.jobIndex > -1)
                    {
                        Graphics2D.DrawText(ProgramState.language.GetText("handIn"), 11, 27 + GameState.conversation.lineCount, 'h');
                    }
                }
            }

            Graphics2D.DrawMarquee(GameState.headline, ProgramState.screenWidth - 33, 7, ProgramState.screenWidth - 18);
        }

        void DrawPirateRoom()
        {
            ImageDrawUtil.DrawScene(Resource.pirateScene);

            if (ProgramState.showUi)
            {
                DrawShop(ProgramState.language.GetText("pirateHideout"));
            }
        }

        void DrawPartsRoom()
        {
            ImageDrawUtil.DrawScene(Resource.partsScene);

            if (ProgramState.showUi)
            {
                DrawShop(ProgramState.language.GetText("partsShop"));
            }
        }

        void DrawAddonsRoom()
        {
            ImageDrawUtil.DrawScene(Resource.addonsScene);

            if (ProgramState.showUi)
            {
                Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.midScreenX - 40, ProgramState.midScreenY - 5, ProgramState.midScreenX + 20, ProgramState.midScreenY + 10);
                Graphics2D.DrawText(ProgramState.language.GetText("addonsShop"), ProgramState.midScreenX - 39, ProgramState.midScreenY - 4);

                Graphics2D.DrawRightText("¢" + GameState.chits, ProgramState.midScreenX + 18, ProgramState.midScreenY - 4);
                Graphics2D.DrawRightText(ProgramState.language.GetText("buy"), ProgramState.midScreenX + 18, ProgramState.midScreenY - 2);

                // The arrow row is midScreenY + menuChoice, so menuChoice 0 to 6 lines up with the
                // seven addon rows drawn from midScreenY to midScreenY + 6.
                Graphics2D.DrawCharacter(4, '→', ProgramState.midScreenX - 23, ProgramState.midScreenY + GameState.menuChoice);

                Graphics2D.DrawText(ProgramState.language.GetText("grabberAddon"), ProgramState.midScreenX - 22, ProgramState.midScreenY);
                // Prices come from column 1 of ADDONS_MENU, one row per addon in the same order as
                // the labels.
                Graphics2D.DrawRightText("¢" + Constant.ADDONS_MENU[0, 1], ProgramState.midScreenX + 18, ProgramState.midScreenY);
                Graphics2D.DrawText(ProgramState.language.GetText("wormHoleAddon"), ProgramState.midScreenX - 22, ProgramState.midScreenY + 1);
                Graphics2D.DrawRightText("¢" + Constant.ADDONS_MENU[1, 1], ProgramState.midScreenX + 18, ProgramState.midScreenY + 1);
                Graphics2D.DrawText(ProgramState.language.GetText("pinkThrusters"), ProgramState.midScreenX - 22, ProgramState.midScreenY + 2);
                Graphics2D.DrawRightText("¢" + Constant.ADDONS_MENU[2, 1], ProgramState.midScreenX + 18, ProgramState.midScreenY + 2);
                Graphics2D.DrawText(ProgramState.language.GetText("mintThrusters"), ProgramState.midScreenX - 22, ProgramState.midScreenY + 3);
                Graphics2D.DrawRightText("¢" + Constant.ADDONS_MENU[3, 1], ProgramState.midScreenX + 18, ProgramState.midScreenY + 3);
                Graphics2D.DrawText(ProgramState.language.GetText("cyanThrusters"), ProgramState.midScreenX - 22, ProgramState.midScreenY + 4);
                Graphics2D.DrawRightText("¢" + Constant.ADDONS_MENU[4, 1], ProgramState.midScreenX + 18, ProgramState.midScreenY + 4);
                Graphics2D.DrawText(ProgramState.language.GetText("zoomDriveAddon"), ProgramState.midScreenX - 22, ProgramState.midScreenY + 5);
                Graphics2D.DrawRightText("¢" + Constant.ADDONS_MENU[5, 1], ProgramState.midScreenX + 18, ProgramState.midScreenY + 5);
                Graphics2D.DrawText(ProgramState.language.GetText("radiationCompensator"), ProgramState.midScreenX - 22, ProgramState.midScreenY + 6);
                Graphics2D.DrawRightText("¢" + Constant.ADDONS_MENU[6, 1], ProgramState.midScreenX + 18, ProgramState.midScreenY + 6);

                Graphics2D.DrawText(ProgramState.language.GetText("leave"), ProgramState.midScreenX - 39, ProgramState.midScreenY + 8, 'l');
            }
        }

        void DrawDatabaseRoom(bool isPiratePort)
        {
            Draw3D(isPiratePort);

            if (ProgramState.showUi)
            {
                Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 30, ProgramState.midScreenY - 10, ProgramState.midScreenX + 30, ProgramState.midScreenY + 10);
                Graphics2D.DrawText(ProgramState.language.GetText("database"), ProgramState.midScreenX - 29, ProgramState.midScreenY - 9);

                // Pirate ports read pirateDatabase and other entities read database. Dimension 0
                // is the page, selected by databasePage. Dimension 1 holds that page's lines, one
                // per screen row from midScreenY - 7.
                if (isPiratePort)
                {
                    for (int a = 0; a < ProgramState.language.pirateDatabase.GetLength(1); a++)
                    {
                        Graphics2D.DrawText(ProgramState.language.pirateDatabase[GameState.databasePage, a], ProgramState.midScreenX - 29, ProgramState.midScreenY - 7 + a);
                    }
                    // Runs after the text so that, wherever databaseFadeImage is true, a blank
                    // colour-15 cell covers that text cell. The 60×14 mask starts at the text's
                    // top-left corner.
                    for (int x = 0; x < 60; x++)
                    {
                        for (int y = 0; y < 14; y++)
                        {
                            if (GameState.databaseFadeImage[x, y])
                            {
                                Graphics2D.DrawCharacterRaw(15, ' ', ProgramState.midScreenX + x - 29, ProgramState.midScreenY + y - 7);
                            }
                        }
                    }
                    // The page label passes a 1-based page number and the page count. For example,
                    // databasePage 0 of 5 pages passes 1 and 5 to the "page" text.
                    Graphics2D.DrawRightText(ProgramState.language.GetText("page", GameState.databasePage + 1, ProgramState.language.pirateDatabase.GetLength(0)), ProgramState.midScreenX + 28, ProgramState.midScreenY + 8);
                }
                else
                {
                    for (int a = 0; a < ProgramState.language.database.GetLength(1); a++)
                    {
                        Graphics2D.DrawText(ProgramState.language.database[GameState.databasePage, a], ProgramState.midScreenX - 29, ProgramState.midScreenY - 7 + a);
                    }
                    for (int x = 0; x < 60; x++)
                    {
                        for (int y = 0; y < 14; y++)
                        {
                            if (GameState.databaseFadeImage[x, y])
                            {
                                Graphics2D.DrawCharacterRaw(15, ' ', ProgramState.midScreenX + x - 29, ProgramState.midScreenY + y - 7);
                            }
                        }
                    }
                    Graphics2D.DrawRightText(ProgramState.language.GetText("page", GameState.databasePage + 1, ProgramState.language.database.GetLength(0)), ProgramState.midScreenX + 28, ProgramState.midScreenY + 8);
                }
                Graphics2D.DrawText(ProgramState.language.GetText("leave"), ProgramState.midScreenX - 29, ProgramState.midScreenY + 8, 'l');
            }
        }

        void DrawBankRoom()
        {
            ImageDrawUtil.DrawScene(Resource.bankScene);

            if (ProgramState.showUi)
            {
                Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 20, ProgramState.midScreenY - 5, ProgramState.midScreenX + 20, ProgramState.midScreenY + 8);
                Graphics2D.DrawText(ProgramState.language.GetText("bank"), ProgramState.midScreenX - 19, ProgramState.midScreenY - 4);
                Graphics2D.DrawText(ProgramState.language.GetText("you") + ": ¢" + GameState.chits, ProgramState.midScreenX - 18, ProgramState.midScreenY - 1);
                Graphics2D.DrawRightText(ProgramState.language.GetText("inBank") + ": ¢" + GameState.bankChits, ProgramState.midScreenX + 18, ProgramState.midScreenY - 1);
                // Increase (i) and decrease (e) sit around the current bankTransactionSize.
                // Withdraw (w) and deposit (d) then act on that amount.
                Graphics2D.DrawCentreText(ProgramState.language.GetText("increase"), ProgramState.midScreenX, ProgramState.midScreenY + 1, 'i');
                Graphics2D.DrawCentreText("¢" + GameState.bankTransactionSize, ProgramState.midScreenX, ProgramState.midScreenY + 2);
                Graphics2D.DrawCentreText(ProgramState.language.GetText("decrease"), ProgramState.midScreenX, ProgramState.midScreenY + 3, 'e');
                Graphics2D.DrawText(ProgramState.language.GetText("withdraw"), ProgramState.midScreenX - 18, ProgramState.midScreenY + 4, 'w');
                Graphics2D.DrawRightText(ProgramState.language.GetText("deposit"), ProgramState.midScreenX + 18, ProgramState.midScreenY + 4, 'd');
                Graphics2D.DrawText(ProgramState.language.GetText("leave"), ProgramState.midScreenX - 19, ProgramState.midScreenY + 6, 'l');
            }
        }

        void DrawAdministrationRoom(Entity entity)
        {
            ImageDrawUtil.DrawScene(Resource.administrationScene);

            if (ProgramState.showUi)
            {
                // Character frame 31 is used when GameState.doggos is set, otherwise frame 26. A
                // colour-4 box is drawn one column and row larger than the action box painted
                // inside it, which leaves a coloured border.
                ImageDrawUtil.DrawCharacterFrame((byte)(GameState.doggos ? 31 : 26), ProgramState.midScreenX - 3, 16);
                Graphics2D.DrawRoundedBox(4, ProgramState.midScreenX - 42, ProgramState.midScreenY - 6, ProgramState.midScreenX + 42, ProgramState.midScreenY + 9);
                Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 40, ProgramState.midScreenY - 5, ProgramState.midScreenX + 40, ProgramState.midScreenY + 8);
                Graphics2D.DrawText(ProgramState.language.GetText("administration"), ProgramState.midScreenX - 39, ProgramState.midScreenY - 4);
                Graphics2D.DrawRightText(ProgramState.language.GetText("you") + ": ¢" + GameState.chits, ProgramState.midScreenX + 38, ProgramState.midScreenY - 4);
                Graphics2D.DrawRightText(ProgramState.language.GetText("yourBank") + ": ¢" + GameState.bankChits, ProgramState.midScreenX + 38, ProgramState.midScreenY - 3);
                // The fine amount and the entity name are passed as arguments into the "fine1" and
                // "fine2" texts.
                Graphics2D.DrawCentreText(ProgramState.language.GetText("fine1", GameState.fine), ProgramState.midScreenX, ProgramState.midScreenY - 1);
                Graphics2D.DrawCentreText(ProgramState.language.GetText("fine2", entity.name), ProgramState.midScreenX, ProgramState.midScreenY + 1);
                Graphics2D.DrawText(ProgramState.language.GetText("pay"), ProgramState.midScreenX - 39, ProgramState.midScreenY + 6, 'p');
                Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), ProgramState.midScreenX + 38, ProgramState.midScreenY + 6, 'l');
            }
        }

        /// <summary>
        /// GameState.currentMap is switched to the pirate or regular station map even when
        /// rendering is skipped. Rendering pauses while recalculating3dGeometry is set.
        /// </summary>
        public void Draw3D(bool isPiratePort)
        {

            GameState.currentMap = isPiratePort ? GameState.pirateSpaceStationMap : GameState.spaceStationMap;

            if (!GameState.recalculating3dGeometry)
            {
                Graphics3D.Render3D(GameState.currentMap, false);
            }
        }

        /// <summary>
        /// Overwrites any earlier prompt set in the same frame; DrawMainRoom draws only the last
        /// one.
        /// </summary>
        void ShowOnScreenPrompt(string prompt, char key)
        {
            onScreenPrompt = prompt;
            onScreenPromptKey = key;
        }

        /// <summary>
        /// Draws the shared shop panel used by the scrap, parts, pirate and bar rooms. Columns at
        /// midScreenX + 7, + 12 and + 18 hold the owned count, buy price and sell price. Menu rows
        /// are shown only when GameState.currentMenu is set.
        /// </summary>
        void DrawShop(string title)
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.midScreenX - 40, ProgramState.midScreenY - 10, ProgramState.midScreenX + 20, ProgramState.midScreenY + 12);
            Graphics2D.DrawText(title, ProgramState.midScreenX - 39, ProgramState.midScreenY - 9);

            var chits = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits;
            Graphics2D.DrawColouredText(chits, 4, ProgramState.midScreenX + 18 - chits.Length, ProgramState.midScreenY - 9);

            Graphics2D.DrawRightText(ProgramState.language.GetText("you"), ProgramState.midScreenX + 7, ProgramState.midScreenY - 7);
            Graphics2D.DrawRightText(ProgramState.language.GetText("buy"), ProgramState.midScreenX + 12, ProgramState.midScreenY - 7);
            Graphics2D.DrawRightText(ProgramState.language.GetText("sell"), ProgramState.midScreenX + 18, ProgramState.midScreenY - 7);

            if (GameState.currentMenu != null)
            {
                // Six rows are shown, from two above the selection to three below, two screen rows
                // apart. a = 0 is the selected item at midScreenY - 2, where the arrow is drawn.
                for (int a = -2; a <= 3; a++)
                {
                    int ii = GameState.menuChoice + a;

                    // Wraps the index once around the menu. With 5 items and menuChoice 0, a = -2
                    // gives ii = -2 + 5 = 3. With menuChoice 4, a = 3 gives 7 - 5 = 2.
                    if (ii < 0)
                    {
                        ii += GameState.currentMenu.GetLength(0);
                    }
                    if (ii >= GameState.currentMenu.GetLength(0))
                    {
                        ii -= GameState.currentMenu.GetLength(0);
                    }

                    Graphics2D.DrawText(ProgramState.language.GetTileName((byte)GameState.currentMenu[ii].ItemId), ProgramState.midScreenX - 19, ProgramState.midScreenY - 2 + (a * 2));
                    // A separator goes above every row except the topmost one.
                    if (a > -2)
                    {
                        Graphics2D.DrawLine(15, ProgramState.midScreenX - 20, ProgramState.midScreenY - 3 + (a * 2), ProgramState.midScreenX + 18, ProgramState.midScreenY - 3 + (a * 2));
                    }

                    int amount = InventoryUtil.GetAmount(GameState.inventory, (byte)GameState.currentMenu[ii].ItemId);
                    // The owned amount is coloured 4 when at least one is held and 15 when none.
                    Graphics2D.DrawColouredText("x" + amount, (short)(amount > 0 ? 4 : 15), ProgramState.midScreenX + 2, ProgramState.midScreenY - 2 + (a * 2));
                    // A BuyPrice of -1 or less leaves the buy column empty for that item. The sell
                    // price is always drawn. Both prices are adjusted per entity through GameUtil.
                    if (GameState.currentMenu[ii].BuyPrice > -1)
                    {
                        Graphics2D.DrawRightText("¢" + GameUtil.AdjustBuyPrice(GameState.currentMenu[ii].BuyPrice, GameState.inEntity), ProgramState.midScreenX + 12, ProgramState.midScreenY - 2 + (a * 2));
                    }
                    Graphics2D.DrawRightText("¢" + GameUtil.AdjustSellPrice(GameState.currentMenu[ii].SellPrice, GameState.inEntity), ProgramState.midScreenX + 18, ProgramState.midScreenY - 2 + (a * 2));
                }
                Graphics2D.DrawCharacter(4, '→', ProgramState.midScreenX - 20, ProgramState.midScreenY - 2);

                Graphics2D.DrawRoundedBox(0, ProgramState.midScreenX - 39, ProgramState.midScreenY - 5, ProgramState.midScreenX - 21, ProgramState.midScreenY + 3);
                // The left box shows the image of the item at menuChoice, not at the wrapped
                // indices.
                ImageDrawUtil.DrawImage(Resource.items[GameState.currentMenu[GameState.menuChoice].ItemId], ProgramState.midScreenX - 38, ProgramState.midScreenY - 4);
            }

            // Vertical dividers separate the item, owned, buy and sell columns.
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 1, ProgramState.midScreenY - 7, ProgramState.midScreenX + 1, ProgramState.midScreenY + 4);
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 8, ProgramState.midScreenY - 7, ProgramState.midScreenX + 8, ProgramState.midScreenY + 4);
            Graphics2D.DrawLine(15, ProgramState.midScreenX + 13, ProgramState.midScreenY - 7, ProgramState.midScreenX + 13, ProgramState.midScreenY + 4);

            Graphics2D.DrawColouredText(ProgramState.language.GetText("buyHelp"), 4, ProgramState.midScreenX - 19, ProgramState.midScreenY + 6);
            // sellHelp is right-aligned to midScreenX + 18 by subtracting its length.
            Graphics2D.DrawColouredText(ProgramState.language.GetText("sellHelp"), 4, ProgramState.midScreenX + 18 - ProgramState.language.GetText("sellHelp").Length, ProgramState.midScreenY + 6);

            Graphics2D.DrawLine(15, ProgramState.midScreenX - 39, ProgramState.midScreenY + 8, ProgramState.midScreenX + 18, ProgramState.midScreenY + 8);
            Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), ProgramState.midScreenX + 18, ProgramState.midScreenY + 10, 'l');
        }

        /// <summary>
        /// Draws the quit box at bottom left and the log/transmissions box at bottom right, plus a
        /// top-centre alert for an unseen transmission.
        /// </summary>
        void DrawGeneralUi()
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, 0, ProgramState.screenHeight - 4, 16, ProgramState.screenHeight);
            Graphics2D.DrawText(ProgramState.language.GetText("quit"), 1, ProgramState.screenHeight - 2, 'q');

            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, ProgramState.screenWidth - 16, ProgramState.screenHeight - 8, ProgramState.screenWidth , ProgramState.screenHeight);
            Graphics2D.DrawText(ProgramState.language.GetText("log"), ProgramState.screenWidth - 15, ProgramState.screenHeight - 7, '`');
            // The "‼" marker appears only while flashTransmission is false.
            Graphics2D.DrawText(ProgramState.language.GetText("transmissions") + (GameState.flashTransmission ? "" : "‼"), ProgramState.screenWidth - 15, ProgramState.screenHeight - 6, 'r');

            if (GameState.room == 5)
            {
                Graphics2D.DrawText(ProgramState.language.GetText("walk"), ProgramState.screenWidth - 15, ProgramState.screenHeight - 2);
            }
            Transmission t = GameUtil.GetCurrentTransmission();
            // The alert shows only while a current transmission exists and is unseen. Its text key
            // swaps with flashTransmission, and it sits at y -1 on the top edge.
            if (t != null && !t.seen)
            {
                Graphics2D.DrawButton(ProgramState.language.GetText(GameState.flashTransmission ? "incomingTransmission" : "incomingTransmissionBlank"), ProgramState.actionInterfaceColour, ProgramState.midScreenX - 13, -1, 2, 'r');
            }
        }
    }
}
