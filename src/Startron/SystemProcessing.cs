/*
 * Runs one frame of the inside-a-system screen. Keys move the highlight between entities, select
 * one, enter a body, return to the galaxy map, cycle the flag or start a wormhole jump. Timed
 * sections then move the ship and pirates, turn orbits, advance the shared cosmos clock and
 * animate three particle pools. Everything lives in GameState; the private timestamps throttle
 * each section separately, so Process can run every frame. The movement section decides
 * bodyAvailable, which gates entering a body. The Emit methods fill each pool round-robin over 64
 * slots, and ClearParticles expires all of them before the screen is left.
 */
using System;

namespace Startron
{
    class SystemProcessing
    {
        /// <summary>
        /// Movement updates still to skip before the ship's next step; set to 3 only while the
        /// engine is damaged, giving one step every four updates.
        /// </summary>
        private static int moveTicks = 0;
        /// <summary>
        /// Last run time in milliseconds of each throttled section: movement every 30 ms, entity
        /// orbits every 1000 ms, cosmos clock every 50 ms and particles every 10 ms.
        /// </summary>
        private static long lastMovementUpdate = 0;
        private static long lastSystemUpdate = 0;
        private static long lastCosmosUpdate = 0;
        private static long lastParticlesUpdate = 0;

        /// <summary>
        /// Created once by the static constructor and shared by pirate targeting, dust and corona
        /// placement, and trail lifetimes.
        /// </summary>
        private static readonly Random random;

        static SystemProcessing()
        {
            random = new Random();
        }

