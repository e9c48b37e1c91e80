/*
 * Drives the overview the way the game loop does, through Frame, and checks both state changes and
 * the characters drawn for the cosmos, system and body views. SetUp builds a two-system cosmos and
 * keeps the rocks entity in a static field, so tests can edit its map and read it back. Frame runs
 * OverviewProcessing, then the processor matching GameState.location, stores the key lock, and
 * renders into a fresh 120 by 60 screen. Shown joins the rows so text can be searched anywhere in
 * a frame. GameState is static, so SetUp must run first in every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Startron.Tests.TestUtil;

namespace Startron.Tests {
  public class SpaceViewTests {
    static Entity rocks;

    /// <summary>
    /// Home and Far, linked east-west; Far holds rocks, an emptied slot and a station.
    /// </summary>
    static void SetUp(byte location) {
      GameState.text=new Text("english");
      GameState.transitionCinematics=GameState.keyLock=GameState.captainsLogOpen=GameState.transmissionsOpen=false;
      GameState.buildMenuOpen=GameState.flipSide=false;
      GameState.transitionStage=GameState.userInterface=0;
      GameState.mineTick=0;
      GameState.perspective=Core.perspectiveOverview;
      GameState.location=location;
      GameState.damages=new byte[4];
      GameState.addons=new byte[4];
      GameState.inventory=new short[30,4];
      GameState.transmissions=new List<Transmission>();
      GameState.particles=new Particle[64];
      rocks=new Entity("Rocks A",1,0,50,90);
      // From Home, a right key in the cosmos takes the ship to Far (inSystem 1), as the first test
      // asserts.
      GameState.systems=new[] {
        new System("Home",11,0,0,0) { e=1,entities=new[] { new Entity("Home Prime",3,0,80,0) } },
        new System("Far",13,0,10,0) { w=0,entities=new[] { rocks,null,new Entity("Dock",7,0,40,270) } }
      };
      GameState.systemCount=2;
      GameState.lintorianSystem=GameState.beeboopSystem=GameState.grogSystem=0;
    }

    /// <summary>
    /// One frame as Game runs it in the overview: the processing, then the map and the overlay.
    /// </summary>
    static ConsoleUtil.ColouredChar[,] Frame(Input input) {
      Ready(typeof(CosmosProcessing));
      Ready(typeof(SystemProcessing));
      Ready(typeof(BodyProcessing));
      OverviewProcessing.Process(input,beeper);
      // The ifs run in order and re-read location each time, so a processor that changes the
      // location lets the next matching one run in the same frame.
      if (GameState.location==Core.locationCosmos) CosmosProcessing.Process(input,beeper);
      if (GameState.location==Core.locationSystem) SystemProcessing.Process(input,beeper);
      if (GameState.location==Core.locationBody) BodyProcessing.Process(input,beeper);
      // The lock taken from this frame's input is what the next Frame's processors see, as in the
      // game loop.
      GameState.keyLock=input.GetKeyLock();

      var screen=Screen(120,60);
      if (GameState.location==Core.locationCosmos) CosmosRendering.Draw();
      if (GameState.location==Core.locationSystem) SystemRendering.Draw();
      if (GameState.location==Core.locationBody) BodyRendering.Draw();
      // The overlay is drawn after the map, so its text lies on top.
      OverviewRendering.Draw();
      return screen;
    }

    static string Shown(ConsoleUtil.ColouredChar[,] screen) {
      // Rows are joined with newlines so a searched string cannot match across two rows.
      return string.Join("\n",Enumerable.Range(0,screen.GetLength(1)).Select(y => Row(screen,y)));
    }

    [Fact]
    public void TheCosmosNamesTheSystemAndItsNeighbourAndOffersAJumpOnlyOnArrival() {
      SetUp(Core.locationCosmos);
      GameState.inSystem=0;
      GameState.cosmosPosX=GameState.cosmosPosY=0;
      // Petroop starts full at 5; the jump to Far costs 1, which gives the 4/5 read below.
      GameState.petroop=GameState.maxPetroop=5;
      string shown=Shown(Frame(new Input()));
      Assert.Contains("Home",shown);
      Assert.Contains("Far",shown);
      Assert.Contains("Visit system",shown);

      shown=Shown(Frame(Keys(i => i.rightKey=true)));
      Assert.Equal(1,GameState.inSystem);
      Assert.Contains("Petroop 4/5",shown);
      // The frame that makes the jump no longer shows the visit prompt.
      Assert.DoesNotContain("Visit system",shown);

      // A system entered twice counts once.
      GameState.visitedSystems=0;
      for (int entry=0; entry < 2; entry++) {
        // Each pass resets location, systemAvailable and keyLock so i is taken both times; both
        // entries are into the same system and visitedSystems stays 1.
        GameState.location=Core.locationCosmos;
        GameState.systemAvailable=true;
        GameState.keyLock=false;
        CosmosProcessing.Process(Keys(i => i.iKey=true),beeper);
      }
      Assert.Equal(Core.locationSystem,GameState.location);
      Assert.Equal(1,GameState.visitedSystems);
    }

    [Fact]
    public void TheSystemViewDrawsTheBodiesAroundTheShipAndNamesTheTarget() {
      SetUp(Core.locationSystem);
      GameState.inSystem=1;
      // Minus 1 for both means no body is entered or targeted; the down-key frame targets body 0,
      // the rocks.
      GameState.inEntity=GameState.targetEntity=-1;
      GameState.systemPosX=0;
      GameState.systemPosY=20;
      var screen=Frame(Keys(i => i.downKey=true));
      Assert.Equal(0,GameState.targetEntity);
      Assert.Contains("Rocks A",Shown(screen));
      // The rocks lie 50 east of the centre and the station 40 west, the centre 20 above the ship.
      Assert.Equal('▓',screen[110,10].Character);
      // With the screen middle at column 60, row 30, that puts the rocks at column 110 and the
      // station at column 20, both on row 10.
      Assert.Equal('╬',screen[20,10].Character);
    }

    [Fact]
    public void TheBodyViewDrawsTheCellsAroundTheShipAndABuildingFromTheMenuAndFollowsTheShip() {
      SetUp(Core.locationBody);
      GameState.inSystem=1;
      GameState.inEntity=0;
      GameState.bodyPosX=GameState.bodyPosY=GameState.camPosX=GameState.camPosY=GameState.lastBodyPosX=GameState.lastBodyPosY=0;
      // The ship is over cell (32,16) of the rocks' 64 by 64 map, drawn mid-screen.
      rocks.map[32,16]=98;
      // Cell (32,15) lies one map row above the ship's and is read at screen row 29, one above the
      // middle row 30.
      rocks.map[32,15]=2;
      GameState.buildChoice=3;
      InventoryUtil.Give(GameState.inventory,2,2);
      var screen=Frame(Keys(i => i.uKey=true));
      Assert.Equal('α',screen[60,29].Character);
      Assert.Contains("Wall",Shown(screen));
      Assert.Contains("Calcygen (2/2)",Shown(screen));

      // A frame with no key lets the lock from u lapse, so the space that follows counts as a new
      // press.
      Frame(new Input());
      // Space builds the chosen piece into the air cell over the ship, (32,48), which becomes 95.
      Frame(Keys(i => i.spaceKey=true));
      screen=Frame(Keys(i => i.rightKey=true));
      Assert.Equal(95,rocks.map[32,48]);
      // After one step right the camera has not moved yet: the new piece is still at middle column
      // 60 and the ship is one column right, at 61.
      Assert.Equal('▓',screen[60,30].Character);
      Assert.Equal('►',screen[61,30].Character);

      // Far off, the ship stays a quarter screen from the middle.
      for (int step=0; step < 70; step++) screen=Frame(Keys(i => i.rightKey=true));
      // Column 90 is 60 plus 30, a quarter of the 120-column width.
      Assert.Equal('►',screen[90,30].Character);
    }

    [Fact]
    public void RBCAndEFromTheOverviewReachTheirScreens() {
      SetUp(Core.locationSystem);
      OverviewProcessing.Process(Keys(i => i.rKey=true),beeper);
      Assert.True(GameState.transmissionsOpen);
      foreach (var (press,perspective) in new (Action<Input>,byte)[] { (i => i.bKey=true,Core.perspectiveBridge),(i => i.cKey=true,Core.perspectiveCargo),(i => i.eKey=true,Core.perspectiveEngineering) }) {
        // The perspective is reset on each pass so every key is tried from the overview.
        GameState.perspective=Core.perspectiveOverview;
        OverviewProcessing.Process(Keys(press),beeper);
        Assert.Equal(perspective,GameState.perspective);
      }
    }
  }
}
