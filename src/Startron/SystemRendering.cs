using System;
using System.Collections.Generic;

namespace Startron {
    /// <summary>
    /// Draws the inside of a system around the ship: the centre, the bodies on their orbits, the
    /// target and its name, the particles, the ship, and the left box of the keys SystemProcessing
    /// reads. One unit is one cell (orbits are already flattened on y) and the ship stays in the
    /// middle of the screen.
    /// </summary>
    class SystemRendering {

        /// <summary>
        /// The DrawCentre picture for each system type. DrawCentre numbers its pictures its own
        /// way: 0 red star, 2 yellow star, 3 blue giant, 4 white star, 5 small red star, 6 binary,
        /// 7 small white star, 9 black hole. Planet systems (1) show the blue giant; worm holes
        /// (3) are drawn apart, growing with centreScale.
        /// </summary>
        static readonly byte[] CENTRES = { 0, 3, 0, 10, 5, 5, 6, 9, 5, 7, 4, 2, 0, 0 };

        public static void Draw() {
            System system = GameUtil.GetCurrentSystem();
            SpaceDrawUtil.DrawBackdrop(system, null);

            int centreX = GameState.midScreenX - GameState.systemPosX;
            int centreY = GameState.midScreenY - GameState.systemPosY;

            // Pirates leave their orbits, so only the others get one.
            foreach (Entity entity in system.entities) {
                if (entity != null && entity.type != SystemConstants.entityPirate) GeneralDrawUtil.DrawCircle(8, system.spaceColour, centreX, centreY, entity.distance, '·');
            }

            if (system.type == SystemConstants.systemWormHole) GeneralDrawUtil.DrawWormHole(centreX, centreY, (int)(20 * GameState.centreScale), 2, GameState.wormHoleAngle);
            else GeneralDrawUtil.DrawCentre(system.type < CENTRES.Length ? CENTRES[system.type] : (byte)0, centreX, centreY);

            // A corona particle is a ring growing from a point on the star's rim.
            foreach (CoronaParticle corona in GameState.coronaParticles) {
                if (corona == null || corona.ticks <= 0) continue;
                for (int angle = 0; angle < 360; angle += 30) {
                    GeneralDrawUtil.DrawCharacter(corona.colour, '·', centreX + corona.x + (int)(Math.Sin(angle * (Math.PI / 180)) * corona.radius), centreY + corona.y - (int)(Math.Cos(angle * (Math.PI / 180)) * corona.radius * 0.5));
                }
            }
            foreach (DustParticle dust in GameState.dustParticles) {
                if (dust != null && dust.ticks > 0) GeneralDrawUtil.DrawCharacter(dust.colour, '·', centreX + (int)dust.x, centreY + (int)dust.y);
            }

            for (int i = 0; i < system.entities.Length; i++) {
                Entity entity = system.entities[i];
                if (entity == null) continue;
                int x = centreX + entity.x;
                int y = centreY + entity.y;
                DrawEntity(entity, x, y, system.spaceColour);

                // The name stays on screen when the target is not, to show which way it lies.
                if (i == GameState.targetEntity) {
                    GeneralDrawUtil.DrawCharacter(GameState.actionInterfaceColour, '[', x - 6, y);
                    GeneralDrawUtil.DrawCharacter(GameState.actionInterfaceColour, ']', x + 6, y);
                    GeneralDrawUtil.DrawText(entity.name, Math.Clamp(x - entity.name.Length / 2, 0, GameState.screenWidth - entity.name.Length), Math.Clamp(y + 4, 0, GameState.screenHeight - 1));
                }
            }

            foreach (Particle particle in GameState.particles) {
                if (particle != null && particle.ticks > 0) GeneralDrawUtil.DrawCharacter(particle.colour, '·', centreX + particle.x, centreY + particle.y);
            }

            GeneralDrawUtil.DrawCharacter(15, GeneralDrawUtil.GetArrow12(GameState.shipDirection), GameState.midScreenX, GameState.midScreenY);

            DrawUi(system);
        }

