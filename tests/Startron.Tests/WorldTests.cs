/*
 * Drives the body simulation through BodyProcessing on a 64 by 64 map. Rows 0 to 31 are ground and
 * rows 32 to 63 the air over them, so ground cell (x,y) pairs with air cell (x,y+32). SetUpBody
 * fills the ground rows with 98, puts the rock at body 0 of system 1 and resets the static
 * GameState. Frame zeroes cosmosTick and the key lock before each call, so every key counts as a
 * new press. The last tests run EventsProcessing, CosmosProcessing and SystemProcessing on small
 * cosmoses of their own.
 */
using System;
using System.Linq;
using Xunit;
using static Startron.Tests.TestUtil;

namespace Startron.Tests {
  public class WorldTests {
    /// <summary>
    /// One frame on the body with a production tick in it.
    /// </summary>
    static void Frame(Input input=null) {
      Ready(typeof(BodyProcessing));
      GameState.cosmosTick=0;
      GameState.keyLock=false;
      BodyProcessing.Process(input ?? new Input(),beeper);
    }

    /// <summary>
    /// An asteroid of bare ground (98) as body 0 of system 1, the ship over ground cell (32,16).
    /// Its air cell is (32,48).
    /// </summary>
    static Entity SetUpBody() {
      GameState.text=new Text("english");
      var rock=new Entity("Rock",1,0,0,0);
      for (int x=0; x < 64; x++) {
        for (int y=0; y < 32; y++) {
          rock.map[x,y]=98;
        }
      }
      GameState.systems=new[] { new System("Home",11,0,0,0),new System("Test",11,0,5,0) { entities=new[] { rock } } };
      GameState.systemCount=2;
      GameState.inSystem=1;
      GameState.inEntity=0;
      GameState.lintorianSystem=GameState.beeboopSystem=GameState.grogSystem=0;
      GameState.location=Core.locationBody;
      GameState.perspective=GameState.userInterface=0;
      GameState.mineTick=0;
      GameState.bodyPosX=GameState.bodyPosY=0;
      GameState.captainsLogOpen=GameState.buildMenuOpen=GameState.buildUnlimited=false;
      GameState.buildChoice=GameState.supplyTicks=0;
      GameState.damages=new byte[4];
      GameState.inventory=new short[30,4];
      GameState.checkForSuperStructureX=GameState.checkForSuperStructureY=-1;
      return rock;
    }

    [Fact]
    public void BuildingTakesItsCostAndARoadFedByADwellingIsPopulatedAlongItsLength() {
      Entity rock=SetUpBody();
      // Air cell 121 sits left of the ship's air cell, and two 192 ground cells lie to its right;
      // building on (32,16) makes a line of three.
      rock.map[31,48]=121;
      rock.map[33,16]=rock.map[34,16]=192;
      Frame(Keys(i => i.uKey=true));
      Assert.True(GameState.buildMenuOpen);
      // u opens the build menu on the 192 entry.
      Assert.Equal(192,Constant.BUILD_MENU[GameState.buildChoice].tile);

      // With nothing held, the build is refused with buildWarningInsufficient and the ground stays
      // 98.
      Frame(Keys(i => i.enterKey=true));
      Assert.Equal(GameState.text.GetText("buildWarningInsufficient"),GameState.warning);
      Assert.Equal(98,rock.map[32,16]);

      // Three of item 2 and a cost of one leave 2.
      InventoryUtil.Give(GameState.inventory,2,3);
      Frame(Keys(i => i.enterKey=true));
      Assert.Equal(2,InventoryUtil.GetAmount(GameState.inventory,2));
      // Two more frames carry the change along the line: 195, 194, 193, falling by one per cell
      // from the built cell.
      Frame();
      Frame();
      Assert.Equal(new byte[] { 195,194,193 },new[] { rock.map[32,16],rock.map[33,16],rock.map[34,16] });
    }

    [Fact]
    public void AnExplosionChamberPowersAWireLineUntilItIsBlastedAway() {
      Entity rock=SetUpBody();
      rock.map[32,48]=111;
      for (int x=33; x <= 36; x++) {
        rock.map[x,16]=196;
      }
      // With supplyTicks at 8, after four frames the wire reads 203 down to 200, one lower per
      // cell away from the chamber.
      GameState.supplyTicks=8;
      for (int tick=0; tick < 4; tick++) {
        Frame();
      }
      Assert.Equal(new byte[] { 203,202,201,200 },new[] { rock.map[33,16],rock.map[34,16],rock.map[35,16],rock.map[36,16] });

      // t clears the chamber's air cell to 0, and every wire cell drops back to 196.
      Frame(Keys(i => i.tKey=true));
      Assert.Equal(0,rock.map[32,48]);
      Assert.Equal(new byte[] { 196,196,196,196 },new[] { rock.map[33,16],rock.map[34,16],rock.map[35,16],rock.map[36,16] });
    }

