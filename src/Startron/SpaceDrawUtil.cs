namespace Startron;

/// <summary>
/// Drawing for space: the backdrop, stars and atmospheres. Everything else comes from
/// GeneralDrawUtil.
/// </summary>
class SpaceDrawUtil : GeneralDrawUtil {
  /// <summary>
  /// Fills the screen with the system's space colour and stars. A star's place comes from a hash
  /// of its cell, so the field holds still from frame to frame; in the menu it drifts left with
  /// menuStarsX. The entity is not drawn.
  /// </summary>
  public static void DrawBackdrop(System system,Entity entity) {
    int scroll=GameState.mode == Core.modeMenu ? GameState.menuStarsX / 8 : 0;
    for (int x=0; x < GameState.screenWidth; x++) {
      for (int y=0; y < GameState.screenHeight; y++) {
        int hash=((x + scroll) * 73856093) ^ (y * 19349663);
        hash^=hash >> 13;
        DrawCharacter((hash & 64) == 0 ? (short)15 : (short)8,system.spaceColour,(hash & 63) == 0 ? '·' : ' ',x,y);
      }
    }
  }

  /// <summary>
  /// A haze ring between the two radii around (cx, cy), half as tall as wide like the planets.
  /// The planet drawn after it covers the inside.
  /// </summary>
  public static void DrawAtmosphere(short colour,int cx,int cy,int innerR,int outerR) {
    for (int x=cx - outerR; x <= cx + outerR; x++) {
      for (int y=cy - outerR / 2; y <= cy + outerR / 2; y++) {
        double r=global::System.Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy) * 4);
        if (r >= innerR && r <= outerR) {
          DrawCharacter(colour,'░',x,y);
        }
      }
    }
  }

  /// <summary>
  /// The map position is not needed for the drawing.
  /// </summary>
  public static void DrawConnector(byte tile,int x,int y,int mapX,int mapY,bool lit,bool n,bool e,bool s,bool w) {
    DrawConnector(tile,x,y,lit,n,e,s,w);
  }
}
