/*
 * Runs one update of the ship over the tile map of the current entity. Process first reads the
 * ground and air cells under the ship. It then handles keys for whichever of three screens
 * GameState.userInterface selects, and fires wall-clock timers that move orbits, count down
 * mining, simulate the tile map, animate particles and drift clouds. ProcessTiles is the
 * simulation step: it snapshots map into tempMap, runs ProcessPreTick, ProcessMainTick and
 * ProcessSuperStructures, then copies tempMap back. Each map keeps a ground half in rows below
 * halfHeight and an air half from halfHeight on, with ground cell (i, j) paired with air cell (i,
 * j + halfHeight). State lives in static fields and GameState, and halfHeight is set at the top of
 * Process, so the private helpers depend on Process having run first in the same call.
 */
using System;

namespace Startron
{
    class BodyProcessing
    {
        /// <summary>
        /// Set in Process only for entity types 2 and 3, where it equals that type's side width w
        /// (64 or 128). CheckFlippers reads it, and only for those same two types, so it always
        /// holds the value set earlier in the same call.
        /// </summary>
        private static int halfWidth;
        /// <summary>
        /// Half of the current entity's map height, recomputed on every Process call. It is the row
        /// offset between a ground cell and its paired air cell, and every helper here that touches
        /// the air half adds or subtracts it, so it must belong to the entity being processed.
        /// </summary>
        private static int halfHeight;
        
        /// <summary>
        /// Each of these holds the time, in milliseconds, when a timed block last ran. A block runs
        /// once at least its period has passed and then stores the current time rather than adding
        /// the period, so a late frame runs the block once and drops the missed runs. Starting at 0
        /// makes every block run on the first call.
        /// </summary>
        private static long lastMovementUpdate = 0;
        /// <summary>
        /// Used by the once-per-second block that counts down the funnel and advances orbit angles.
        /// </summary>
        private static long lastSystemUpdate = 0;
        /// <summary>
        /// Used by the 100 ms block that counts mineTick down and pays out the mined resource.
        /// </summary>
        private static long lastMineUpdate = 0;
        /// <summary>
        /// Used by the 50 ms block whose cosmosTick countdown gates the tile simulation.
        /// </summary>
        private static long lastCosmosUpdate = 0;
        /// <summary>
        /// Used by the 10 ms block that moves particles, emits the engine trail and advances
        /// energyFunnelDrawToX.
        /// </summary>
        private static long lastParticlesUpdate = 0;
        /// <summary>
        /// Used by the 500 ms block that shifts clouds on type 3 entities.
        /// </summary>
        private static long lastCloudsUpdate = 0;
        /// <summary>
        /// One generator shared by every method here: particle directions and lifetimes,
        /// terraforming picks, hive spread, creature spawning and moves, refinery side effects and
        /// super-structure spawns. It is created once in the static constructor.
        /// </summary>
        private static readonly Random random;
        
        // ------------------------------------------------------------------------------------------
        
        static BodyProcessing()
        {
            random = new Random();
        }

        // ------------------------------------------------------------------------------------------

