namespace Startron;

/// <summary>
/// A wall picture for the 3D views, bitmap[x,y] of palette indexes. bufferType is the depth layer
/// it is drawn in: 0 solid walls, 1 and 2 see-through things drawn over them in that order. The
/// floor and ceiling colours fill the view above and below it, light near and dark far.
/// </summary>
class Texture {
  public short[,] bitmap;
  public byte bufferType;
  public bool hasCeiling;
  public bool drawFloor;
  public short lightFloor, darkFloor, lightCeiling, darkCeiling;

  public Texture(short[,] bitmap,int width,int height,byte bufferType,bool hasCeiling,bool drawFloor) {
    this.bitmap=bitmap;
    this.bufferType=bufferType;
    this.hasCeiling=hasCeiling;
    this.drawFloor=drawFloor;
  }
}
