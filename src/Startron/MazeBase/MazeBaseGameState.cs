namespace Startron.MazeBase;

/// <summary>
/// The maze game's state; CreateNewMap sets a level up.
/// </summary>
class MazeBaseGameState {
  public static byte state;
  public static int level, points, health, keys;
  /// <summary>
  /// The player's cell in tiles, and a Direction.
  /// </summary>
  public static int positionX, positionZ, direction;
  public static double camAngle;
  /// <summary>
  /// A cell is 4 * wallSize world units wide; tiles is mapSize by mapSize.
  /// </summary>
  public static int wallSize=1;
  public static int mapSize=20;
  public static byte[,] tiles;
  public static Map3D geometry;
  public static byte cattoFrame;
  public static bool attacking;
  public static int swordPosition, vignetteTicks;
  public static short vignetteColour;
}
