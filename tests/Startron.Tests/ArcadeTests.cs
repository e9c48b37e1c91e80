/*
 * Checks the three arcade games, the maze, the Spacejack card table and the rock blaster, by
 * feeding crafted Input to their Process methods and reading the static game state they change.
 * SetUp reloads text, resources and the 3D renderer and returns a 120 by 60 screen buffer, so each
 * test calls it before anything else. Corridor and Maze build and step a hand-made maze, Table,
 * TableUntil and Deal step the card table, and Blast steps the rock blaster. Because all game
 * state is static and shared, the order of steps inside each test is part of what it checks.
 */
using System;
using System.Collections.Generic;
using Startron.MazeBase;
using Startron.RockBlaster;
using Startron.Spacejack;
using Xunit;
using static Startron.Tests.TestUtil;

namespace Startron.Tests {
  public class ArcadeTests {
    static ConsoleUtil.ColouredChar[,] SetUp() {
      GameState.text=new Text("english");
      GameState.captainsLogOpen=false;
      // The building image list is emptied before Resource.Load fills it, so its contents come
      // from this load alone.
      Constant.BUILDING_IMAGES.Clear();
      Resource.Load();
      Graphics3DUtil.SetUp(120,60);
      return Screen(120,60);
    }

    // The maze as the player meets it: flood from the start, opening a door whenever a key has been
    // picked up; baddies block. True when every key and alien is reached and the exit is beside a
    // reached cell.
    static bool Solvable(byte[,] tiles) {
      // The maze is 20 by 20 and the player starts at (1,1).
      var seen=new bool[20,20];
      var doors=new List<(int x,int z)>();
      var cells=new Stack<(int x,int z)>();
      int keys=0;
      seen[1,1]=true;
      cells.Push((1,1));
      while (cells.Count > 0) {
        var (x,z)=cells.Pop();
        if (tiles[x,z] == (byte)Tile.KEY) keys++;
        // Neighbours are not bounds-checked. Border cells are walls and are never pushed, so every
        // popped cell lies inside and its neighbours stay in range.
        foreach (var (nx,nz) in new[] { (x + 1,z),(x - 1,z),(x,z + 1),(x,z - 1) }) {
          byte tile=tiles[nx,nz];
          // A door is recorded once, as soon as any flooded cell touches it.
          if (tile == (byte)Tile.DOOR && !doors.Contains((nx,nz))) doors.Add((nx,nz));
          // Only walkway, key and alien cells are flooded; doors and the exit are never entered
          // this way.
          if (!seen[nx,nz] && (tile == (byte)Tile.WALKWAY || tile == (byte)Tile.KEY || tile == (byte)Tile.ALIEN)) {
            seen[nx,nz]=true;
            cells.Push((nx,nz));
          }
        }
        // When the flood runs dry, one held key opens the first unopened door and flooding goes on
        // from it. For example, a key beside the start is counted (keys 1), the stack empties, the
        // door behind it is opened (keys 0) and the area past it is flooded.
        if (cells.Count == 0 && keys > 0 && doors.Exists(d => !seen[d.x,d.z])) {
          var door=doors.Find(d => !seen[d.x,d.z]);
          keys--;
          // Marking the door as seen stops Exists and Find from picking it again.
          seen[door.x,door.z]=true;
          cells.Push(door);
        }
      }
      bool exitReached=false;
      // Only inner cells are scanned. Any key or alien left unreached fails at once.
      for (int x=1; x < 19; x++) {
        for (int z=1; z < 19; z++) {
          if ((tiles[x,z] == (byte)Tile.KEY || tiles[x,z] == (byte)Tile.ALIEN) && !seen[x,z]) return false;
          // The exit is never flooded itself; it counts as reached when any of its four neighbours
          // was reached.
          if (tiles[x,z] == (byte)Tile.EXIT) exitReached=seen[x + 1,z] || seen[x - 1,z] || seen[x,z + 1] || seen[x,z - 1];
        }
      }
      return exitReached;
    }

    /// <summary>
    /// Counts every cell of the given tile, the border included.
    /// </summary>
    static int Count(byte[,] tiles,Tile tile) {
      int n=0;
      foreach (byte t in tiles) if (t == (byte)tile) n++;
      return n;
    }

