using System;
using System.Collections.Generic;

namespace Startron {
    /// <summary>
    /// Draws the body the ship is on: one side of its map (ground, then what stands in the air),
    /// clouds, particles, the ship, mining and the energy-funnel beam, the build menu and the
    /// terraformer and energy-funnel panels, and the left box of the keys BodyProcessing reads.
    /// </summary>
    class BodyRendering {

        /// <summary>
        /// Ground colours of a rocky planet (type 3) by subType, lit and dark, as on the menu's
        /// planet. Other bodies use 7 and 8. The system view colours planets with them too.
        /// </summary>
        public static readonly short[] LIT = { 12, 14, 13, 7, 7 };
        public static readonly short[] DARK = { 4, 6, 5, 8, 14 };

        public static void Draw() {
            System system = GameUtil.GetCurrentSystem();
            Entity entity = GameUtil.GetCurrentEntity(system);
            SpaceDrawUtil.DrawBackdrop(system, entity);

            // Types 2 and 3 hold two sides side by side and flipSide picks one. The map's first
            // cell is drawn at (midScreenX - halfWidth - camPosX, midScreenY - halfHeight -
            // camPosY) and the ship at (bodyPosX - camPosX + midScreenX, bodyPosY - camPosY +
            // midScreenY), so the ship sits on the cell BodyProcessing reads, (bodyPosX +
            // halfWidth, bodyPosY + halfHeight) on the side shown.
            bool twoSided = entity.type == 2 || entity.type == 3;
            int layer = entity.height / 2;
            int side = twoSided ? entity.width / 2 : entity.width;
            int sideStart = twoSided && GameState.flipSide ? side : 0;
            int halfWidth = entity.width / 2;
            int halfHeight = layer / 2;
            int originX = GameState.midScreenX - halfWidth - GameState.camPosX;
            int originY = GameState.midScreenY - halfHeight - GameState.camPosY;

            GameState.litGroundColour = entity.type == 3 ? LIT[entity.subType] : (short)7;
            GameState.darkGroundColour = entity.type == 3 ? DARK[entity.subType] : (short)8;
            if (entity.type == 3) SpaceDrawUtil.DrawAtmosphere(9, originX + 64, originY + 32, 62, 68);

            // Only the cells on screen are drawn.
            for (int x = Math.Max(0, -originX); x < Math.Min(side, GameState.screenWidth - originX); x++) {
                int mapX = sideStart + x;
                bool lit = Lit(entity, mapX);
                for (int y = Math.Max(0, -originY); y < Math.Min(layer, GameState.screenHeight - originY); y++) {
                    byte ground = entity.map[mapX, y];
                    byte air = entity.map[mapX, y + layer];
                    // Monorails and roads (184-195) join what connects as road, conduits
                    // (196-203) what connects as wire, on either layer.
                    if (ground >= 184 && ground <= 203) {
                        bool wire = ground >= 196;
                        SpaceDrawUtil.DrawConnector(ground, originX + x, originY + y, mapX, y, lit, Joins(entity, mapX, y - 1, wire), Joins(entity, mapX + 1, y, wire), Joins(entity, mapX, y + 1, wire), Joins(entity, mapX - 1, y, wire));
                    }
                    else {
                        GeneralDrawUtil.DrawTile(ground, originX + x, originY + y, lit);
                    }
                    // Air 0 and 15 are empty, so the ground under them shows.
                    if (air != 0 && air != 15) GeneralDrawUtil.DrawTile(air, originX + x, originY + y, lit);
                }
            }

            // Clouds lie on a face of 128 by 64 cells, the size of one side of a planet.
            if (entity.type == 3) {
                foreach (Cloud cloud in GameState.clouds) {
                    if (cloud != null) GeneralDrawUtil.DrawCharacter(Lit(entity, sideStart + cloud.x) ? (short)15 : (short)8, cloud.big ? '█' : '■', originX + cloud.x, originY + cloud.y);
                }
            }

            foreach (Particle particle in GameState.particles) {
                if (particle != null && particle.ticks > 0) GeneralDrawUtil.DrawCharacter(particle.colour, '•', particle.x - GameState.camPosX + GameState.midScreenX, particle.y - GameState.camPosY + GameState.midScreenY);
            }

            // The beam runs out from where the funnel fired, one cell each step of
            // energyFunnelDrawToX, while energyFunnelFired counts down.
            if (GameState.energyFunnelFired > 0) {
                int beamX = GameState.energyFunnelFiredPosX - GameState.camPosX + GameState.midScreenX;
                int beamY = GameState.energyFunnelFiredPosY - GameState.camPosY + GameState.midScreenY;
                for (int i = 1; i <= Math.Min(GameState.energyFunnelDrawToX, GameState.screenWidth); i++) {
                    GeneralDrawUtil.DrawCharacter(GameState.flash ? (short)14 : (short)12, '═', beamX + i, beamY);
                }
            }

            int shipX = GameState.bodyPosX - GameState.camPosX + GameState.midScreenX;
            int shipY = GameState.bodyPosY - GameState.camPosY + GameState.midScreenY;
            GeneralDrawUtil.DrawCharacter(15, GeneralDrawUtil.GetArrow4(GameState.shipDirection), shipX, shipY);

            // Mining takes 20 steps, or 40 with a damaged telepopper (damage 4).
            if (GameState.mineTick > 0) {
                int done = Math.Clamp(10 - GameState.mineTick * 10 / (AttributeUtil.Contains(GameState.damages, 4) ? 40 : 20), 0, 10);
                GeneralDrawUtil.DrawColouredText(new string('█', done) + new string('░', 10 - done), 10, shipX - 5, shipY - 2);
            }

            switch (GameState.userInterface) {
                case 1:
                    DrawTerraformer(entity);
                    break;
                case 2:
                    DrawEnergyFunnel();
                    break;
                default:
                    if (GameState.buildMenuOpen) DrawBuildMenu();
                    break;
            }

            DrawUi(system, entity);
        }

