/*
 * Checks the ship's interior screens by setting GameState fields directly, calling one processor's
 * Process with a single pressed key, and asserting on the shared static state it leaves. SetUp
 * resets the fields that these processors read. GameState is static and keeps values from earlier
 * tests, so each test calls SetUp first and then sets only what its scenario needs. The cases
 * cover key moves between the bridge, cargo bay, engineering, ready room and overview. They also
 * cover beaming a cargo unit onto a body, paying for a repair, marking transmissions as seen, and
 * drawing the intro caption.
 */
using Xunit;
using static Startron.Tests.TestUtil;

namespace Startron.Tests {
  public class ShipScreenTests {
    /// <summary>
    /// Clears the transition, key lock, log and transmissions flags so a value left by an earlier
    /// test cannot change what a key does. It also replaces damages with 4 empty slots and
    /// inventory with 30 empty cargo slots of 4 values each.
    /// </summary>
    static void SetUp() {
      GameState.text=new Text("english");
      GameState.transitionCinematics=GameState.keyLock=GameState.captainsLogOpen=GameState.transmissionsOpen=false;
      GameState.destructionSystemOn=false;
      GameState.transitionStage=0;
      GameState.damages=new byte[4];
      GameState.inventory=new short[30,4];
      GameState.message=GameState.warning=null;
    }

    [Fact]
    public void EachScreenIsReachedByItsKeyAndVLeadsBackToTheOverview() {
      SetUp();
      GameState.location=Core.locationSystem;
      GameState.perspective=Core.perspectiveBridge;
      // One press per Process call walks the ring: c goes from the bridge to cargo, e to
      // engineering, b back to the bridge and y to the ready room.
      BridgeProcessing.Process(Keys(i => i.cKey=true),beeper);
      Assert.Equal(Core.perspectiveCargo,GameState.perspective);
      CargoBayProcessing.Process(Keys(i => i.eKey=true),beeper);
      Assert.Equal(Core.perspectiveEngineering,GameState.perspective);
      EngineeringProcessing.Process(Keys(i => i.bKey=true),beeper);
      Assert.Equal(Core.perspectiveBridge,GameState.perspective);
      BridgeProcessing.Process(Keys(i => i.yKey=true),beeper);
      Assert.Equal(Core.perspectiveReadyRoom,GameState.perspective);

      // The overview is closed to the crew while the self-destruct runs.
      GameState.destructionSystemOn=true;
      ReadyroomProcessing.Process(Keys(i => i.vKey=true),beeper);
      Assert.Equal(Core.perspectiveReadyRoom,GameState.perspective);
      GameState.destructionSystemOn=false;
      // With the countdown off, the same v works, and the location is still the system, so only
      // the perspective changed.
      ReadyroomProcessing.Process(Keys(i => i.vKey=true),beeper);
      Assert.Equal(Core.perspectiveOverview,GameState.perspective);
      Assert.Equal(Core.locationSystem,GameState.location);
    }

    [Fact]
    public void OneUnitIsBeamedIntoTheAirUnderTheShipUnlessTheTelepopperIsDamaged() {
      SetUp();
      var rock=new Entity("Rock",1,0,0,0);
      // The rock is body 0 of system 1, matching inSystem and inEntity below; system 0 fills index
      // 0.
      GameState.systems=new[] { new System("Home",11,0,0,0),new System("Test",11,0,5,0) { entities=new[] { rock } } };
      GameState.inSystem=1;
      GameState.inEntity=0;
      GameState.lintorianSystem=GameState.beeboopSystem=GameState.grogSystem=0;
      GameState.location=Core.locationBody;
      GameState.perspective=Core.perspectiveCargo;
      GameState.bodyPosX=GameState.bodyPosY=0;
      // Cargo slot 1 holds 3 of item 5 and cargoChoice selects it; the assertions read column 0 as
      // the item and column 1 as the count.
      GameState.cargoChoice=1;
      GameState.inventory[1,0]=5;
      GameState.inventory[1,1]=3;

      // With damages[0] at 4 the beam does nothing: the air cell stays 0 and the count stays 3.
      GameState.damages[0]=4;
      CargoBayProcessing.Process(Keys(i => i.spaceKey=true),beeper);
      Assert.Equal(0,rock.map[32,48]);
      Assert.Equal(3,GameState.inventory[1,1]);

      // Over void ground the unit would fall away, so it stays aboard.
      GameState.damages[0]=0;
      CargoBayProcessing.Process(Keys(i => i.spaceKey=true),beeper);
      Assert.Equal(3,GameState.inventory[1,1]);
      // Ground (32,16) pairs with air cell (32,48), 32 rows further into the map; with 98 under
      // it, item 5 lands there and the count drops from 3 to 2.
      rock.map[32,16]=98;
      CargoBayProcessing.Process(Keys(i => i.spaceKey=true),beeper);
      Assert.Equal(5,rock.map[32,48]);
      Assert.Equal(2,GameState.inventory[1,1]);

      // The cell is taken now, so a second unit stays aboard.
      CargoBayProcessing.Process(Keys(i => i.enterKey=true),beeper);
      Assert.Equal(2,GameState.inventory[1,1]);
    }