    [Fact]
    public void EveryMazeLevelIsWalledAndSolvableFromTheStart() {
      SetUp();
      // Levels 0 to 4 are the game's five levels.
      for (int level=0; level < 5; level++) {
        MazeBaseGameState.level=level;
        MazeBaseGenerationUtil.CreateNewMap();
        byte[,] tiles=MazeBaseGameState.tiles;
        for (int i=0; i < 20; i++) {
          Assert.True(tiles[i,0] == (byte)Tile.WALL && tiles[0,i] == (byte)Tile.WALL && tiles[i,19] == (byte)Tile.WALL && tiles[19,i] == (byte)Tile.WALL);
        }
        Assert.True(Solvable(tiles),"level " + level);
        // The number of aliens on a level must match that level's point count.
        Assert.Equal(MazeBaseConstant.POINTS_PER_LEVEL[level],Count(tiles,Tile.ALIEN));
        Assert.Equal(MazeBaseConstant.DOORS_PER_LEVEL[level],Count(tiles,Tile.DOOR));
        Assert.Equal(Count(tiles,Tile.DOOR),Count(tiles,Tile.KEY));
        Assert.Equal(1,Count(tiles,Tile.EXIT));
        Assert.Equal((byte)MazeBaseGameStateEnum.GAME,MazeBaseGameState.state);
        // The camera is placed 4 world units per maze cell, at the player's cell.
        Assert.Equal(4.0 * MazeBaseGameState.positionX,GameState.cam3DX);
        Assert.Equal(4.0 * MazeBaseGameState.positionZ,GameState.cam3DZ);
      }
    }

    // The player at (1,1) facing south, in a maze of nothing but the given cells south of it.
    static void Corridor(params Tile[] south) {
      MazeBaseGameState.level=0;
      // A real map is generated first so the rest of the maze state is set up, and then its tiles
      // are overwritten.
      MazeBaseGenerationUtil.CreateNewMap();
      byte[,] tiles=MazeBaseGameState.tiles;
      for (int x=0; x < 20; x++) {
        for (int z=0; z < 20; z++) tiles[x,z]=(byte)(x == 1 && z == 1 ? Tile.WALKWAY : Tile.WALL);
      }
      // The given cells run south from z = 2, so the first one is the cell the player faces.
      for (int i=0; i < south.Length; i++) tiles[1,2 + i]=(byte)south[i];
      // Facing south, moving forward raises positionZ, as the tests below rely on.
      MazeBaseGameState.direction=(int)Direction.SOUTH;
      MazeBaseGameState.camAngle=0;
    }

    static void Maze(Action<Input> press) {
      // The camera is put back on the player's cell before every step, using the same
      // 4-units-per-cell rule.
      GameState.cam3DX=4 * MazeBaseGameState.positionX;
      GameState.cam3DZ=4 * MazeBaseGameState.positionZ;
      MazeBaseProcessing.Process(Keys(press),beeper);
    }

    [Fact]
    public void AWallBlocksTheWayAndAKeyOpensADoor() {
      SetUp();
      Corridor(Tile.WALL);
      // A wall ahead leaves the player at z = 1.
      Maze(i => i.upKey=true);
      Assert.Equal(1,MazeBaseGameState.positionZ);

      Corridor(Tile.DOOR);
      // Pressing space at a door with no key leaves it shut.
      Maze(i => i.spaceKey=true);
      Assert.Equal((byte)Tile.DOOR,MazeBaseGameState.tiles[1,2]);

      Corridor(Tile.KEY,Tile.DOOR);
      // Stepping onto the key moves the player to z = 2 and adds one key.
      Maze(i => i.upKey=true);
      Assert.Equal(2,MazeBaseGameState.positionZ);
      Assert.Equal(1,MazeBaseGameState.keys);
      // Space at the door spends the key (1 to 0) and opens it, and the next step goes through to
      // z = 3.
      Maze(i => i.spaceKey=true);
      Assert.Equal((byte)Tile.OPEN_DOOR,MazeBaseGameState.tiles[1,3]);
      Assert.Equal(0,MazeBaseGameState.keys);
      Maze(i => i.upKey=true);
      Assert.Equal(3,MazeBaseGameState.positionZ);
    }

