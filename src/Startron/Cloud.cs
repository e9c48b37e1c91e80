namespace Startron;

/// <summary>
/// A cloud over a planet face of 128 by 64 cells.
/// </summary>
class Cloud {
  public int x, y;
  public bool big;

  public Cloud(int x,int y,bool big) {
    this.x=x;
    this.y=y;
    this.big=big;
  }
}