    [Fact]
    public void MiningAnOreFillsTheCargoInventoryWhenTheCountdownEnds() {
      Entity rock=SetUpBody();
      rock.map[32,16]=4;
      // n starts the countdown in mineTick; the loop runs at most 30 frames and checks that
      // nothing arrives before the countdown reaches 0.
      Frame(Keys(i => i.nKey=true));
      for (int tick=0; tick < 30 && GameState.mineTick > 0; tick++) {
        Assert.Equal(0,InventoryUtil.GetAmount(GameState.inventory,4));
        Frame();
      }
      Assert.Equal(1,InventoryUtil.GetAmount(GameState.inventory,4));
      // The message is "received", then the resource name, then " (x1)".
      Assert.Equal(GameState.text.GetText("received") + GameState.text.GetResourceName(4) + " (x1)",GameState.message);
    }

    [Fact]
    public void SpacePicksUpAnItemAndLeavesAWallStanding() {
      Entity rock=SetUpBody();
      rock.map[32,48]=95;
      // Cell 95 over the ship is left in place; item 5 is picked up into the hold on the second
      // press.
      Frame(Keys(i => i.spaceKey=true));
      Assert.Equal(95,rock.map[32,48]);
      rock.map[32,48]=5;
      Frame(Keys(i => i.spaceKey=true));
      Assert.Equal(0,rock.map[32,48]);
      Assert.Equal(1,InventoryUtil.GetAmount(GameState.inventory,5));
    }

    [Fact]
    public void ConveyorsAndHivesAtTheLayersEdgesStayOnTheMapAndAnUnpoweredRefineryLeavesTheAir() {
      Entity rock=SetUpBody();
      // An upward conveyor under the first air row, and a hive on the last ground row walled in
      // but for the way down.
      rock.map[10,0]=112;
      rock.map[10,32]=5;
      rock.map[20,31]=205;
      rock.map[19,63]=rock.map[21,63]=rock.map[20,62]=95;
      // An unpowered refinery in clean air, while the flag from a refinery that worked is set.
      rock.map[40,10]=107;
      for (int x=38; x <= 42; x++) {
        for (int y=40; y <= 44; y++) {
          rock.map[x,y]=15;
        }
      }
      // A 5 by 5 block of 15 surrounds (40,42), the air cell over the refinery at (40,10), with 7
      // at its centre.
      rock.map[40,42]=7;
      GameState.poweredRefineryFlag=true;
      // After 2000 frames, the 5 and the 7 are where they were, and neither 17 nor 204 appears
      // anywhere on the map.
      for (int tick=0; tick < 2000; tick++) {
        Frame();
      }
      Assert.Equal(5,rock.map[10,32]);
      Assert.Equal(7,rock.map[40,42]);
      Assert.DoesNotContain((byte)17,rock.map.Cast<byte>());
      Assert.DoesNotContain((byte)204,rock.map.Cast<byte>());
    }

    [Fact]
    public void AMeteorLandsOnABodyAndPassesOverOneThatWasRemoved() {
      Entity rock=SetUpBody();
      // A one-system cosmos whose only body slot is null; at clock 1000, EventsProcessing sets no
      // headline.
      GameState.systems=new[] { new System("Test",11,0,5,0) { entities=new Entity[] { null } } };
      GameState.systemCount=1;
      GameState.inSystem=0;
      GameState.headline=null;
      Ready(typeof(EventsProcessing));
      GameState.cosmosClock=1000;
      EventsProcessing.Process();
      Assert.Null(GameState.headline);

      // With the rock put back and the clock at 2000, the headline names Rock and tile 47 appears
      // on its map.
      GameState.systems[0].entities[0]=rock;
      GameState.cosmosClock=2000;
      EventsProcessing.Process();
      Assert.Contains("Rock",GameState.headline);
      Assert.Contains((byte)47,rock.map.Cast<byte>());
    }

