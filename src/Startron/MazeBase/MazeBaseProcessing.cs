/*
 * Advances the maze minigame by one update. Process picks menu, play or end-screen handling from
 * MazeBaseGameState.state, and does nothing while the captain's log is open. During play, key
 * input moves, turns or attacks on the tile grid in MazeBaseGameState. A set of millisecond timers
 * then eases the camera toward the grid position and facing, animates the portrait, runs enemy
 * attacks from adjacent tiles and counts down the sword and vignette effects. Movement input waits
 * until the camera has caught up, so the input and timer code depend on each other through the
 * shared camera, angle and position fields, and every tile change is followed by
 * MazeBaseGenerationUtil.CalculateGeometry so the drawn geometry matches the grid.
 */
using System;

namespace Startron.MazeBase
{
    internal class MazeBaseProcessing
    {
        /// <summary>
        /// Created once and reused by every fidget roll in HandleTimers.
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>
        /// Timestamps from ProgramUtil.GetMillis marking when each timer in HandleTimers last
        /// fired. They start at zero, so the first call passes every threshold at once.
        /// lastBaddyAttackTime is also pushed forward by each successful step, and
        /// lastPlayerAttackTime by each attack.
        /// </summary>
        private static long lastFidgetTime;
        private static long lastMoveTime;
        private static long lastTurnTime;
        private static long lastBaddyAttackTime;
        private static long lastPlayerAttackTime;

        /// <summary>
        /// Entry point for one update. WIN and LOSE share one handler because both only wait for
        /// the back key.
        /// </summary>
        public static void Process(Input input, Beeper beeper)
        {
            // No timestamp is updated while the log is open, so each timer whose interval has
            // passed fires on the first update after it closes.
            if (!GameState.captainsLogOpen)
            {
                switch (MazeBaseGameState.state)
                {
                    case (byte)MazeBaseGameStateEnum.MENU: HandleMenu(input, beeper); break;
                    case (byte)MazeBaseGameStateEnum.GAME: HandleGame(input, beeper); break;
                    case (byte)MazeBaseGameStateEnum.WIN:
                    case (byte)MazeBaseGameStateEnum.LOSE:
                        HandleEnd(input, beeper); break;
                }
            }
        }

        private static void HandleMenu(Input input, Beeper beeper)
        {
            // N starts a run. Level, points and a full health of 10 are set before the map is
            // built, so CreateNewMap sees level 0.
            if (input.nKey)
            {
                Graphics3DUtil.ambientLight = 16;
                MazeBaseGameState.level = 0;
                MazeBaseGameState.points = 0;
                MazeBaseGameState.health = 10;
                MazeBaseGenerationUtil.CreateNewMap();
            }
        }

        /// <summary>
        /// Input is applied before the timers, so the camera starts easing toward a new target in
        /// the same call that changed the position.
        /// </summary>
        private static void HandleGame(Input input, Beeper beeper)
        {
            HandleMovement(input, beeper);
            HandleTimers(beeper);
        }

        private static void HandleEnd(Input input, Beeper beeper)
        {
            if (input.bKey)
            {
                MazeBaseGameState.state = (byte)MazeBaseGameStateEnum.MENU;
            }
        }

