/*
 * Checks the station interior by pressing keys frame by frame through StationProcessing alone.
 * Arrive resets the static GameState, docks at one of two stations in a one-system cosmos and runs
 * an empty first frame, in which the station picks its opening room. Tests then reach a sign by
 * setting the torus angle with Sign and pressing its key. Press follows each key frame with an
 * empty one, so the next press is not blocked by the key lock. Rooms are checked by number, and
 * shops by the chits, inventory and addons they change.
 */
using System;
using Xunit;
using static Startron.Tests.TestUtil;

namespace Startron.Tests {
  public class StationTests {
    /// <summary>
    /// Docks at a new station (body index inEntity of a plain system) and runs the first frame.
    /// </summary>
    static Entity Arrive(int inEntity=0,int fine=0,int chits=0) {
      GameState.text=new Text("english");
      GameState.transitionCinematics=GameState.keyLock=GameState.captainsLogOpen=GameState.transmissionsOpen=false;
      GameState.transitionStage=0;
      GameState.message=GameState.warning=null;
      GameState.inventory=new short[30,4];
      GameState.addons=new byte[4];
      GameState.engineColour=0;
      // New stations are built on every call, so entity state such as ratings never carries over
      // between tests.
      var stations=new[] { new Entity("Dock",7,0,0,0),new Entity("Dock",7,0,0,0) };
      GameState.systems=new[] { new System("Home",11,0,0,0) { entities=stations } };
      GameState.inSystem=0;
      GameState.inEntity=inEntity;
      GameState.location=Core.locationBody;
      GameState.perspective=Core.perspectiveStation;
      GameState.fine=fine;
      GameState.chits=chits;
      GameState.bankChits=0;
      // The bank starts at a step of 1; the bank test raises it to 10 with i and brings it back to
      // 1 with two presses of e.
      GameState.bankTransactionSize=1;
      GameState.stationTorusAngle=0;
      // Room starts at 3, so the asserts after the first frame show that arrival chose the room: 5
      // normally, 12 with a fine, 8 at the hideout.
      GameState.room=3;
      Press(i => { });
      return stations[inEntity];
    }

    /// <summary>
    /// One frame as Game runs it (the keys of this frame lock the next one), then a frame with the
    /// key let go.
    /// </summary>
    static void Press(Action<Input> keys) {
      Frame(keys);
      Frame(i => { });
    }

    static void Frame(Action<Input> keys) {
      Input input=Keys(keys);
      StationProcessing.Process(input,beeper);
      GameState.keyLock=input.GetKeyLock();
    }

    static void Sign(double angle,Action<Input> key) {
      // Sets the angle directly instead of walking there, then presses the sign's key.
      GameState.stationTorusAngle=angle;
      Press(key);
    }