        public static void Process(Input input, Beeper beeper)
        {
            //  ----------------------------------------------
            //  Work out what's under the player.
            //  ----------------------------------------------

            System inSystem = GameUtil.GetCurrentSystem();
            // The entity the ship is over. Everything below reads and writes its map, and its type
            // decides the cell offsets, which actions are allowed and whether the tile simulation
            // runs.
            Entity inEntity = GameUtil.GetCurrentEntity(inSystem);
            // Recomputed on every call so the helpers index the air half of this entity and not of
            // one seen earlier. For a map 64 rows high, halfHeight is 32, and ground cell (x, 5)
            // pairs with air cell (x, 37).
            halfHeight = inEntity.height / 2;
            
            GameState.bodyHasTerraformer = GameState.bodyHasEnergyFunnel = false;
            
            // x and y become the map cell under the ship. w and h are the width and height of one
            // side's ground area for the current type, used by the range checks in explode, build,
            // terraforming and hive spread.
            int x;
            int y;
            int w;
            int h;
            
            // Maps the ship position to a map cell by adding a per-type offset to bodyPosX and
            // bodyPosY. Types 2 and 3 add a further w when flipSide is set, so their second side
            // lies in columns w to 2w - 1. Every branch assigns all four locals, which the
            // compiler needs before they are read below.
            switch (inEntity.type)
            {
                case 1:   
                    // Example: with the ship at (0, 0) on type 1, the cell under it is (32, 16).
                    x = GameState.bodyPosX + 32;
                    y = GameState.bodyPosY + 16;
                    w = 64;
                    h = 32;
                    break;

                case 2:   
                    // Example: bodyPosX -10 with flipSide set gives x = -10 + 64 + 64 = 118,
                    // inside the second side's columns 64 to 127.
                    x = GameState.bodyPosX + 64 + (GameState.flipSide ? 64 : 0);
                    y = GameState.bodyPosY + 16;
                    w = 64;
                    h = 32;
                    // halfWidth is set only here and in the type 3 branch. CheckFlippers uses it
                    // to find the two positions where the ship passes to the other side.
                    halfWidth = 64;
                    break;

                case 3:   
                    // Same scheme as type 2 at twice the size: each side is 128 by 64, and the
                    // second side starts at column 128.
                    x = GameState.bodyPosX + 128 + (GameState.flipSide ? 128 : 0);
                    y = GameState.bodyPosY + 32;
                    w = 128;
                    h = 64;
                    halfWidth = 128;
                    break;

                case 4:   
                    // Same 128 by 64 size as type 3, but single-sided: flipSide is not applied,
                    // and the flip key and CheckFlippers ignore this type.
                    x = GameState.bodyPosX + 64;
                    y = GameState.bodyPosY + 32;
                    w = 128;
                    h = 64;
                    break;

                default:
                    // Every other type, including 7, uses the smallest area, 32 by 16, with
                    // offsets 16 and 8.
                    x = GameState.bodyPosX + 16;
                    y = GameState.bodyPosY + 8;
                    w = 32;
                    h = 16;
                    break;
            }
            
            // Type 7 reads only a ground value and its air level is forced to 0, so interact,
            // pick-up and the funnel screens find no air tile to act on there.
            if (inEntity.type == 7)
            {
                // An off-map position reads 0 on both levels, so actions that test for a
                // particular tile value do nothing there.
                if (x >= 0 && x < inEntity.width && y >= 0 && y < inEntity.height) 
                {
                    // On type 7 only the ground cell is read, so levelAir stays 0 even inside the
                    // map.
                    GameState.levelGround = inEntity.map[x, y];
                    GameState.levelAir = 0;
                }
                else 
                {
                    GameState.levelGround = 0;
                    GameState.levelAir = 0;
                }
            }
            else 
            {
                if (x >= 0 && x < inEntity.width && y >= 0 && y < inEntity.height)
                {
                    // yy is the air cell paired with (x, y). It is range-checked on its own
                    // because y can lie inside the map while y + halfHeight does not.
                    int yy = y + halfHeight;
                    
                    if (x >= 0 && x < inEntity.width && yy >= 0 && yy < inEntity.height)
                    {
                        // Both levels are set together, so a valid ground reading never comes with
                        // an air value left over from an earlier frame.
                        GameState.levelGround = inEntity.map[x, y];
                        GameState.levelAir = inEntity.map[x, yy];
                    }
                    else 
                    {
                        GameState.levelGround = 0;
                        GameState.levelAir = 0;
                    }
                }
                else 
                {
                    GameState.levelGround = 0;
                    GameState.levelAir = 0;
                }
            }
            
            // userInterface picks the key set. 0 is flight over the map, 1 the terraformer screen
            // and 2 the energy funnel screen, matching the values the interact key sets further
            // down. Any unknown value falls back to flight through the default label.
            switch (GameState.userInterface)
            {
                case 0:
                default:
                    // All flight input waits while a mining countdown runs (mineTick above 0) and
                    // applies only in the overview perspective. This keeps the ship on the cell
                    // being mined until the countdown pays out.
                    if (GameState.mineTick == 0 && GameState.perspective == Core.perspectiveOverview)
                    {
                        // The captain's log blocks ship and camera movement here, and through the
                        // check further down every other flight key as well.
                        if (!GameState.captainsLogOpen)
                        {
                            // Move up.
                            if (input.upKey)
                            {
                                // Each arrow key moves one unit per call within fixed bounds:
                                // bodyPosY stays in -128 to 128 and bodyPosX in -256 to 128. The
                                // heading is still set, and CheckFlippers still runs, when a bound
                                // stops the step.
                                if (GameState.bodyPosY > -128) 
                                {
                                    GameState.bodyPosY--;
                                }
                                // shipDirection uses 0 for up, 1 right, 2 down and 3 left. The
                                // keys are checked up, down, left, right, so when several are held
                                // the last one checked sets the heading.
                                GameState.shipDirection = 0;
                                // CheckFlippers runs after every step because any single step can
                                // land on one of its two trigger positions.
                                CheckFlippers(inEntity, beeper);
                            }
                            
                            // Move down.
                            if (input.downKey)
                            {
                                if (GameState.bodyPosY < 128) 
                                {
                                    GameState.bodyPosY++;
                                }
                                GameState.shipDirection = 2;
                                CheckFlippers(inEntity, beeper);
                            }

                            // Move left.
                            if (input.leftKey)
                            {
                                // Unlike the Y range, the X range is lopsided: from -256 up to
                                // 128.
                                if (GameState.bodyPosX > -256) 
                                {
                                    GameState.bodyPosX--;
                                }
                                GameState.shipDirection = 3;
                                CheckFlippers(inEntity, beeper);
                            }

                            // Move right.
                            if (input.rightKey)
                            {
                                if (GameState.bodyPosX < 128) 
                                {
                                    GameState.bodyPosX++;
                                }
                                GameState.shipDirection = 1;
                                CheckFlippers(inEntity, beeper);
                            }
                            
                            // Saved on the entity every frame that flight input is read, whether
                            // or not a key moved the ship.
                            inEntity.lastPlayerX = GameState.bodyPosX;
                            inEntity.lastPlayerY = GameState.bodyPosY;

                            // The camera follows, keeping the ship in the middle half of the screen.
                            GameState.camPosX = Math.Clamp(GameState.camPosX, GameState.bodyPosX - GameState.halfMidScreenX, GameState.bodyPosX + GameState.halfMidScreenX);
                            // Example: halfMidScreenY 40, bodyPosY 100 and camPosY 50 give a clamp
                            // range of 60 to 140, so camPosY jumps to 60. Math.Clamp throws when
                            // its minimum exceeds its maximum, so halfMidScreenX and
                            // halfMidScreenY must not be negative.
                            GameState.camPosY = Math.Clamp(GameState.camPosY, GameState.bodyPosY - GameState.halfMidScreenY, GameState.bodyPosY + GameState.halfMidScreenY);
                        }
                        
                        // Explode.
                        if (!GameState.keyLock && !GameState.captainsLogOpen)
                        {
                            // Explode, mine, collect and interact are allowed on types 1 to 4 and
                            // 7. Building, further down, leaves out type 7.
                            if (inEntity.type == 2 || inEntity.type == 3 || inEntity.type == 1 || inEntity.type == 4 || inEntity.type == 7)
                            {
                                // Skips the location whose system and entity indexes are both 0.
                                // The next check skips the three named systems. The same pair of
                                // checks guards building and the hive spread in the 50 ms block.
                                if (GameState.inSystem != 0 || GameState.inEntity != 0)
                                {
                                    if (GameState.inSystem != GameState.lintorianSystem && GameState.inSystem != GameState.beeboopSystem && GameState.inSystem != GameState.grogSystem)
                                    {
                                        // t and backspace head an else-if chain with n, l and i,
                                        // so one call runs at most one of these four actions, in
                                        // that order of priority.
                                        if (input.tKey || input.backSpaceKey)
                                        {
                                            // Damage code 4 in the damages list blocks explode,
                                            // collect and pick-up without the menu, and doubles
                                            // mining time. The warning key names it the
                                            // telepopper.
                                            if (AttributeUtil.Contains(GameState.damages, 4))
                                            {
                                                beeper.BeepError();
                                                GameUtil.SetWarning(GameState.text.GetText("damagedTelepopper"));
                                            }
                                            else 
                                            {
                                                // The acknowledge beep sounds before the range test,
                                                // so a press aimed outside the allowed side still
                                                // beeps but changes nothing.
                                                beeper.BeepAcknowledge();
                                                
                                                // sideStart..sideEnd is the column range of the side the
                                                // ship is on. On double-sided types with flipSide, that
                                                // range is [w, 2w). Cells outside the current side
                                                // cannot be hit.
                                                int sideStart = 0;
                                                int sideEnd = w;

                                                if (inEntity.type == 2 || inEntity.type == 3) 
                                                {
                                                    if (GameState.flipSide)
                                                    {
                                                        sideStart = w;
                                                        sideEnd = w + w;
                                                    }
                                                }
                                                
                                                // y is tested against h, not the map height, so only
                                                // ground rows of one side qualify. Example: type 2
                                                // with flipSide and w 64 needs x in 64 to 127, which
                                                // is bodyPosX from -64 to -1.
                                                if (x >= sideStart && x < sideEnd && y >= 0 && y < h)
                                                {
                                                    // Destroying ground tile 205 sends a transmission,
                                                    // sets the headline, adds 1000 to the fine and
                                                    // lowers rating index 0 by 150. The tile is then
                                                    // removed with the rest below.
                                                    if (inEntity.map[x, y] == 205)
                                                    {
                                                        GameUtil.SendTransmission(0, GameState.inSystem, GameState.inEntity, GameState.text.GetText("primeDirective"));
                                                        GameState.headline = GameState.text.GetText("eventHiveDestroy") + inEntity.name;
                                                        GameState.fine += 1000;
                                                        GameUtil.ModifyEntityRating(inEntity, 0, -150);
                                                    }
                                                    
                                                    // Particles and the station damage check need
                                                    // something at the target: the ground cell, or, on
                                                    // types other than 7, the cell at row y + h. Type 7
                                                    // skips that second read. The deconstruction after
                                                    // this block runs in every case.
                                                    if (inEntity.map[x, y] != 0 || (inEntity.type != 7 && inEntity.map[x, y + h] != 0)) 
                                                    {
                                                        // Eight particles with random directions 0 to 7 and
                                                        // lifetimes of 0 to 19 steps, placed at the ship's
                                                        // position.
                                                        for (int i = 0; i < 8; i++) 
                                                        {
                                                            EmitParticle(GameState.bodyPosX, GameState.bodyPosY);
                                                        }
                                                        // Has an effect only on type 7 entities.
                                                        CheckForSpaceStationDamage(inSystem, inEntity);
                                                    }
                                                    
                                                    // Runs even on an empty cell. ClearSupply and
                                                    // supplyTicks = 8 let the supply network recompute
                                                    // over the next eight tile ticks, since
                                                    // ProcessMainTick spreads supply only while
                                                    // supplyTicks is above 0.
                                                    TileUtil.DeconstructTile(inEntity, x, y, true);
                                                    TileUtil.ClearSupply(inEntity, x, y);
                                                    GameState.supplyTicks = 8;
                                                }
                                            }
                                        }

                                        // Mine.
                                        else if (input.nKey) 
                                        {
                                            // Mining is refused on type 7. On other types the
                                            // acknowledge beep sounds even when the ground cannot
                                            // be mined.
                                            if (inEntity.type != 7)
                                            {
                                                beeper.BeepAcknowledge();
                                                
                                                // Only starts the countdown. The 100 ms block pays
                                                // out when mineTick reaches 1, so 20 takes about 2
                                                // seconds and 40 about 4, with flight input locked
                                                // throughout.
                                                if (TileUtil.TileIsMinable(GameState.levelGround))
                                                {
                                                    if (AttributeUtil.Contains(GameState.damages, 4))
                                                    {
                                                        GameUtil.SetWarning(GameState.text.GetText("telepopperMiningDoubled"));
                                                        // A damaged telepopper does not block mining: the
                                                        // countdown doubles to 40 and a warning is shown.
                                                        GameState.mineTick = 40;
                                                    }
                                                    else 
                                                    {
                                                        GameState.mineTick = 20;
                                                    }
                                                }
                                            }
                                        }

                                        // Collect.
                                        else if (input.lKey) 
                                        {
                                            if (AttributeUtil.Contains(GameState.damages, 4))
                                            {
                                                beeper.BeepError();
                                                GameUtil.SetWarning(GameState.text.GetText("damagedTelepopper"));
                                            }
                                            else 
                                            {
                                                // hasYard is found by scanning only the air half,
                                                // rows halfHeight and above, across the whole width,
                                                // for tile 109.
                                                bool hasYard = false;
                                                
                                                // Is there a yard on this entity?
                                                for (int i = 0; i < inEntity.width && !hasYard; i++)
                                                {
                                                    // The inner break leaves the row loop at once, and
                                                    // the outer loop's !hasYard condition stops the
                                                    // column loop straight after.
                                                    for (int j = halfHeight; j < inEntity.height && !hasYard; j++)
                                                    {
                                                        if (inEntity.map[i, j] == 109)
                                                        {
                                                            hasYard = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                
                                                // Each inventory row is (resource id, amount). Rows
                                                // with both values positive are added to the ship's
                                                // inventory, and every row is then zeroed, including
                                                // skipped ones. Example: rows (3, 12) and (0, 5)
                                                // give 12 of resource 3 and leave both rows at (0,
                                                // 0).
                                                if (hasYard)
                                                {
                                                    for (int i = 0; i < inEntity.inventory.GetLength(0); i++)
                                                    {
                                                        if (inEntity.inventory[i, 0] > 0 && inEntity.inventory[i, 1] > 0)
                                                        {
                                                            // The id is cast to byte for Give. Ids above 255
                                                            // would wrap, so inventory ids are expected to stay
                                                            // within byte range.
                                                            InventoryUtil.Give(GameState.inventory, (byte) inEntity.inventory[i, 0], inEntity.inventory[i, 1]);   
                                                        }
                                                        inEntity.inventory[i, 0] = 0;
                                                        inEntity.inventory[i, 1] = 0; 
                                                    }
                                                    
                                                    beeper.BeepAcknowledge();
                                                    GameUtil.SetMessage(GameState.text.GetText("collected"));
                                                }
                                                else 
                                                {
                                                    beeper.BeepError();
                                                    GameUtil.SetMessage(GameState.text.GetText("noYard"));
                                                }
                                            }
                                        }

                                        // Interact.
                                        else if (input.iKey) 
                                        {
                                            // The acknowledge beep sounds even when the air cell
                                            // holds neither screen tile. The i key is also tested
                                            // in the separate interface chain further down, so one
                                            // press can reach both.
                                            beeper.BeepAcknowledge();

                                            // Air tile 215 opens screen 1. The case 1 branch of
                                            // the outer switch handles its keys from the next call
                                            // on.
                                            if (GameState.levelAir == 215) 
                                            {
                                                GameState.userInterface = 1;
                                            }
                                            else if (GameState.levelAir == 216 || GameState.levelAir == 217) 
                                            {
                                                // Aiming starts at the ship's own system and entity.
                                                // The funnel screen refuses to fire at that same
                                                // pair and only shows a warning.
                                                GameState.energyFunnelAimSystem = GameState.inSystem;
                                                GameState.energyFunnelAimEntity = GameState.inEntity;
                                                GameState.userInterface = 2;
                                            }
                                        }
                                    }
                                }
                            }

                            // Build.
                            if (inEntity.type == 2 || inEntity.type == 3 || inEntity.type == 1 || inEntity.type == 4)
                            {
                                // Same location checks as the actions above, but limited to types
                                // 1 to 4, so u, the menu keys and pick-up do nothing on type 7.
                                if (GameState.inSystem != 0 || GameState.inEntity != 0)
                                {
                                    if (GameState.inSystem != GameState.lintorianSystem && GameState.inSystem != GameState.beeboopSystem && GameState.inSystem != GameState.grogSystem)
                                    {
                                        if (input.uKey) 
                                        {
                                            // u toggles the menu. The beep tells the states apart:
                                            // acknowledge when opening, message when closing.
                                            GameState.buildMenuOpen = !GameState.buildMenuOpen;

                                            if (GameState.buildMenuOpen) 
                                            {
                                                beeper.BeepAcknowledge();
                                            }
                                            else 
                                            {
                                                beeper.BeepMessage();
                                            }
                                        }
                                        
                                        // While the menu is open, enter and space build the
                                        // selected entry. While it is closed they pick up the air
                                        // tile instead, in the else-if below.
                                        if (GameState.buildMenuOpen)
                                        {
                                            // Menu up.
                                            if (input.minusKey) 
                                            {
                                                beeper.BeepMessage();

                                                // buildChoice wraps in both directions over
                                                // BUILD_MENU: minus from 0 goes to the last entry,
                                                // and plus from the last goes to 0. Minus and plus
                                                // form an else-if pair, so only minus acts when both
                                                // are held.
                                                if (GameState.buildChoice > 0) 
                                                {
                                                    GameState.buildChoice--;
                                                }
                                                else 
                                                {
                                                    GameState.buildChoice = (byte) (Constant.BUILD_MENU.Length - 1);
                                                }
                                            }
                                            
                                            // Menu down.
                                            else if (input.plusKey) 
                                            {
                                                beeper.BeepMessage();

                                                if (GameState.buildChoice < Constant.BUILD_MENU.Length - 1) 
                                                {
                                                    GameState.buildChoice++;
                                                }
                                                else 
                                                {
                                                    GameState.buildChoice = 0;
                                                }
                                            }
                                            
                                            // Build now.
                                            if (input.enterKey || input.spaceKey) 
                                            {
                                                // Same side range as the explode action: only ground
                                                // cells on the side the ship is on can be built on,
                                                // and a miss gives the invalid-position warning.
                                                int sideStart = 0;
                                                int sideEnd = w;

                                                if (inEntity.type == 2 || inEntity.type == 3) 
                                                {
                                                    if (GameState.flipSide)
                                                    {
                                                        sideStart = w;
                                                        sideEnd = w + w;
                                                    }
                                                }
                                                
                                                if (x >= sideStart && x < sideEnd && y >= 0 && y < h)
                                                {
                                                    // resources rows are (resource id, required amount).
                                                    // Every row is checked, and any shortfall clears
                                                    // buildable. buildUnlimited skips both this test and
                                                    // the payment after placing.
                                                    BuildTemplate buildTemplate = Constant.BUILD_MENU[GameState.buildChoice];
                                                    bool buildable = true;
                                                    
                                                    for (int i = 0; i < buildTemplate.resources.GetLength(0); i++)
                                                    {
                                                        if (InventoryUtil.GetAmount(GameState.inventory, buildTemplate.resources[i, 0]) < buildTemplate.resources[i, 1])
                                                        {
                                                            buildable = false;
                                                        }
                                                    }

                                                    if (buildable || GameState.buildUnlimited)
                                                    {
                                                        bool positionValid;
                                                        
                                                        // Ground rule by target: tile 105 needs any non-zero
                                                        // ground. On types 1 and 4, tiles for which
                                                        // RequiresGround holds need ground 98 or 99, and
                                                        // others also accept 0. On types 2 and 3 the ground
                                                        // must be 98 or 99.
                                                        if (Constant.BUILD_MENU[GameState.buildChoice].tile == 105)
                                                        {
                                                            positionValid = GameState.levelGround != 0;
                                                        }
                                                        else if (inEntity.type == 1 || inEntity.type == 4)
                                                        {
                                                            positionValid = TileUtil.RequiresGround(Constant.BUILD_MENU[GameState.buildChoice].tile) ? (GameState.levelGround == 98 || GameState.levelGround == 99) : (GameState.levelGround == 0 || GameState.levelGround == 98 || GameState.levelGround == 99);
                                                        }
                                                        else 
                                                        {
                                                            positionValid = GameState.levelGround == 98 || GameState.levelGround == 99;
                                                        }
                                                        
                                                        // The air cell must also be 0, 15 or 17, the same
                                                        // free values used for conveyor drops and creature
                                                        // moves in ProcessMainTick.
                                                        positionValid &= GameState.levelAir == 0 || GameState.levelAir == 15 || GameState.levelAir == 17;
                                                        
                                                        if (positionValid)
                                                        {
                                                            // Resources are taken only after the tile is placed,
                                                            // so a refused placement costs nothing. ClearSupply
                                                            // and supplyTicks = 8 restart the supply spread
                                                            // around the new tile.
                                                            TileUtil.AddTile(inEntity, x, y, Constant.BUILD_MENU[GameState.buildChoice].tile);
                                                            TileUtil.ClearSupply(inEntity, x, y);
                                                            GameState.supplyTicks = 8; 
                                                            
                                                            if (!GameState.buildUnlimited)
                                                            {
                                                                // Take runs once per resource row with its full
                                                                // amount, which the buildable test above confirmed
                                                                // was available.
                                                                for (int i = 0; i < buildTemplate.resources.GetLength(0); i++)
                                                                {
                                                                    InventoryUtil.Take(GameState.inventory, buildTemplate.resources[i, 0], buildTemplate.resources[i, 1]);
                                                                }
                                                            }
                                                            
                                                            beeper.BeepAcknowledge();
                                                            GameUtil.SetMessage(GameState.text.GetTileName(Constant.BUILD_MENU[GameState.buildChoice].tile) + GameState.text.GetText("built"));
                                                        }
                                                        else 
                                                        {
                                                            beeper.BeepError();
                                                            GameUtil.SetWarning(GameState.text.GetText("buildWarningNotClear"));
                                                        }
                                                    }
                                                    else 
                                                    {
                                                        beeper.BeepError();    
                                                        GameUtil.SetWarning(GameState.text.GetText("buildWarningInsufficient"));
                                                    }
                                                }
                                                else 
                                                {
                                                    beeper.BeepError();
                                                    GameUtil.SetWarning(GameState.text.GetText("buildWarningInvalid"));
                                                }
                                            }       
                                        }
                                        
                                        // Build, no menu.
                                        else if (input.enterKey || input.spaceKey) 
                                        {
                                            // Pick-up with the menu closed. Air tiles 240 and
                                            // above are collectibles. Below that, any air tile for
                                            // which GetResourceFromTile returns non-zero gives one
                                            // unit of that resource.
                                            if (AttributeUtil.Contains(GameState.damages, 4))
                                            {
                                                beeper.BeepError();
                                                GameUtil.SetWarning(GameState.text.GetText("damagedTelepopper"));
                                            }
                                            else 
                                            {
                                                beeper.BeepAcknowledge();
                                                
                                                // levelAir was read at the top of this call, before
                                                // this frame's movement, so the pick-up uses the
                                                // cell the ship was on when the call began.
                                                if (GameState.levelAir >= 240) 
                                                {
                                                    AttributeUtil.Add(GameState.collectibles, GameState.levelAir);
                                                    GameUtil.SetMessage(GameState.text.GetText("collectedCollectible") + GameState.text.GetTileName(GameState.levelAir));
                                                    GameState.headline = GameState.text.GetText("eventCollectible") + inEntity.name;
                                                    
                                                    // The picked cell is cleared to 15 on type 3 and to
                                                    // 0 elsewhere, the same empty values ProcessMainTick
                                                    // uses for those types.
                                                    if (inEntity.type != 3) 
                                                    {
                                                        inEntity.map[x, y + h] = 0;
                                                    } 
                                                    else 
                                                    {
                                                        inEntity.map[x, y + h] = 15;
                                                    }
                                                } 
                                                else if (TileUtil.GetResourceFromTile(GameState.levelAir) != 0) 
                                                {
                                                    byte resourceType = TileUtil.GetResourceFromTile(GameState.levelAir);

                                                    InventoryUtil.Give(GameState.inventory, resourceType);

                                                    // messageQuantity counts repeat pick-ups of one
                                                    // resource for the message. Example: two pick-ups of
                                                    // resource 3 show (x1) then (x2), and a following
                                                    // pick-up of resource 5 shows (x1).
                                                    if (GameState.lastMessageResource == resourceType) 
                                                    {
                                                        GameState.messageQuantity++;
                                                    }
                                                    else 
                                                    {
                                                        GameState.lastMessageResource = 0;
                                                        GameState.messageQuantity = 1;
                                                    }
                                                    GameState.lastMessageResource = resourceType;

                                                    GameUtil.SetMessage(GameState.text.GetText("received") + GameState.text.GetResourceName(TileUtil.GetResourceFromTile(GameState.levelAir)) + " (x" + GameState.messageQuantity + ")");
                                                    
                                                    if (inEntity.type != 3) 
                                                    {
                                                        inEntity.map[x, y + h] = 0;
                                                    } 
                                                    else 
                                                    {
                                                        inEntity.map[x, y + h] = 15;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Flip to the other side.
                            if (input.fKey) 
                            {
                                // f toggles flipSide only on types 2 and 3. This changes which
                                // columns x maps to and which side the explode and build range
                                // checks accept.
                                if (inEntity.type == 2 || inEntity.type == 3)
                                {
                                    beeper.BeepMessage();
                                    GameState.flipSide = !GameState.flipSide;
                                }
                            }

                            // Interface.
                            else if (input.gKey || input.spaceKey || input.iKey || input.kKey) 
                            {
                                // g, space, i and k all use the fixed feature under the ship:
                                // ground 126 on types other than 7, and ground 104 on type 7.
                                // Space also drives building above, so with the menu open one
                                // press can both build and use tile 126.
                                if (inEntity.type != 7) 
                                {
                                    if (GameState.levelGround == 126) 
                                    {
                                        // Each press adds one to petroop, up to maxPetroop, for
                                        // 100 chits. The test needs chits above 100, so a balance
                                        // of exactly 100 is refused.
                                        if (GameState.petroop < GameState.maxPetroop) 
                                        {
                                            if (GameState.chits > 100 || GameState.buildUnlimited) 
                                            {
                                                beeper.BeepAcknowledge();
                                                GameState.chits -= 100; 
                                                GameState.petroop++;
                                                GameUtil.SetMessage(GameState.text.GetText("fuelPumpSuccess"));
                                            }
                                            else 
                                            {
                                                beeper.BeepError();
                                                GameUtil.SetWarning(GameState.text.GetText("fuelPumpWarning"));
                                            }
                                        }
                                        else 
                                        {
                                            beeper.BeepMessage();
                                            GameUtil.SetMessage(GameState.text.GetText("fuelPumpFull"));
                                        }
                                    }
                                }
                                else 
                                {
                                    // Type 7 uses ground tile 104 to go aboard the station.
                                    if (GameState.levelGround == 104) 
                                    {
                                        beeper.BeepAcknowledge();
                                        // The location is passed unchanged; only the perspective
                                        // switches to the station view.
                                        GameUtil.Transition(GameState.location, Core.perspectiveStation);
                                    }
                                }
                            }

                            // Return to the system view.
                            else if (input.oKey) 
                            {
                                // Stores where the ship was and stamps absentTime with
                                // cosmosClock. systemPosX and systemPosY take the entity's orbit
                                // position, and both levels are cleared before the transition.
                                beeper.BeepMessage();
                                GameState.lastSystem = GameState.inSystem;
                                GameState.lastEntity = GameState.inEntity;
                                inEntity.absentTime = GameState.cosmosClock;
                                GameState.systemPosX = inEntity.x;
                                GameState.systemPosY = inEntity.y;
                                GameState.levelAir = 0;
                                GameState.levelGround = 0;
                                // energyFunnelFired is zeroed after the transition, so a countdown
                                // started by firing ends when the ship leaves.
                                GameUtil.Transition(Core.locationSystem, GameState.perspective);
                                GameState.energyFunnelFired = 0;
                            }
                        }
                    }
                    break;

                // Terraformer.
                case 1:
                    // The terraformer screen ignores all keys while the log is open.
                    if (!GameState.captainsLogOpen) 
                    {
                        // On type 3, subType cycles through 0 to 3 with wrap: left from 0 goes to
                        // 3 and right from 3 goes to 0. If both keys are held, left then right
                        // run, leaving subType unchanged.
                        if (inEntity.type == 3) 
                        {
                            // Left.
                            if (input.leftKey) 
                            {
                                beeper.BeepMessage();
                                if (inEntity.subType > 0) 
                                {
                                    inEntity.subType--; 
                                }
                                else 
                                {
                                    inEntity.subType = 3;
                                }
                            }
                            // Right.
                            if (input.rightKey) 
                            {
                                beeper.BeepMessage();
                                if (inEntity.subType < 3) 
                                {
                                    inEntity.subType++; 
                                }
                                else 
                                {
                                    inEntity.subType = 0;
                                }
                            }
                        }
                        
                        // Trick.
                        if (input.tKey) 
                        {
                            beeper.BeepAcknowledge();
                            // Picks a random column over the whole map width and a random row from
                            // 0 to h - 1. Only 98 and 99 change: 98 becomes 99 and 99 becomes 101.
                            // Any other value is left alone, so a press can change nothing.
                            int cellX = random.Next(inEntity.map.GetLength(0));
                            int cellY = random.Next(h);
                            if (inEntity.map[cellX, cellY] == 98) 
                            {
                                inEntity.map[cellX, cellY] = 99;
                            }
                            else if (inEntity.map[cellX, cellY] == 99) 
                            {
                                inEntity.map[cellX, cellY] = 101;
                            }
                        }
                        
                        // Gamble.
                        if (input.gKey) 
                        {
                            // Same pick as t, except that 99 becomes 100 instead of 101. t and g
                            // can both act in one call, each on its own random cell.
                            beeper.BeepAcknowledge();
                            int cellX = random.Next(inEntity.map.GetLength(0));
                            int cellY = random.Next(h);
                            if (inEntity.map[cellX, cellY] == 98) 
                            {
                                inEntity.map[cellX, cellY] = 99;
                            }
                            else if (inEntity.map[cellX, cellY] == 99) 
                            {
                                inEntity.map[cellX, cellY] = 100;
                            }
                        }
                        
                        // Exit.
                        if (input.lKey || input.oKey) 
                        {
                            beeper.BeepMessage();
                            // l or o closes the screen. Both are read in the same call that may
                            // already have changed subType or the map.
                            GameState.userInterface = 0;
                        }
                    }
                    break;

                // Energy funnel.
                case 2:
                    // Charge the energy funnel from the system's sun.
                    if (GameState.levelAir == 216 && GameUtil.SystemHasSun(inSystem))
                    {
                        // f charges only when the air tile is 216 and the system has a sun: it
                        // downgrades the system and turns the funnel cell into 217. levelAir still
                        // holds 216 for the rest of this call, so aiming begins on the next call.
                        if (input.fKey)
                        {
                            inSystem.Downgrade();
                            inEntity.map[x, y + halfHeight] = 217;
                        }
                    }

                    // Aim the Energy Funnel.
                    if (GameState.levelAir == 217) 
                    {
                        // aimSystem is looked up from the stored index on each call, so a move to
                        // another system by the arrow keys below takes effect from the next call.
                        System aimSystem = GameState.systems[GameState.energyFunnelAimSystem];
                        
                        // Zoomed in, up and down pick an entity inside aimSystem. Zoomed out, the
                        // arrows step to neighbouring systems and i zooms in.
                        if (GameState.energyFunnelZoomedIn) 
                        {
                            // Iterate through entities in the system.
                            if (input.upKey) 
                            {
                                beeper.BeepMessage();
                                // Wraps over the entity array: up from 0 goes to the last index
                                // and down from the last goes to 0. Null slots are counted too,
                                // and the null test further down keeps them from being fired at.
                                if (GameState.energyFunnelAimEntity > 0) 
                                {
                                    GameState.energyFunnelAimEntity--;
                                }
                                else 
                                {
                                    GameState.energyFunnelAimEntity = aimSystem.entities.Length - 1;
                                }
                            }
                            else if (input.downKey) 
                            {
                                beeper.BeepMessage();
                                if (GameState.energyFunnelAimEntity < aimSystem.entities.Length - 1) 
                                {
                                    GameState.energyFunnelAimEntity++;
                                }
                                else 
                                {
                                    GameState.energyFunnelAimEntity = 0;
                                }
                            }
                            
                            // Exit view.
                            if (input.oKey) 
                            {
                                // o only leaves the zoomed view. The funnel screen stays open
                                // until l.
                                GameState.energyFunnelZoomedIn = false;
                            }

                            // Set target.
                            if (aimSystem.entities.Length > 0) 
                            {
                                // Firing needs a non-empty entity array, a non-null entry at the
                                // aimed index and the p key.
                                if (aimSystem.entities[GameState.energyFunnelAimEntity] != null) 
                                {
                                    if (input.pKey) 
                                    {
                                        if (GameState.energyFunnelAimSystem == GameState.inSystem && GameState.energyFunnelAimEntity == GameState.inEntity) 
                                        {
                                            GameUtil.SetWarning(GameState.text.GetText("energyFunnelSelf"));
                                        }
                                        else
                                        {
                                            // Firing removes the target by nulling its slot, which
                                            // the orbit and angle loops then skip. The funnel cell
                                            // returns to 216, energyFunnelFired starts a 16-second
                                            // countdown, energyFunnelDrawToX restarts at 0 and
                                            // climbs every 10 ms, and the screen closes.
                                            aimSystem.entities[GameState.energyFunnelAimEntity] = null;
                                            inEntity.map[x, y + halfHeight] = 216;
                                            GameState.energyFunnelFired = 16;
                                            GameState.energyFunnelFiredPosX = GameState.bodyPosX;
                                            GameState.energyFunnelFiredPosY = GameState.bodyPosY;
                                            GameState.energyFunnelDrawToX = 0;
                                            GameState.userInterface = 0;
                                            // Power is cleared and supplyTicks set to 8 so the
                                            // wire network rebuilds. hasChargedEnergyFunnel is
                                            // cleared so ProcessPreTick stops raising wires to
                                            // 203.
                                            TileUtil.ClearPower(inEntity);
                                            GameState.supplyTicks = 8;
                                            inEntity.hasChargedEnergyFunnel = false;
                                        }
                                    }
                                }
                            }
                        }
                        else 
                        {
                            // Change current aim system when the button is pressed north, south, west or east and there's another star system in that direction.
                            if (input.upKey) 
                            {
                                // n, s, w and e hold neighbour system indexes, with -1 for none. A
                                // move resets the aimed entity to 0, since the new system's array
                                // can be shorter; a missing neighbour gives an error beep.
                                if (aimSystem.n > -1) 
                                {
                                    beeper.BeepMessage();
                                    GameState.energyFunnelAimSystem = aimSystem.n;
                                    GameState.energyFunnelAimEntity = 0;
                                }
                                else 
                                {
                                    beeper.BeepError();
                                }
                            }
                            else if (input.downKey) 
                            {
                                if (aimSystem.s > -1) 
                                {
                                    beeper.BeepMessage();
                                    GameState.energyFunnelAimSystem = aimSystem.s;
                                    GameState.energyFunnelAimEntity = 0;
                                }
                                else 
                                {
                                    beeper.BeepError();
                                }
                            }
                            else if (input.leftKey) 
                            {
                                if (aimSystem.w > -1) 
                                {
                                    beeper.BeepMessage();
                                    GameState.energyFunnelAimSystem = aimSystem.w;
                                    GameState.energyFunnelAimEntity = 0;
                                }
                                else 
                                {
                                    beeper.BeepError();
                                }
                            }
                            else if (input.rightKey) 
                            {
                                if (aimSystem.e > -1) 
                                {
                                    beeper.BeepMessage();
                                    GameState.energyFunnelAimSystem = aimSystem.e;
                                    GameState.energyFunnelAimEntity = 0;
                                }
                                else 
                                {
                                    beeper.BeepError();
                                }
                            }
                            
                            // Enter view.
                            if (input.iKey) 
                            {
                                GameState.energyFunnelZoomedIn = true;
                            }
                        }
                    }
                    
                    // Exit Energy Funnel display.
                    if (!GameState.captainsLogOpen && input.lKey) 
                    {
                        // l closes the funnel screen in both zoom states. It resets only
                        // userInterface, so the zoom flag carries over to the next opening.
                        beeper.BeepMessage();
                        GameState.userInterface = 0;
                    }
                    break;
            }
            
            //  ESTABLISH THE CURRENT TIME.
            
            long millis = ProgramUtil.GetMillis();

            // ------------------------------
            // About 33 times per second.
            // ------------------------------

            if (millis >= lastMovementUpdate + 30)
            {
                // Places each orbiting entity on an ellipse from its angle in degrees. y is halved
                // to flatten the orbit. For example, angle 90 and distance 100 give x = 100 and
                // y = 0. Angle 0 gives x = 0 and y = -50.
                if (inSystem.entities.Length > 0) 
                {
                    foreach (Entity entity in inSystem.entities) 
                    {
                        if (entity != null) 
                        {
                            // Math.Sin and Math.Cos take radians, hence the PI / 180 factor. The
                            // int cast truncates toward zero, so positions move in whole units.
                            entity.x = (int) (Math.Sin(entity.angle * (Math.PI / 180)) * entity.distance);
                            entity.y = (int) (-Math.Cos(entity.angle * (Math.PI / 180)) * 0.5 * entity.distance);
                        }
                    }
                }
                lastMovementUpdate = millis;
            }
    
            // ------------------------------
            // Once per second.
            // ------------------------------

            if (millis >= lastSystemUpdate + 1000)
            {
                // energyFunnelFired falls one step per second down to 0, so the 16 set on firing
                // lasts about 16 seconds.
                if (GameState.energyFunnelFired > 0) 
                {
                    GameState.energyFunnelFired--;
                }
                
                foreach (Entity entity in inSystem.entities) 
                {
                    if (entity != null) 
                    {
                        // Each non-null entity advances one degree per second and wraps at 360, so
                        // a full orbit takes about 360 seconds. The 30 ms block turns the angle
                        // into x and y.
                        entity.angle++;
                        if (entity.angle >= 360) 
                        {
                            entity.angle -= 360;
                        }
                    }
                }

                lastSystemUpdate = millis;
            }

            // ------------------------------
            // 10 times per second.
            // ------------------------------

            if (millis >= lastMineUpdate + 100)
            {
                // When mineTick is 1, the resource is paid before the decrement takes it to 0,
                // which unlocks flight input. The ground is tested again, so if the tile stopped
                // being minable during the countdown, it ends with nothing.
                if (GameState.mineTick > 0) 
                {
                    if (GameState.mineTick == 1) 
                    {
                        if (TileUtil.TileIsMinable(GameState.levelGround)) 
                        {
                            // Beep, resource and message come from levelGround as read at the top
                            // of this call, the cell the ship has stayed on since mining began.
                            beeper.BeepAcknowledge();
                            
                            byte resourceType = TileUtil.GetResourceFromTile(GameState.levelGround);
                            
                            InventoryUtil.Give(GameState.inventory, resourceType);    
                            
                            if (GameState.lastMessageResource == resourceType) 
                            {
                                GameState.messageQuantity++;
                            }
                            else 
                            {
                                GameState.lastMessageResource = 0;
                                GameState.messageQuantity = 1;
                            }
                            GameState.lastMessageResource = resourceType;
                            
                            GameUtil.SetMessage(GameState.text.GetText("received") + GameState.text.GetResourceName(TileUtil.GetResourceFromTile(GameState.levelGround)) + " (x" + GameState.messageQuantity + ")");
                            
                            for (int i = 0; i < 8; i++) 
                            {
                                EmitParticle(GameState.bodyPosX, GameState.bodyPosY);
                            }
                        }
                    }
                    
                    GameState.mineTick--;
                }

                lastMineUpdate = millis;
            }

            // ------------------------------
            // 20 times per second.
            // ------------------------------

            if (millis >= lastCosmosUpdate + 50) 
            {
                // cosmosTick counts runs of this 50 ms block. At 0 the work runs and the tick is
                // set to 20, and the decrement below brings it to 19. It reaches 0 again on the
                // 20th run, so the work repeats about once a second.
                if (GameState.cosmosTick == 0) 
                {
                    // Production and transport.
                    if (inEntity.type == 2 || inEntity.type == 3 || inEntity.type == 1 || inEntity.type == 4)
                    {
                        // ProcessTiles is the whole tile simulation step. It runs only on types 1
                        // to 4; type 7 and other types keep a static map.
                        ProcessTiles(inSystem, inEntity);

                        GameState.deltaTicks++;
                        
                        // deltaTicks must reach 11 before rates are affirmed and reset, so that
                        // happens every 11 tile ticks.
                        if (GameState.deltaTicks > 10) 
                        {
                            // AffirmRates sees the inventory as ProcessConveyor's IncreaseRate
                            // calls left it over those ticks, and ResetRates follows it.
                            InventoryUtil.AffirmRates(inEntity.inventory);
                            InventoryUtil.ResetRates(inEntity.inventory);
                            GameState.deltaTicks = 0;
                        }
                    }
                    
                    // Hives spread over open ground now and then.
                    GameState.cosmosTick = 20;
                    // cosmosClock rises by one per tile tick, so this fires every 700 ticks, about
                    // 700 seconds apart, and never at clock 0.
                    if (GameState.cosmosClock > 0 && GameState.cosmosClock % 700 == 0) 
                    {
                        if (GameState.inSystem != 0 || GameState.inEntity != 0)
                        {
                            if (GameState.inSystem != GameState.lintorianSystem && GameState.inSystem != GameState.beeboopSystem && GameState.inSystem != GameState.grogSystem)
                            {
                                if (inEntity.type == 2 || inEntity.type == 3) 
                                {
                                    // Picks one random cell in ground rows 0 to h - 1 of a type 2
                                    // or 3 entity. Ground 98 to 101 becomes 205 if the cell h rows
                                    // on holds 0, 15 or 17. An existing 205 is deconstructed
                                    // instead, and any other tile is left alone.
                                    int testX = random.Next(inEntity.width);
                                    int testY = random.Next(h);
                                    switch (inEntity.map[testX, testY])
                                    {
                                        case 98:
                                        case 99:
                                        case 100:
                                        case 101:
                                            byte tileTestAlt = inEntity.map[testX, testY + h];

                                            if (tileTestAlt == 0 || tileTestAlt == 15 || tileTestAlt == 17)
                                            {
                                                inEntity.map[testX, testY] = 205;
                                            }
                                            break;
                                            
                                        case 205:
                                            TileUtil.DeconstructTile(inEntity, testX, testY, false);
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    GameState.cosmosClock++;

                    // galaxyAngle falls by 0.1 per tick and is kept within 0 to 360 by the two
                    // wrap tests.
                    GameState.galaxyAngle -= 0.1f; 
                    if (GameState.galaxyAngle > 360) 
                    { 
                        GameState.galaxyAngle -= 360;
                    }
                    if (GameState.galaxyAngle < 0) 
                    { 
                        GameState.galaxyAngle += 360;
                    }
                }
                
                GameState.cosmosTick--;
                lastCosmosUpdate = millis;
            }

            // ------------------------------
            // 100 times per second.
            // ------------------------------

            if (millis >= lastParticlesUpdate + 10)
            {
                // energyFunnelDrawToX climbs from 0, where firing sets it, to 255 in about 2.55
                // seconds and then stops.
                if (GameState.energyFunnelDrawToX < 255) 
                {
                    GameState.energyFunnelDrawToX++;
                }
                
                if (GameState.bodyPosX != GameState.lastBodyPosX || GameState.bodyPosY != GameState.lastBodyPosY) 
                {
                    // Emitted on every 10 ms run in which the body position changed since the last
                    // run. Direction 8 matches no case in the move switch below, so trail
                    // particles stay where they were emitted until their 0 to 49 ticks run out.
                    EmitParticle(8, GameState.bodyPosX, GameState.bodyPosY, random.Next(50), GameState.engineColour);
                }
                
                GameState.lastBodyPosX = GameState.bodyPosX;
                GameState.lastBodyPosY = GameState.bodyPosY;
                
                // Each live particle moves one unit per run in its direction: 0 up, 1 right, 2
                // down, 3 left, and 4 to 7 the diagonals. ticks falls by 1 each run, and a slot at
                // 0 ticks is skipped until EmitParticle reuses it.
                foreach (Particle particle in GameState.particles) 
                {
                    if (particle != null && particle.ticks > 0) 
                    {
                        switch (particle.dir) 
                        {
                            case 0:
                                particle.y--;
                                break;
                            case 2:
                                particle.y++;
                                break;
                            case 1:
                                particle.x++;
                                break;
                            case 3:
                                particle.x--;
                                break;
                            case 4:
                                particle.x++;
                                particle.y--;
                                break;
                            case 5:
                                particle.x--;
                                particle.y--;
                                break;
                            case 6:
                                particle.x++;
                                particle.y++;
                                break;
                            case 7:
                                particle.x--;
                                particle.y++;
                                break;
                        }
                        particle.ticks--;
                    }
                }
                
                lastParticlesUpdate = millis;
            }

            // ------------------------------
            // Clouds move 2 times per 1000 real ms.
            // ------------------------------

            if (inEntity.type == 3)
            {
                if (GameState.cloudLimits == null) 
                {
                    // cloudLimits is computed on the first call over a type 3 entity, and cloud
                    // movement starts on later calls.
                    InitialisationUtil.CalculateCloudLimits(inEntity);
                }
                else 
                {
                    if (millis >= lastCloudsUpdate + 500)
                    {
                        // Move clouds.
                        for (int i = 0; i < GameState.clouds.Length; i++) 
                        {
                            Cloud cloud = GameState.clouds[i];
                            if (cloud != null) 
                            {
                                // Clouds stay only on rows 1 to cloudLimits.Length - 1. A cloud on
                                // any other row is dropped by nulling its slot. Each 500 ms a kept
                                // cloud moves one column left and wraps to the far side.
                                if (cloud.y > 0 && cloud.y < GameState.cloudLimits.Length) 
                                {
                                    cloud.x--;
                                    if (cloud.x < 64 - GameState.cloudLimits[cloud.y] - 3)
                                    {
                                        // Example: with cloudLimits[row] at 20, a cloud that drops
                                        // below column 41 (64 - 20 - 3) jumps to column 87 (64 +
                                        // 20 + 3).
                                        cloud.x = 64 + GameState.cloudLimits[cloud.y] + 3;
                                    }
                                }
                                else 
                                {
                                    GameState.clouds[i] = null;
                                }
                            }
                        }
                        
                        lastCloudsUpdate = millis;
                    }
                }
            }
        }
        
        // ------------------------------------------------------------------------------------------
        
        private static void ProcessTiles(System inSystem, Entity inEntity)
        {
            for (int i = 0; i < inEntity.width; i++)
            {
                for (int j = 0; j < inEntity.height; j++)
                {
                    // Snapshots map into tempMap. The passes below mostly read map and write
                    // tempMap, so a change at one cell does not spread to the next cell scanned in
                    // the same tick.
                    inEntity.tempMap[i, j] = inEntity.map[i, j];
                }
            }

            // Order matters. ProcessPreTick sets junction and charged-wire tiles in both maps
            // before ProcessMainTick moves items over them, and ProcessSuperStructures then checks
            // patterns on the tempMap that results.
            ProcessPreTick(inEntity);
            ProcessMainTick(inSystem, inEntity);
            ProcessSuperStructures(inSystem, inEntity);
            
            if (GameState.supplyTicks > 0) 
            {
                // supplyTicks falls after ProcessMainTick has read it, so a value of 8 gives eight
                // ticks of supply spreading.
                GameState.supplyTicks--;
            }

            for (int i = 0; i < inEntity.width; i++)
            {
                for (int j = 0; j < inEntity.height; j++)
                {
                    // Copies tempMap back over map. A cell written only in map during the passes
                    // ends up with its tempMap value.
                    inEntity.map[i, j] = inEntity.tempMap[i, j];
                }
            }
        }
        
        // ------------------------------------------------------------------------------------------
        
        //  Switch junctions beside pipes and charge wires when a charged energy funnel is present.

        private static void ProcessPreTick(Entity inEntity) 
        {
            // The loops skip the outer columns and the first and last ground rows, so every i - 1,
            // i + 1, j - 1 and j + 1 read stays on the map and inside the ground half.
            for (int i = 1; i < inEntity.width - 1; i++)
            {
                for (int j = 1; j < halfHeight - 1; j++)
                {
                    byte tile = inEntity.tempMap[i, j];
                    
                    // Tile 120 acts only when its air cell holds something other than 0, 15 or 17.
                    // It resets each neighbouring 116/117 or 118/119 tile by comparing that
                    // neighbour's air cell with its own.
                    if (tile == 120) 
                    {
                        if (inEntity.tempMap[i, j + halfHeight] != 0 && inEntity.tempMap[i, j + halfHeight] != 15 && inEntity.tempMap[i, j + halfHeight] != 17) 
                        {
                            if (inEntity.tempMap[i - 1, j] == 116 || inEntity.tempMap[i - 1, j] == 117) 
                            {
                                // Left neighbour: 116 if equal, else 117. Right: 117 if equal,
                                // else 116. At j - 1: 119 if equal, else 118. At j + 1: 118 if
                                // equal, else 119. Example: 120 at (5, 3) carrying 7 beside a 117
                                // at (4, 3) also carrying 7 turns that 117 into 116.
                                if (inEntity.tempMap[i - 1, j + halfHeight] == inEntity.tempMap[i, j + halfHeight]) 
                                {
                                    // Both maps are written, so ProcessMainTick, which reads
                                    // ground from map, sees the new direction this tick, and the
                                    // copy-back keeps it.
                                    inEntity.tempMap[i - 1, j] = 116;
                                    inEntity.map[i - 1, j] = 116;
                                }
                                else 
                                {
                                    inEntity.tempMap[i - 1, j] = 117;
                                    inEntity.map[i - 1, j] = 117;
                                }
                            }
                            if (inEntity.tempMap[i + 1, j] == 116 || inEntity.tempMap[i + 1, j] == 117) 
                            {
                                if (inEntity.tempMap[i + 1, j + halfHeight] == inEntity.tempMap[i, j + halfHeight]) 
                                {
                                    inEntity.tempMap[i + 1, j] = 117;
                                    inEntity.map[i + 1, j] = 117;
                                }
                                else 
                                {
                                    inEntity.tempMap[i + 1, j] = 116;
                                    inEntity.map[i + 1, j] = 116;
                                }
                            }
                            if (inEntity.tempMap[i, j - 1] == 118 || inEntity.tempMap[i, j - 1] == 119) 
                            {
                                if (inEntity.tempMap[i, j + halfHeight - 1] == inEntity.tempMap[i, j + halfHeight]) 
                                {
                                    inEntity.tempMap[i, j - 1] = 119;
                                    inEntity.map[i, j - 1] = 119;
                                }
                                else 
                                {
                                    inEntity.tempMap[i, j - 1] = 118;
                                    inEntity.map[i, j - 1] = 118;
                                }
                            }
                            if (inEntity.tempMap[i, j + 1] == 118 || inEntity.tempMap[i, j + 1] == 119) 
                            {
                                if (inEntity.tempMap[i, j + 1 + halfHeight] == inEntity.tempMap[i, j + halfHeight]) 
                                {
                                    inEntity.tempMap[i, j + 1] = 118;
                                    inEntity.map[i, j + 1] = 118;
                                }
                                else 
                                {
                                    inEntity.tempMap[i, j + 1] = 119;
                                    inEntity.map[i, j + 1] = 119;
                                }
                            }
                        }
                    }
                    else if (tile >= 196 && tile <= 202) 
                    {
                        // Wire tiles 196 to 202 are raised to 203 while hasChargedEnergyFunnel is
                        // set. ProcessMainTick sets that flag from tiles 216 and 217, so this pass
                        // follows the funnel state found on the previous tick or set by the funnel
                        // screen.
                        if (inEntity.hasChargedEnergyFunnel)
                        {
                            inEntity.tempMap[i, j] = 203;
                            inEntity.map[i, j] = 203;
                        }
                    }
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        
        //  Process supply on the ground layer and the active tiles of the air layer.

        private static void ProcessMainTick(System system, Entity inEntity) 
        {
            // hasSun is false for system types 1, 3 and 7. In this pass only tile 110 depends on
            // it.
            bool hasSun = system.type != 1 && system.type != 7 && system.type != 3;
            // empty is the value a vacated air cell gets: 15 on type 3 and 0 elsewhere. Both count
            // as free, along with 17.
            byte empty = inEntity.type == 3 ? (byte) 15 : (byte) 0;
            
            for (int i = 0; i < inEntity.width; i++)
            {
                for (int j = 0; j < inEntity.height; j++)
                {
                    // First half of entity: Physical tiles.
                    if (j < halfHeight)
                    {
                        // Supply spreads only for a few ticks after a change, while supplyTicks is
                        // above 0. Each case writes its value minus one into neighbours the
                        // matching IsLesser test accepts, reading map and writing tempMap, so the
                        // spread moves one cell per tick.
                        if (GameState.supplyTicks > 0)
                        {
                            // Example: a monorail at 191 gives 190 to a qualifying neighbour this
                            // tick, and that neighbour passes 189 on the next.
                            byte tile = inEntity.map[i, j];

                            switch (tile) 
                            {
                                case 185:
                                case 186:
                                case 187:
                                case 188:
                                case 189:
                                case 190:
                                case 191:
                                {
                                    // Monorail levels run from 185 to 191. A 185 still writes 184
                                    // when IsLesserMonorail accepts the neighbour.
                                    if (TileUtil.IsLesserMonorail(inEntity, i - 1, j, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i - 1, j] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                    if (TileUtil.IsLesserMonorail(inEntity, i + 1, j, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i + 1, j] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                    if (TileUtil.IsLesserMonorail(inEntity, i, j - 1, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i, j - 1] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                    if (TileUtil.IsLesserMonorail(inEntity, i, j + 1, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i, j + 1] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                }
                                break;

                                case 193:
                                case 194:
                                case 195:
                                {
                                    // Roads use levels 193 to 195 the same way. A 121 air tile,
                                    // further down, resets neighbouring roads to the top level,
                                    // 195.
                                    if (TileUtil.IsLesserRoad(inEntity, i - 1, j, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i - 1, j] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                    if (TileUtil.IsLesserRoad(inEntity, i + 1, j, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i + 1, j] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                    if (TileUtil.IsLesserRoad(inEntity, i, j - 1, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i, j - 1] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                    if (TileUtil.IsLesserRoad(inEntity, i, j + 1, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i, j + 1] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                }
                                break;
                            
                                case 197:
                                case 198:
                                case 199:
                                case 200:
                                case 201:
                                case 202:
                                case 203:
                                {
                                    // Wires use 197 to 203 as spreading levels, with 196 only
                                    // receiving. Air tiles 110 and 111 raise neighbouring wires to
                                    // 200 and 203, and ProcessPreTick lifts wires to 203 while the
                                    // funnel is charged.
                                    if (TileUtil.IsLesserWire(inEntity, i - 1, j, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i - 1, j] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                    if (TileUtil.IsLesserWire(inEntity, i + 1, j, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i + 1, j] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                    if (TileUtil.IsLesserWire(inEntity, i, j - 1, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i, j - 1] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                    if (TileUtil.IsLesserWire(inEntity, i, j + 1, inEntity.map[i, j]))
                                    {
                                        inEntity.tempMap[i, j + 1] = (byte) (inEntity.map[i, j] - 1);
                                    }
                                }
                                break;
                            }
                        }
                        
                        // Hives now and then release a creature into a free neighbouring air cell.
                        if (inEntity.map[i, j] == 205 && random.Next(100) == 0)
                        {
                            // Each 205 has a 1 in 100 chance per tick to place 204 in one of the
                            // four air cells around its own air cell, chosen at random, when that
                            // cell holds 0, 15 or 17. Each bounds test keeps the target on the map
                            // and in the air half.
                            int direction = random.Next(4);
                            switch (direction) 
                            {
                                case 0:
                                    if (j > 0 && (inEntity.map[i, j + halfHeight - 1] == 0 || inEntity.map[i, j + halfHeight - 1] == 15 || inEntity.map[i, j + halfHeight - 1] == 17)) 
                                    {
                                        inEntity.map[i, j + halfHeight - 1] = 204;
                                    }
                                    break;
                                
                                case 1:
                                    if (i < inEntity.width - 1 && (inEntity.map[i + 1, j + halfHeight] == 0 || inEntity.map[i + 1, j + halfHeight] == 15 || inEntity.map[i + 1, j + halfHeight] == 17)) 
                                    {
                                        inEntity.map[i + 1, j + halfHeight] = 204;
                                    }
                                    break;
                                
                                case 2:
                                    if (j < halfHeight - 1 && (inEntity.map[i, j + halfHeight + 1] == 0 || inEntity.map[i, j + halfHeight + 1] == 15 || inEntity.map[i, j + halfHeight + 1] == 17)) 
                                    {
                                        inEntity.map[i, j + halfHeight + 1] = 204;
                                    }
                                    break;
                                
                                case 3:
                                    if (i > 0 && (inEntity.map[i - 1, j + halfHeight] == 0 || inEntity.map[i - 1, j + halfHeight] == 15 || inEntity.map[i - 1, j + halfHeight] == 17)) 
                                    {
                                        inEntity.map[i - 1, j + halfHeight] = 204;
                                    }
                                    break;
                            }
                        }
                    }
                    
                    // Second half of entity: Active tiles such as factories and extractors.
                    else 
                    {
                        // Air half. The switch first handles tiles that act by themselves. Any
                        // other value is an item carried or processed by the ground tile in the
                        // same column, halfHeight rows earlier.
                        byte airTile = inEntity.map[i, j];

                        switch (airTile)
                        {
                            // Free air values and buildings that have no per-tick action in this
                            // pass.
                            case 0:
                            case 15:
                            case 17:
                            case 95:
                            case 103:
                            case 104:
                            case 107:
                            case 108:
                            case 124:
                            case 125:
                            case 126:
                            case 212:
                            case 214:
                            case 215:
                                break;

                            case 94:
                            {
                                if (j > 0) 
                                {
                                    // Tile 94 raises rating index 1 by 1 every tick. j lies in the
                                    // air half here, so the j > 0 test holds whenever halfHeight
                                    // is positive.
                                    GameUtil.ModifyEntityRating(inEntity, 1, 1);
                                }
                                break;
                            }

                            case 105:
                            {
                                // Needs a row before it in the air half (j > halfHeight), a
                                // populated road, wire 198 passed to IsAdjacentToWire at its
                                // ground cell, and TileIsEmpty for row j - 1.
                                if (j > halfHeight && TileUtil.IsAdjacentToPopulatedRoad(inEntity, i, j - halfHeight) && TileUtil.IsAdjacentToWire(198, inEntity, i, j - halfHeight) && TileUtil.TileIsEmpty(inEntity.map[i, j - 1])) 
                                {
                                    GameState.poweredMineFlag = true;

                                    // The flag is set whenever the conditions hold, even if the
                                    // ground value falls outside the ranges copied below.
                                    byte miningTile = inEntity.tempMap[i, j - halfHeight];
                                    if ((miningTile >= 2 && miningTile <= 10) || (miningTile >= 12 && miningTile <= 14))
                                    {
                                        // Copies the ground value into row j - 1 as an item,
                                        // without changing the ground. Ground 2 to 10 and 12 to 14
                                        // qualify; 11 does not.
                                        inEntity.tempMap[i, j - 1] = miningTile;
                                    }
                                }
                                break;
                            }

                            case 106:
                            {
                                if (j > halfHeight && TileUtil.IsAdjacentToPopulatedRoad(inEntity, i, j - halfHeight) && TileUtil.IsAdjacentToWire(199, inEntity, i, j - halfHeight) && TileUtil.TileIsEmpty(inEntity.map[i, j - 1])) 
                                {
                                    // Same conditions as 105, with wire 199. Ground 1, 11, 16 and
                                    // 98 produce items 32, 42, 142 and 46 at row j - 1.
                                    switch (inEntity.tempMap[i, j - halfHeight]) 
                                    {
                                        case 1:
                                            inEntity.tempMap[i, j - 1] = 32;
                                            break;

                                        case 11:
                                            inEntity.tempMap[i, j - 1] = 42;
                                            break;

                                        case 16:
                                            inEntity.tempMap[i, j - 1] = 142;
                                            break;

                                        case 98:
                                            inEntity.tempMap[i, j - 1] = 46;
                                            break;

                                        default:
                                            // On any other ground, tile 106 catches 204 tiles on
                                            // its four sides. A caught 204 at i - 1, i + 1 or j +
                                            // 1 is emptied in both maps and 128 is placed at row j
                                            // - 1; a 204 at row j - 1 is turned into 128 in place.
                                            if (i > 0 && inEntity.tempMap[i - 1, j] == 204)
                                            {
                                                inEntity.tempMap[i - 1, j] = empty;
                                                inEntity.map[i - 1, j] = empty;
                                                inEntity.tempMap[i, j - 1] = 128;
                                            }
                                            
                                            if (i < inEntity.width - 1 && inEntity.tempMap[i + 1, j] == 204)
                                            {
                                                inEntity.tempMap[i + 1, j] = empty;
                                                inEntity.map[i + 1, j] = empty;
                                                inEntity.tempMap[i, j - 1] = 128;
                                            }
                                            
                                            if (j > 0 && inEntity.tempMap[i, j - 1] == 204)
                                            {
                                                inEntity.map[i, j - 1] = 128;
                                                inEntity.tempMap[i, j - 1] = 128;
                                            }
                                            
                                            if (j < inEntity.height - 1 && inEntity.tempMap[i, j + 1] == 204)
                                            {
                                                inEntity.tempMap[i, j + 1] = empty;
                                                inEntity.map[i, j + 1] = empty;
                                                inEntity.tempMap[i, j - 1] = 128;
                                            }
                                            break;
                                    }
                                }
                                break;
                            }

                            case 109:
                            {
                                // Sets poweredYardFlag when a 109 has a populated road and wire
                                // 198 at its ground cell. Items reach a 109 through
                                // ProcessConveyor, not through this case.
                                if (j <= 0 || !TileUtil.IsAdjacentToPopulatedRoad(inEntity, i, j - halfHeight) || !TileUtil.IsAdjacentToWire(198, inEntity, i, j - halfHeight)) break;
                                GameState.poweredYardFlag = true;
                                break;
                            }

                            case 110:
                            {
                                // With a sun, tile 110 raises each neighbouring ground cell that
                                // IsWire accepts to at least 200, and higher wires keep their
                                // level. Example: neighbouring wires at 197 and 202 become 200 and
                                // stay at 202.
                                if (hasSun)
                                {
                                    if (TileUtil.IsWire(inEntity, i - 1, j - halfHeight)) 
                                    {
                                        if (inEntity.tempMap[i - 1, j - halfHeight] < 200)
                                        {
                                            inEntity.tempMap[i - 1, j - halfHeight] = 200;
                                        }
                                    }
                                    
                                    if (TileUtil.IsWire(inEntity, i + 1, j - halfHeight)) 
                                    {
                                        if (inEntity.tempMap[i + 1, j - halfHeight] < 200)
                                        {
                                            inEntity.tempMap[i + 1, j - halfHeight] = 200;
                                        }
                                    }
                                
                                    if (TileUtil.IsWire(inEntity, i, j - 1 - halfHeight)) 
                                    {
                                        if (inEntity.tempMap[i, j - 1 - halfHeight] < 200)
                                        {
                                            inEntity.tempMap[i, j - 1 - halfHeight] = 200;
                                        }
                                    }
       
                                    if (TileUtil.IsWire(inEntity, i, j + 1 - halfHeight)) 
                                    {
                                        if (inEntity.tempMap[i, j + 1 - halfHeight] < 200)
                                        {
                                            inEntity.tempMap[i, j + 1 - halfHeight] = 200;
                                        }
                                    }
                                }
                                break;
                            }

                            case 111:
                            {
                                // Tile 111 does the same without needing a sun and lifts
                                // neighbouring wires to 203, the top level the wire case above
                                // spreads from.
                                if (TileUtil.IsWire(inEntity, i - 1, j - halfHeight)) 
                                {
                                    if (inEntity.tempMap[i - 1, j - halfHeight] < 203)
                                    {
                                        inEntity.tempMap[i - 1, j - halfHeight] = 203;
                                    }
                                }
                                
                                if (TileUtil.IsWire(inEntity, i + 1, j - halfHeight)) 
                                {
                                    if (inEntity.tempMap[i + 1, j - halfHeight] < 203)
                                    {
                                        inEntity.tempMap[i + 1, j - halfHeight] = 203;
                                    }
                                }
                            
                                if (TileUtil.IsWire(inEntity, i, j - 1 - halfHeight)) 
                                {
                                    if (inEntity.tempMap[i, j - 1 - halfHeight] < 203)
                                    {
                                        inEntity.tempMap[i, j - 1 - halfHeight] = 203;
                                    }
                                }
   
                                if (TileUtil.IsWire(inEntity, i, j + 1 - halfHeight)) 
                                {
                                    if (inEntity.tempMap[i, j + 1 - halfHeight] < 203) 
                                    {
                                        inEntity.tempMap[i, j + 1 - halfHeight] = 203;
                                    }
                                }
                                break;
                            }

                            // Supplies neighbouring roads and monorails, unless polluted air is next to it.
                            case 121:
                            {
                                // A 17 in any of the four neighbouring tempMap cells turns 121
                                // into 103. It also clears supply at its ground cell in both maps,
                                // restarts supply spreading, lowers rating index 1 by 25 and sets
                                // the headline. The break then skips the supply step.
                                if ((i > 0 && inEntity.tempMap[i - 1, j] == 17) || (i < inEntity.width - 1 && inEntity.tempMap[i + 1, j] == 17) || (j > 0 && inEntity.tempMap[i, j - 1] == 17) || (j < inEntity.height - 1 && inEntity.tempMap[i, j + 1] == 17))
                                {
                                    inEntity.tempMap[i, j] = 103;
                                    TileUtil.ClearSupply(inEntity, i, j - halfHeight);
                                    TileUtil.ClearTempSupply(inEntity, i, j - halfHeight);
                                    GameState.supplyTicks = 8;
                                    GameUtil.ModifyEntityRating(inEntity, 1, -25);
                                    GameState.headline = GameState.text.GetText("eventPollution") + inEntity.name;
                                    break;
                                }

                                // Otherwise each neighbouring road ground cell is set to 195 and
                                // each neighbouring monorail to 191, the top levels the supply
                                // spread above counts down from.
                                if (TileUtil.IsRoad(inEntity, i - 1, j - halfHeight))
                                {
                                    inEntity.tempMap[i - 1, j - halfHeight] = 195;
                                }
                                if (TileUtil.IsRoad(inEntity, i + 1, j - halfHeight))
                                {
                                    inEntity.tempMap[i + 1, j - halfHeight] = 195;
                                }
                                if (TileUtil.IsRoad(inEntity, i, j - 1 - halfHeight))
                                {
                                    inEntity.tempMap[i, j - 1 - halfHeight] = 195;
                                }
                                if (TileUtil.IsRoad(inEntity, i, j + 1 - halfHeight))
                                {
                                    inEntity.tempMap[i, j + 1 - halfHeight] = 195;
                                }
                                if (TileUtil.IsMonorail(inEntity, i - 1, j - halfHeight))
                                {
                                    inEntity.tempMap[i - 1, j - halfHeight] = 191;
                                }
                                if (TileUtil.IsMonorail(inEntity, i + 1, j - halfHeight))
                                {
                                    inEntity.tempMap[i + 1, j - halfHeight] = 191;
                                }
                                if (TileUtil.IsMonorail(inEntity, i, j - 1 - halfHeight))
                                {
                                    inEntity.tempMap[i, j - 1 - halfHeight] = 191;
                                }
                                if (TileUtil.IsMonorail(inEntity, i, j + 1 - halfHeight))
                                {
                                    inEntity.tempMap[i, j + 1 - halfHeight] = 191;
                                }
                                break;
                            }

                            case 122:
                            {
                                // Tile 122 adds 1 to rating indexes 0 and 1 on every tick that
                                // wire 198 lies next to its ground cell. Tile 123, below, adds 1
                                // to index 1 only.
                                if (j <= 0 || !TileUtil.IsAdjacentToWire(198, inEntity, i, j - halfHeight)) break;
                                GameUtil.ModifyEntityRating(inEntity, 0, 1);
                                GameUtil.ModifyEntityRating(inEntity, 1, 1);
                                break;
                            }

                            case 123:
                            {
                                if (j <= 0 || !TileUtil.IsAdjacentToWire(198, inEntity, i, j - halfHeight)) break;
                                GameUtil.ModifyEntityRating(inEntity, 1, 1);
                                break;
                            }

                            // Wandering creatures spoil what lies beneath them and move about.
                            case 204:
                            {
                                bool doNotPlace = false;
                                
                                // Look at tile that is getting overwritten.
                                byte rimTile = inEntity.tempMap[i, j - halfHeight];
                                // First the 204 spoils the ground under it. Tiles 100, 101 and 112
                                // to 119, and supply tiles 192 to 203, revert to 98 on type 2, 99
                                // on type 3 and empty elsewhere, and supply tiles also lose their
                                // supply. On ground 205 the 204 is removed and does not move.
                                switch (rimTile)
                                {
                                    case 100:
                                    case 101:
                                    case 112:
                                    case 113:
                                    case 114:
                                    case 115:
                                    case 116:
                                    case 117:
                                    case 118:
                                    case 119:
                                        switch (inEntity.type)
                                        {
                                            case 2:
                                                inEntity.tempMap[i, j - halfHeight] = 98;
                                                break;
                                            case 3:
                                                inEntity.tempMap[i, j - halfHeight] = 99;
                                                break;
                                            default:
                                                inEntity.tempMap[i, j - halfHeight] = empty;
                                                break;
                                        }
                                        break;
                                        
                                    case 192:
                                    case 193:
                                    case 194:
                                    case 195:
                                    case 196:
                                    case 197:
                                    case 198:
                                    case 199:
                                    case 200:
                                    case 201:
                                    case 202:
                                    case 203:
                                        switch (inEntity.type)
                                        {
                                            case 2:
                                                inEntity.tempMap[i, j - halfHeight] = 98;
                                                break;
                                            case 3:
                                                inEntity.tempMap[i, j - halfHeight] = 99;
                                                break;
                                            default:
                                                inEntity.tempMap[i, j - halfHeight] = empty;
                                                break;
                                        }
                                        TileUtil.ClearSupply(inEntity, i, j - halfHeight);
                                        TileUtil.ClearTempSupply(inEntity, i, j - halfHeight);
                                        break;
                                        
                                    case 205:
                                        doNotPlace = true;
                                        break;
                                }

                                if (doNotPlace) 
                                {
                                    inEntity.tempMap[i, j] = empty;
                                    break;
                                }

                                // Then one random direction is tried. A move needs the target in
                                // range and in the air half, non-zero ground under the target, and
                                // a free tempMap cell there, so two movers cannot land on one cell
                                // this tick.
                                switch (random.Next(4))
                                {
                                    case 0:
                                        if (j > halfHeight && (inEntity.tempMap[i, j - halfHeight - 1] != 0) && (inEntity.tempMap[i, j - 1] == 0 || inEntity.tempMap[i, j - 1] == 15 || inEntity.tempMap[i, j - 1] == 17)) 
                                        {
                                            inEntity.tempMap[i, j] = empty;
                                            // The value placed comes from map, which holds the
                                            // 204. The scan reads map, so a creature moved onto a
                                            // cell not yet scanned is not moved again this tick.
                                            inEntity.tempMap[i, j - 1] = inEntity.map[i, j];
                                        }
                                        break;
                                    
                                    case 1:
                                        if (i < inEntity.width - 1 && (inEntity.tempMap[i + 1, j - halfHeight] != 0) && (inEntity.tempMap[i + 1, j] == 0 || inEntity.tempMap[i + 1, j] == 15 || inEntity.tempMap[i + 1, j] == 17))
                                        {
                                            inEntity.tempMap[i, j] = empty;
                                            inEntity.tempMap[i + 1, j] = inEntity.map[i, j];
                                        }
                                        break;
                                    
                                    case 2:
                                        if (j < inEntity.height - 1 && (inEntity.tempMap[i, j - halfHeight + 1] != 0) && (inEntity.tempMap[i, j + 1] == 0 || inEntity.tempMap[i, j + 1] == 15 || inEntity.tempMap[i, j + 1] == 17)) 
                                        {
                                            inEntity.tempMap[i, j] = empty;
                                            inEntity.tempMap[i, j + 1] = inEntity.map[i, j];
                                        }
                                        break;
                                    
                                    case 3:
                                        if (i > 0 && (inEntity.tempMap[i - 1, j - halfHeight] != 0) && (inEntity.tempMap[i - 1, j] == 0 || inEntity.tempMap[i - 1, j] == 15 || inEntity.tempMap[i - 1, j] == 17)) 
                                        {
                                            inEntity.tempMap[i, j] = empty;
                                            inEntity.tempMap[i - 1, j] = inEntity.map[i, j];
                                        }
                                        break;
                                }
                                break;
                            }

                            case 213:
                            {
                                if (j > 2) 
                                { 
                                    // Tile 213 writes item 142 three rows earlier on every tick
                                    // while j > 2, overwriting whatever tempMap holds there.
                                    inEntity.tempMap[i, j - 3] = 142;
                                }
                                break;
                            }

                            case 216:
                                // Tiles 216 and 217 record the funnel state on the entity;
                                // ProcessPreTick reads it on the next tile tick.
                                inEntity.hasChargedEnergyFunnel = false;
                                break;

                            case 217:
                                inEntity.hasChargedEnergyFunnel = true;
                                break;

                            // Anything else is carried or processed by the tile beneath it.
                            default:
                            {
                                // tileGround comes from map, which already holds any direction
                                // ProcessPreTick set this tick, since that pass wrote both maps.
                                byte tileGround = inEntity.map[i, j - halfHeight];

                                switch (tileGround)
                                {
                                    case 0:
                                        // An item over ground 0 is removed.
                                        inEntity.tempMap[i, j] = 0;
                                        break;

                                    case 116:
                                        // 116 moves the item to row j - 1 and flips to 117, and
                                        // 117 moves it to row j + 1 and flips to 116, so the tile
                                        // alternates each tick. 118 and 119 do the same along the
                                        // row, while 112 to 115 push in one fixed direction
                                        // without flipping.
                                        inEntity.tempMap[i, j - halfHeight] = 117;
                                        if (j > halfHeight)
                                        {
                                            // The j > halfHeight test keeps the target row j - 1
                                            // inside the air half. The other direction tests keep
                                            // the target on the map.
                                            ProcessConveyor(inEntity, i, j, 0, -1, halfHeight, empty);
                                        }
                                        break;

                                    case 112:
                                        if (j > halfHeight)
                                        {
                                            ProcessConveyor(inEntity, i, j, 0, -1, halfHeight, empty);
                                        }
                                        break;

                                    case 117:
                                        inEntity.tempMap[i, j - halfHeight] = 116;
                                        if (j < inEntity.height - 1) 
                                        {
                                            ProcessConveyor(inEntity, i, j, 0, 1, halfHeight, empty);
                                        }
                                        break;

                                    case 114:
                                        if (j < inEntity.height - 1) 
                                        {
                                            ProcessConveyor(inEntity, i, j, 0, 1, halfHeight, empty);
                                        }
                                        break;

                                    case 118:
                                        inEntity.tempMap[i, j - halfHeight] = 119;
                                        if (i > 0) 
                                        {
                                            ProcessConveyor(inEntity, i, j, -1, 0, halfHeight, empty);
                                        }
                                        break;

                                    case 115:
                                        if (i > 0) 
                                        {
                                            ProcessConveyor(inEntity, i, j, -1, 0, halfHeight, empty);
                                        }
                                        break;

                                    case 119:
                                        inEntity.tempMap[i, j - halfHeight] = 118;
                                        if (i < inEntity.width - 1) 
                                        {
                                            ProcessConveyor(inEntity, i, j, 1, 0, halfHeight, empty);
                                        }
                                        break;

                                    case 113:
                                        if (i < inEntity.width - 1) 
                                        {
                                            ProcessConveyor(inEntity, i, j, 1, 0, halfHeight, empty);
                                        }
                                        break;

                                    case 107:
                                    {
                                        // The refinery needs wire level 200 or above. It consumes
                                        // the item and outputs a refined item one row below. The
                                        // pairs 7 with 12 and 6 with 2 combine into 64 and 65 when
                                        // the partner sits in the next row up, and the partner is
                                        // consumed too. The flag is reset for every working
                                        // refinery, and only a working one reads it below.
                                        bool working = j > halfHeight && TileUtil.IsAdjacentToPopulatedRoad(inEntity, i, j - halfHeight) && TileUtil.IsAdjacentToWire(200, inEntity, i, j - halfHeight) && TileUtil.TileIsEmpty(inEntity.map[i, j - 1]);
                                        if (working) 
                                        {
                                            inEntity.tempMap[i, j] = empty;
                                            GameState.poweredRefineryFlag = false;
                                                
                                            // Single inputs gain 31: 2 to 10 become 33 to 41 and
                                            // 12 to 14 become 43 to 45. The input was emptied
                                            // before the switch, so an item with no case is
                                            // removed with no output. Example: a 7 over a working
                                            // refinery with a 12 at row j + 1 gives 64 and empties
                                            // the 12.
                                            switch (inEntity.map[i, j]) 
                                            {
                                                case 7:
                                                    GameState.poweredRefineryFlag = true;
                                                    if (j < inEntity.height - 1 && inEntity.map[i, j + 1] == 12) 
                                                    {
                                                        inEntity.tempMap[i, j - 1] = 64;
                                                        inEntity.tempMap[i, j + 1] = empty;
                                                    }
                                                    else 
                                                    {
                                                        inEntity.tempMap[i, j - 1] = 38;
                                                    }
                                                    break;
                                                    
                                                case 12:
                                                    GameState.poweredRefineryFlag = true;
                                                    if (j < inEntity.height - 1 && inEntity.map[i, j + 1] == 7) 
                                                    {
                                                        inEntity.tempMap[i, j - 1] = 64;
                                                        inEntity.tempMap[i, j + 1] = empty;
                                                    }
                                                    else 
                                                    {
                                                        inEntity.tempMap[i, j - 1] = 43;
                                                    }
                                                    break;
                                                    
                                                case 6:
                                                    GameState.poweredRefineryFlag = true;
                                                    if (j < inEntity.height - 1 && inEntity.map[i, j + 1] == 2) 
                                                    {
                                                        inEntity.tempMap[i, j - 1] = 65;
                                                        inEntity.tempMap[i, j + 1] = empty;
                                                    }
                                                    else 
                                                    {
                                                        inEntity.tempMap[i, j - 1] = 37;
                                                    }
                                                    break;

                                                case 2:
                                                    GameState.poweredRefineryFlag = true;
                                                    if (j < inEntity.height - 1 && inEntity.map[i, j + 1] == 6) 
                                                    {
                                                        inEntity.tempMap[i, j - 1] = 65;
                                                        inEntity.tempMap[i, j + 1] = empty;
                                                    }
                                                    else 
                                                    {
                                                        inEntity.tempMap[i, j - 1] = 33;
                                                    }
                                                    break;
                                                    
                                                case 3:
                                                    GameState.poweredRefineryFlag = true;
                                                    inEntity.tempMap[i, j - 1] = 34;
                                                    break;
                                                    
                                                case 4:
                                                    GameState.poweredRefineryFlag = true;
                                                    inEntity.tempMap[i, j - 1] = 35;
                                                    break;
                                                    
                                                case 5:
                                                    GameState.poweredRefineryFlag = true;
                                                    inEntity.tempMap[i, j - 1] = 36;
                                                    break;
                                                    
                                                case 8:
                                                    GameState.poweredRefineryFlag = true;
                                                    inEntity.tempMap[i, j - 1] = 39;
                                                    break;
                                                    
                                                case 9:
                                                    GameState.poweredRefineryFlag = true;
                                                    inEntity.tempMap[i, j - 1] = 40;
                                                    break;
                                                    
                                                case 10:
                                                    GameState.poweredRefineryFlag = true;
                                                    inEntity.tempMap[i, j - 1] = 41;
                                                    break;
                                                    
                                                case 13:
                                                    GameState.poweredRefineryFlag = true;
                                                    inEntity.tempMap[i, j - 1] = 44;
                                                    break;
                                                    
                                                case 14:
                                                    GameState.poweredRefineryFlag = true;
                                                    inEntity.tempMap[i, j - 1] = 45;
                                                    break;
                                            }
                                        }
                                            
                                        if (working && GameState.poweredRefineryFlag) 
                                        {
                                            // The refinery affects a random air cell nearby.
                                            int rX = i + random.Next(-2, 3);
                                            int rY = j + random.Next(-2, 3);
                                            if (rX >= 0 && rX < inEntity.width && rY >= halfHeight && rY < inEntity.height) 
                                            {
                                                if (inEntity.tempMap[rX, rY] == 15) 
                                                {
                                                    inEntity.tempMap[rX, rY] = 17;
                                                    GameUtil.ModifyEntityRating(inEntity, 1, -2);
                                                }
                                                else if (inEntity.tempMap[rX, rY] == 17) 
                                                {
                                                    inEntity.tempMap[rX, rY] = 15;
                                                    GameUtil.ModifyEntityRating(inEntity, 1, 2);
                                                }
                                            }
                                        }
                                        break;
                                    }

                                    case 108:
                                    {
                                        // Tile 108 needs wire 198 and the same road and
                                        // empty-output tests. Items 32 to 45 become 128 to 141
                                        // (adding 96), 16 becomes 142, 64 becomes 143 and 65
                                        // becomes 144. The input is removed even when it matches
                                        // no case.
                                        if (j > halfHeight && TileUtil.IsAdjacentToPopulatedRoad(inEntity, i, j - halfHeight) && TileUtil.IsAdjacentToWire(198, inEntity, i, j - halfHeight) && TileUtil.TileIsEmpty(inEntity.map[i, j - 1])) 
                                        {
                                            inEntity.tempMap[i, j] = empty;
                                            
                                            switch (inEntity.map[i, j]) 
                                            {
                                                case 32:
                                                    inEntity.tempMap[i, j - 1] = 128;
                                                    break;
                                                case 33:
                                                    inEntity.tempMap[i, j - 1] = 129;
                                                    break;
                                                case 34:
                                                    inEntity.tempMap[i, j - 1] = 130;
                                                    break;
                                                case 35:
                                                    inEntity.tempMap[i, j - 1] = 131;
                                                    break;
                                                case 36:
                                                    inEntity.tempMap[i, j - 1] = 132;
                                                    break;
                                                case 37:
                                                    inEntity.tempMap[i, j - 1] = 133;
                                                    break;
                                                case 38:
                                                    inEntity.tempMap[i, j - 1] = 134;
                                                    break;
                                                case 39:
                                                    inEntity.tempMap[i, j - 1] = 135;
                                                    break;
                                                case 40:
                                                    inEntity.tempMap[i, j - 1] = 136;
                                                    break;
                                                case 41:
                                                    inEntity.tempMap[i, j - 1] = 137;
                                                    break;
                                                case 42:
                                                    inEntity.tempMap[i, j - 1] = 138;
                                                    break;
                                                case 43:
                                                    inEntity.tempMap[i, j - 1] = 139;
                                                    break;
                                                case 44:
                                                    inEntity.tempMap[i, j - 1] = 140;
                                                    break;
                                                case 45:
                                                    inEntity.tempMap[i, j - 1] = 141;
                                                    break;
                                                case 16:
                                                    inEntity.tempMap[i, j - 1] = 142;
                                                    break;
                                                case 64:
                                                    inEntity.tempMap[i, j - 1] = 143;
                                                    break;
                                                case 65:
                                                    inEntity.tempMap[i, j - 1] = 144;
                                                    break;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        // ------------------------------------------------------------------------------------------
        
        //  Turn completed multi-tile patterns into super structures.
        
        private static void ProcessSuperStructures(System inSystem, Entity inEntity) 
        {
            // Runs only when a check position is set (neither coordinate is -1). The position is
            // cleared at the end whether or not anything was built, so each request is checked
            // once.
            if (GameState.checkForSuperStructureX > -1 && GameState.checkForSuperStructureY > -1) 
            {
                bool constructed = false;
                // Top-left corners from 4 before the position up to the position are tried in each
                // axis, 25 in all, so a 5 by 5 pattern covering the position is found. The first
                // match stops both loops.
                for (int i = GameState.checkForSuperStructureX - 4; i <= GameState.checkForSuperStructureX && !constructed; i++)
                {
                    for (int j = GameState.checkForSuperStructureY - 4; j <= GameState.checkForSuperStructureY && !constructed; j++)
                    {
                        // Verse portal.
                        if (TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_VERSE_PORTAL_GROUND, i, j) && TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_VERSE_PORTAL_AIR, i, j + halfHeight))
                        {
                            // A match needs both the ground pattern at (i, j) and the air pattern
                            // at (i, j + halfHeight). ClearArea resets the 5 by 5 area, and the
                            // centre air cell at offset 2 then gets the structure tile.
                            ClearArea(inEntity, i, j, 5);
                            
                            inEntity.tempMap[i + 2, j + 2 + halfHeight] = 212; 
                            // spaceColour becomes 1, 2 or 3.
                            inSystem.spaceColour = (byte) (1 + random.Next(3));
                            
                            // The system's entity array is rebuilt one entry longer with the old
                            // entries first, so existing indexes, including the funnel's aim
                            // index, still point at the same entities.
                            Entity[] newEntities = new Entity[inSystem.entities.Length + 1];
                            int jj = 0;
                            
                            foreach (Entity e in inSystem.entities)
                            {
                                newEntities[jj] = e; jj++;
                            }
                            
                            if (random.Next(2) == 0)
                            {
                                // Type 8 or type 9 is added with equal chance. random.Next(40,
                                // 180) yields 40 to 179, and random.Next(36) * 10 yields 0 to 350
                                // in steps of 10.
                                newEntities[newEntities.Length - 1] = new Entity(LanguageUtil.GenerateUnknownName(), 8, 0, random.Next(40, 180), random.Next(36) * 10, true, 30, 4, 100);
                            }
                            else 
                            {
                                newEntities[newEntities.Length - 1] = new Entity(LanguageUtil.GenerateUnknownName(), 9, 0, random.Next(40, 180), random.Next(36) * 10, false, 20, 100, 25);
                            }
                            
                            inSystem.entities = new Entity[newEntities.Length];
                            jj = 0;
                            
                            foreach (Entity e in newEntities)
                            { 
                                inSystem.entities[jj] = e; jj++;
                            }

                            constructed = true;
                        }

                        // Particle accelerator.
                        else if (TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND, i, j) && TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR, i, j + halfHeight))
                        {
                            ClearArea(inEntity, i, j, 5);
                            
                            // Centre tile 213 is the one ProcessMainTick uses to emit item 142
                            // every tick.
                            inEntity.tempMap[i + 2, j + 2 + halfHeight] = 213;
                            constructed = true;
                        }

                        // Ship factory.
                        else if (TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_SHIP_FACTORY_GROUND, i, j) && TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_SHIP_FACTORY_AIR, i, j + halfHeight)) 
                        {
                            // This pattern is 3 by 3, so a 3 by 3 area is cleared and tile 214
                            // goes at offset 1. Tile 214 has no per-tick action in
                            // ProcessMainTick.
                            ClearArea(inEntity, i, j, 3);
                            
                            inEntity.tempMap[i + 1, j + 1 + halfHeight] = 214;

                            // New spacecrafts.
                            Entity[] newEntities = new Entity[inSystem.entities.Length + 3];
                            int jj = 0;
                            
                            foreach (Entity e in inSystem.entities)
                            {
                                newEntities[jj] = e; jj++;
                            }
                            
                            // Three type 6 entities with generated names fill the last three
                            // slots, drawing from 40 to 199 and from 0 to 350 in steps of 10.
                            newEntities[newEntities.Length - 3] = new Entity(LanguageUtil.GenerateVesselName(), 6, 0, random.Next(40, 200), random.Next(36) * 10, true, 0, 100, 100);
                            newEntities[newEntities.Length - 2] = new Entity(LanguageUtil.GenerateVesselName(), 6, 0, random.Next(40, 200), random.Next(36) * 10, true, 0, 100, 100);
                            newEntities[newEntities.Length - 1] = new Entity(LanguageUtil.GenerateVesselName(), 6, 0, random.Next(40, 200), random.Next(36) * 10, true, 0, 100, 100);
                            
                            inSystem.entities = new Entity[newEntities.Length];
                            jj = 0;
                            
                            foreach (Entity e in newEntities)
                            { 
                                inSystem.entities[jj] = e; jj++;
                            }

                            constructed = true;
                        }

                        // Terraformer.
                        else if (TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_TERRAFORMER_GROUND, i, j) && TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_TERRAFORMER_AIR, i, j + halfHeight))
                        {
                            ClearArea(inEntity, i, j, 5);
                            
                            // Tile 215 is the air tile whose interact key opens screen 1.
                            inEntity.tempMap[i + 2, j + 2 + halfHeight] = 215;
                            constructed = true;
                        }

                        // Energy funnel.
                        else if (TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_ENERGY_FUNNEL_GROUND, i, j) && TileUtil.CheckForSuperStructure(inEntity.tempMap, Constant.SUPER_STRUCTURE_ENERGY_FUNNEL_AIR, i, j + halfHeight))
                        {
                            ClearArea(inEntity, i, j, 5);
                            // Tile 216 is the uncharged funnel tile, which the f key on screen 2
                            // turns into 217.
                            inEntity.tempMap[i + 2, j + 2 + halfHeight] = 216;
                            constructed = true;
                        }
                    }
                }

                // Cleared here so the next tile tick skips the search until a new position is set.
                GameState.checkForSuperStructureX = GameState.checkForSuperStructureY = -1;
            }
        }
        
        // ------------------------------------------------------------------------------------------
        
        private  static void ClearArea(Entity inEntity, int x, int y, int size)
        {
            // Sets ground cells to 98 and their paired air cells to 0 over a size by size square
            // from corner (x, y). It writes tempMap only, and the copy-back in ProcessTiles
            // applies it. Callers pass the corner of a matched pattern.
            for (int i = x; i < x + size; i++)
            {
                for (int j = y; j < y + size; j++)
                {
                    inEntity.tempMap[i, j] = 98;
                    inEntity.tempMap[i, j + halfHeight] = 0;
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        
        private static void ProcessConveyor(Entity inEntity, int i, int j, int xOffset, int yOffset, int halfHeight, byte empty) 
        {
            // Moves or delivers the item at air cell (i, j) one step by (xOffset, yOffset). The
            // target's tile is read from map and its free state from tempMap. halfHeight arrives
            // as a parameter, and the callers pass the class field.
            byte[,] map = inEntity.map;
            byte[,] tempMap = inEntity.tempMap;
            
            switch (map[i + xOffset, j + yOffset]) 
            {
                // A 109 target takes any item while a populated road and wire 197 lie next to its
                // ground cell. The item leaves tempMap, one unit of its resource goes into the
                // entity's inventory with its rate raised, and rating index 2 rises by 1.
                case 109: 
                    if (TileUtil.IsAdjacentToPopulatedRoad(inEntity, i + xOffset, j + yOffset - halfHeight) && TileUtil.IsAdjacentToWire(197, inEntity, i + xOffset, j + yOffset - halfHeight)) 
                    {
                        tempMap[i, j] = empty;
                        InventoryUtil.Give(inEntity.inventory, TileUtil.GetResourceFromTile(map[i, j]));
                        InventoryUtil.IncreaseRate(inEntity.inventory, TileUtil.GetResourceFromTile(map[i, j]));
                        GameUtil.ModifyEntityRating(inEntity, 2, 1);
                    }
                    break;
                
                case 124:
                    // A 124 target takes only item 40, needs wire 202, and adds 1 to rating index
                    // 2 and 5 to index 0. Other items wait in place.
                    if (TileUtil.IsAdjacentToPopulatedRoad(inEntity, i + xOffset, j + yOffset - halfHeight) && TileUtil.IsAdjacentToWire(202, inEntity, i + xOffset, j + yOffset - halfHeight) && map[i, j] == 40)
                    {
                        tempMap[i, j] = empty;
                        GameUtil.ModifyEntityRating(inEntity, 2, 1);
                        GameUtil.ModifyEntityRating(inEntity, 0, 5);
                    }
                    break;

                default:
                    // Otherwise the item moves only if the ground under the target is non-zero and
                    // the target is free in tempMap, which already shows items moved there earlier
                    // this tick. Example: two conveyors feeding one free cell: the first moves,
                    // and the second finds the cell filled and waits.
                    if (tempMap[i + xOffset, j + yOffset - halfHeight] != 0)
                    {
                        if (tempMap[i + xOffset, j + yOffset] == 0 || tempMap[i + xOffset, j + yOffset] == 15 || tempMap[i + xOffset, j + yOffset] == 17)
                        {
                            tempMap[i, j] = empty;
                            tempMap[i + xOffset, j + yOffset] = map[i, j];
                        }
                    }
                    break;
            }
        }

        // ------------------------------------------------------------------------------------------
        
        private static void EmitParticle(int x, int y)
        {
            // Writes into the ring of 64 particle slots at lastParticle, reusing the object
            // through Initialise or creating one, then advances the index with wrap, so the 65th
            // emission overwrites the first slot. particles must hold at least 64 entries. This
            // overload picks direction 0 to 7 and ticks 0 to 19, with colour 7.
            if (GameState.particles[GameState.lastParticle] == null) 
            {
                GameState.particles[GameState.lastParticle] = new Particle((byte) random.Next(0, 8), x, y, random.Next(20), 7);
            }
            else 
            {
                GameState.particles[GameState.lastParticle].Initialise((byte) random.Next(0, 8), x, y, random.Next(20), 7);
            }

            GameState.lastParticle++;
            if (GameState.lastParticle >= 64)
            {
                GameState.lastParticle = 0;
            }
        }

        // ------------------------------------------------------------------------------------------
        
        private static void EmitParticle(byte dir, int x, int y, int ticks, short colour)
        {
            // Same ring and wrap as the overload above, using the caller's direction, ticks and
            // colour.
            if (GameState.particles[GameState.lastParticle] == null) 
            {
                GameState.particles[GameState.lastParticle] = new Particle(dir, x, y, ticks, colour);
            }
            else 
            {
                GameState.particles[GameState.lastParticle].Initialise(dir, x, y, ticks, colour);
            }

            GameState.lastParticle++;
            if (GameState.lastParticle >= 64) 
            {
                GameState.lastParticle = 0;
            }
        }
        
        // ------------------------------------------------------------------------------------------

        private static void CheckFlippers(Entity inEntity, Beeper beeper)
        {
            // Only types 2 and 3 have two sides. The screen terms cancel: renderX minus
            // renderWorldPassThroughX is bodyPosX + halfWidth, and renderY minus
            // renderWorldPassThroughY is bodyPosY + halfHeight, so both tests depend on body
            // position alone.
            switch (inEntity.type)
            {
                case 2:
                case 3:
                    int renderX = GameState.bodyPosX - GameState.camPosX + GameState.midScreenX;
                    int renderY = GameState.bodyPosY - GameState.camPosY + GameState.midScreenY;

                    int renderWorldPassThroughX = GameState.midScreenX - halfWidth - GameState.camPosX;
                    int renderWorldPassThroughY = GameState.midScreenY - halfHeight - GameState.camPosY;
                    
                    // Fires at bodyPosY 0 with bodyPosX at -halfWidth - 2. Example: type 2 with
                    // halfWidth 64 triggers at bodyPosX -66, and ship and camera both move by 66
                    // to bodyPosX 0, keeping the ship's screen position, while the side flips.
                    if (renderX == renderWorldPassThroughX - 2 && renderY == renderWorldPassThroughY + halfHeight)
                    {
                        beeper.BeepAcknowledge();
                        GameState.camPosX += halfWidth + 2;
                        GameState.bodyPosX += halfWidth + 2;
                        GameState.flipSide = !GameState.flipSide;
                    }

                    // Fires at bodyPosY 0 with bodyPosX 2 and moves ship and camera back by
                    // halfWidth + 2. After the first jump bodyPosX is 0, so this test cannot also
                    // fire in the same call.
                    if (renderX == renderWorldPassThroughX + halfWidth + 2 && renderY == renderWorldPassThroughY + halfHeight)
                    {
                        beeper.BeepAcknowledge();
                        GameState.camPosX -= halfWidth + 2; 
                        GameState.bodyPosX -= halfWidth + 2;
                        GameState.flipSide = !GameState.flipSide;
                    }
                    break;
            }
        }

        // ------------------------------------------------------------------------------------------
        
        private static void CheckForSpaceStationDamage(System system, Entity entity)
        {
            // Only type 7 counts. The headline names the entity and system, and the fine rises by
            // 250. A transmission is sent only when a last transmission exists and its text
            // differs from this message, so hits in a row send it only once.
            if (entity.type == 7)
            {
                GameState.headline = GameState.text.GetText("eventSpaceStationAttack") + entity.name + GameState.text.GetText("eventIn") + system.name + GameState.text.GetText("eventSystem");
                GameState.fine += 250;
                
                if (GameState.GetLastTransmission() != null && !GameState.GetLastTransmission().text.Equals(GameState.text.GetText("spaceStationDamage"))) 
                {
                    GameUtil.SendTransmission(5, GameState.inSystem, GameState.inEntity, GameState.text.GetText("spaceStationDamage"));
                }
            }
        }
    }
}
