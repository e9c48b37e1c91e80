namespace Startron;

/// <summary>
/// World constants of the cosmos, system and body views. Names that mean what Core means are
/// aliases of Core. The entity and system types are shared with CosmosGenerator.
/// </summary>
class SystemConstants {
  public const byte modeTitle=Core.modeMenu;
  public const byte notTransitioned=0;

  public const byte shipNorth=0;
  public const byte shipEast=1;
  public const byte shipSouth=2;
  public const byte shipWest=3;
  public const byte shipNorthEast=4;
  public const byte shipNorthWest=5;
  public const byte shipSouthEast=6;
  public const byte shipSouthWest=7;

  public const byte entityMoon=2;
  public const byte entityPlanet=3;
  public const byte entityPirate=6;
  public const byte entityOutpost=7;
  public const byte entityStarPortal=8;
  public const byte entityAlphaCentauri=10;
  public const byte entityPulsar=11;

  /// <summary>
  /// Planet, worm hole and black hole (7) systems have no sun.
  /// </summary>
  public const byte systemPlanet=1;
  public const byte systemWormHole=3;
  public const byte systemLightDwarf=4;
  public const byte systemDwarf=5;
  public const byte systemBlackHole=7;
  public const byte systemOrange=8;
  public const byte systemGreyDwarf=9;
  public const byte systemWhite=10;
  public const byte systemYellow=11;
  public const byte systemRedDwarf=12;
  public const byte systemRed=13;
}
