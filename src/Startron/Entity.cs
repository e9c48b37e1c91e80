using Newtonsoft.Json;

namespace Startron;

/// <summary>
/// A body in a system: rocks, a moon, a planet, a gas giant, a vessel, a station and so on (type).
/// Its map holds two layers of the same size one above the other: rows 0 to height/2 - 1 are the
/// ground and the rows below them the air, so the air over ground cell (x,y) is (x,y+height/2).
/// </summary>
class Entity {
  public string name;
  public byte type;
  public byte subType;
  /// <summary>
  /// Orbit radius and angle in degrees; x and y are worked out from them in the system view.
  /// </summary>
  public int distance, angle;
  public int x, y;
  public int width, height;
  public int lastPlayerX, lastPlayerY;
  /// <summary>
  /// GameState.cosmosClock when the player left, so production can catch up on return.
  /// </summary>
  public long absentTime;
  public byte[,] map;
  /// <summary>
  /// The copy of map that one production tick writes into.
  /// </summary>
  [JsonIgnore]
  public byte[,] tempMap;
  /// <summary>
  /// Stock delivered by yards, in the same layout as GameState.inventory.
  /// </summary>
  public short[,] inventory=new short[30,4];
  public bool hasChargedEnergyFunnel;
  /// <summary>
  /// 0 science, 1 tourism, 2 production (GameUtil.ModifyEntityRating).
  /// </summary>
  public int[] ratings=new int[3];
  /// <summary>
  /// The body a pirate is chasing; null when none.
  /// </summary>
  [JsonIgnore]
  public Entity target;

  /// <summary>
  /// For loading a save, which fills every field.
  /// </summary>
  Entity() {
  }

  public Entity(string name,byte type,byte subType,int distance,int angle) {
    this.name=name;
    this.type=type;
    this.subType=subType;
    this.distance=distance;
    this.angle=angle;
    // Types 2 and 3 have two sides side by side, each as wide as the map is high.
    switch (type) {
      case 1: width=64; height=64; break;
      case 2: width=128; height=64; break;
      case 3: width=256; height=128; break;
      case 4: width=128; height=128; break;
      default: width=32; height=32; break;
    }
    map=new byte[width,height];
    tempMap=new byte[width,height];
  }

  /// <summary>
  /// The last four values are given by BodyProcessing, but nothing reads them.
  /// </summary>
  public Entity(string name,byte type,byte subType,int distance,int angle,bool varA,int varB,int varC,byte varD) : this(name,type,subType,distance,angle) {
  }
}
