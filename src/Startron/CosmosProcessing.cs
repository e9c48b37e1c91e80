using System;

namespace Startron
{
    class CosmosProcessing
    {
        /// <summary>
        /// Movement updates still to skip before the next one-cell step. It only rises above zero
        /// while the wings are damaged; the ship then steps once every four movement updates (3, 2,
        /// 1, 0, then move).
        /// </summary>
        private static int moveTicks = 0;
        /// <summary>
        /// Millisecond timestamps from ProgramUtil.GetMillis of the last movement update and, in
        /// the next field, the last clock update.
        /// </summary>
        private static long lastMovementUpdate = 0;
        private static long lastCosmosUpdate = 0;

        /// <summary>
        /// Created once by the static constructor and used here only to pick the arrival heading on
        /// entering a system.
        /// </summary>
        private static readonly Random random;

        static CosmosProcessing()
        {
            random = new Random();
        }

        public static void Process(Input input, Beeper beeper)
        {
            // The neighbour fields n, s, w and e hold the index of the adjacent system in that
            // direction, or a negative value when there is none.
            System system = GameUtil.GetCurrentSystem();

            //Cosmos
            if((GameState.perspective == Core.perspectiveOverview) && !GameState.captainsLogOpen)
            {
                // Every direction branch follows the same pattern. With no neighbour it beeps an
                // error, and with an empty tank it shows the petroopEmpty warning. Otherwise the
                // neighbour becomes inSystem and one unit is spent; for example, petroop 3 and
                // system.n 12 give inSystem 12 and petroop 2.
                if(input.upKey && GameState.systemAvailable)
                {
                    if(system.n > -1)
                    {
                        if(GameState.petroop > 0)
                        {
                            beeper.BeepMessage();
                            // inSystem changes at once, so GetCurrentSystem now returns the
                            // destination and the movement step below heads for it.
                            GameState.inSystem = system.n;
                            GameState.systemAvailable = false;
                            UsePetroop();
                        }
                        else
                        {
                            GameUtil.SetWarning(GameState.text.GetText("petroopEmpty"));
                            beeper.BeepError();
                        }
                    }
                    else
                    {
                        beeper.BeepError();
                    }
                }
                else if(input.downKey && GameState.systemAvailable)
                {
                    if(system.s > -1)
                    {
                        if(GameState.petroop > 0)
                        {
                            beeper.BeepMessage();
                            GameState.inSystem = system.s;
                            GameState.systemAvailable = false;
                            UsePetroop();
                        }
                        else
                        {
                            GameUtil.SetWarning(GameState.text.GetText("petroopEmpty"));
                            beeper.BeepError();
                        }
                    }
                    else
                    {
                        beeper.BeepError();
                    }
                }
                else if(input.leftKey && GameState.systemAvailable)
                {
                    if(system.w > -1)
                    {
                        if(GameState.petroop > 0)
                        {
                            beeper.BeepMessage();
                            GameState.inSystem = system.w;
                            GameState.systemAvailable = false;
                            UsePetroop();
                        }
                        else
                        {
                            GameUtil.SetWarning(GameState.text.GetText("petroopEmpty"));
                            beeper.BeepError();
                        }
                    }
                    else
                    {
                        beeper.BeepError();
                    }
                }
                else if(input.rightKey && GameState.systemAvailable)
                {
                    if(system.e > -1)
                    {
                        if(GameState.petroop > 0)
                        {
                            beeper.BeepMessage();
                            GameState.inSystem = system.e;
                            GameState.systemAvailable = false;
                            UsePetroop();
                        }
                        else
                        {
                            GameUtil.SetWarning(GameState.text.GetText("petroopEmpty"));
                            beeper.BeepError();
                        }
                    }
                    else
                    {
                        beeper.BeepError();
                    }
                }
            }

            //Always
            system = GameUtil.GetCurrentSystem();
            // system was read again just above because a direction key may have changed inSystem.
            // This block is guarded by keyLock rather than captainsLogOpen.
            if((GameState.perspective == Core.perspectiveOverview) && !GameState.keyLock)
            {
                // Entering resets target, entity and wormhole state, switches location, and places
                // the ship on a circle of radius 32 around the system centre.
                if(input.iKey && GameState.systemAvailable)
                {
                    beeper.BeepAcknowledge();
                    SpaceDrawUtil.ClearCircleBuffer();
                    GameState.targetEntity = -1;
                    GameState.inEntity = -1;
                    GameUtil.Transition(Core.locationSystem, GameState.perspective);
                    GameState.centreScale = 1f;
                    GameState.wormHoleTargetSystem = -1;
                    int arrive = random.Next(8) * 45; //which direction the ship arrives at.
                    // arrive is a multiple of 45 degrees from 0 to 315. At 90 the position is (32,
                    // 0), and at 45 it is (22, 22) after truncation.
                    GameState.systemPosX = (int)(32 * Math.Sin(arrive * (Math.PI / 180)));
                    GameState.systemPosY = (int)(32 * Math.Cos(arrive * (Math.PI / 180)));
                    // Welcome transmissions and the count below happen only on the first entry;
                    // visited is set afterwards, so later entries skip them.
                    if(!system.visited)
                    {
                        if(GameState.inSystem == GameState.lintorianSystem)
                        {
                            GameUtil.SendTransmission(Transmission.colourYellow, GameState.inSystem, GameState.text.GetText("lintorianWelcome"));
                        }
                        if(GameState.inSystem == GameState.beeboopSystem)
                        {
                            GameUtil.SendTransmission(Transmission.colourMagenta, GameState.inSystem, GameState.text.GetText("beeboopWelcome"));
                        }
                        if(GameState.inSystem == GameState.grogSystem)
                        {
                            GameUtil.SendTransmission(Transmission.colourGreen, GameState.inSystem, GameState.text.GetText("grogWelcome"));
                        }
                        // This counts each system once, on its first entry. The headline is set
                        // only at exactly 64 and is not set again past it.
                        GameState.visitedSystems++;
                        if(GameState.visitedSystems == 64)
                        {
                            GameState.headline = GameState.text.GetText("eventGrogReveal");
                        }
                    }
                    system.visited = true;
                }
                else if(input.fKey && GameState.systemAvailable)
                {
                    beeper.BeepAcknowledge();
                    // The flag cycles through 0 to 7: 7 becomes 8 and is reset to 0.
                    system.flag++;
                    if(system.flag > 7)
                    {
                        system.flag = 0;
                    }
                }
            }

            //Movement
            long now = ProgramUtil.GetMillis();
            // Steps happen every 10 ms with the hyperNav addon and every 100 ms without it.
            if(now >= lastMovementUpdate + ((AttributeUtil.Contains(GameState.addons, Module.hyperNav) ? 10 : 100)))
            {
                // With no systems there is nothing to travel to, so the ship is never marked as
                // arrived.
                if(GameState.systems.Length == 0)
                {
                    GameState.systemAvailable = false;
                }
                else
                {
                    if(moveTicks <= 0)
                    {
                        // Each step moves along the axis with the larger remaining distance, and
                        // ties go to y. For example, (0,0) to (3,2) passes through (1,0), (1,1),
                        // (2,1), (2,2) and then (3,2).
                        int xDelta = Math.Abs(GameState.cosmosPosX - system.x);
                        int yDelta = Math.Abs(GameState.cosmosPosY - system.y);
                        if(xDelta > yDelta)
                        {
                            if(GameState.cosmosPosX < system.x)
                            {
                                GameState.cosmosPosX++;
                                GameState.shipDirection = SystemConstants.shipEast;
                            }
                            else if(GameState.cosmosPosX > system.x)
                            {
                                GameState.cosmosPosX--;
                                GameState.shipDirection = SystemConstants.shipWest;
                            }
                        }
                        else
                        {
                            if(GameState.cosmosPosY < system.y)
                            {
                                GameState.cosmosPosY++;
                                GameState.shipDirection = SystemConstants.shipSouth;
                            }
                            else if(GameState.cosmosPosY > system.y)
                            {
                                GameState.cosmosPosY--;
                                GameState.shipDirection = SystemConstants.shipNorth;
                            }
                        }

                        // Damaged wings add three skipped updates after each step.
                        if(AttributeUtil.Contains(GameState.damages, Module.wings))
                        {
                            moveTicks = 3;
                        }
                    }
                    else
                    {
                        moveTicks--;
                    }
                    // Arrival is recomputed on every movement update and holds only while both
                    // coordinates match.
                    GameState.systemAvailable = (GameState.cosmosPosX == system.x) && (GameState.cosmosPosY == system.y);
                }
                lastMovementUpdate = now;
            }

            //Cosmos
            if(now >= lastCosmosUpdate + 50)
            {
                // cosmosTick counts 20 updates of 50 ms, so the clock advances about once a second
                // and the galaxy turns 0.1 degrees, kept within 0 to 360. SystemProcessing runs
                // the same update, so cosmosClock advances in either view.
                if(GameState.cosmosTick == 0)
                {
                    GameState.cosmosTick = 20;
                    GameState.cosmosClock++;
                    GameState.galaxyAngle -= 0.1f;
                    if(GameState.galaxyAngle > 360f)
                    {
                        GameState.galaxyAngle -= 360f;
                    }
                    if(GameState.galaxyAngle < 0f)
                    {
                        GameState.galaxyAngle += 360f;
                    }
                }
                GameState.cosmosTick--;
                lastCosmosUpdate = now;
            }
        }

        /// <summary>
        /// Spends one unit per jump. The low warning appears only when exactly one unit is left,
        /// for example going from 2 to 1.
        /// </summary>
        private static void UsePetroop()
        {
            GameState.petroop--;
            if(GameState.petroop == 1)
            {
                GameUtil.SetWarning(GameState.text.GetText("lowPetroop"));
            }
        }
    }
}
