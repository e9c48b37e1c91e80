/*
 * Drives the Game object the way the main loop does, one Process and then one Draw per frame, from
 * the splash screen to the menu and through the captain's log key handling. Each test points
 * WriteUtil.folder at a fresh temporary folder and restores it in finally, so config reads and
 * saves never touch the real folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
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

        // Space is held only on frame 3 and released after it; each frame clears the buffer before
        // Draw, as the loop does.
        for (int frame=0; frame < 10; frame++) {
          input.spaceKey=frame == 3;
          game.Process(input,beeper);
          GeneralDrawUtil.ClearScreenBuffer();
          game.Draw();
        }

        Assert.Equal(Core.modeMenu,GameState.mode);
        // Releasing the key on later frames must leave input unlocked.
        Assert.False(input.GetKeyLock());
        // The credits line is drawn on the bottom row, 59.
        Assert.Contains(GameState.text.GetText("credits"),Row(screen,59));
      }
      finally {
        WriteUtil.folder=folder;
      }
    }

    [Fact]
    public async Task QAndEscapeDoNotQuitWhileTheLogIsOpenAndTheLineIsKept() {
      string folder=WriteUtil.folder;
      WriteUtil.folder=Path.Combine(Path.GetTempPath(),"startron-log-" + Guid.NewGuid());
      try {
        GameState.text=new Text("english");
        Constant.BUILDING_IMAGES.Clear();
        var game=new Game(120,60);
        GameState.mode=Core.modeGameplay;
        GameState.location=Core.locationCosmos;
        GameState.perspective=Core.perspectiveReadyRoom;
        GameState.systems=new[] { new System("Home",11,0,0,0) };
        GameState.systemCount=1;
        GameState.inSystem=0;
        GameState.cosmosClock=0;
        // All overlays start closed so the grave key below is the one that opens the log.
        GameState.keyLock=GameState.captainsLogOpen=GameState.transmissionsOpen=false;
        GameState.captainsLog=new string[16];
        GameState.captainsLogLine=0;
        // Cleared so the task awaited at the end is the save that quitting starts.
        WriteUtil.saveThread=null;

        // Each key is let go in the next frame, so the following one is not locked.
        void Press(Action<Input> keys) {
          game.Process(Keys(keys),beeper);
          game.Process(new Input(),beeper);
        }
        Press(i => i.gravKey=true);
        // Stands in for text typed into the open log.
        GameState.typedString="quest";
        Press(i => i.qKey=true);
        Press(i => i.escapeKey=true);
        // Neither q nor escape quits while the log is open.
        Assert.Equal(Core.modeGameplay,GameState.mode);
        Press(i => i.gravKey=true);
        Assert.Equal("quest",GameState.captainsLog[0]);
        Press(i => i.qKey=true);
        Assert.Equal(Core.modeMenu,GameState.mode);
        // The save must finish before finally deletes the folder it writes to.
        await WriteUtil.saveThread;
      }
      finally {
        if (Directory.Exists(WriteUtil.folder)) Directory.Delete(WriteUtil.folder,true);
        WriteUtil.folder=folder;
      }
    }
  }
}
