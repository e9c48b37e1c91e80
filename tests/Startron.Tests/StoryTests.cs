/*
 * Covers the main menu's generate, save and play path, and the story beats driven by the powered
 * flags. The first test points WriteUtil.folder at a fresh temporary folder and runs generation
 * and saving as real tasks, waiting on both. Its finally block deletes that folder and restores
 * the old path. The second test calls StoryProcessing.Process repeatedly and counts transmissions:
 * each beat adds one, and a repeated call must add none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static Startron.Tests.TestUtil;

namespace Startron.Tests {
  public class StoryTests {
    [Fact]
    public async Task TheMenuGeneratesOneCosmosSavesItAndPlaysItFromTheStart() {
      GameState.text=new Text("english");
      GameState.mode=Core.modeMenu;
      GameState.menuMode=0;
      GameState.savingTick=0;
      GameState.keyLock=GameState.devMode=false;
      GameState.cosmosName=null;
      GameState.menuPlanet=new Entity("Menu Prime",3,0,50,135);
      string folder=WriteUtil.folder;
      WriteUtil.folder=Path.Combine(Path.GetTempPath(),"startron-menu-" + Guid.NewGuid());
      WriteUtil.saveThread=WriteUtil.GetNewSaveThread();
      WriteUtil.generationThread=new Task(() => CosmosGenerator.Generate());
      try {
        MenuProcessing.Process(Keys(i => i.gKey=true),beeper);
        Task generation=WriteUtil.generationThread;
        // Waits up to ten seconds for the save countdown to start or generation to finish, so the
        // second g comes while generation may still be running.
        SpinWait.SpinUntil(() => GameState.savingTick > 0 || generation.IsCompleted,10000);
        // A second g while the cosmos is being made starts nothing, even once the saving
        // countdown has run out.
        GameState.savingTick=0;
        MenuProcessing.Process(Keys(i => i.gKey=true),beeper);
        Assert.Same(generation,WriteUtil.generationThread);
        await generation;
        await WriteUtil.saveThread;
        // Even with both tasks done, cosmosExists stays false until the menu checks again.
        Assert.False(GameState.cosmosExists);

        // The menu's check finds the saved cosmos once both tasks are swapped for new ones.
        for (int tick=0; tick < 2; tick++) {
          Ready(typeof(MenuProcessing));
          MenuProcessing.Process(new Input(),beeper);
        }
        Assert.True(GameState.cosmosExists);

        // Both indexes at -1, so the asserts show that p put the player in system 0, at body 0's
        // last player position.
        GameState.inSystem=GameState.inEntity=-1;
        GameState.savingTick=0;
        MenuProcessing.Process(Keys(i => i.pKey=true),beeper);
        Assert.Equal(Core.modeGameplay,GameState.mode);
        Assert.Equal(0,GameState.inSystem);
        Entity home=GameUtil.GetCurrentEntity();
        Assert.Same(GameState.systems[0].entities[0],home);
        Assert.Equal(home.lastPlayerX,GameState.bodyPosX);
        Assert.Equal(home.lastPlayerY,GameState.bodyPosY);
      }
      finally {
        if (Directory.Exists(WriteUtil.folder)) Directory.Delete(WriteUtil.folder,true);
        WriteUtil.folder=folder;
      }
    }

    [Fact]
    public void TheStoryStepsOncePerPoweredFlagAndItsCountdownEndsInTheCutscene() {
      GameState.text=new Text("english");
      GameState.mode=Core.modeGameplay;
      GameState.storyPoint=0;
      GameState.transmissions=new List<Transmission>();
      GameState.poweredMineFlag=GameState.poweredRefineryFlag=GameState.poweredYardFlag=GameState.destructionSystemOn=false;

      // Two calls at storyPoint 0 add a single unseen transmission, so the first beat fires once.
      StoryProcessing.Process();
      StoryProcessing.Process();
      Assert.Single(GameState.transmissions);
      Assert.False(GameState.transmissions[0].seen);

      // The yard counts only after the mine and the refinery.
      GameState.poweredYardFlag=true;
      StoryProcessing.Process();
      Assert.Single(GameState.transmissions);
      GameState.poweredMineFlag=true;
      StoryProcessing.Process();
      StoryProcessing.Process();
      Assert.Equal(2,GameState.transmissions.Count);
      // With the yard flag already set, the refinery adds two beats, from 2 to 4, and starts the
      // self-destruct countdown.
      GameState.poweredRefineryFlag=true;
      StoryProcessing.Process();
      StoryProcessing.Process();
      Assert.Equal(4,GameState.transmissions.Count);
      Assert.True(GameState.destructionSystemOn);
      Assert.True(GameState.destructionCountdown > 1);

      // A countdown of 1 with lastCountdownTime 0 ends on the next call: the self-destruct
      // switches off and the mode becomes the cutscene at slide 0.
      GameState.destructionCountdown=1;
      GameState.lastCountdownTime=0;
      StoryProcessing.Process();
      Assert.False(GameState.destructionSystemOn);
      Assert.Equal(Core.modeCutscene,GameState.mode);
      Assert.Equal(0,GameState.cutsceneSlide);
      // A further call adds no transmission.
      StoryProcessing.Process();
      Assert.Equal(4,GameState.transmissions.Count);
    }
  }
}
