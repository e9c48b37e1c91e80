using System;
using System.Threading.Tasks;

namespace Startron {
  /// <summary>
  /// Interface sounds. Silent while on is false; Game.Process copies GameState.beeperOn into it
  /// every frame.
  /// </summary>
  class Beeper {
    public bool on=false;

    public void BeepAcknowledge() {
      Beep(880,40);
    }

    public void BeepError() {
      Beep(220,120);
    }

    public void BeepMessage() {
      Beep(660,80);
    }

    /// <summary>
    /// Only Windows can play a tone of a given pitch and length, on a background task so the frame
    /// does not wait. Other terminals get the bell character.
    /// </summary>
    public void Beep(int frequency,int duration) {
      if (!on) {
        return;
      }
      if (ProgramUtil.isWindows) {
        Task.Run(() => {
          try {
            if (OperatingSystem.IsWindows()) {
              Console.Beep(frequency,duration);
            }
          }
          catch (Exception) {

          }
        });
      }
      else {
        Console.Out.Write('\a');
      }
    }
  }
}
