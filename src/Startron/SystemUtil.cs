using System;

namespace Startron {
  class SystemUtil {
    public static long GetMillis() {
      // Local clock, so DST or clock changes can make values jump; 10000 ticks per ms.
      return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
    }
  }
}
