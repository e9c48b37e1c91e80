/*
 * Advances one game per call: key input moves, turns and wraps the ship and fires bullets. While a
 * game is alive, a throttled step then moves bullets and rocks, checks ship and bullet collisions,
 * scores hits and spawns rocks over time. All state lives in RockBlasterGameState's static fields,
 * which the rendering code then reads. Bullets and rocks sit in fixed arrays used as rings: each
 * new one goes into the slot at lastBullet or lastRock, reusing any object there, and the index
 * wraps to zero.
 */
using Startron.RockBlaster;
using System;

namespace Startron
{
    class RockBlasterProcessing
    {
        /// <summary>
        /// GetMillis value of the last simulation step; a new step runs only once it has advanced
        /// by 20 or more.
        /// </summary>
        private static long lastMoveUpdate = 0;
        private static readonly Random random = new Random();
        
        public static void Process(Input input)
        {
            // Ship control is skipped while GameState.captainsLogOpen is set, but the step and the
            // Space restart below still run.
            if (!GameState.captainsLogOpen)
            {
                if (input.upKey)
                {
                    RockBlasterGameState.shipY -= 1;
                    // Direction codes: 0 up, 1 right, 2 down, 3 left. With several keys held, the
                    // last check sets the direction, and opposite keys cancel each other's
                    // movement.
                    RockBlasterGameState.shipDirection = 0;
                }

                if (input.downKey)
                {
                    RockBlasterGameState.shipY += 1;
                    RockBlasterGameState.shipDirection = 2;
                }

                if (input.leftKey)
                {
                    RockBlasterGameState.shipX -= 1;
                    RockBlasterGameState.shipDirection = 3;
                }

                if (input.rightKey)
                {
                    RockBlasterGameState.shipX += 1;
                    RockBlasterGameState.shipDirection = 1;
                }

                if (input.spaceKey)
                {
                    // Fires on every call with Space held; after a game ends, this still writes to
                    // the old pool just before ResetGame replaces it.
                    Fire();
                }

                // wrap ship
                if (RockBlasterGameState.shipX < 0)
                {
                    // Wraps to the opposite edge of the 80 by 40 grid, x 0..79 and y 0..39, e.g.
                    // moving left from x 0 gives 79.
                    RockBlasterGameState.shipX = 79;
                }

                if (RockBlasterGameState.shipX > 79)
                {
                    RockBlasterGameState.shipX = 0;
                }

                if (RockBlasterGameState.shipY < 0)
                {
                    RockBlasterGameState.shipY = 39;
                }

                if (RockBlasterGameState.shipY > 39)
                {
                    RockBlasterGameState.shipY = 0;
                }
            }

            if (RockBlasterGameState.alive)
            {
                // timed update
                long currentTime = ProgramUtil.GetMillis();

                // lastMoveUpdate is set to the current time, not advanced by 20, so a late call
                // runs one step and missed steps are not caught up.
                if (currentTime >= lastMoveUpdate + 20)
                {
                    // Update bullets
                    foreach (Bullet b in RockBlasterGameState.bullets)
                    {
                        if (b != null)
                        {
                            // ticks counts down once per step; at zero the bullet stops moving,
                            // colliding and being drawn.
                            if (b.ticks > 0)
                            {
                                // Same direction codes as the ship; any other value moves up.
                                switch (b.dir)
                                {
                                    case 0:
                                        b.y -= 1;
                                        break;
                                    case 1:
                                        b.x += 1;
                                        break;
                                    case 2:
                                        b.y += 1;
                                        break;
                                    case 3:
                                        b.x -= 1;
                                        break;
                                    default:
                                        b.y -= 1;
                                        break;
                                }

                                // wrap
                                if (b.x < 0)
                                {
                                    b.x = 79;
                                }

                                if (b.x > 79)
                                {
                                    b.x = 0;
                                }

                                if (b.y < 0)
                                {
                                    b.y = 39;
                                }

                                if (b.y > 39)
                                {
                                    b.y = 0;
                                }

                                b.ticks -= 1;
                            }
                        }
                    }

                    // Update rocks
                    foreach (Rock r in RockBlasterGameState.rocks)
                    {
                        if (r != null)
                        {
                            if (r.health > 0)
                            {
                                // Positions are floats moved by fractions of a cell; at vx 0.03 a
                                // rock needs about 34 steps to cross one cell.
                                r.x += r.vx;
                                r.y += r.vy;
                                r.angle += r.rotationalVelocity;

                                // wrap
                                if (r.x < 0)
                                {
                                    // A rock just past an edge lands exactly on the opposite edge,
                                    // e.g. x 79.03 becomes 0.
                                    r.x = 79f;
                                }

                                if (r.x > 79f)
                                {
                                    r.x = 0;
                                }

                                if (r.y < 0)
                                {
                                    r.y = 39f;
                                }

                                if (r.y > 39)
                                {
                                    r.y = 0;
                                }

                                // check collision with ship
                                int hitBoxSize = (r.health > 5 ? 6 : 3) * 2 / 3;
                                // hitBoxSize is 4 for big rocks (health above 5) and 2 for small
                                // ones, by integer maths. The ship is checked against half of it:
                                // a big rock at x 10.5 hits ships at x 9 to 12. Bullets use the
                                // full size.
                                if (RockBlasterGameState.shipX >= r.x - hitBoxSize/2 &&
                                    RockBlasterGameState.shipX <= r.x + hitBoxSize/2 &&
                                    RockBlasterGameState.shipY >= r.y - hitBoxSize/2 &&
                                    RockBlasterGameState.shipY <= r.y + hitBoxSize/2
                                    )
                                {
                                    // The rest of this step still finishes; clearing alive stops
                                    // steps from the next call on.
                                    EndGame();
                                }

                                // check collision with bullet
                                foreach (Bullet b in RockBlasterGameState.bullets)
                                {
                                    if (b != null)
                                    {
                                        if (b.ticks > 0)
                                        {
                                            // bullet inside rock space
                                            if (b.x >= r.x - hitBoxSize && 
                                                b.x <= r.x + hitBoxSize && 
                                                b.y >= r.y - hitBoxSize && 
                                                b.y <= r.y + hitBoxSize)
                                            {
                                                // A hit at health 5 spawns a health-2 fragment here
                                                // and scores 100; a hit at 1 scores 10. Hits take a
                                                // health-7 rock to 6 and then 5, the hit at 5 splits
                                                // it to 4, then 3, 2 and 1 follow, and the hit at 1
                                                // kills it. Rocks spawned at 2 to 4 never split.
                                                if (r.health == 5)
                                                {
                                                    SpawnRock((int)r.x, (int)r.y);
                                                    RockBlasterGameState.points += 100;
                                                }

                                                if (r.health == 1)
                                                {
                                                    RockBlasterGameState.points += 10;
                                                }

                                                // Health 0 stops the rock updating and drawing; its
                                                // slot waits in the ring for reuse.
                                                r.health -= 1;
                                                // Spending the bullet means it damages at most one
                                                // rock, though one rock can take several bullets per
                                                // step.
                                                b.ticks = 0; // kill bullet
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A random rock spawns every 201 steps. ResetGame leaves this counter alone,
                    // so a new game's first rock comes whenever the counter next passes 200.
                    RockBlasterGameState.rockTicks++;

                    if (RockBlasterGameState.rockTicks > 200)
                    {
                        SpawnRandomRock();
                        RockBlasterGameState.rockTicks = 0;
                    }

                    lastMoveUpdate = currentTime;
                }
            } 
            else
            {
                if (input.spaceKey)
                {
                    ResetGame();
                }
            }
        }

        /// <summary>
        /// Puts a bullet built from the ship's direction and position into the next of 16 ring
        /// slots. The object there is reused even mid-flight, so a seventeenth quick shot replaces
        /// the first.
        /// </summary>
        private static void Fire()
        {
           
            if (RockBlasterGameState.bullets[RockBlasterGameState.lastBullet] == null)
            {
                RockBlasterGameState.bullets[RockBlasterGameState.lastBullet] = new Bullet(
                    RockBlasterGameState.shipDirection, RockBlasterGameState.shipX, RockBlasterGameState.shipY);
            } else
            {
                RockBlasterGameState.bullets[RockBlasterGameState.lastBullet].Initialise(
                    RockBlasterGameState.shipDirection, RockBlasterGameState.shipX, RockBlasterGameState.shipY);
            }
            RockBlasterGameState.lastBullet += 1;

            if (RockBlasterGameState.lastBullet >= RockBlasterGameState.bullets.Length)
                RockBlasterGameState.lastBullet = 0;
        }

        /// <summary>
        /// Picks an edge by case (0 top, 1 right, 2 bottom, 3 left), with a random position along
        /// it.
        /// </summary>
        private static void SpawnRandomRock()
        {
            int spawnX = 0;
            int spawnY = 0;
            // Each component is -0.06, -0.03, 0, 0.03 or 0.06, as Next excludes its upper bound;
            // both can be 0, leaving a rock that only turns.
            float vx = random.Next(-2,3) * 0.03f;
            float vy = random.Next(-2,3) * 0.03f;

            switch (random.Next(4))
            {
                case 0:
                    spawnX = random.Next(0, 79);
                    spawnY = 0;
                    break;
                case 1:
                    spawnX = 79;
                    spawnY = random.Next(0, 39);
                    break;
                case 2:
                    spawnX = random.Next(0, 79);
                    spawnY = 39;
                    break;
                case 3:
                    spawnX = 0;
                    spawnY = random.Next(0, 39);
                    break;
                default:
                    break;
            }

            if (RockBlasterGameState.rocks[RockBlasterGameState.lastRock] == null)
            {
                // Angle 0 to 359, spin -1, 0 or 1 per step, health 2 to 9, so half the health
                // values start big.
                RockBlasterGameState.rocks[RockBlasterGameState.lastRock] = new Rock(
                    spawnX, spawnY, vx, vy, random.Next(0,360), random.Next(-1,2), random.Next(2, 10));
            }
            else
            {
                RockBlasterGameState.rocks[RockBlasterGameState.lastRock].Initialise(
                    spawnX, spawnY, vx, vy, random.Next(0, 360), random.Next(-1, 2), random.Next(2, 10));
            }
            RockBlasterGameState.lastRock += 1;

            if (RockBlasterGameState.lastRock >= RockBlasterGameState.rocks.Length)
                RockBlasterGameState.lastRock = 0;
        }

        /// <summary>
        /// Same ring placement as SpawnRandomRock, but at the given cell with health 2: a small
        /// rock that takes two hits and scores 10.
        /// </summary>
        private static void SpawnRock(int x, int y)
        {
            float vx = random.Next(-2, 3) * 0.03f;
            float vy = random.Next(-2, 3) * 0.03f;

            if (RockBlasterGameState.rocks[RockBlasterGameState.lastRock] == null)
            {
                RockBlasterGameState.rocks[RockBlasterGameState.lastRock] = new Rock(
                    x, y, vx, vy, random.Next(0, 360), random.Next(-1, 2), 2);
            }
            else
            {
                RockBlasterGameState.rocks[RockBlasterGameState.lastRock].Initialise(
                    x, y, vx, vy, random.Next(0, 360), random.Next(-1, 2), 2);
            }

            RockBlasterGameState.lastRock += 1;

            if (RockBlasterGameState.lastRock >= RockBlasterGameState.rocks.Length)
                RockBlasterGameState.lastRock = 0;
        }

        /// <summary>
        /// Only a strictly higher score replaces the high score; points stay set for the game-over
        /// screen.
        /// </summary>
        private static void EndGame()
        {
            if (RockBlasterGameState.points > GameState.rockBlasterHighScore)
            {
                GameState.rockBlasterHighScore = RockBlasterGameState.points;
            }

            RockBlasterGameState.alive = false;
        }

        /// <summary>
        /// Empty arrays drop every bullet and rock. The ring indices keep their values, and since
        /// every slot is null, the next spawn builds a new object.
        /// </summary>
        private static void ResetGame()
        {
            RockBlasterGameState.bullets = new Bullet[16];
            RockBlasterGameState.rocks = new Rock[64];
            RockBlasterGameState.alive = true;
            RockBlasterGameState.points = 0;
        }
    }
}
