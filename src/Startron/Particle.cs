namespace Startron;

/// <summary>
/// A pooled spark: dir 0 to 7 moves it one cell per step (0 up, 1 right, 2 down, 3 left, 4 to 7
/// the diagonals) and dir 8 keeps it still. It shows while ticks is above 0.
/// </summary>
class Particle {
  public byte dir;
  public int x, y;
  public int ticks;
  public short colour;

  public Particle(byte dir,int x,int y,int ticks,short colour) {
    Initialise(dir,x,y,ticks,colour);
  }

  public void Initialise(byte dir,int x,int y,int ticks,short colour) {
    this.dir=dir;
    this.x=x;
    this.y=y;
    this.ticks=ticks;
    this.colour=colour;
  }
}
