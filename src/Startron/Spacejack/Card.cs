namespace Startron.Spacejack;

/// <summary>
/// A card on the table: face 0-51, thirteen per suit (hearts, diamonds, clubs, spades), drawn
/// centred on (x, y), face up if shown, lying sideways at the left and right seats.
/// </summary>
class Card {
  public byte face;
  public bool shown;
  public int x, y;
  public bool sideways;

  public Card(byte face,bool shown,int x,int y,bool sideways) {
    this.face=face;
    this.shown=shown;
    this.x=x;
    this.y=y;
    this.sideways=sideways;
  }
}