        /// <summary>
        /// The lit half of the map, as on the menu's planet: the columns within a quarter turn of
        /// the light, from the body's orbit angle, wrapping round the map's edge.
        /// </summary>
        static bool Lit(Entity entity, int mapX) {
            int size = entity.width;
            int littleAngleA = (int)((360 - entity.angle - 90f) / 360f * size);
            int littleAngleB = (int)((360 - entity.angle + 90f) / 360f * size);
            return (mapX > littleAngleA && mapX < littleAngleB) || mapX > size + littleAngleA || mapX < littleAngleB - size;
        }

        static bool Joins(Entity entity, int x, int y, bool wire) {
            int layer = entity.height / 2;
            if (x < 0 || x >= entity.width || y < 0 || y >= layer) return false;
            return wire ? TileUtil.ConnectsWire(entity.map[x, y]) || TileUtil.ConnectsWire(entity.map[x, y + layer])
                        : TileUtil.ConnectsRoad(entity.map[x, y]) || TileUtil.ConnectsRoad(entity.map[x, y + layer]);
        }

        /// <summary>
        /// The chosen building with its picture and its cost, each resource as held/needed.
        /// </summary>
        static void DrawBuildMenu() {
            BuildTemplate template = Constant.BUILD_MENU[GameState.buildChoice];
            int rows = template.resources.GetLength(0);
            GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, 0, 0, 22, 12 + rows);
            GeneralDrawUtil.DrawText(GameState.text.GetText("buildMenu") + " " + (GameState.buildChoice + 1) + "/" + Constant.BUILD_MENU.Length, 1, 1);
            GeneralDrawUtil.DrawText(GameState.text.GetTileName(template.tile), 1, 2);
            if (Constant.BUILDING_IMAGES.TryGetValue(template.tile, out short[,] image)) ImageDrawUtil.DrawImage(image, 3, 4);
            for (int i = 0; i < rows; i++) {
                GeneralDrawUtil.DrawText(GameState.text.GetResourceName(template.resources[i, 0]) + " (" + InventoryUtil.GetAmount(GameState.inventory, template.resources[i, 0]) + "/" + template.resources[i, 1] + ")", 1, 11 + i);
            }
        }