    [Fact]
    public void ARepairTakesItsCostAndIsRefusedWhenTheCargoFallsShort() {
      SetUp();
      GameState.damages[0]=1;
      GameState.damageChoice=0;
      BuildTemplate recipe=global::System.Array.Find(Constant.REPAIR_MENU,r => r.tile==1);
      for (int i=0; i < recipe.resources.GetLength(0); i++) {
        // Each recipe row is read as (item, amount); every amount is given in full except the
        // first, which is one short, so the stock fails by exactly one unit.
        InventoryUtil.Give(GameState.inventory,recipe.resources[i,0],(short)(recipe.resources[i,1] - (i==0 ? 1 : 0)));
      }
      EngineeringProcessing.Process(Keys(i => i.pKey=true),beeper);
      // The short repair leaves the damage at 1 and sets a warning.
      Assert.Equal(1,GameState.damages[0]);
      Assert.NotNull(GameState.warning);

      // One more of the first item makes the stock exact, so every recipe item reaching zero shows
      // the full cost was taken.
      InventoryUtil.Give(GameState.inventory,recipe.resources[0,0]);
      EngineeringProcessing.Process(Keys(i => i.pKey=true),beeper);
      Assert.Equal(0,GameState.damages[0]);
      for (int i=0; i < recipe.resources.GetLength(0); i++) {
        Assert.Equal(0,InventoryUtil.GetAmount(GameState.inventory,recipe.resources[i,0]));
      }
    }

    [Fact]
    public void ATransmissionIsSeenWhenScrolledTo() {
      SetUp();
      GameState.perspective=Core.perspectiveBridge;
      GameState.transmissions=new global::System.Collections.Generic.List<Transmission> { new Transmission(0,"one"),new Transmission(0,"two") };
      BridgeProcessing.Process(Keys(i => i.rKey=true),beeper);
      Assert.True(GameState.transmissionsOpen);
      // With index 0 in view, an Input with no key pressed is enough to mark that transmission
      // seen, while the other stays unseen.
      GameState.viewingTransmission=0;
      TransmissionsProcessing.Process(new Input(),beeper);
      Assert.True(GameState.transmissions[0].seen);
      Assert.False(GameState.transmissions[1].seen);
      // Plus moves the view to index 1 and marks that transmission seen too.
      TransmissionsProcessing.Process(Keys(i => i.plusKey=true),beeper);
      Assert.Equal(1,GameState.viewingTransmission);
      Assert.True(GameState.transmissions[1].seen);
    }

    [Fact]
    public void TheIntroDrawsTheCaptionOfTheCurrentSlide() {
      SetUp();
      var screen=Screen(120,60);
      Resource.introSlides=new[] { new Slide(0,"FIRST","","",10),new Slide(0,"SECOND","","",10) };
      GameState.introSlide=1;
      IntroRendering.Draw();
      // The caption of slide 1 is drawn 14 rows below midScreenY.
      Assert.Contains("SECOND",Row(screen,GameState.midScreenY + 14));
      // Index 2 is past the end of the two slides; the test fails if Draw throws there.
      GameState.introSlide=2;
      IntroRendering.Draw();
    }
  }
}