    [Fact]
    public void WalkingToASignOpensItsRoomAndTheLiftLeavesTheStation() {
      Arrive();
      Assert.Equal(5,GameState.room);
      // At angle 50, k is out of reach of its sign, so the room stays 5.
      GameState.stationTorusAngle=50;
      Press(i => i.kKey=true);
      Assert.Equal(5,GameState.room);
      double cameraX=GameState.cam3DX;
      // Five right presses at 2 degrees each take the angle from 50 to 60 and move the camera.
      for (int step=0; step < 5; step++) {
        Press(i => i.rightKey=true);
      }
      Assert.Equal(60,GameState.stationTorusAngle,6);
      Assert.NotEqual(cameraX,GameState.cam3DX);
      // At 60, k opens room 10, and l from there returns to room 5.
      Press(i => i.kKey=true);
      Assert.Equal(10,GameState.room);
      Press(i => i.lKey=true);
      Assert.Equal(5,GameState.room);

      // Walking back past 0 wraps the angle.
      GameState.stationTorusAngle=0;
      Press(i => i.leftKey=true);
      // 0 minus a 2-degree step is -2, wrapped to 358.
      Assert.Equal(358,GameState.stationTorusAngle,6);
      // With cinematics on, l at angle 254 does not leave at once; it records the overview as the
      // perspective to seek.
      GameState.transitionCinematics=true;
      Sign(254,i => i.lKey=true);
      Assert.Equal(Core.perspectiveOverview,GameState.seekingPerspective);

      // Docking here again after the doors have closed and opened is a new arrival.
      GameState.transitionStage=0;
      // With transitionStage back at 0 and a fine set, the next frame treats the ship as newly
      // docked and opens room 12.
      GameState.fine=1;
      Press(i => { });
      Assert.Equal(12,GameState.room);

      // Without the doors the body view runs in the same frame, and the l is not its own.
      Arrive(inEntity:1);
      GameState.lintorianSystem=GameState.beeboopSystem=GameState.grogSystem=1;
      GameState.mineTick=GameState.userInterface=0;
      GameState.damages=new byte[4];
      GameState.stationTorusAngle=254;
      // One Input goes to both processors, as in a single game frame; without cinematics the
      // perspective is already the overview when BodyProcessing runs.
      Input leave=Keys(i => i.lKey=true);
      StationProcessing.Process(leave,beeper);
      BodyProcessing.Process(leave,beeper);
      Assert.Equal(Core.perspectiveOverview,GameState.perspective);
      Assert.Null(GameState.message);
    }

    [Fact]
    public void TheScrapShopBuysAndSellsForChitsAndRefusesWhatFallsShort() {
      Arrive(chits:100);
      // Angle 117 with c opens the scrap shop, room 6, with SCRAP_MENU as the current menu.
      Sign(117,i => i.cKey=true);
      Assert.Equal(6,GameState.room);
      Assert.Same(Constant.SCRAP_MENU,GameState.currentMenu);
      // The asserts read SCRAP_MENU rows as (item, buy price, sell price): selling item [0,0] pays
      // [0,2], and buying row 1 costs [1,1].
      byte scrap=(byte)Constant.SCRAP_MENU[0,0];

      // Row 0 is not for sale, and nothing is held to sell yet.
      Press(i => i.leftKey=true);
      Press(i => i.rightKey=true);
      Assert.Equal(100,GameState.chits);
      Assert.NotNull(GameState.warning);
      // With one unit held, the sale pays and empties the stack.
      InventoryUtil.Give(GameState.inventory,scrap);
      Press(i => i.rightKey=true);
      Assert.Equal(100 + Constant.SCRAP_MENU[0,2],GameState.chits);
      Assert.Equal(0,InventoryUtil.GetAmount(GameState.inventory,scrap));

      Press(i => i.downKey=true);
      // Chits one above row 1's price: the purchase leaves exactly 1, and a second purchase at 1
      // chit is refused.
      GameState.chits=Constant.SCRAP_MENU[1,1] + 1;
      Press(i => i.leftKey=true);
      Assert.Equal(1,GameState.chits);
      Assert.Equal(1,InventoryUtil.GetAmount(GameState.inventory,(byte)Constant.SCRAP_MENU[1,0]));
      // Cleared so the next assert proves that the refused purchase set the warning again.
      GameState.warning=null;
      Press(i => i.leftKey=true);
      Assert.Equal(1,GameState.chits);
      Assert.Equal(1,InventoryUtil.GetAmount(GameState.inventory,(byte)Constant.SCRAP_MENU[1,0]));
      Assert.NotNull(GameState.warning);

      // A hold with every slot taken by something else has no room for it, and keeps the chits.
      for (int slot=0; slot < 30; slot++) {
        // Item ids 100 to 129 fill all 30 slots, one unit each.
        GameState.inventory[slot,0]=(short)(100 + slot);
        GameState.inventory[slot,1]=1;
      }
      // Exactly the price in chits, so only the full hold can refuse the purchase, and the warning
      // is cargoFull.
      GameState.chits=Constant.SCRAP_MENU[1,1];
      Press(i => i.leftKey=true);
      Assert.Equal(Constant.SCRAP_MENU[1,1],GameState.chits);
      Assert.Equal(GameState.text.GetText("cargoFull"),GameState.warning);
    }

