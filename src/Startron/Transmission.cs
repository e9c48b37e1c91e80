namespace Startron;

/// <summary>
/// A message to the ship. frame is the sender's portrait (ImageDrawUtil.DrawCharacterFrame); the
/// text keeps its own line breaks ("&lt;br/&gt;") and is stored as given, so callers can compare it.
/// </summary>
class Transmission {
  /// <summary>
  /// Portrait frames named after the colour of their sender.
  /// </summary>
  public const byte colourYellow=4;
  public const byte colourMagenta=8;
  public const byte colourRed=12;
  public const byte colourGreen=24;

  public byte frame;
  public string text;
  /// <summary>
  /// The number of line breaks in the text; the panel grows one row for each.
  /// </summary>
  public int lineCount;
  public bool seen=false;
  /// <summary>
  /// Where it came from, -1 where not given.
  /// </summary>
  public int systemIndex=-1, entityIndex=-1;

  /// <summary>
  /// For loading a save.
  /// </summary>
  Transmission() {
  }

  public Transmission(byte frame,string text) {
    this.frame=frame;
    this.text=text;
    lineCount=text==null ? 0 : text.Split("<br/>").Length - 1;
  }

  public Transmission(byte frame,int systemIndex,int entityIndex,string text) : this(frame,text) {
    this.systemIndex=systemIndex;
    this.entityIndex=entityIndex;
  }
}
