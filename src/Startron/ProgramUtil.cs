using System;
using System.Threading.Tasks;

namespace Startron {
  class ProgramUtil {
    /// <summary>
    /// Set once at start-up. The console renderer, the beeper and the music players each pick
    /// their platform branch from it.
    /// </summary>
    public static bool isWindows=false;

    public static long GetMillis() {
      // Local clock, so DST or clock changes can make values jump; 10000 ticks per ms.
      return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
    }

    /// <summary>
    /// Folds any angle in degrees into [0,360), so 360 becomes 0 and -90 becomes 270.
    /// </summary>
    public static double WrapValue(double value) {
      value%=360D;
      if (value < 0D) {
        value+=360D;
      }
      return value;
    }

    /// <summary>
    /// Close enough for the camera glide, which moves half a unit per step.
    /// </summary>
    public static bool IsSimilar(double a,double b) {
      return Math.Abs(a - b) < 0.5D;
    }

    /// <summary>
    /// The bearing of (x,y) in degrees from 0 to 360, measured from +y toward +x, so (1,0) is 90.
    /// </summary>
    public static double ATanFull(double x,double y) {
      return WrapValue(Math.Atan2(x,y) * (180D / Math.PI));
    }

    /// <summary>
    /// Starts writing the cosmos unless a save is already running.
    /// </summary>
    public static void Save() {
      if (WriteUtil.saveThread==null || WriteUtil.saveThread.IsCompleted) {
        WriteUtil.saveThread=WriteUtil.GetNewSaveThread();
      }
      if (WriteUtil.saveThread.Status==TaskStatus.Created) {
        WriteUtil.saveThread.Start();
      }
    }
  }
}