    [Fact]
    public void TheExitLeadsToTheNextLevelAndOnTheFifthWinsTheGame() {
      SetUp();
      Corridor(Tile.EXIT);
      // An exit on level 3 leads to level 4 with play going on; an exit on level 4, the fifth,
      // wins instead, and b then returns to the menu.
      MazeBaseGameState.level=3;
      Maze(i => i.spaceKey=true);
      Assert.Equal(4,MazeBaseGameState.level);
      Assert.Equal((byte)MazeBaseGameStateEnum.GAME,MazeBaseGameState.state);

      Corridor(Tile.EXIT);
      MazeBaseGameState.level=4;
      Maze(i => i.spaceKey=true);
      Assert.Equal((byte)MazeBaseGameStateEnum.WIN,MazeBaseGameState.state);
      Maze(i => i.bKey=true);
      Assert.Equal((byte)MazeBaseGameStateEnum.MENU,MazeBaseGameState.state);
    }

    static void Table(Action<Input> press) {
      Ready(typeof(SpacejackProcessing));
      SpacejackProcessing.Process(Keys(press),beeper);
    }

    static void TableUntil(byte mode) {
      // Takes at most 20 empty steps; the assertion fails if the mode never arrives.
      for (int i=0; i < 20 && SpacejackGameState.mode != mode; i++) Table(_ => { });
      Assert.Equal(mode,SpacejackGameState.mode);
    }

    // Deals a round, lets the player draw extra cards, then sets the hands' faces (values: face % 13
    // + 1, 10 at most) and lets the opponents draw; they hold 18, 19 and 20, so none draws. Play
    // again and draw are pressed at once, while the table's pause runs: a prompt on screen takes
    // its key.
    static void Deal(int draws,params byte[] bottom) {
      // Both keys are chosen from the current mode, so the same call starts the first deal (from
      // END) and the next round (from REVEAL).
      SpacejackProcessing.Process(Keys(i => { i.dKey=SpacejackGameState.mode == SpacejackConstant.END; i.pKey=SpacejackGameState.mode == SpacejackConstant.REVEAL; }),beeper);
      Assert.Equal(SpacejackConstant.DEAL,SpacejackGameState.mode);
      TableUntil(SpacejackConstant.DRAW);
      // Each d press draws one more card for the bottom seat.
      for (int n=0; n < draws; n++) SpacejackProcessing.Process(Keys(i => i.dKey=true),beeper);
      // Seats go bottom, left, top, right. The opponents get 12 and 7 (10 + 8 = 18), 11 and 8 (10
      // + 9 = 19), and 10 and 9 (10 + 10 = 20).
      byte[][] faces={ bottom,new byte[] { 12,7 },new byte[] { 11,8 },new byte[] { 10,9 } };
      Card[][] hands={ SpacejackGameState.playerBottomHand,SpacejackGameState.playerLeftHand,SpacejackGameState.playerTopHand,SpacejackGameState.playerRightHand };
      for (int seat=0; seat < 4; seat++) {
        // Only the first cards of each hand are rewritten, so the bottom faces given must not
        // outnumber the cards dealt plus drawn.
        for (int i=0; i < faces[seat].Length; i++) hands[seat][i].face=faces[seat][i];
      }
      Table(i => i.bKey=true);
      TableUntil(SpacejackConstant.BET);
    }

    [Fact]
    public void ARoundIsWonByTheHandClosestTo21WithoutGoingOver() {
      SetUp();
      GameState.chits=100;
      SpacejackProcessing.SetUp();
      // Bottom faces 9, 4 and 5 give 10 + 5 + 6 = 21, which beats the opponents' 18, 19 and 20.
      Deal(1,9,4,5);
      Assert.Equal(3,SpacejackGameState.playerBottomLastCard);
      Assert.Equal(2,SpacejackGameState.playerRightLastCard);
      Assert.True(SpacejackGameState.playerBottomHand[0].shown && !SpacejackGameState.playerLeftHand[0].shown && SpacejackGameState.playerLeftHand[0].sideways);
      Table(i => i.pKey=true);
      TableUntil(SpacejackConstant.REVEAL);
      Assert.Equal(SpacejackConstant.BOTTOM_PLAYER,SpacejackGameState.playerWon);
      Assert.Equal(40,SpacejackGameState.lastPot);
      // The won round takes the player's chits from 100 to 130.
      Assert.Equal(130,GameState.chits);

      // 22 is as near 21 as the right seat's 20, but over.
      Deal(1,9,8,2);
      Table(i => i.pKey=true);
      TableUntil(SpacejackConstant.REVEAL);
      Assert.Equal(SpacejackConstant.RIGHT_PLAYER,SpacejackGameState.playerWon);
      // The lost round takes 10 chits, from 130 to 120.
      Assert.Equal(120,GameState.chits);
    }