    [Fact]
    public void TheAddonsShopFitsAnAddonOnceAndThrustersChangeTheEngineColour() {
      // Chits for addon 0 twice plus the row 3 price; after one fit of addon 0 and the thrusters,
      // what is left is the row 0 price.
      Arrive(chits:Constant.ADDONS_MENU[0,1] * 2 + Constant.ADDONS_MENU[3,1]);
      Sign(30,i => i.aKey=true);
      Assert.Equal(4,GameState.room);
      // Enter and space both try to fit row 0; addons[1] staying 0 and the chits falling by a
      // single price show it was fitted once.
      Press(i => i.enterKey=true);
      Press(i => i.spaceKey=true);
      Assert.True(AttributeUtil.Contains(GameState.addons,(byte)Constant.ADDONS_MENU[0,0]));
      Assert.Equal(0,GameState.addons[1]);
      Assert.Equal(Constant.ADDONS_MENU[0,1] + Constant.ADDONS_MENU[3,1],GameState.chits);
      Press(i => i.upKey=true);
      Press(i => i.upKey=true);
      Press(i => i.upKey=true);
      Press(i => i.upKey=true);
      Press(i => i.spaceKey=true);
      // The engine colour goes from 0 to 10, and the chits fall by the row 3 price.
      Assert.Equal(10,GameState.engineColour);
      Assert.Equal(Constant.ADDONS_MENU[0,1],GameState.chits);
    }

    [Fact]
    public void TheBankTakesAndGivesBackTheTransactionSize() {
      Arrive(chits:15);
      Sign(75,i => i.kKey=true);
      // i raises the transaction size from 1 to 10.
      Press(i => i.iKey=true);
      Assert.Equal(10,GameState.bankTransactionSize);
      // From 15 chits the first d deposits 10; the second is refused with only 5 left, so 5 and 10
      // remain.
      Press(i => i.dKey=true);
      Press(i => i.dKey=true);
      Assert.Equal(5,GameState.chits);
      Assert.Equal(10,GameState.bankChits);
      // The first w takes the 10 back; the second finds the bank empty.
      Press(i => i.wKey=true);
      Press(i => i.wKey=true);
      Assert.Equal(15,GameState.chits);
      Assert.Equal(0,GameState.bankChits);
      Press(i => i.eKey=true);
      Press(i => i.eKey=true);
      Assert.Equal(1,GameState.bankTransactionSize);
      // r opens the transmissions, and the bank room, 10, stays open behind them.
      Press(i => i.rKey=true);
      Assert.True(GameState.transmissionsOpen);
      Assert.Equal(10,GameState.room);
    }

    [Fact]
    public void AFineOpensTheAdministrationWhereItIsPaidAndAPirateStationItsShop() {
      // A fine of 300 opens room 12 on arrival; 200 chits cannot pay it, so the first p changes
      // nothing.
      Arrive(fine:300,chits:200);
      Assert.Equal(12,GameState.room);
      Press(i => i.pKey=true);
      Assert.Equal(300,GameState.fine);
      GameState.chits=500;
      // With 500, p pays the 300, leaving 200, and l then leads to room 5.
      Press(i => i.pKey=true);
      Assert.Equal(0,GameState.fine);
      Assert.Equal(200,GameState.chits);
      Press(i => i.lKey=true);
      Assert.Equal(5,GameState.room);

      // One way in, and a system type of 1: the pirates' hideout.
      GameState.systems[0]=new System("Cove",1,0,0,0) { n=0,entities=new[] { new Entity("Hideout",7,0,0,0) } };
      GameState.inEntity=0;
      // The empty frame opens the hideout in room 8 with PIRATE_MENU as its menu.
      Press(i => { });
      Assert.Equal(8,GameState.room);
      Assert.Same(Constant.PIRATE_MENU,GameState.currentMenu);
    }

