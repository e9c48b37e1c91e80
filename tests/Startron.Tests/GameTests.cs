using System;
using System.IO;
using Xunit;
using static Startron.Tests.TestUtil;

namespace Startron.Tests {
  public class GameTests {
    [Fact]
    public void FramesRunFromTheSplashToTheMenuAsMainRunsThem() {
      string folder=WriteUtil.folder;
      WriteUtil.folder=Path.Combine(Path.GetTempPath(),"startron-game-" + Guid.NewGuid());
      try {
        ReadUtil.LoadConfig();
        GameState.mode=Core.modeSplash;
        GameState.keyLock=false;
        Constant.BUILDING_IMAGES.Clear();
        var game=new Game(120,60);
        var screen=Screen(120,60);
        var input=new Input();

        for (int frame=0; frame < 10; frame++) {
          input.spaceKey=frame == 3;
          game.Process(input,beeper);
          GeneralDrawUtil.ClearScreenBuffer();
          game.Draw();
        }

        Assert.Equal(Core.modeMenu,GameState.mode);
        Assert.False(input.GetKeyLock());
        Assert.Contains(GameState.text.GetText("credits"),Row(screen,59));
      }
      finally {
        WriteUtil.folder=folder;
      }
    }
  }
}