    [Fact]
    public void ABetBeyondTheChitsIsRefusedAndAFoldLosesEvenA21() {
      SetUp();
      GameState.chits=5;
      SpacejackProcessing.SetUp();
      // The bottom seat gets faces 0 and 12, with no extra draw.
      Deal(0,0,12);
      Table(i => i.pKey=true);
      // With only 5 chits the bet is refused: the player is still the one betting and the pot
      // stays at 0.
      Assert.Equal(SpacejackConstant.BOTTOM_PLAYER,SpacejackGameState.playerBetting);
      Assert.Equal(0,SpacejackGameState.pot);
      Table(i => i.fKey=true);
      TableUntil(SpacejackConstant.REVEAL);
      Assert.Equal(SpacejackConstant.RIGHT_PLAYER,SpacejackGameState.playerWon);
      // After the fold the right seat's 20 wins, and the player's 5 chits are untouched.
      Assert.Equal(5,GameState.chits);
    }

    static void Blast(Action<Input> press) {
      Ready(typeof(RockBlasterProcessing));
      RockBlasterProcessing.Process(Keys(press));
    }

    [Fact]
    public void ABulletBreaksARockAndTheHighScoreIsKept() {
      SetUp();
      GameState.rockBlasterHighScore=5;
      // Starting dead means the space press below begins a new game.
      RockBlasterGameState.alive=false;
      RockBlasterGameState.rockTicks=0;
      Blast(i => i.spaceKey=true);
      // The ship is placed at (40,20) and the right key turns it toward the rock placed 10 columns
      // to its right at (50,20).
      RockBlasterGameState.shipX=40;
      RockBlasterGameState.shipY=20;
      Blast(i => i.rightKey=true);
      var rock=new Rock(50,20,0,0,0,0,1);
      RockBlasterGameState.rocks[0]=rock;
      Blast(i => i.spaceKey=true);
      // Gives the bullet up to 15 frames to reach the rock.
      for (int i=0; i < 15 && rock.health > 0; i++) Blast(_ => { });
      Assert.Equal(0,rock.health);
      Assert.Equal(10,RockBlasterGameState.points);

      // A rock placed on the ship kills it, and the 10 points beat the stored high score of 5.
      RockBlasterGameState.rocks[1]=new Rock(RockBlasterGameState.shipX,RockBlasterGameState.shipY,0,0,0,0,9);
      Blast(_ => { });
      Assert.False(RockBlasterGameState.alive);
      Assert.Equal(10,GameState.rockBlasterHighScore);
      // In the next game the ship dies with fewer points, so the high score stays at 10.
      Blast(i => i.spaceKey=true);
      RockBlasterGameState.rocks[0]=new Rock(RockBlasterGameState.shipX,RockBlasterGameState.shipY,0,0,0,0,9);
      Blast(_ => { });
      Assert.Equal(10,GameState.rockBlasterHighScore);
    }

    [Fact]
    public void EachGameDrawsWhatTheStationShows() {
      var screen=SetUp();
      MazeBaseGameState.state=(byte)MazeBaseGameStateEnum.MENU;
      // From the menu, n starts a maze game and fills its view.
      MazeBaseProcessing.Process(Keys(i => i.nKey=true),beeper);
      MazeBaseRendering.Draw();
      // Columns 20 to 99 of row 30 must hold no blank cell, so the 3D view covers that span.
      Assert.DoesNotContain(' ',Row(screen,30).Substring(20,80));
      Assert.Contains("Level 1/5",Row(screen,47));

      screen=Screen(120,60);
      SpacejackProcessing.SetUp();
      SpacejackRendering.Draw();
      Assert.Contains("Deal",Row(screen,20));
      Table(i => i.dKey=true);
      TableUntil(SpacejackConstant.DRAW);
      screen=Screen(120,60);
      SpacejackRendering.Draw();
      // The suit symbol is chosen by face / 13 and must appear in the bottom hand's row.
      Assert.Contains("♥♦♣♠"[SpacejackGameState.playerBottomHand[0].face / 13],Row(screen,35));

      screen=Screen(120,60);
      RockBlasterGameState.alive=false;
      RockBlasterProcessing.Process(Keys(i => i.spaceKey=true));
      RockBlasterRendering.Draw();
      // The ship is drawn at its position offset by (20,10) and must be one of the four pointing
      // glyphs.
      Assert.Contains(screen[20 + RockBlasterGameState.shipX,10 + RockBlasterGameState.shipY].Character,"▲►▼◄");
    }
  }
}
