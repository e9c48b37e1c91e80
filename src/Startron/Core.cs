namespace Startron;

/// <summary>
/// Modes, locations and perspectives. Each is a const byte because they are switch labels on the
/// byte fields of GameState. Mode 0 ends the program.
/// </summary>
class Core {
  public const byte modeSplash=1;
  public const byte modeIntro=2;
  public const byte modeMenu=3;
  public const byte modeGameplay=4;
  public const byte modeCutscene=5;

  public const byte locationCosmos=0;
  public const byte locationSystem=1;
  public const byte locationBody=2;

  public const byte perspectiveOverview=0;
  public const byte perspectiveBridge=1;
  public const byte perspectiveCargo=2;
  public const byte perspectiveEngineering=3;
  public const byte perspectiveReadyRoom=4;
  public const byte perspectiveStation=5;
}
