namespace Startron.MazeBase;

/// <summary>
/// The player's facing; the camera yaw is direction * 90. South is z+1, east x+1, north z-1 and
/// west x-1.
/// </summary>
enum Direction {
  SOUTH=0,
  EAST=1,
  NORTH=2,
  WEST=3
}
