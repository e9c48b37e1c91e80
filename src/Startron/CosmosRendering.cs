using System.Collections.Generic;

namespace Startron {
    /// <summary>
    /// Draws the star map around the ship: the systems one cell a unit, centred on cosmosPosX/Y,
    /// their links, flags and names, the ship, and the left box of the keys CosmosProcessing reads.
    /// </summary>
    class CosmosRendering {

        /// <summary>
        /// A colour for each system type (SystemConstants): 1 planet, 3 worm hole, 4 to 6 dwarfs
        /// and binary, 7 black hole, 8 to 13 the stars.
        /// </summary>
        static readonly short[] TYPE_COLOURS = { 15, 9, 15, 13, 6, 7, 14, 8, 6, 7, 15, 14, 12, 4 };

        public static void Draw() {
            System current = GameUtil.GetCurrentSystem();
            SpaceDrawUtil.DrawBackdrop(current, null);

            int offsetX = GameState.midScreenX - GameState.cosmosPosX;
            int offsetY = GameState.midScreenY - GameState.cosmosPosY;

            // Links are two-way, so drawing each system's north and east ones draws every link
            // once. Each line leaves the system the way the link points.
            foreach (System system in GameState.systems) {
                if (system.n > -1) GeneralDrawUtil.DrawLine(8, offsetX + system.x, offsetY + system.y, offsetX + GameState.systems[system.n].x, offsetY + GameState.systems[system.n].y, SystemConstants.shipNorth);
                if (system.e > -1) GeneralDrawUtil.DrawLine(8, offsetX + system.x, offsetY + system.y, offsetX + GameState.systems[system.e].x, offsetY + GameState.systems[system.e].y, SystemConstants.shipEast);
            }

            // Visited systems are drawn as suns. Names are shown for the current system, the
            // systems it links to and the flagged ones, so the map stays readable.
            for (int i = 0; i < GameState.systems.Length; i++) {
                System system = GameState.systems[i];
                int x = offsetX + system.x;
                int y = offsetY + system.y;
                GeneralDrawUtil.DrawCharacter(system.type < TYPE_COLOURS.Length ? TYPE_COLOURS[system.type] : (short)15, system.visited ? '☼' : '•', x, y);
                if (system.flag > 0) GeneralDrawUtil.DrawCharacter((short)(8 + system.flag), '¶', x + 1, y);
                if (system == current) GeneralDrawUtil.DrawColouredText(system.name, 14, x + 2, y);
                else if (system.flag > 0 || i == current.n || i == current.e || i == current.s || i == current.w) GeneralDrawUtil.DrawText(system.name, x + 2, y);
            }

            GeneralDrawUtil.DrawCharacter(15, GeneralDrawUtil.GetArrow4(GameState.shipDirection), GameState.midScreenX, GameState.midScreenY);

            // CosmosProcessing jumps, enters and flags only once the ship has reached the system.
            var keys = new List<(string, char)>();
            if (GameState.systemAvailable) {
                keys.Add((GameState.text.GetText("jump"), '\0'));
                keys.Add((GameState.text.GetText("visitSystem"), 'i'));
                keys.Add((GameState.text.GetText("flagSystem"), 'f'));
            }
            keys.Add((GameState.text.GetText("petroop") + " " + GameState.petroop + "/" + GameState.maxPetroop, '\0'));
            DrawKeys(keys);
        }

        /// <summary>
        /// The left box of a location's keys, shared by the three space views: one row each, the
        /// char being the key to highlight ('\0' for none), then music (Windows only) and quit.
        /// </summary>
        public static void DrawKeys(List<(string text, char key)> keys) {
            if (ProgramUtil.isWindows) keys.Add((GameState.text.GetText("music"), 'm'));
            keys.Add((GameState.text.GetText("quit"), 'q'));
            GeneralDrawUtil.DrawBox(GameState.neutralInterfaceColour, 0, GameState.screenHeight - keys.Count - 2, 16, GameState.screenHeight);
            for (int i = 0; i < keys.Count; i++) {
                GeneralDrawUtil.DrawText(keys[i].text, 1, GameState.screenHeight - keys.Count - 1 + i, keys[i].key);
            }
        }

    }
}
