using System;
using System.Reflection;

namespace Startron.Tests {
  /// <summary>
  /// What the tests share: key presses, the screen buffer and the processors' timers.
  /// </summary>
  static class TestUtil {
    public static readonly Beeper beeper=new Beeper();

    public static Input Keys(Action<Input> press) {
      var input=new Input();
      press(input);
      return input;
    }

    /// <summary>
    /// A cleared screen of the given size, with the midpoints Game sets; the buffer is [x,y].
    /// </summary>
    public static ConsoleUtil.ColouredChar[,] Screen(short width,short height) {
      GameState.screenWidth=width;
      GameState.screenHeight=height;
      GameState.midScreenX=(short)(width / 2);
      GameState.midScreenY=(short)(height / 2);
      GameState.halfMidScreenX=(short)(width / 4);
      GameState.halfMidScreenY=(short)(height / 4);
      GeneralDrawUtil.CreateScreen(width,height);
      GeneralDrawUtil.ClearScreenBuffer();
      return (ConsoleUtil.ColouredChar[,])typeof(GeneralDrawUtil).GetField("screen",BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    public static string Row(ConsoleUtil.ColouredChar[,] screen,int y) {
      var row=new char[screen.GetLength(0)];
      for (int x=0; x < row.Length; x++) {
        row[x]=screen[x,y].Character;
      }
      return new string(row);
    }

    /// <summary>
    /// Sets a processor's last-update times back to 0, so each of its timed blocks runs on the
    /// next call.
    /// </summary>
    public static void Ready(Type processor) {
      foreach (FieldInfo field in processor.GetFields(BindingFlags.NonPublic | BindingFlags.Static)) {
        if (field.FieldType==typeof(long)) {
          field.SetValue(null,0L);
        }
      }
    }
  }
}
