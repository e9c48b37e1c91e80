namespace Startron;

/// <summary>
/// A star system on the cosmos map. The name hides the System namespace inside Startron, so other
/// files write global::System where they need it.
/// </summary>
class System {
  public string name;
  public byte type;
  public byte flag;
  /// <summary>
  /// Backdrop colour of space in this system, a palette index.
  /// </summary>
  public byte spaceColour=0;
  public bool visited=false;
  /// <summary>
  /// Position on the cosmos map.
  /// </summary>
  public int x, y;
  /// <summary>
  /// Indexes of the neighbouring systems in GameState.systems, -1 where there is no link.
  /// </summary>
  public int n=-1, e=-1, s=-1, w=-1;
  /// <summary>
  /// May hold null slots, where a body was destroyed.
  /// </summary>
  public Entity[] entities=new Entity[0];

  /// <summary>
  /// The star types from brightest to dimmest, the order in which an energy funnel drains a sun.
  /// </summary>
  static readonly byte[] dimmer={
    SystemConstants.systemWhite,SystemConstants.systemYellow,SystemConstants.systemOrange,SystemConstants.systemRed,
    SystemConstants.systemRedDwarf,SystemConstants.systemDwarf,SystemConstants.systemLightDwarf,6,SystemConstants.systemGreyDwarf
  };

  public System(string name,byte type,byte flag,int x,int y) {
    this.name=name;
    this.type=type;
    this.flag=flag;
    this.x=x;
    this.y=y;
  }

  /// <summary>
  /// Makes the star one step dimmer: white, yellow, orange, red, red dwarf, dwarf, light dwarf,
  /// type 6, grey dwarf, then no sun at all (a planet system). A star type not in that list goes
  /// straight to grey dwarf.
  /// </summary>
  public void Downgrade() {
    int step=global::System.Array.IndexOf(dimmer,type);
    type=step < 0 ? SystemConstants.systemGreyDwarf : step < dimmer.Length - 1 ? dimmer[step + 1] : SystemConstants.systemPlanet;
  }
}
