/*
 * Checks the text, box, marquee, backdrop and 3D drawing helpers against small screen buffers
 * whose cells the tests read directly. NewScreen sets the GameState size, makes and clears a
 * buffer, then uses reflection to get GeneralDrawUtil's private static screen array, so later
 * draws can be checked cell by cell.
 */
using System.Reflection;
using Xunit;

namespace Startron.Tests {
  public class DrawingTests {
    static ConsoleUtil.ColouredChar[,] NewScreen(short w,short h) {
      GameState.screenWidth=w;
      GameState.screenHeight=h;
      GeneralDrawUtil.CreateScreen(w,h);
      GeneralDrawUtil.ClearScreenBuffer();
      // The buffer is a non-public static field, so it is read through reflection.
      return (ConsoleUtil.ColouredChar[,])typeof(GeneralDrawUtil).GetField("screen",BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    /// <summary>
    /// Builds a 4 by 4 texture filled with one colour, so any drawn pixel shows which face it came
    /// from.
    /// </summary>
    static Texture Plain(short colour) {
      var bitmap=new short[4,4];
      for (int x=0; x < 4; x++) {
        for (int y=0; y < 4; y++) {
          bitmap[x,y]=colour;
        }
      }
      return new Texture(bitmap,4,4,0,false,false);
    }

    [Fact]
    public void CentredAndRightTextColourTheirHotkeyRed() {
      var screen=NewScreen(20,3);
      // Centred at x 10, the 4-letter "Deal" starts at x 8, and its hotkey 'a' lands on x 10 in
      // red (4) while the other letters stay white (15).
      GeneralDrawUtil.DrawCentreText("Deal",10,0,'a');
      // Right-aligned, "Leave" ends at x 10 and starts at x 6, so the hotkey 'v' is at x 9.
      GeneralDrawUtil.DrawRightText("Leave",10,1,'v');

      Assert.Equal('D',screen[8,0].Character);
      Assert.Equal(4,screen[10,0].FrontColour);
      Assert.Equal(15,screen[9,0].FrontColour);
      Assert.Equal('e',screen[10,1].Character);
      Assert.Equal(4,screen[9,1].FrontColour);
      Assert.Equal(15,screen[10,1].FrontColour);
    }

    [Fact]
    public void ABoxPastTheEdgesIsClippedToTheScreen() {
      var screen=NewScreen(6,4);
      // Box ends are exclusive: the box from x -2 to 3 fills columns 0 to 2, so column 3 stays 0.
      GeneralDrawUtil.DrawBox(3,-2,-2,3,2);
      GeneralDrawUtil.DrawBox(5,4,2,9,9);

      Assert.Equal(3,screen[0,0].BackColour);
      Assert.Equal(0,screen[3,0].BackColour);
      Assert.Equal(5,screen[5,3].BackColour);
      Assert.Equal(0,screen[3,3].BackColour);

      // A screen made larger than GameState's size is cleared and drawn to its new edges.
      GeneralDrawUtil.CreateScreen(8,5);
      GeneralDrawUtil.ClearScreenBuffer();
      // There is no assertion here: the check is that drawing to the cell at (7,4) raises no index
      // error.
      GeneralDrawUtil.DrawBox(2,7,4,8,5);
    }

    [Fact]
    public void TheMarqueeWindowMovesWithMarqueeIndex() {
      var screen=NewScreen(8,1);
      GameState.marqueeIndex=0;
      // The window covers columns 2 to 4 (end 5 exclusive). At index 0 it shows "NEW", and at
      // index 2 it shows "WS" followed by a blank.
      GeneralDrawUtil.DrawMarquee("NEWS",2,0,5);
      Assert.Equal("  NEW   ",Row(screen,0));

      GameState.marqueeIndex=2;
      GeneralDrawUtil.DrawMarquee("NEWS",2,0,5);
      Assert.Equal("  WS    ",Row(screen,0));
    }

    [Fact]
    public void TheBackdropShowsThroughTransparentSceneCells() {
      var screen=NewScreen(4,2);
      GameState.mode=Core.modeGameplay;
      var system=new System("Test",1,0,0,0) { spaceColour=2 };
      SpaceDrawUtil.DrawBackdrop(system,null);
      // The ₧ cell lets the backdrop colour 2 show through, and row 1, which the one-line scene
      // does not cover, keeps the backdrop too.
      ImageDrawUtil.DrawScene(new[] { "a₧b" });

      Assert.Equal('a',screen[0,0].Character);
      Assert.Equal(0,screen[0,0].BackColour);
      Assert.Equal(2,screen[1,0].BackColour);
      Assert.Equal(2,screen[1,1].BackColour);
    }

    [Fact]
    public void ANearerFaceHidesAFartherOneWhicheverComesFirst() {
      var screen=NewScreen(20,10);
      Resource.textures=new[] { Plain(3),Plain(5) };
      Graphics3DUtil.SetUp(20,10);
      Graphics3DUtil.ClearBuffers();
      // The near face (half-height 6 pixel rows) goes in before the far one (half-height 2).
      Graphics3DUtil.AddFaceToDepthBuffer(0,0,5,10 - 6,10,10 + 6,0);
      Graphics3DUtil.AddFaceToDepthBuffer(0,1,0,10 - 2,20,10 + 2,0);
      Graphics3DUtil.DrawWalls();
      Graphics3DUtil.DrawScreenBuffer(0,0);

      // At column 7 both faces overlap and the near face's colour 3 wins, even though it was added
      // first.
      Assert.Equal(3,screen[7,5].FrontColour);
      Assert.Equal(3,screen[7,3].FrontColour);
      Assert.Equal(5,screen[2,5].FrontColour);
      // At column 2 only the short far face is present, so row 3 lies above it and stays blank.
      Assert.Equal(' ',screen[2,3].Character);
    }

    [Fact]
    public void TheScreenBufferIsCroppedByTheMargins() {
      var screen=NewScreen(10,6);
      Resource.textures=new[] { Plain(3) };
      Graphics3DUtil.SetUp(10,6);
      Graphics3DUtil.ClearBuffers();
      // This one face fills the whole buffer, so only the margins decide which cells are drawn.
      Graphics3DUtil.AddFaceToDepthBuffer(0,0,0,0,10,12,0);
      Graphics3DUtil.DrawWalls();
      // Margins of 2 columns and 1 row leave columns 2 to 7 on rows 1 to 4.
      Graphics3DUtil.DrawScreenBuffer(2,1);

      Assert.Equal("          ",Row(screen,0));
      Assert.Equal("  ██████  ",Row(screen,1));
      Assert.Equal("  ██████  ",Row(screen,4));
      Assert.Equal("          ",Row(screen,5));
    }

    [Fact]
    public void ALineToANodeAtTheCameraIsDrawnOnlyWhereItIsOnScreen() {
      var screen=NewScreen(10,6);
      Graphics3DUtil.SetUp(10,6);
      Graphics3DUtil.ClearBuffers();
      // A node at the camera projects to an endless height, which the line must not walk.
      Graphics3DUtil.DrawLine(9,4,int.MinValue,4,11);
      Graphics3DUtil.DrawScreenBuffer(0,0);

      Assert.Equal("    █     ",Row(screen,0));
      Assert.Equal("    █     ",Row(screen,5));
      // The line fills column 4 from the top row to the bottom row in colour 9.
      Assert.Equal(9,screen[4,5].FrontColour);
    }

    /// <summary>
    /// Joins the characters of one row, left to right.
    /// </summary>
    static string Row(ConsoleUtil.ColouredChar[,] screen,int y) {
      var row="";
      for (int x=0; x < screen.GetLength(0); x++) {
        row+=screen[x,y].Character;
      }
      return row;
    }
  }
}
