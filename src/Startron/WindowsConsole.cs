namespace Startron;

/// <summary>
/// The Windows console understands the same ANSI codes (virtual terminal processing), so the
/// buffer goes through the one writer.
/// </summary>
class WindowsConsole {
  public static void RenderScreen(ConsoleUtil.ColouredChar[,] screen) {
    LinuxConsole.RenderScreen(screen);
  }
}
