/*
 * Checks the platform layer: ANSI output from LinuxConsole, key mapping and the lock in Input,
 * text lookup, and the angle helpers in ProgramUtil. The assembly attribute below turns off
 * parallel test runs for the whole suite, because every test class reads and writes the same
 * static GameState.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Startron.Tests {
  public class PlatformTests {
    [Fact]
    public void TerminalOutputSendsColoursOnlyOnChangeAndClipsToTheWindow() {
      var screen=new ConsoleUtil.ColouredChar[3,2];
      screen[0,0]=new ConsoleUtil.ColouredChar { Character='a', FrontColour=15, BackColour=0 };
      screen[1,0]=new ConsoleUtil.ColouredChar { Character='b', FrontColour=15, BackColour=0 };
      screen[2,0]=new ConsoleUtil.ColouredChar { Character='c', FrontColour=1, BackColour=12 };
      screen[0,1]=new ConsoleUtil.ColouredChar { Character='d', FrontColour=1, BackColour=12 };
      // A window of 2 columns cuts off the third column, so 'c' is never sent.
      GameState.windowX=2;
      GameState.windowY=5;
      GameState.refreshLinuxTerminalOnDraw=false;
      TextWriter console=Console.Out;
      var output=new StringWriter();
      // Console output is captured in a StringWriter. The finally block restores it and resets the
      // window even if rendering throws.
      Console.SetOut(output);
      try {
        LinuxConsole.RenderScreen(screen);
      }
      finally {
        Console.SetOut(console);
        GameState.windowX=GameState.windowY=0;
      }

      // White on black, then palette 1 (blue) on 12 (pink), which are ANSI blue and bright red.
      Assert.Equal("\u001b[1;1H\u001b[97;40mab\u001b[2;1H\u001b[34;101md\u001b[30;40m ", output.ToString());
    }

    [Fact]
    public void KeysMapToTheirFlagsAndLockUntilReset() {
      var input=new Input();
      Assert.False(input.GetKeyLock());
      input.SetKey(new ConsoleKeyInfo('`',ConsoleKey.Oem3,false,false,false));
      // A shifted 'R' still sets rKey.
      input.SetKey(new ConsoleKeyInfo('R',ConsoleKey.R,true,false,false));
      input.SetKey(new ConsoleKeyInfo('=',ConsoleKey.OemPlus,false,false,false));
      input.SetKey(new ConsoleKeyInfo('\0',ConsoleKey.LeftArrow,false,false,false));
      Assert.True(input.gravKey && input.rKey && input.plusKey && input.leftKey);
      Assert.False(input.minusKey || input.qKey);
      // Any key pressed sets the lock, and only Reset clears it along with all the flags.
      Assert.True(input.GetKeyLock());

      input.Reset();
      Assert.False(input.GetKeyLock());
      Assert.False(input.gravKey || input.rKey || input.plusKey || input.leftKey);
    }

    [Fact]
    public void TextLooksUpKeysAndIdsAndShowsAMissingKeyAsItself() {
      var text=new Text("english");
      Assert.Equal("White",text.GetColourName(15));
      Assert.False(string.IsNullOrEmpty(text.GetResourceName(1)));
      Assert.NotEqual("resource1",text.GetResourceName(1));
      // An unknown key is returned as the key text itself.
      Assert.Equal("noSuchKey",text.GetText("noSuchKey"));
    }

    [Fact]
    public void AnglesWrapIntoOneTurnAndBearingsRunClockwiseFromUp() {
      Assert.Equal(0D,ProgramUtil.WrapValue(360));
      Assert.Equal(270D,ProgramUtil.WrapValue(-90));
      // 730 wraps twice past 360 and ends at 10.
      Assert.Equal(10D,ProgramUtil.WrapValue(730));
      Assert.Equal(0D,ProgramUtil.ATanFull(0,1),6);
      // ATanFull takes x then y: (0,1) is 0, (1,0) is 90 and (-1,0) is 270, clockwise from up.
      Assert.Equal(90D,ProgramUtil.ATanFull(1,0),6);
      Assert.Equal(270D,ProgramUtil.ATanFull(-1,0),6);
      Assert.True(ProgramUtil.IsSimilar(4,4.4));
      // 4 and 4.4 count as similar, but 4 and 4.5 do not.
      Assert.False(ProgramUtil.IsSimilar(4,4.5));
    }
  }
}
