// Stand-in for Windows Media Player (the WMPLib COM library), which exists only on Windows and
// cannot be had here. The game creates it only on Windows, to play its music; this version keeps
// the calls working and plays nothing.
namespace WMPLib {
  class WindowsMediaPlayer {
    public string URL { get; set; }
    public Controls controls { get; } = new Controls();
    public Settings settings { get; } = new Settings();

    public class Controls {
      public void play() { }
      public void stop() { }
    }

    public class Settings {
      public void setMode(string mode,bool value) { }
    }
  }
}