        private static void HandleMovement(Input input, Beeper beeper)
        {
            long milliseconds = ProgramUtil.GetMillis();

            // Input is only read once the camera has settled. Its X and Z must match
            // 4·position·wallSize within IsSimilar's tolerance, and the angle must equal
            // direction·90 after wrapping. Each key press therefore makes one grid step or one
            // quarter turn, and keys are ignored while the camera glides.
            if (ProgramUtil.IsSimilar(GameState.cam3DX, 4 * MazeBaseGameState.positionX * MazeBaseGameState.wallSize) && ProgramUtil.IsSimilar(GameState.cam3DZ, 4 * MazeBaseGameState.positionZ * MazeBaseGameState.wallSize) && MazeBaseGameState.camAngle == ProgramUtil.WrapValue(MazeBaseGameState.direction * 90))
            {
                // Forward step. The map texture cell at [25 − x, z + 6] is set to 15 before the
                // move and to 6 after it, so the cell left behind keeps 15. If the step is
                // blocked, both writes hit the same cell and it ends at 6.
                if (input.upKey)
                {
                    Resource.textures[17].bitmap[25 - MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 6] = 15;

                    // Direction picks the neighbour: SOUTH is z + 1, EAST is x + 1, NORTH is z −
                    // 1, and any other value is x − 1. A step that succeeds restarts the enemy
                    // attack timer, so a baddy next to the new tile waits a full 1000 ms before it
                    // strikes.
                    switch (MazeBaseGameState.direction)
                    {
                        case (int)Direction.SOUTH:
                            if (IsPassable(MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 1]))
                            {
                                MazeBaseGameState.positionZ++;
                                lastBaddyAttackTime = milliseconds;
                            }
                            break;

                        case (int)Direction.EAST:
                            if (IsPassable(MazeBaseGameState.tiles[MazeBaseGameState.positionX + 1, MazeBaseGameState.positionZ]))
                            {
                                MazeBaseGameState.positionX++;
                                lastBaddyAttackTime = milliseconds;
                            }
                            break;

                        case (int)Direction.NORTH:
                            if (IsPassable(MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ - 1]))
                            {
                                MazeBaseGameState.positionZ--;
                                lastBaddyAttackTime = milliseconds;
                            }
                            break;

                        default:
                            if (IsPassable(MazeBaseGameState.tiles[MazeBaseGameState.positionX - 1, MazeBaseGameState.positionZ]))
                            {
                                MazeBaseGameState.positionX--;
                                lastBaddyAttackTime = milliseconds;
                            }
                            break;
                    }

                    Resource.textures[17].bitmap[25 - MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 6] = 6;
                    // Pickups are collected by standing on a tile. This runs even when the step
                    // was blocked, and then re-checks the tile already occupied.
                    CheckFeet(beeper);
                }

                // Backward step. It mirrors the forward step with each offset negated; facing
                // EAST, for example, it tries x − 1. The texture marking and the attack timer
                // reset follow the same rules.
                if (input.downKey)
                {
                    Resource.textures[17].bitmap[25 - MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 6] = 15;

                    switch (MazeBaseGameState.direction)
                    {
                        case (int)Direction.SOUTH:
                            if (IsPassable(MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ - 1]))
                            {
                                MazeBaseGameState.positionZ--;
                                lastBaddyAttackTime = milliseconds;
                            }
                            break;

                        case (int)Direction.EAST:
                            if (IsPassable(MazeBaseGameState.tiles[MazeBaseGameState.positionX - 1, MazeBaseGameState.positionZ]))
                            {
                                MazeBaseGameState.positionX--;
                                lastBaddyAttackTime = milliseconds;
                            }
                            break;

                        case (int)Direction.NORTH:
                            if (IsPassable(MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 1]))
                            {
                                MazeBaseGameState.positionZ++;
                                lastBaddyAttackTime = milliseconds;
                            }
                            break;

                        default:
                            if (IsPassable(MazeBaseGameState.tiles[MazeBaseGameState.positionX + 1, MazeBaseGameState.positionZ]))
                            {
                                MazeBaseGameState.positionX++;
                                lastBaddyAttackTime = milliseconds;
                            }
                            break;
                    }