    [Fact]
    public void BuildingTheLastPieceOfAShipFactoryRaisesItAndLaunchesThreeVessels() {
      Entity rock=SetUpBody();
      // The 3x3 pattern at (31,15): factories on the ground corners, yards in the air cross.
      rock.map[31,15]=rock.map[33,15]=rock.map[31,17]=rock.map[33,17]=108;
      rock.map[32,47]=rock.map[31,48]=rock.map[33,48]=rock.map[32,49]=109;
      GameState.buildMenuOpen=true;
      // The choice is the index of tile 109 in BUILD_MENU, and the hold gets exactly that entry's
      // cost.
      GameState.buildChoice=(byte)Array.FindIndex(Constant.BUILD_MENU,t => t.tile==109);
      BuildTemplate yard=Constant.BUILD_MENU[GameState.buildChoice];
      for (int i=0; i < yard.resources.GetLength(0); i++) {
        InventoryUtil.Give(GameState.inventory,yard.resources[i,0],yard.resources[i,1]);
      }

      // Space builds the missing centre yard at (32,48), which becomes 214; a corner factory goes
      // back to 98, a side yard to 0, and three pirate-type entities follow the rock in system 1.
      Frame(Keys(i => i.spaceKey=true));
      Assert.Equal(214,rock.map[32,48]);
      Assert.Equal(98,rock.map[31,15]);
      Assert.Equal(0,rock.map[31,48]);
      Entity[] entities=GameState.systems[1].entities;
      Assert.Equal(4,entities.Length);
      Assert.All(entities[1..],vessel => Assert.Equal(SystemConstants.entityPirate,vessel.type));
    }

    [Fact]
    public void AJumpToANeighbourSpendsPetroopAndIsRefusedWithNone() {
      GameState.text=new Text("english");
      // B lies 5 up from A, and the up key takes the ship from A to B.
      GameState.systems=new[] { new System("A",11,0,0,0) { n=1 },new System("B",11,0,0,-5) { s=0 } };
      GameState.systemCount=2;
      GameState.perspective=0;
      GameState.captainsLogOpen=false;
      GameState.addons=new byte[4];
      GameState.damages=new byte[4];
      GameState.inSystem=0;
      GameState.systemAvailable=true;
      // Petroop 2: the jump costs 1, and the 1 left raises lowPetroop.
      GameState.petroop=2;
      CosmosProcessing.Process(Keys(i => i.upKey=true),beeper);
      Assert.Equal(1,GameState.inSystem);
      Assert.Equal(1,GameState.petroop);
      Assert.Equal(GameState.text.GetText("lowPetroop"),GameState.warning);

      GameState.inSystem=0;
      GameState.systemAvailable=true;
      // With none, the jump is refused: the ship stays in system 0 with petroopEmpty.
      GameState.petroop=0;
      CosmosProcessing.Process(Keys(i => i.upKey=true),beeper);
      Assert.Equal(0,GameState.inSystem);
      Assert.Equal(0,GameState.petroop);
      Assert.Equal(GameState.text.GetText("petroopEmpty"),GameState.warning);
    }

    [Fact]
    public void EnteringABodyLandsWhereThePlayerLeftAndCatchesUpItsProduction() {
      GameState.text=new Text("english");
      // The moon holds item 138 in inventory row 0, with 5 held and 3 in column 3.
      var moon=new Entity("Moon",2,0,0,0) { lastPlayerX=3,lastPlayerY=-2,absentTime=40 };
      moon.inventory[0,0]=138;
      moon.inventory[0,1]=5;
      moon.inventory[0,3]=3;
      GameState.systems=new[] { new System("S",11,0,0,0) { entities=new[] { moon } } };
      GameState.systemCount=1;
      GameState.inSystem=0;
      GameState.inEntity=-1;
      GameState.targetEntity=0;
      GameState.location=Core.locationSystem;
      GameState.perspective=0;
      GameState.systemPosX=GameState.systemPosY=0;
      GameState.transitionCinematics=GameState.keyLock=GameState.captainsLogOpen=false;
      GameState.damages=new byte[4];
      GameState.cosmosClock=100;
      GameState.cosmosTick=5;
      Ready(typeof(SystemProcessing));
      // g targets body 0 and makes it available; i then enters it and lands at the moon's last
      // player position, (3,-2).
      SystemProcessing.Process(Keys(i => i.gKey=true),beeper);
      Assert.True(GameState.bodyAvailable);

      SystemProcessing.Process(Keys(i => i.iKey=true),beeper);
      Assert.Equal(Core.locationBody,GameState.location);
      Assert.Equal((3,-2),(GameState.bodyPosX,GameState.bodyPosY));
      // Six years away at 3 a year.
      Assert.Equal(23,moon.inventory[0,1]);

      // Hailing Alpha Centauri opens the transmissions, as a pulsar does.
      GameState.systems[0].entities[0]=new Entity("Alpha",SystemConstants.entityAlphaCentauri,0,0,0);
      GameState.location=Core.locationSystem;
      GameState.perspective=0;
      SystemProcessing.Process(Keys(i => i.iKey=true),beeper);
      Assert.Equal(Core.perspectiveBridge,GameState.perspective);
    }
  }
}
