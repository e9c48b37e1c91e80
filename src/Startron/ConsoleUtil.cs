namespace Startron;

class ConsoleUtil {
  /// <summary>
  /// One screen cell. The colours are palette indexes 0 to 15 (see ConsoleColors).
  /// </summary>
  public struct ColouredChar {
    public char Character;
    public short FrontColour;
    public short BackColour;
  }
}
