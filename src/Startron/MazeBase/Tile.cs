namespace Startron.MazeBase;

/// <summary>
/// The cells of MazeBaseGameState.tiles. WALKWAY, OPEN_DOOR, KEY and ALIEN can be walked onto.
/// </summary>
enum Tile : byte {
  WALKWAY=0,
  WALL,
  EXIT,
  DOOR,
  OPEN_DOOR,
  KEY,
  ALIEN,
  BADDY,
  BADDY_ATK
}
