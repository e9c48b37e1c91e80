using System;
using System.Text;
using System.Threading;

namespace Startron {
  /// <summary>
  /// The start: sets up the terminal, loads the settings and runs the game until GameState.mode is 0.
  /// </summary>
  class Program {
    /// <summary>
    /// Milliseconds between drawn frames. Process runs far more often, because the game's timers
    /// count single milliseconds.
    /// </summary>
    const int frameTime=33;

    static void Main(string[] args) {
      ProgramUtil.isWindows=OperatingSystem.IsWindows();
      Console.OutputEncoding=Encoding.UTF8;
      Console.CursorVisible=false;
      Console.CancelKeyPress+=(sender,e) => RestoreTerminal();
      if (ProgramUtil.isWindows) {
        GameState.squished=Console.LargestWindowHeight < 60;
        Console.SetWindowSize(120,GameState.squished ? 50 : 60);
      }
      else {
        // The alternate screen keeps the shell's text, and with line wrap off a full last column
        // cannot scroll the screen.
        Console.Write("\u001b[?1049h\u001b[?7l");
        GameState.squished=Console.WindowHeight < 60;
      }
      GameState.windowX=Console.WindowWidth;
      GameState.windowY=Console.WindowHeight;

      ReadUtil.LoadConfig();
      short width=120;
      short height=GameState.squished ? (short)50 : (short)60;
      Game game=new Game(width,height);
      GeneralDrawUtil.CreateScreen(width,height);

      Input input=new Input();
      Beeper beeper=new Beeper();
      long lastDraw=0;
      try {
        while (GameState.mode!=0) {
          while (Console.KeyAvailable) {
            ConsoleKeyInfo key=Console.ReadKey(true);
            if (GameState.captainsLogOpen) {
              Type(key);
            }
            input.SetKey(key);
          }

          game.Process(input,beeper);

          long now=ProgramUtil.GetMillis();
          if (now >= lastDraw + frameTime) {
            GameState.windowX=Console.WindowWidth;
            GameState.windowY=Console.WindowHeight;
            GeneralDrawUtil.ClearScreenBuffer();
            game.Draw();
            GeneralDrawUtil.Render();
            lastDraw=now;
          }
          Thread.Sleep(1);
        }
      }
      catch {
        // The runtime prints the error after this, on the shell's own screen, so the terminal is
        // restored here alone.
        RestoreTerminal();
        throw;
      }
      RestoreTerminal();
    }

    /// <summary>
    /// The open log line takes printable keys, and Backspace takes its last character. The `
    /// key closes the log, so it is not typed.
    /// </summary>
    static void Type(ConsoleKeyInfo key) {
      string line=GameState.typedString ?? "";
      if (key.Key==ConsoleKey.Backspace) {
        if (line.Length > 0) {
          GameState.typedString=line.Substring(0,line.Length - 1);
        }
      }
      else if (!char.IsControl(key.KeyChar) && key.KeyChar!='`' && line.Length < 60) {
        GameState.typedString=line + key.KeyChar;
      }
    }

    static void RestoreTerminal() {
      Console.Write("\u001b[0m");
      if (!ProgramUtil.isWindows) {
        Console.Write("\u001b[?7h\u001b[?1049l");
      }
      Console.CursorVisible=true;
    }
  }
}
