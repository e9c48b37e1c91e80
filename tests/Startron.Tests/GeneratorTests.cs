/*
 * Runs the cosmos generator and checks the cosmos it builds: every system links back to home,
 * planet maps have the sizes and tiles their types need, collectibles appear only outside home and
 * the three named systems, and the player starts ready on the home planet. Fields are set to
 * non-starting values first, so the test can see that Generate resets them. A second test
 * generates one planet map and checks both of its sides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Startron.Tests {
  public class GeneratorTests {
    [Fact]
    public async Task GenerateBuildsAReachableCosmosOfMappedBodiesAndAStartOnTheHomePump() {
      GameState.text=new Text("english");
      // The next lines give the fields values Generate must replace: savingTick must rise above 0,
      // transmissions must become an empty list, fuel must end in 1 to 15, and collectible 0 must
      // be cleared.
      GameState.savingTick=0;
      GameState.transmissions=null;
      GameState.petroop=GameState.maxPetroop=99;
      GameState.collectibles[0]=240;
      // The save started at the end goes to a temporary folder.
      string folder=WriteUtil.folder;
      WriteUtil.folder=Path.Combine(Path.GetTempPath(),"startron-generator-" + Guid.NewGuid());
      try {
        CosmosGenerator.Generate();
        await WriteUtil.saveThread;
      }
      finally {
        if (Directory.Exists(WriteUtil.folder)) Directory.Delete(WriteUtil.folder,true);
        WriteUtil.folder=folder;
      }

      System[] systems=GameState.systems;
      Assert.Equal(systems.Length,GameState.systemCount);
      // Every system is reached from home through the links, and each link has its way back.
      var reached=new HashSet<int> { 0 };
      var queue=new Queue<int>(reached);
      while (queue.Count > 0) {
        System system=systems[queue.Dequeue()];
        int[] links={ system.n,system.e,system.s,system.w };
        for (int d=0; d < 4; d++) {
          if (links[d] < 0) continue;
          System other=systems[links[d]];
          // Every link needs its reverse: if system 0's east link is 3, then system 3's west link
          // must be 0.
          Assert.Equal(Array.IndexOf(systems,system),new[] { other.s,other.w,other.n,other.e }[d]);
          if (reached.Add(links[d])) queue.Enqueue(links[d]);
        }
      }
      Assert.Equal(systems.Length,reached.Count);

      int[] named={ GameState.lintorianSystem,GameState.beeboopSystem,GameState.grogSystem };
      Assert.Equal(3,named.Distinct().Count());
      // The three named systems are distinct and never system 0.
      Assert.All(named,index => Assert.InRange(index,1,systems.Length - 1));

      int collectibles=0;
      for (int i=0; i < systems.Length; i++) {
        foreach (Entity entity in systems[i].entities) {
          // A map's rows split in half, with the first h rows as one layer and rows h and up as
          // the layer above it.
          int h=entity.height / 2;
          var size=entity.type switch { 1 => (64,64), 2 => (128,64), 3 => (256,128), 4 => (128,128), _ => (32,32) };
          Assert.Equal(size,(entity.map.GetLength(0),entity.map.GetLength(1)));
          var ground=new HashSet<byte>();
          for (int x=0; x < entity.width; x++) {
            for (int y=0; y < h; y++) {
              ground.Add(entity.map[x,y]);
              // A value of 240 or more in the upper layer is a collectible. It must sit over a
              // non-zero lower cell and never in home or a named system.
              if (entity.map[x,y + h] >= 240) {
                collectibles++;
                Assert.NotEqual((byte)0,entity.map[x,y]);
                Assert.DoesNotContain(i,named.Append(0));
              }
            }
          }
          // Each of these body types must contain its own ground tile.
          if (entity.type==2) Assert.Contains((byte)98,ground);
          if (entity.type==3) Assert.Contains((byte)99,ground);
          if (entity.type==7) Assert.Contains((byte)104,ground);
        }
      }
      Assert.True(collectibles > 0);

      // The player starts on the home planet, on a fuel pump, with a new ship.
      Entity home=systems[0].entities[0];
      Assert.Equal((Core.locationBody,0,0),(GameState.location,GameState.inSystem,GameState.inEntity));
      Assert.Equal(3,home.type);
      Assert.Equal((home.lastPlayerX,home.lastPlayerY),(GameState.bodyPosX,GameState.bodyPosY));
      // The start position, offset by 128 columns and 32 rows, must land on tile 126.
      Assert.Equal(126,home.map[GameState.bodyPosX + 128,GameState.bodyPosY + 32]);
      Assert.InRange(GameState.maxPetroop,1,15);
      Assert.InRange(GameState.petroop,1,GameState.maxPetroop);
      Assert.Empty(GameState.transmissions);
      Assert.All(GameState.collectibles,id => Assert.Equal(0,id));
      Assert.Equal(0,GameState.storyPoint);

      Assert.True(GameState.savingTick > 0);
      Assert.NotEqual(TaskStatus.Created,WriteUtil.saveThread.Status);
      // The readout must begin with the title, a line break and the systems label followed by the
      // system count.
      Assert.StartsWith(GameState.text.GetText("readoutTitle") + "<br/>" + GameState.text.GetText("readoutSystems") + systems.Length,GameState.cosmosReadout);
    }

    [Fact]
    public void GeneratePlanetMapFillsBothSidesOfAPlanetWithGroundCleanAirAndACity() {
      GameState.text=new Text("english");
      var planet=new Entity("Menu Prime",3,0,50,135);
      // A type-3 map is 256 by 128: two sides of 128 columns each, with the lower 64 rows as
      // ground and the upper 64 as air.
      CosmosGenerator.GeneratePlanetMap(planet,true,false);

      // Each side's disc is centred on (64,32) of its 128 columns; the corners stay void.
      Assert.NotEqual((byte)0,planet.map[64,32]);
      Assert.NotEqual((byte)0,planet.map[192,32]);
      Assert.Equal((byte)0,planet.map[0,0]);
      var ground=new List<byte>();
      var air=new List<byte>();
      for (int x=0; x < 256; x++) {
        for (int y=0; y < 64; y++) {
          ground.Add(planet.map[x,y]);
          air.Add(planet.map[x,y + 64]);
        }
      }
      Assert.Contains((byte)99,ground);
      Assert.Contains((byte)192,ground);
      Assert.Contains((byte)15,air);
      Assert.Contains((byte)103,air);
    }
  }
}
