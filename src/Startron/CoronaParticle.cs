namespace Startron;

/// <summary>
/// A ring around a star that grows from radius 0 while ticks is above 0.
/// </summary>
class CoronaParticle {
  public int x, y;
  public int ticks;
  public short colour;
  public float radius;

  public CoronaParticle(int x,int y,int ticks,short colour) {
    Initialise(x,y,ticks,colour);
  }

  public void Initialise(int x,int y,int ticks,short colour) {
    this.x=x;
    this.y=y;
    this.ticks=ticks;
    this.colour=colour;
    radius=0;
  }
}