        /// <summary>
        /// On a rocky planet, the four ground colours ←/→ choose from, with the current one marked.
        /// </summary>
        static void DrawTerraformer(Entity entity) {
            GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, 0, 0, 22, 5);
            GeneralDrawUtil.DrawText(GameState.text.GetText("terraformer"), 1, 1);
            if (entity.type != 3) return;
            for (int i = 0; i < 4; i++) {
                GeneralDrawUtil.DrawColouredText("███", LIT[i], 2 + i * 5, 2);
                if (i == entity.subType) GeneralDrawUtil.DrawCharacter(15, '▲', 3 + i * 5, 3);
            }
        }

        /// <summary>
        /// Whether the funnel is charged and, once it is, the system and the body it aims at.
        /// </summary>
        static void DrawEnergyFunnel() {
            GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, 0, 0, 30, 6);
            GeneralDrawUtil.DrawText(GameState.text.GetText("energyFunnel"), 1, 1);
            GeneralDrawUtil.DrawText(GameState.text.GetText(GameState.levelAir == 217 ? "funnelCharged" : "funnelUncharged"), 1, 2);
            if (GameState.levelAir != 217) return;
            System aim = GameState.systems[GameState.energyFunnelAimSystem];
            GeneralDrawUtil.DrawText(aim.name, 1, 3);
            if (GameState.energyFunnelZoomedIn && GameState.energyFunnelAimEntity < aim.entities.Length && aim.entities[GameState.energyFunnelAimEntity] != null) {
                GeneralDrawUtil.DrawText(aim.entities[GameState.energyFunnelAimEntity].name, 1, 4);
            }
        }

        /// <summary>
        /// Each key shows only where BodyProcessing would act on it. Nothing but m and q works
        /// while mining. Home (system 0, body 0) and the three peoples' systems allow no
        /// blasting, mining, collecting, interacting or building.
        /// </summary>
        static void DrawUi(System system, Entity entity) {
            var keys = new List<(string, char)>();
            byte air = GameState.levelAir;
            switch (GameState.userInterface) {
                case 1:
                    if (entity.type == 3) keys.Add((GameState.text.GetText("climate"), '\0'));
                    keys.Add((GameState.text.GetText("trick"), 't'));
                    keys.Add((GameState.text.GetText("gamble"), 'g'));
                    keys.Add((GameState.text.GetText("leave"), 'l'));
                    break;
                case 2:
                    if (air == 216 && GameUtil.SystemHasSun(system)) keys.Add((GameState.text.GetText("chargeFunnel"), 'f'));
                    if (air == 217 && GameState.energyFunnelZoomedIn) {
                        System aim = GameState.systems[GameState.energyFunnelAimSystem];
                        keys.Add((GameState.text.GetText("aimBody"), '\0'));
                        if (GameState.energyFunnelAimEntity < aim.entities.Length && aim.entities[GameState.energyFunnelAimEntity] != null) keys.Add((GameState.text.GetText("fireFunnel"), 'p'));
                        keys.Add((GameState.text.GetText("zoomOut"), 'o'));
                    }
                    else if (air == 217) {
                        keys.Add((GameState.text.GetText("aimSystem"), '\0'));
                        keys.Add((GameState.text.GetText("zoomIn"), 'i'));
                    }
                    keys.Add((GameState.text.GetText("leave"), 'l'));
                    break;
                default:
                    if (GameState.mineTick > 0) break;
                    bool allowed = (GameState.inSystem != 0 || GameState.inEntity != 0) && GameState.inSystem != GameState.lintorianSystem && GameState.inSystem != GameState.beeboopSystem && GameState.inSystem != GameState.grogSystem;
                    bool buildable = entity.type >= 1 && entity.type <= 4;
                    if (allowed && (buildable || entity.type == 7)) {
                        keys.Add((GameState.text.GetText("blast"), 't'));
                        if (entity.type != 7 && TileUtil.TileIsMinable(GameState.levelGround)) keys.Add((GameState.text.GetText("mine"), 'n'));
                        if (HasYard(entity)) keys.Add((GameState.text.GetText("collect"), 'l'));
                        if (air >= 215 && air <= 217) keys.Add((GameState.text.GetText("interact"), 'i'));
                    }
                    if (allowed && buildable) {
                        keys.Add((GameState.text.GetText("build"), 'u'));
                        if (GameState.buildMenuOpen) {
                            keys.Add((GameState.text.GetText("buildChoose"), '\0'));
                            keys.Add((GameState.text.GetText("buildNow"), '\0'));
                        }
                        else if (TileUtil.GetResourceFromTile(air) != 0 || air >= 240) {
                            keys.Add((GameState.text.GetText("pickUp"), '\0'));
                        }
                    }
                    if (entity.type == 2 || entity.type == 3) keys.Add((GameState.text.GetText("flipSide"), 'f'));
                    if (entity.type != 7 && GameState.levelGround == 126) keys.Add((GameState.text.GetText("getPetroop"), 'g'));
                    if (entity.type == 7 && GameState.levelGround == 104) keys.Add((GameState.text.GetText("goAboard"), 'g'));
                    keys.Add((GameState.text.GetText("leaveBody"), 'o'));
                    break;
            }
            CosmosRendering.DrawKeys(keys);
        }

        /// <summary>
        /// Collecting needs a yard (109), which stands in the air layer.
        /// </summary>
        static bool HasYard(Entity entity) {
            for (int x = 0; x < entity.width; x++) {
                for (int y = entity.height / 2; y < entity.height; y++) {
                    if (entity.map[x, y] == 109) return true;
                }
            }
            return false;
        }

    }
}
