namespace Startron;

/// <summary>
/// Ids of the ship's parts. wings and engine are damage ids (GameState.damages); the others are
/// add-on ids (GameState.addons), numbered in the addons shop's order.
/// </summary>
class Module {
  public const byte wings=1;
  public const byte engine=2;

  public const byte wormholeNav=2;
  public const byte hyperNav=6;
  public const byte radiationNeutraliser=7;
}