    [Fact]
    public void AJobFromTheBarIsHandedInForItsRewardAndRating() {
      Entity station=Arrive(chits:10);
      // Angle 297 with b opens the bar, room 1; o starts a job conversation whose index is read
      // back.
      Sign(297,i => i.bKey=true);
      Assert.Equal(1,GameState.room);
      Press(i => i.oKey=true);
      int job=GameState.jobIndex;
      Assert.NotNull(GameState.conversation);
      // The asserts read WORK_OPTIONS rows as (item, amount, reward, rating, rating slot).
      byte resource=(byte)Constant.WORK_OPTIONS[job,0];
      short amount=(short)Constant.WORK_OPTIONS[job,1];
      // One short of the amount: h is refused, chits stay at 10 and the conversation stays open.
      InventoryUtil.Give(GameState.inventory,resource,(short)(amount - 1));
      Press(i => i.hKey=true);
      Assert.Equal(10,GameState.chits);
      Assert.NotNull(GameState.conversation);

      // Two more make amount plus one; the hand-in takes exactly the amount, leaving 1, pays the
      // reward, sets the rating and closes the conversation.
      InventoryUtil.Give(GameState.inventory,resource,2);
      Press(i => i.hKey=true);
      Assert.Equal(10 + Constant.WORK_OPTIONS[job,2],GameState.chits);
      Assert.Equal(Constant.WORK_OPTIONS[job,3],station.ratings[Constant.WORK_OPTIONS[job,4]]);
      Assert.Equal(1,InventoryUtil.GetAmount(GameState.inventory,resource));
      Assert.Null(GameState.conversation);
    }

    [Fact]
    public void EachArcadeGameIsEnteredFromTheBarAndLeftBackToIt() {
      Arrive(inEntity:0);
      Sign(297,i => i.bKey=true);
      Press(i => i.aKey=true);
      Assert.Equal(7,GameState.room);
      // A held l leaves the game only, and nothing leaves while the log is open.
      GameState.captainsLogOpen=true;
      Press(i => i.lKey=true);
      Assert.Equal(7,GameState.room);
      GameState.captainsLogOpen=false;
      // The l is held for two frames before release, and one exit happens, to the bar.
      Frame(i => i.lKey=true);
      Press(i => i.lKey=true);
      Assert.Equal(1,GameState.room);
      // p opens room 9, and l returns to the bar.
      Press(i => i.pKey=true);
      Assert.Equal(9,GameState.room);
      Press(i => i.lKey=true);
      Assert.Equal(1,GameState.room);

      Arrive(inEntity:1);
      // A right step from 295 lands on 297, the bar sign; at station 1, b then a opens room 11
      // instead of 7.
      Sign(295,i => i.rightKey=true);
      double cameraX=GameState.cam3DX;
      int light=Graphics3DUtil.ambientLight;
      Press(i => i.bKey=true);
      Press(i => i.aKey=true);
      Assert.Equal(11,GameState.room);
      // The camera is moved while in the game; leaving restores the camera x and ambient light
      // recorded before entering.
      GameState.cam3DX=40;
      Press(i => i.lKey=true);
      Assert.Equal(1,GameState.room);
      Assert.Equal(cameraX,GameState.cam3DX);
      Assert.Equal(light,Graphics3DUtil.ambientLight);

      // Back in the maze, the camera stands on the player's cell again.
      MazeBase.MazeBaseGameState.positionX=2;
      MazeBase.MazeBaseGameState.positionZ=3;
      Press(i => i.aKey=true);
      // Cell (2,3) puts the camera at 8 and 12 wall sizes, four times each coordinate.
      Assert.Equal(8 * MazeBase.MazeBaseGameState.wallSize,GameState.cam3DX);
      Assert.Equal(12 * MazeBase.MazeBaseGameState.wallSize,GameState.cam3DZ);
    }
  }
}