        public static void Process(Input input, Beeper beeper)
        {
            System system = GameUtil.GetCurrentSystem();

            //System
            if((GameState.perspective == Core.perspectiveOverview) && !GameState.captainsLogOpen)
            {
                // Up and down move the highlight in targetEntity through the entity array with
                // wraparound. From -1 or 0, up goes to the last index; with 5 entities, down from
                // 4 goes to 0.
                if(input.upKey)
                {
                    beeper.BeepMessage();
                    if(GameState.targetEntity > 0)
                    {
                        GameState.targetEntity--;
                    }
                    else
                    {
                        GameState.targetEntity = system.entities.Length - 1;
                    }
                }
                else if(input.downKey)
                {
                    beeper.BeepMessage();
                    if(GameState.targetEntity < system.entities.Length - 1)
                    {
                        GameState.targetEntity++;
                    }
                    else
                    {
                        GameState.targetEntity = 0;
                    }
                }
            }
            if((GameState.perspective == Core.perspectiveOverview) && !GameState.keyLock)
            {
                // Same 0 to 7 wrapping flag as on the galaxy map.
                if(input.fKey)
                {
                    system.flag++;
                    if(system.flag > 7)
                    {
                        system.flag = 0;
                    }
                }
                else if(input.gKey || input.spaceKey)
                {
                    beeper.BeepAcknowledge();
                    GameState.inEntity = GameState.targetEntity;
                }
                else if(input.oKey && GameState.transmissions.Count > 0)
                {
                    if(GameState.transitionStage == SystemConstants.notTransitioned)
                    {
                        beeper.BeepMessage();
                        // Particles are expired before the transition, so none are still alive
                        // when this screen is next shown.
                        ClearParticles();
                        GameUtil.Transition(Core.locationCosmos, GameState.perspective);
                        SpaceDrawUtil.ClearCircleBuffer();
                        GameState.targetEntity = -1;
                        GameState.inEntity = -1;
                        // The galaxy-map position is set to this system's coordinates, so
                        // CosmosProcessing treats the ship as already arrived on its next movement
                        // update.
                        GameState.cosmosPosX = system.x;
                        GameState.cosmosPosY = system.y;
                        for(int i = 0; i < GameState.dustParticles.Length; i++)
                        {
                            if(GameState.dustParticles[i] != null)
                            {
                                GameState.dustParticles[i].ticks = 0;
                            }
                        }
                        // While visitedSystems is still zero, leaving sends the fuel-usage hint.
                        if(GameState.visitedSystems == 0)
                        {
                            GameUtil.SendTransmission(0, GameState.text.GetText("petroopUsage"));
                        }
                    }
                }
                else if(input.iKey && GameState.bodyAvailable)
                {
                    beeper.BeepAcknowledge();
                    Entity entity = GameUtil.GetCurrentEntity(system);
                    GameState.deltaTicks = 0; //Set to 0 for both view and transition
                    // Outposts and any type not listed open the body view. Pirates and the
                    // remaining listed cases switch to the bridge perspective instead and may send
                    // a transmission.
                    switch(entity.type)
                    {
                        case SystemConstants.entityOutpost:
                        default:
                            {
                                ClearParticles();
                                GameUtil.Transition(Core.locationBody, GameState.perspective);
                                // The player resumes at the position saved on the entity, and the
                                // camera starts centred there.
                                GameState.bodyPosX = entity.lastPlayerX;
                                GameState.bodyPosY = entity.lastPlayerY;
                                GameState.camPosX = GameState.bodyPosX;
                                GameState.camPosY = GameState.bodyPosY;
                                // lastSystem and lastEntity record where the body view was entered
                                // from.
                                GameState.lastSystem = GameState.inSystem;
                                GameState.lastEntity = GameState.inEntity;
                                // The clock ticks elapsed since the entity's absentTime are
                                // divided by 10 before ApplyRates uses them.
                                float time = (GameState.cosmosClock - entity.absentTime) / 10; //years
                                InventoryUtil.ApplyRates(entity, time);
                                break;
                            }
                        case SystemConstants.entityPirate:
                            {
                                GameUtil.Transition(GameState.location, Core.perspectiveBridge);
                                // A fresh visit sends the pirate greeting with the entity's name.
                                // A repeat, when the last transmission already came from this
                                // system and entity, sends the clue once. Further repeats send
                                // nothing, because the last text is then the clue.
                                if(GameState.GetLastTransmission() == null || (GameState.GetLastTransmission().systemIndex != GameState.inSystem) || (GameState.GetLastTransmission().entityIndex != GameState.inEntity))
                                {
                                    GameUtil.SendTransmission(Transmission.colourRed, GameState.inSystem, GameState.inEntity, GameState.text.GetText("pirate1") + entity.name + GameState.text.GetText("pirate2"));
                                }
                                else
                                {
                                    if(!GameState.GetLastTransmission().text.Equals(GameState.text.GetText("pirateClue")))
                                    {
                                        GameUtil.SendTransmission(Transmission.colourRed, GameState.inSystem, GameState.inEntity, GameState.text.GetText("pirateClue"));
                                    }
                                }
                                break;
                            }
                        case SystemConstants.entityAlphaCentauri:
                            {
                                GameUtil.Transition(GameState.location, Core.perspectiveBridge);
                                // Static is sent only when an earlier transmission exists and came
                                // from a different system or entity, so repeated presses at the
                                // same body stay silent, as does a press with no transmissions at
                                // all.
                                if(GameState.GetLastTransmission() != null && ((GameState.GetLastTransmission().systemIndex != GameState.inSystem) || (GameState.GetLastTransmission().entityIndex != GameState.inEntity)))
                                {
                                    GameUtil.SendTransmission(Transmission.colourGreen, GameState.inSystem, GameState.inEntity, GameState.text.GetText("static"));
                                }
                                break;
                            }
                        case SystemConstants.entityPulsar:
                            {
                                GameUtil.Transition(GameState.location, Core.perspectiveBridge);
                                // Same rule as the case above.
                                if(GameState.GetLastTransmission() != null && ((GameState.GetLastTransmission().systemIndex != GameState.inSystem) || (GameState.GetLastTransmission().entityIndex != GameState.inEntity)))
                                {
                                    GameUtil.SendTransmission(Transmission.colourGreen, GameState.inSystem, GameState.inEntity, GameState.text.GetText("static"));
                                }
                                break;
                            }
                        case 9:
                            {
                                GameUtil.Transition(GameState.location, Core.perspectiveBridge);
                                // Same rule as the case above.
                                if(GameState.GetLastTransmission() != null && ((GameState.GetLastTransmission().systemIndex != GameState.inSystem) || (GameState.GetLastTransmission().entityIndex != GameState.inEntity)))
                                {
                                    GameUtil.SendTransmission(Transmission.colourGreen, GameState.inSystem, GameState.inEntity, GameState.text.GetText("static"));
                                }
                                break;
                            }
                    }
                }
                // H searches for the next wormhole system after the current index, wrapping round
                // to the start and never choosing the current one. For example, with wormholes at
                // 3, 7 and 12, being in 7 targets 12 and being in 12 targets 3. If none is found,
                // a failure message is shown; otherwise the movement section carries out the jump.
                if(input.hKey && (system.type == SystemConstants.systemWormHole) && AttributeUtil.Contains(GameState.addons, Module.wormholeNav))
                {
                    int oldSystem = GameState.inSystem;
                    bool scanned = false;
                    for(int i = GameState.inSystem + 1; i < GameState.systemCount; i++)
                    {
                        if(GameState.systems[i].type == SystemConstants.systemWormHole)
                        {
                            GameState.wormHoleTargetSystem = i;
                            scanned = true;
                            break;
                        }
                    }
                    if(!scanned)
                    {
                        for(int i = 0; i < GameState.inSystem; i++)
                        {
                            if(GameState.systems[i].type == SystemConstants.systemWormHole)
                            {
                                GameState.wormHoleTargetSystem = i;
                                scanned = true;
                                break;
                            }
                        }
                    }
                    if((oldSystem == GameState.wormHoleTargetSystem) || !scanned)
                    {
                        GameUtil.SetMessage(GameState.text.GetText("wormHoledFail"));
                    }
                }
            }

            long now = ProgramUtil.GetMillis();

            //Movement
            if(now >= lastMovementUpdate + 30)
            {
                // With no entities there is nothing to approach, so bodyAvailable stays false.
                if(system.entities.Length == 0)
                {
                    GameState.bodyAvailable = false;
                }
                else
                {
                    Entity entity = GameUtil.GetCurrentEntity(system);

                    if(entity == null)
                    {
                        GameState.bodyAvailable = false;
                    }
                    else
                    {
                        // The ship closes in one cell per axis per update until it is within the
                        // entity's orbit size on each axis, so it moves diagonally while both axes
                        // are outside. For a moon (orbit size 9) at x 40, x movement stops
                        // anywhere from 31 to 49.
                        if(moveTicks <= 0)
                        {
                            if(GameState.systemPosX < entity.x - GetOrbitSize(entity.type))
                            {
                                GameState.systemPosX++;
                            }
                            else if(GameState.systemPosX > entity.x + GetOrbitSize(entity.type))
                            {
                                GameState.systemPosX--;
                            }
                            if(GameState.systemPosY < entity.y - GetOrbitSize(entity.type))
                            {
                                GameState.systemPosY++;
                            }
                            else if(GameState.systemPosY > entity.y + GetOrbitSize(entity.type))
                            {
                                GameState.systemPosY--;
                            }

                            // The ATanFull angle plus 15 is divided by 30, rounding it to a
                            // 30-degree index; for example, 100 degrees gives (100 + 15) / 30 = 3.
                            GameState.shipDirection = (byte)((((int)ProgramUtil.ATanFull(GameState.systemPosX - entity.x, entity.y - GameState.systemPosY)) + 15) / 30);

                            // Engine damage adds three skipped updates after each step.
                            if(AttributeUtil.Contains(GameState.damages, Module.engine))
                            {
                                moveTicks = 3;
                            }
                        }
                        else
                        {
                            moveTicks--;
                        }
                        // Range is a fixed 9-cell box whatever the orbit size, so a ship stopped
                        // at a moon's edge of 9 still counts as in range.
                        if((GameState.systemPosX >= entity.x - 9) && (GameState.systemPosX <= entity.x + 9) && (GameState.systemPosY >= entity.y - 9) && (GameState.systemPosY <= entity.y + 9))
                        {
                            GameState.bodyAvailable = true;
                        }
                        else
                        {
                            GameState.bodyAvailable = false;
                        }
                    }

                    //NPCs
                    int index = 0;
                    // index tracks each entity's array position so a pirate can avoid choosing
                    // itself as a target.
                    foreach(Entity current in system.entities)
                    {
                        if(current != null)
                        {
                            // Pirates roam between bodies, and every other entity is placed on its
                            // orbit from angle and distance.
                            if(current.type == SystemConstants.entityPirate)
                            {
                                if(current.target == null)
                                {
                                    if(random.Next(200) == 0) //For mining type entities
                                    {
                                        // A rolled slot is used only if it is neither this
                                        // pirate's own index nor the last slot. Otherwise no
                                        // target is set this update, and another 1-in-200 roll is
                                        // needed.
                                        int next = random.Next(system.entities.Length);
                                        if((next < (system.entities.Length - 1)) && (next != index))
                                        {
                                            current.target = system.entities[next];
                                        }
                                    }
                                }
                                else
                                {
                                    // A pirate with a target approaches it like the player's ship,
                                    // one cell per axis per update until inside the target's orbit
                                    // size.
                                    if(current.x < current.target.x - GetOrbitSize(current.target.type))
                                    {
                                        current.x++;
                                    }
                                    else if(current.x > current.target.x + GetOrbitSize(current.target.type))
                                    {
                                        current.x--;
                                    }
                                    if(current.y < current.target.y - GetOrbitSize(current.target.type))
                                    {
                                        current.y++;
                                    }
                                    else if(current.y > current.target.y + GetOrbitSize(current.target.type))
                                    {
                                        current.y--;
                                    }

                                    // Once inside the 9-cell box, it has a 1-in-200 chance per
                                    // update to pick a new target under the same rules.
                                    if((current.x >= current.target.x - 9) && (current.x <= current.target.x + 9) && (current.y >= current.target.y - 9) && (current.y <= current.target.y + 9) && random.Next(200) == 0)
                                    {
                                        int next = random.Next(system.entities.Length);
                                        if((next < (system.entities.Length - 1)) && (next != index))
                                        {
                                            current.target = system.entities[next];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Angle 0 puts the body at (0, -distance/2) and angle 90 at
                                // (distance, 0). y is halved, so each orbit is an ellipse twice as
                                // wide as tall.
                                current.x = (int)(Math.Sin(current.angle * (Math.PI / 180)) * current.distance);
                                current.y = (int)(-Math.Cos(current.angle * (Math.PI / 180)) * 0.5 * current.distance);
                            }
                        }
                        index++;
                    }
                }

                // Planet systems emit one dust particle per movement update from a point on a 30
                // by 15 ellipse, heading 80 to 99 degrees past the spawn angle at speed 1.5.
                // Wormholes do the same with a 1-in-20 chance at speed 0.2.
                if(system.type == SystemConstants.systemPlanet)
                {
                    int next = random.Next(360);
                    EmitDustParticle((int)(Math.Sin(next * (Math.PI / 180)) * 30), (int)(Math.Cos(next * (Math.PI / 180)) * 15), (float)(Math.Sin(((next + 80) + random.Next(20)) * (Math.PI / 180)) * 1.5), (float)(Math.Cos(((next + 80) + random.Next(20)) * (Math.PI / 180)) * 1.5), 500, (random.Next(2) == 0 ? Resource.greyPlanetside1 : Resource.greyPlanetside2));
                }
                else if(system.type == SystemConstants.systemWormHole)
                {
                    if(random.Next(20) == 0)
                    {
                        int next = random.Next(360);
                        EmitDustParticle((int)(Math.Sin(next * (Math.PI / 180)) * 30), (int)(Math.Cos(next * (Math.PI / 180)) * 15), (float)(Math.Sin(((next + 80) + random.Next(20)) * (Math.PI / 180)) * 0.2f), (float)(Math.Cos(((next + 80) + random.Next(20)) * (Math.PI / 180)) * 0.2f), 500, (random.Next(2) == 0 ? Resource.greyPlanetside1 : Resource.greyPlanetside2));
                    }
                }
                else
                {
                    // Other systems sometimes shed dust from a random non-pirate entity, heading
                    // 111 to 130 degrees behind its orbit angle at speed 0.2.
                    if(random.Next(20) == 0 && (system.entities.Length > 0))
                    {
                        int next = random.Next(system.entities.Length);
                        Entity entity = system.entities[next];
                        if(entity != null && entity.type != SystemConstants.entityPirate)
                        {
                            EmitDustParticle(entity.x, entity.y, (float)(Math.Sin(((entity.angle - 130) + random.Next(20)) * (Math.PI / 180)) * 0.2f), (float)(-Math.Cos(((entity.angle - 130) + random.Next(20)) * (Math.PI / 180)) * 0.2f), 500, (random.Next(2) == 0 ? Resource.greyPlanetside1 : Resource.greyPlanetside2));
                        }
                    }
                    // A corona particle appears with a 1-in-50 chance per update, with radius and
                    // colour chosen by star type.
                    if(random.Next(50) == 0)
                    {
                        switch(system.type)
                        {
                            case SystemConstants.systemLightDwarf:
                            case SystemConstants.systemDwarf:
                                {
                                    EmitCoronaParticle(7, 100, 4);
                                    break;
                                }
                            case SystemConstants.systemOrange:
                                {
                                    EmitCoronaParticle(7, 100, 15);
                                    break;
                                }
                            case SystemConstants.systemGreyDwarf:
                                {
                                    EmitCoronaParticle(11, 100, 14);
                                    break;
                                }
                            case SystemConstants.systemWhite:
                                {
                                    EmitCoronaParticle(13, 100, 4);
                                    break;
                                }
                            case SystemConstants.systemYellow:
                            {
                                EmitCoronaParticle(15, 100, 9);
                                break;
                            }
                            case SystemConstants.systemRedDwarf:
                                {
                                    EmitCoronaParticle(21, 100, 4);
                                    break;
                                }
                            case SystemConstants.systemRed:
                                {
                                    EmitCoronaParticle(19, 100, 9);
                                    break;
                                }
                            case 6:
                                {
                                    EmitCoronaParticle(3, 100, 15);
                                    break;
                                }
                        }
                    }
                }

                // A pending wormhole jump pulls the ship one cell per axis toward the centre and
                // grows centreScale by 0.1 per update. Once the scale reaches 3, about 20 updates
                // from 1, the system switches and the scale and target reset.
                if(GameState.wormHoleTargetSystem > -1)
                {
                    if(GameState.centreScale < 3f)
                    {
                        if(GameState.systemPosX < 0)
                        {
                            GameState.systemPosX++;
                        }
                        if(GameState.systemPosX > 0)
                        {
                            GameState.systemPosX--;
                        }
                        if(GameState.systemPosY < 0)
                        {
                            GameState.systemPosY++;
                        }
                        if(GameState.systemPosY > 0)
                        {
                            GameState.systemPosY--;
                        }
                        GameState.centreScale += 0.1f;
                    }
                    else
                    {
                        // system is read again so the message and the later sections in this call
                        // use the destination.
                        GameState.inSystem = GameState.wormHoleTargetSystem;
                        system = GameUtil.GetCurrentSystem();
                        GameUtil.SetMessage(GameState.text.GetText("wormHoled1") + system.name + GameState.text.GetText("wormHoled2"));
                        GameState.centreScale = 1f;
                        GameState.wormHoleTargetSystem = -1;
                    }
                }
                lastMovementUpdate = now;
            }

            //Entities
            if(now >= lastSystemUpdate + 1000)
            {
                // Once a second, each orbiting entity advances one degree, wrapping at 360.
                // Pirates instead copy their x and y into distance and angle.
                foreach(Entity current in system.entities)
                {
                    if(current != null)
                    {
                        if(current.type == SystemConstants.entityPirate)
                        {
                            current.distance = current.x;
                            current.angle = current.y;
                        }
                        else
                        {
                            current.angle++;
                            if(current.angle >= 360)
                            {
                                current.angle -= 360;
                            }
                        }
                    }
                }
                lastSystemUpdate = now;
            }

            //Cosmos
            if(now >= lastCosmosUpdate + 50)
            {
                // Same 20-step clock as on the galaxy map, so cosmosClock keeps running inside a
                // system.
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

            //Particles
            if(now >= lastParticlesUpdate + 10)
            {
                // Drawing angles advance every 10 ms; wormHoleAngle and pulsarAngle are brought
                // back into 0 to 360.
                GameState.wormAngle += 4f;
                GameState.wormHoleAngle -= 0.1f;
                GameState.pulsarAngle -= 1f;
                if(GameState.wormHoleAngle > 360f)
                {
                    GameState.wormHoleAngle -= 360f;
                }
                if(GameState.wormHoleAngle < 0f)
                {
                    GameState.wormHoleAngle += 360f;
                }
                if(GameState.pulsarAngle < 0f)
                {
                    GameState.pulsarAngle += 360f;
                }
                // A trail particle is emitted only when the ship moved since the last particle
                // update, with dir 8 and a random life of 0 to 49 ticks.
                if((GameState.systemPosX != GameState.lastSystemPosX) || (GameState.systemPosY != GameState.lastSystemPosY))
                {
                    EmitParticle(8, GameState.systemPosX, GameState.systemPosY, random.Next(50), GameState.engineColour);
                }
                GameState.lastSystemPosX = GameState.systemPosX;
                GameState.lastSystemPosY = GameState.systemPosY;
                // Trail particles drift one cell per update in their stored direction. A dir
                // matching none of the eight compass constants leaves them in place while their
                // ticks still run down.
                foreach(Particle particle in GameState.particles)
                {
                    if(particle != null && particle.ticks > 0)
                    {
                        if(particle.dir == SystemConstants.shipNorth)
                        {
                            particle.y--;
                        }
                        else if(particle.dir == SystemConstants.shipSouth)
                        {
                            particle.y++;
                        }
                        else if(particle.dir == SystemConstants.shipEast)
                        {
                            particle.x++;
                        }
                        else if(particle.dir == SystemConstants.shipWest)
                        {
                            particle.x--;
                        }
                        else if(particle.dir == SystemConstants.shipNorthEast)
                        {
                            particle.x++;
                            particle.y--;
                        }
                        else if(particle.dir == SystemConstants.shipNorthWest)
                        {
                            particle.x--;
                            particle.y--;
                        }
                        else if(particle.dir == SystemConstants.shipSouthEast)
                        {
                            particle.x++;
                            particle.y++;
                        }
                        else if(particle.dir == SystemConstants.shipSouthWest)
                        {
                            particle.x--;
                            particle.y++;
                        }
                        particle.ticks--;
                    }
                }
                foreach(DustParticle dustParticle in GameState.dustParticles)
                {
                    if(dustParticle != null && dustParticle.ticks > 0)
                    {
                        dustParticle.x += dustParticle.vx;
                        dustParticle.y += dustParticle.vy;
                        // Inside a limit of 100 for planets and 200 otherwise, dust gains velocity
                        // along the ATanFull direction of its position, scaled by the square of
                        // its depth inside the limit. For a planet at distance 60, the depth is 40
                        // and the gain is 1600 × 0.00001 = 0.016 per update. Black holes apply
                        // nothing.
                        int dist = (int)MathF.Sqrt(dustParticle.x * dustParticle.x + dustParticle.y * dustParticle.y);
                        if(system.type != SystemConstants.systemBlackHole)
                        {
                            int delta = ((system.type == SystemConstants.systemPlanet) ? 100 : 200) - dist;
                            if(delta > 0)
                            {
                                int angle = (int)ProgramUtil.ATanFull(dustParticle.x, dustParticle.y);
                                if(system.type == SystemConstants.systemPlanet || system.type == SystemConstants.systemWormHole)
                                {
                                    dustParticle.vx += (float)(Math.Sin(angle * (Math.PI / 180)) * delta * delta * 0.00001f);
                                    dustParticle.vy += (float)(Math.Cos(angle * (Math.PI / 180)) * delta * delta * 0.00001f);
                                }
                                else
                                {
                                    dustParticle.vx += (float)(Math.Sin(angle * (Math.PI / 180)) * delta * delta * 0.0000001f);
                                    dustParticle.vy += (float)(Math.Cos(angle * (Math.PI / 180)) * delta * delta * 0.0000001f);
                                }
                            }
                        }
                        dustParticle.ticks--;
                    }
                }
                foreach(CoronaParticle coronaParticle in GameState.coronaParticles)
                {
                    if(coronaParticle != null && coronaParticle.ticks > 0)
                    {
                        // Corona particles grow 0.1 in radius per update, for example 10 over a
                        // 100-tick life.
                        coronaParticle.radius += 0.1f;
                        coronaParticle.ticks--;
                    }
                }
                lastParticlesUpdate = now;
            }
        }

        /// <summary>
        /// Half-width of the box around an entity where approach stops: 2 or 9 for the listed types
        /// and 7 for any other.
        /// </summary>
        private static int GetOrbitSize(short type)
        {
            switch(type)
            {
                case SystemConstants.entityPlanet: return 2;
                case SystemConstants.entityMoon: return 9;
                case SystemConstants.entityStarPortal: return 9;
                case SystemConstants.entityOutpost: return 2;
                case SystemConstants.entityAlphaCentauri: return 2;
                case SystemConstants.entityPirate: return 2;
            }
            return 7;
        }

        /// <summary>
        /// Writes into the slot at lastParticle, creating the object only the first time and
        /// reusing it afterwards. It then advances the index round-robin over 64 slots, so a slot
        /// is overwritten whether or not its particle is still alive.
        /// </summary>
        private static void EmitParticle(byte dir, int x, int y, int ticks, short colour)
        {
            if(GameState.particles[GameState.lastParticle] == null)
            {
                GameState.particles[GameState.lastParticle] = new Particle(dir, x, y, ticks, colour);
            }
            else
            {
                GameState.particles[GameState.lastParticle].Initialise(dir, x, y, ticks, colour);
            }
            GameState.lastParticle++;
            if(GameState.lastParticle >= 64)
            {
                GameState.lastParticle = 0;
            }
        }

        /// <summary>
        /// Same round-robin reuse as EmitParticle, for the dust pool.
        /// </summary>
        private static void EmitDustParticle(int x, int y, float vx, float vy, int ticks, short colour)
        {
            if(GameState.dustParticles[GameState.lastDustParticle] == null)
            {
                GameState.dustParticles[GameState.lastDustParticle] = new DustParticle(x, y, vx, vy, ticks, colour);
            }
            else
            {
                GameState.dustParticles[GameState.lastDustParticle].Initialise(x, y, vx, vy, ticks, colour);
            }
            GameState.lastDustParticle++;
            if(GameState.lastDustParticle >= 64)
            {
                GameState.lastDustParticle = 0;
            }
        }

        /// <summary>
        /// Starts the particle at a random angle on an ellipse of the given radius, half as tall as
        /// wide, then reuses slots round-robin like the other emitters. For example, radius 15 at
        /// angle 90 gives (0, 7).
        /// </summary>
        private static void EmitCoronaParticle(int radius, int ticks, short colour)
        {
            int next = random.Next(360);
            int ex = (int)(Math.Cos(next * (Math.PI / 180)) * radius);
            int ey = (int)(Math.Sin(next * (Math.PI / 180)) * radius * 0.5);
            if(GameState.coronaParticles[GameState.lastCoronaParticle] == null)
            {
                GameState.coronaParticles[GameState.lastCoronaParticle] = new CoronaParticle(ex, ey, ticks, colour);
            }
            else
            {
                GameState.coronaParticles[GameState.lastCoronaParticle].Initialise(ex, ey, ticks, colour);
            }
            GameState.lastCoronaParticle++;
            if(GameState.lastCoronaParticle >= 64)
            {
                GameState.lastCoronaParticle = 0;
            }
        }

        /// <summary>
        /// Expires every particle in all three pools by setting ticks to 0. The update loops skip
        /// such slots, and the objects stay in place for reuse.
        /// </summary>
        private static void ClearParticles()
        {
            foreach(Particle particle in GameState.particles)
            {
                if(particle != null)
                {
                    particle.ticks = 0;
                }
            }
            foreach(DustParticle dustParticle in GameState.dustParticles)
            {
                if(dustParticle != null)
                {
                    dustParticle.ticks = 0;
                }
            }
            foreach(CoronaParticle coronaParticle in GameState.coronaParticles)
            {
                if(coronaParticle != null)
                {
                    coronaParticle.ticks = 0;
                }
            }
        }
    }
}
