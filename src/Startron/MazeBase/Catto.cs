namespace Startron.MazeBase;

/// <summary>
/// The cat's frames for ImageDrawUtil.DrawCharacterFrame. HURT has no art of its own and draws the
/// default pose.
/// </summary>
enum Catto : byte {
  NOTEBOOK=0,
  LOOK_LEFT_TWITCHY=1,
  NOTEBOOK_TWITCHY=2,
  LOOK_LEFT=3,
  HURT=16
}