                    Resource.textures[17].bitmap[25 - MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 6] = 6;
                    CheckFeet(beeper);
                }

                // Turning changes only the direction, wrapping 0 to 3. HandleTimers then moves the
                // camera angle one degree per tick, and input stays blocked until the angle
                // arrives.
                if (input.leftKey)
                {
                    if (MazeBaseGameState.direction > 0)
                    {
                        MazeBaseGameState.direction--;
                    }
                    else
                    {
                        MazeBaseGameState.direction = 3;
                    }

                    MazeBaseGameState.cattoFrame = (int)Catto.LOOK_LEFT;
                }

                // Right turn wraps 3 back to 0, so four presses return to the starting facing.
                if (input.rightKey)
                {
                    if (MazeBaseGameState.direction < 3)
                    {
                        MazeBaseGameState.direction++;
                    }
                    else
                    {
                        MazeBaseGameState.direction = 0;
                    }

                    MazeBaseGameState.cattoFrame = (int)Catto.NOTEBOOK;
                }

                // Attack on the faced tile, using the same neighbour offsets as the forward step.
                // swordPosition is raised to 20 here and counted down by HandleTimers.
                if (input.spaceKey)
                {
                    lastPlayerAttackTime = milliseconds;
                    beeper.BeepMessage();
                    MazeBaseGameState.attacking = true;
                    MazeBaseGameState.swordPosition = 20;

                    switch (MazeBaseGameState.direction)
                    {
                        case (int)Direction.SOUTH:
                            // A resting baddy or an alien on the faced tile is cleared to walkway.
                            // An alien cleared this way adds no points, because points come only
                            // from CheckFeet. Striking a baddy that is mid-attack costs the player
                            // one health and leaves the baddy in place.
                            switch (MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 1])
                            {
                                case (int)Tile.BADDY: MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 1] = (int)Tile.WALKWAY; MazeBaseGenerationUtil.CalculateGeometry(); break;
                                case (int)Tile.BADDY_ATK: TakeHealth(beeper); break;
                                case (int)Tile.ALIEN: MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 1] = (int)Tile.WALKWAY; MazeBaseGenerationUtil.CalculateGeometry(); break;
                                // The exit tile can't be entered (see IsPassable), so attacking it
                                // is the only way to reach the next level.
                                case (int)Tile.EXIT: NextLevel(); break;
                                // A door opens only by spending one key. Without a key the tile
                                // stays closed and a message is shown.
                                case (int)Tile.DOOR:
                                    if(MazeBaseGameState.keys > 0)
                                    {
                                        MazeBaseGameState.keys--;
                                        MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 1] = (int)Tile.OPEN_DOOR;
                                        MazeBaseGenerationUtil.CalculateGeometry();
                                    }
                                    else
                                    {
                                        beeper.BeepError();
                                        GameUtil.SetMessage(GameState.text.GetText("mazeBaseKey"));
                                    }
                                    break;
                            }
                            break;

                        case (int)Direction.EAST:
                            switch (MazeBaseGameState.tiles[MazeBaseGameState.positionX + 1, MazeBaseGameState.positionZ])
                            {
                                case (int)Tile.BADDY: MazeBaseGameState.tiles[MazeBaseGameState.positionX + 1, MazeBaseGameState.positionZ] = (int)Tile.WALKWAY; MazeBaseGenerationUtil.CalculateGeometry(); break;
                                case (int)Tile.BADDY_ATK: TakeHealth(beeper); break;
                                case (int)Tile.ALIEN: MazeBaseGameState.tiles[MazeBaseGameState.positionX + 1, MazeBaseGameState.positionZ] = (int)Tile.WALKWAY; MazeBaseGenerationUtil.CalculateGeometry(); break;
                                case (int)Tile.EXIT: NextLevel(); break;
                                case (int)Tile.DOOR:
                                    if (MazeBaseGameState.keys > 0)
                                    {
                                        MazeBaseGameState.keys--;
                                        MazeBaseGameState.tiles[MazeBaseGameState.positionX + 1, MazeBaseGameState.positionZ] = (int)Tile.OPEN_DOOR;
                                        MazeBaseGenerationUtil.CalculateGeometry();
                                    }
                                    else
                                    {
                                        beeper.BeepError();
                                        GameUtil.SetMessage(GameState.text.GetText("mazeBaseKey"));
                                    }
                                    break;
                            }
                            break;

                        case (int)Direction.NORTH:
                            switch (MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ - 1])
                            {
                                case (int)Tile.BADDY: MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ - 1] = (int)Tile.WALKWAY; MazeBaseGenerationUtil.CalculateGeometry(); break;
                                case (int)Tile.BADDY_ATK: TakeHealth(beeper); break;
                                case (int)Tile.ALIEN: MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ - 1] = (int)Tile.WALKWAY; MazeBaseGenerationUtil.CalculateGeometry(); break;
                                case (int)Tile.EXIT: NextLevel(); break;
                                case (int)Tile.DOOR:
                                    if (MazeBaseGameState.keys > 0)
                                    {
                                        MazeBaseGameState.keys--;
                                        MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ - 1] = (int)Tile.OPEN_DOOR;
                                        MazeBaseGenerationUtil.CalculateGeometry();
                                    }
                                    else
                                    {
                                        beeper.BeepError();
                                        GameUtil.SetMessage(GameState.text.GetText("mazeBaseKey"));
                                    }
                                    break;
                            }
                            break;

                        default:
                            // Default facing: the same rules applied to the x − 1 neighbour.
                            switch (MazeBaseGameState.tiles[MazeBaseGameState.positionX - 1, MazeBaseGameState.positionZ])
                            {
                                case (int)Tile.BADDY: MazeBaseGameState.tiles[MazeBaseGameState.positionX - 1, MazeBaseGameState.positionZ] = (int)Tile.WALKWAY; MazeBaseGenerationUtil.CalculateGeometry(); break;
                                case (int)Tile.BADDY_ATK: TakeHealth(beeper); break;
                                case (int)Tile.ALIEN: MazeBaseGameState.tiles[MazeBaseGameState.positionX - 1, MazeBaseGameState.positionZ] = (int)Tile.WALKWAY; MazeBaseGenerationUtil.CalculateGeometry(); break;
                                case (int)Tile.EXIT: NextLevel(); break;
                                case (int)Tile.DOOR:
                                    if (MazeBaseGameState.keys > 0)
                                    {
                                        MazeBaseGameState.keys--;
                                        MazeBaseGameState.tiles[MazeBaseGameState.positionX - 1, MazeBaseGameState.positionZ] = (int)Tile.OPEN_DOOR;
                                        MazeBaseGenerationUtil.CalculateGeometry();
                                    }
                                    else
                                    {
                                        beeper.BeepError();
                                        GameUtil.SetMessage(GameState.text.GetText("mazeBaseKey"));
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each block checks its own interval against its own timestamp and fires at most once per
        /// call, so after a slow frame it takes one step rather than catching up.
        /// </summary>
        private static void HandleTimers(Beeper beeper)
        {
            long milliseconds = ProgramUtil.GetMillis();

            // The previous call's ±1 turn step can leave the angle past 360 or below 0. Wrapping
            // here brings it back into range before the comparisons below.
            MazeBaseGameState.camAngle = ProgramUtil.WrapValue(MazeBaseGameState.camAngle);

            // Every 500 ms there is a 1 in 10 chance to switch between a pose and its twitchy
            // variant. Any other frame, such as HURT, falls back to LOOK_LEFT, so a hurt frame
            // lasts about 10 checks, roughly 5 s, on average.
            if (milliseconds >= lastFidgetTime + 500)
            {
                if (random.Next(10) == 0)
                {
                    if(MazeBaseGameState.cattoFrame == (int)Catto.LOOK_LEFT)
                    {
                        MazeBaseGameState.cattoFrame = (int)Catto.LOOK_LEFT_TWITCHY;
                    }
                    else if(MazeBaseGameState.cattoFrame == (int)Catto.NOTEBOOK)
                    {
                        MazeBaseGameState.cattoFrame = (int)Catto.NOTEBOOK_TWITCHY;
                    }
                    else if(MazeBaseGameState.cattoFrame == (int)Catto.LOOK_LEFT_TWITCHY)
                    {
                        MazeBaseGameState.cattoFrame = (int)Catto.LOOK_LEFT;
                    }
                    else if(MazeBaseGameState.cattoFrame == (int)Catto.NOTEBOOK_TWITCHY)
                    {
                        MazeBaseGameState.cattoFrame = (int)Catto.NOTEBOOK;
                    }
                    else
                    {
                        MazeBaseGameState.cattoFrame = (int)Catto.LOOK_LEFT;
                    }
                }

                lastFidgetTime = milliseconds;
            }

            // Every 50 ms the camera moves 0.5 units along each axis toward its target. One grid
            // step of 4·wallSize therefore takes 8·wallSize ticks; with wallSize 1 that is 8
            // ticks, about 400 ms.
            if (milliseconds >= lastMoveTime + 50)
            {
                if (GameState.cam3DX < 4 * MazeBaseGameState.positionX * MazeBaseGameState.wallSize) GameState.cam3DX += 0.5;
                if (GameState.cam3DX > 4 * MazeBaseGameState.positionX * MazeBaseGameState.wallSize) GameState.cam3DX -= 0.5;

                if (GameState.cam3DZ < 4 * MazeBaseGameState.positionZ * MazeBaseGameState.wallSize) GameState.cam3DZ += 0.5;
                if (GameState.cam3DZ > 4 * MazeBaseGameState.positionZ * MazeBaseGameState.wallSize) GameState.cam3DZ -= 0.5;

                lastMoveTime = milliseconds;
            }

            // Every 2 ms the angle moves one degree toward direction·90, so a quarter turn takes
            // 90 ticks, about 180 ms. SOUTH and the default direction need their own cases because
            // their targets sit at the wrap point (0/360) and at 270.
            if (milliseconds >= lastTurnTime + 2)
            {
                switch (MazeBaseGameState.direction)
                {
                    // SOUTH targets 0 or 360. Angles 270 to 359 count up toward 360, and angles 1
                    // to 90 count down to 0.
                    case (int)Direction.SOUTH:
                        if (MazeBaseGameState.camAngle >= 270 && MazeBaseGameState.camAngle < 360)
                        {
                            MazeBaseGameState.camAngle++;
                        }
                        else if (MazeBaseGameState.camAngle <= 90 && MazeBaseGameState.camAngle > 0)
                        {
                            MazeBaseGameState.camAngle--;
                        }
                        break;

                    case (int)Direction.EAST:
                    case (int)Direction.NORTH:
                        if (MazeBaseGameState.camAngle < MazeBaseGameState.direction * 90)
                        {
                            MazeBaseGameState.camAngle++;
                        }
                        else if (MazeBaseGameState.camAngle > MazeBaseGameState.direction * 90)
                        {
                            MazeBaseGameState.camAngle--;
                        }
                        break;

                    // The default target is 270. From 0, or from above 270, the angle counts down:
                    // for example, 0 becomes −1, is wrapped on the next call, and then descends to
                    // 270, taking the short way round from SOUTH.
                    default:
                        if (MazeBaseGameState.camAngle > 270 || MazeBaseGameState.camAngle <= 0)
                        {
                            MazeBaseGameState.camAngle--;
                        }
                        else if (MazeBaseGameState.camAngle < 270)
                        {
                            MazeBaseGameState.camAngle++;
                        }
                        break;
                }

                lastTurnTime = milliseconds;
            }

            // Once a second, counted from the last hit or the last step, each of the four
            // neighbours holding a resting baddy becomes an attacking one and costs one health.
            // Several adjacent baddies therefore all hit in the same tick.
            if (milliseconds >= lastBaddyAttackTime + 1000)
            {
                bool tookHit = false;

                if (MazeBaseGameState.tiles[MazeBaseGameState.positionX - 1, MazeBaseGameState.positionZ] == (int)Tile.BADDY)
                {
                    MazeBaseGameState.tiles[MazeBaseGameState.positionX - 1, MazeBaseGameState.positionZ] = (int)Tile.BADDY_ATK;
                    TakeHealth(beeper);
                    MazeBaseGenerationUtil.CalculateGeometry();
                    tookHit = true;
                }

                if (MazeBaseGameState.tiles[MazeBaseGameState.positionX + 1, MazeBaseGameState.positionZ] == (int)Tile.BADDY)
                {
                    MazeBaseGameState.tiles[MazeBaseGameState.positionX + 1, MazeBaseGameState.positionZ] = (int)Tile.BADDY_ATK;
                    TakeHealth(beeper);
                    MazeBaseGenerationUtil.CalculateGeometry();
                    tookHit = true;
                }

                if (MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ - 1] == (int)Tile.BADDY)
                {
                    MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ - 1] = (int)Tile.BADDY_ATK;
                    TakeHealth(beeper);
                    MazeBaseGenerationUtil.CalculateGeometry();
                    tookHit = true;
                }

                if (MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 1] == (int)Tile.BADDY) 
                {
                    MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ + 1] = (int)Tile.BADDY_ATK;
                    TakeHealth(beeper);
                    MazeBaseGenerationUtil.CalculateGeometry();
                    tookHit = true;
                }

                // On a tick with no hit, every attacking baddy on the whole map reverts to
                // resting. An attacking baddy doesn't match BADDY above, so a single adjacent
                // baddy alternates: it hits at 0 s, reverts at 1 s and hits again at 2 s.
                if(!tookHit)
                {
                    bool expiredAttacks = false;

                    for(int x = 0; x < MazeBaseGameState.mapSize; x++)
                    {
                        for(int z = 0; z < MazeBaseGameState.mapSize; z++)
                        {
                            if (MazeBaseGameState.tiles[x, z] == (int)Tile.BADDY_ATK)
                            {
                                MazeBaseGameState.tiles[x, z] = (int)Tile.BADDY;
                                expiredAttacks = true;
                            }
                        }
                    }

                    // Geometry is rebuilt once after the full scan rather than once per tile.
                    if(expiredAttacks)
                    {
                        MazeBaseGenerationUtil.CalculateGeometry();
                    }
                }

                lastBaddyAttackTime = milliseconds;
            }

            // Every 5 ms the sword and vignette counters each drop by one, so the sword's 20 lasts
            // about 100 ms and a vignette's 25 about 125 ms. The attacking flag is cleared on the
            // first such tick after the press.
            if (milliseconds >= lastPlayerAttackTime + 5)
            {
                if (MazeBaseGameState.swordPosition > 0)
                {
                    MazeBaseGameState.swordPosition--;
                }

                if (MazeBaseGameState.vignetteTicks > 0)
                {
                    MazeBaseGameState.vignetteTicks--;
                }

                MazeBaseGameState.attacking = false;
                lastPlayerAttackTime = milliseconds;
            }

            // The eased angle is copied to the camera yaw that the renderer reads.
            GameState.cam3DAY = MazeBaseGameState.camAngle;
        }

        /// <summary>
        /// Collects whatever lies on the player's own tile. An alien adds a point and a key adds a
        /// key; both clear the tile, rebuild geometry and flash the green vignette.
        /// </summary>
        private static void CheckFeet(Beeper beeper)
        {
            switch(MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ])
            {
                case (int)Tile.ALIEN:
                    beeper.BeepAcknowledge();
                    MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ] = (int)Tile.WALKWAY;
                    MazeBaseGenerationUtil.CalculateGeometry();
                    MazeBaseGameState.points++;
                    Vignette((short)ConsoleColor.Green);
                    break;

                case (int)Tile.KEY:
                    beeper.BeepAcknowledge();
                    MazeBaseGameState.tiles[MazeBaseGameState.positionX, MazeBaseGameState.positionZ] = (int)Tile.WALKWAY;
                    MazeBaseGenerationUtil.CalculateGeometry();
                    MazeBaseGameState.keys++;
                    Vignette((short)ConsoleColor.Green);
                    break;
            }
        }

        /// <summary>
        /// Walls, the exit, baddies in either state and closed doors block movement. Every other
        /// tile value can be entered, including aliens, keys and open doors.
        /// </summary>
        private static bool IsPassable(byte tile)
        {
            switch(tile)
            {
                case (int)Tile.WALL: return false;
                case (int)Tile.EXIT: return false;
                case (int)Tile.BADDY: return false;
                case (int)Tile.BADDY_ATK: return false;
                case (int)Tile.DOOR: return false;
                default: return true;
            }
        }

        /// <summary>
        /// Health never goes below 0. Starting from 10, the tenth hit brings it to 0 and switches
        /// to LOSE instead of giving the hurt feedback. HandleTimers still finishes its remaining
        /// neighbour checks in that call.
        /// </summary>
        private static void TakeHealth(Beeper beeper)
        {
            if (MazeBaseGameState.health > 0)
            {
                MazeBaseGameState.health--;
            }

            if (MazeBaseGameState.health > 0)
            {
                MazeBaseGameState.cattoFrame = (int)Catto.HURT;
                beeper.BeepError();
                Vignette((short)ConsoleColor.DarkRed);
            }
            else
            {
                beeper.Beep(220, 50);
                MazeBaseGameState.state = (byte)MazeBaseGameStateEnum.LOSE;
            }
        }

        /// <summary>
        /// Levels run from 0 to 4. Using the exit on level 4 sets WIN instead of building another
        /// map, which matches the "n/5" level display.
        /// </summary>
        private static void NextLevel()
        {
            if(MazeBaseGameState.level < 4)
            {
                MazeBaseGameState.level++;
                MazeBaseGenerationUtil.CreateNewMap();
            }
            else
            {
                MazeBaseGameState.state = (byte)MazeBaseGameStateEnum.WIN;
            }
        }

        /// <summary>
        /// Sets the flash colour and a length of 25 ticks. HandleTimers counts the ticks down every
        /// 5 ms, and the frame is drawn while the count is positive.
        /// </summary>
        private static void Vignette(short vignetteColour)
        {
            MazeBaseGameState.vignetteColour = vignetteColour;
            MazeBaseGameState.vignetteTicks = 25;
        }
    }
}