        static void DrawEntity(Entity entity, int x, int y, short space) {
            switch (entity.type) {
                case 1: // rocks
                    GeneralDrawUtil.DrawRock(8, space, x, y, 4, '▓', entity.angle, 0, GameState.screenHeight, 0, GameState.screenWidth);
                    break;
                case SystemConstants.entityMoon:
                    GeneralDrawUtil.DrawSphere(7, 8, x, y, 4, entity.angle);
                    break;
                case SystemConstants.entityPlanet:
                    // Lit towards the centre, in the colours of its ground.
                    GeneralDrawUtil.DrawSphere(BodyRendering.LIT[entity.subType], BodyRendering.DARK[entity.subType], x, y, 3, entity.angle);
                    break;
                case 4: // gas giant
                    GeneralDrawUtil.DrawGasGiant(BodyRendering.LIT[entity.subType], BodyRendering.DARK[entity.subType], x, y, 6, 20f, entity.angle);
                    break;
                case 5: // debris
                    GeneralDrawUtil.DrawRock(7, space, x, y, 2, '▒', entity.angle, 0, GameState.screenHeight, 0, GameState.screenWidth);
                    break;
                case SystemConstants.entityPirate:
                    GeneralDrawUtil.DrawCharacter(12, '♦', x, y);
                    break;
                case SystemConstants.entityOutpost:
                    GeneralDrawUtil.DrawText("═╬═", x - 1, y);
                    break;
                case SystemConstants.entityStarPortal:
                    GeneralDrawUtil.DrawCircle(13, space, x, y, 4, '•');
                    break;
                case SystemConstants.entityAlphaCentauri:
                    GeneralDrawUtil.DrawSun(14, 12, x, y, 3);
                    break;
                case SystemConstants.entityPulsar:
                    // Two beams turn with pulsarAngle.
                    for (int r = -6; r <= 6; r++) {
                        GeneralDrawUtil.DrawCharacter(11, '·', x + (int)(Math.Sin(GameState.pulsarAngle * (Math.PI / 180)) * r), y - (int)(Math.Cos(GameState.pulsarAngle * (Math.PI / 180)) * r * 0.5));
                    }
                    GeneralDrawUtil.DrawCharacter(15, '*', x, y);
                    break;
                default:
                    GeneralDrawUtil.DrawCharacter(11, '○', x, y);
                    break;
            }
        }

        /// <summary>
        /// Each key shows only when SystemProcessing would act on it: i needs the ship beside the
        /// body it flies to, o a first transmission, h a worm hole and the navigator add-on.
        /// </summary>
        static void DrawUi(System system) {
            var keys = new List<(string, char)>();
            if (system.entities.Length > 0) keys.Add((GameState.text.GetText("target"), '\0'));
            if (GameState.targetEntity >= 0 && GameState.targetEntity < system.entities.Length && system.entities[GameState.targetEntity] != null) keys.Add((GameState.text.GetText("goToTarget"), 'g'));
            Entity entity = GameUtil.GetCurrentEntity(system);
            if (GameState.bodyAvailable && entity != null) {
                bool hail = entity.type == SystemConstants.entityPirate || entity.type == SystemConstants.entityAlphaCentauri || entity.type == SystemConstants.entityPulsar || entity.type == 9;
                keys.Add((GameState.text.GetText(hail ? "hail" : "visit"), 'i'));
            }
            if (GameState.transmissions != null && GameState.transmissions.Count > 0) keys.Add((GameState.text.GetText("leaveSystem"), 'o'));
            if (system.type == SystemConstants.systemWormHole && AttributeUtil.Contains(GameState.addons, Module.wormholeNav)) keys.Add((GameState.text.GetText("wormHoleJump"), 'h'));
            keys.Add((GameState.text.GetText("flagSystem"), 'f'));
            CosmosRendering.DrawKeys(keys);
        }

    }
}
