namespace Startron.MazeBase;

/// <summary>
/// MazeBaseGameState.state, cast to byte. MENU is 0, the value the game starts in.
/// </summary>
enum MazeBaseGameStateEnum : byte {
  MENU=0,
  GAME,
  WIN,
  LOSE
}
