using System.Text;

namespace Startron;

/// <summary>
/// Writes the screen buffer to an ANSI terminal in one piece, row by row from the top left, with
/// 16-colour SGR codes sent only where the colour changes.
/// </summary>
class LinuxConsole {
  /// <summary>
  /// Palette index (Windows console order) to ANSI colour number: the two orders swap blue with
  /// red and cyan with yellow.
  /// </summary>
  static readonly int[] ansiColour={0,4,2,6,1,5,3,7,8,12,10,14,9,13,11,15};

  /// <summary>
  /// The buffer is [x,y]. Cells past the terminal's size (GameState.windowX/windowY, when known)
  /// are left out, so a small terminal shows the top left of the screen instead of wrapping.
  /// </summary>
  public static void RenderScreen(ConsoleUtil.ColouredChar[,] screen) {
    int width=screen.GetLength(0);
    int height=screen.GetLength(1);
    if (GameState.windowX > 0 && GameState.windowX < width) {
      width=GameState.windowX;
    }
    if (GameState.windowY > 0 && GameState.windowY < height) {
      height=GameState.windowY;
    }

    StringBuilder output=new StringBuilder(width * height * 2);
    // A full clear before each draw repaints every cell, which also wipes anything left over
    // after the terminal is resized.
    if (GameState.refreshLinuxTerminalOnDraw) {
      output.Append("\u001b[0m\u001b[2J");
    }
    int front=-1;
    int back=-1;
    for (int y=0; y < height; y++) {
      output.Append("\u001b[").Append(y + 1).Append(";1H");
      for (int x=0; x < width; x++) {
        ConsoleUtil.ColouredChar cell=screen[x,y];
        int newFront=ansiColour[cell.FrontColour & 15];
        int newBack=ansiColour[cell.BackColour & 15];
        if (newFront!=front || newBack!=back) {
          output.Append("\u001b[").Append(newFront < 8 ? 30 + newFront : 82 + newFront).Append(';').Append(newBack < 8 ? 40 + newBack : 92 + newBack).Append('m');
          front=newFront;
          back=newBack;
        }
        output.Append(cell.Character=='\0' ? ' ' : cell.Character);
      }
    }
    global::System.Console.Out.Write(output.ToString());
    global::System.Console.Out.Flush();
  }
}
