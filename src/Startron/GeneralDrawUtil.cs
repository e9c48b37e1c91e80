/*
 * Keeps one static grid of coloured console cells that every drawing routine writes into, and
 * sends the whole grid to the Windows or Linux console backend when Render runs. CreateScreen
 * sizes the grid and ClearScreenBuffer blanks it. The draw methods then layer text, boxes, lines,
 * tiles, portraits and procedural shapes on top, and later writes replace earlier ones cell by
 * cell. Filled round shapes are first rasterised into a shared 64x64 pixel buffer, then folded
 * into cells two pixel rows at a time with half-block characters. Ground colours, the flash
 * toggle, the marquee position and the current system are read from GameState at draw time.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Startron
{
    /// <summary>
    /// Static members only, so there is one screen buffer per process and every caller draws into
    /// the same grid.
    /// </summary>
    class GeneralDrawUtil
    {
        /// <summary>
        /// Scratch raster for filled shapes, indexed [column, pixel row], with the shape centred at
        /// (32, 32). Each entry is 0 for empty, 1 for the secondary colour or 2 for the primary
        /// colour, as DrawCircleBuffer reads them. DrawFilledCircle, DrawSun and DrawSphere each
        /// clear it before filling, so nothing carries over from one shape to the next.
        /// </summary>
        static byte[,] circleBuffer = new byte[64,64];
        /// <summary>
        /// Limits used by every clipped write. Both stay 0 until CreateScreen runs, so any draw
        /// before then falls outside the range and writes nothing.
        /// </summary>
        static short screenWidth;
        static short screenHeight;
        /// <summary>
        /// Cell grid indexed [x, y], with x across and y down. CreateScreen replaces it wholesale
        /// and Render hands it to the console backend as a whole.
        /// </summary>
        static ConsoleUtil.ColouredChar[,] screen;
        /// <summary>
        /// One shared generator. The random choices in DrawSun and DrawTile therefore differ on
        /// every call, and those shapes shimmer from frame to frame.
        /// </summary>
        static readonly Random random = new Random();

        /// <summary>
        /// Allocates a fresh grid, dropping everything drawn before. The width and height are
        /// stored with it so the bounds checks match the new array.
        /// </summary>
        public static void CreateScreen(short newScreenWidth, short newScreenHeight)
        {
            screen = new ConsoleUtil.ColouredChar[newScreenWidth, newScreenHeight];

            // These are the only limits the clipped writes test, so they must always describe the
            // array allocated just above.
            screenWidth = newScreenWidth;
            screenHeight = newScreenHeight;
        }

        /// <summary>
        /// Resets every cell to a white space on black. Helpers that set only the character, or
        /// only the character and front colour, keep whatever background is left here or by earlier
        /// draws.
        /// </summary>
        public static void ClearScreenBuffer()
        {
            for (int x = 0; x < screenWidth; x++)
            {
                for (int y = 0; y < screenHeight; y++)
                {
                    screen[x, y].Character = ' ';
                    screen[x, y].FrontColour = (short)ConsoleColors.White;
                    screen[x, y].BackColour = (short)ConsoleColors.Black;
                }
            }
        }

        /// <summary>
        /// Nothing reaches the console until this runs. The platform flag picks the backend, and
        /// the backend receives the whole buffer at once.
        /// </summary>
        public static void Render()
        {
            if (ProgramUtil.isWindows) WindowsConsole.RenderScreen(screen);
            else LinuxConsole.RenderScreen(screen);
        }

        #region drawing

        /// <summary>
        /// Zeroes all 64x64 entries so a new shape starts from an empty raster.
        /// </summary>
        public static void ClearCircleBuffer()
        {
            for (int x = 0; x < 64; x++)
            {
                for (int y = 0; y < 64; y++)
                {
                    circleBuffer[x, y] = 0;
                }
            }
        }

        /// <summary>
        /// Folds the pixel raster into screen cells. Raster column i goes to screen column x + i -
        /// 32. Each pair of pixel rows, j above and j + 1 below, becomes one cell at row y + (j -
        /// 32) / 2. Value 2 draws in frontColour and value 1 in backColour. Example: with x = 10
        /// and y = 20, pixel (40, 36) lands in column 18, row 22. Pairs with both pixels empty are
        /// skipped, so the cell underneath shows through.
        /// </summary>
        static void DrawCircleBuffer(Int16 frontColour, Int16 backColour, int x, int y)
        {
            // Covers all 64 raster columns, so raster column 32 lands exactly on screen column x.
            for (int i = 0; i < 64; i++)
            {
                // Steps by two because each text cell holds two stacked pixels. j + 1 is at most
                // 63, so the inner reads stay inside the buffer.
                for (int j = 0; j < 64; j += 2)
                {
                    switch (circleBuffer[i, j])
                    {
                        // top pixel off
                        case 0:
                            // Only the lower pixel can be set here. A lower half block is drawn
                            // through the front-colour overload, so the upper half keeps the
                            // cell's existing background.
                            switch (circleBuffer[i, j + 1])
                            {
                                // bottom pixel off, do nothing
                                case 0: continue;

                                // bottom pixel secondary colour
                                case 1:
                                    // j is always even, so (j - 32) * 0.5 is a whole number. Pixel
                                    // rows 32 and 33 map to row y, and rows 30 and 31 to row y -
                                    // 1.
                                    DrawCharacter(backColour, '▄', x + i - 32, (int)(y + ((j - 32) * 0.5f)));
                                    continue;

                                // bottom pixel primary colour
                                case 2: 
                                    DrawCharacter(frontColour, '▄', x + i - 32, (int)(y + ((j - 32) * 0.5f)));
                                    continue;

                                // Raster values other than 0, 1 and 2 count as empty.
                                default: continue;
                            }

                        // top pixel = secondary colour
                        case 1:
                            // The upper pixel is secondary. With the lower pixel empty, only the
                            // upper half is coloured and the background is left as it was.
                            switch (circleBuffer[i, j + 1])
                            {
                                // bottom pixel off
                                case 0: DrawCharacter(backColour, '▀', x + i - 32, (int)(y + ((j - 32) * 0.5f)));
                                    continue;

                                // bottom pixel = secondary colour
                                case 1: DrawCharacter(backColour, backColour, '█', x + i -32, (int)(y + ((j - 32) * 0.5f)));
                                    continue;

                                // bottom pixel = primary colour
                                case 2: DrawCharacter(frontColour, backColour, '▄', x + i - 32, (int)(y + ((j - 32) * 0.5f)));
                                    continue;

                                default: continue;
                            }

                        // top pixel = primary colour
                        case 2:
                            // The upper pixel is primary. This mirrors the secondary case above
                            // with the two colours swapped.
                            switch (circleBuffer[i, j + 1])
                            {
                                // bottom pixel off
                                case 0: DrawCharacter(frontColour, '▀', x + i - 32, (int)(y + ((j - 32) * 0.5f)));
                                    continue;

                                // bottom pixel = secondary colour
                                case 1: DrawCharacter(frontColour, backColour, '▀', x + i - 32, (int)(y + ((j - 32) * 0.5f)));
                                    continue;

                                // bottom pixel = primary colour
                                case 2: DrawCharacter(frontColour, frontColour, '█', x + i -32, (int)(y + ((j - 32) * 0.5f)));
                                    continue;

                                default: continue;
                            }
                    }                   
                }
            }
        }

        // Standard draw character 
        public static void DrawCharacter(Char character, int x, int y)
        {
            // Writes outside the grid are dropped silently, so shapes may run past the edges and
            // are simply clipped.
            if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
            {
                screen[x, y].Character = character;
            }
        }

        // Standard draw character
        public static void DrawCharacter(Int16 frontColour, Char character, int x, int y)
        {
            // Sets the front colour but keeps the cell's background, so text drawn this way sits
            // on whatever box or fill is already there.
            if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
            {
                screen[x, y].Character = character;
                screen[x, y].FrontColour = frontColour;
            }
        }

        // Standard draw character
        public static void DrawCharacter(Int16 frontColour, Int16 backColour, Char character, int x, int y)
        {
            // Overwrites all three parts of the cell, hiding anything drawn there before.
            if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
            {
                screen[x, y].Character = character;
                screen[x, y].FrontColour = frontColour;
                screen[x, y].BackColour = backColour;
            }
        }

        /// <summary>
        /// Shortcut for a button with no padding around the text.
        /// </summary>
        public static void DrawButton(String text, Int16 backColour, int xStart, int yStart)
        {
            DrawButton(text, backColour, xStart, yStart, 0);
        }

        /// <summary>
        /// The box is text length + 2 + 2 * padding columns wide and three rows high. The text sits
        /// on the middle row, one column plus the padding in from the left. Example: "OK" with
        /// padding 1 at (5, 2) fills columns 5 to 10 and rows 2 to 4, with the letters at columns 7
        /// and 8 of row 3. DrawText keeps the background, so the letters show on the box colour.
        /// </summary>
        public static void DrawButton(String text, Int16 backColour, int xStart, int yStart, int padding)
        {
            // Background
            DrawBox(backColour, xStart, yStart, xStart + text.Length + 2 + (padding * 2), yStart + 3);

            // Text
            DrawText(text, xStart + 1 + padding, yStart + 1);
        }

        /// <summary>
        /// Same layout as the plain button. The highlighting DrawText then turns the first matching
        /// letter red.
        /// </summary>
        public static void DrawButton(String text, Int16 backColour, int xStart, int yStart, int padding, Char highlightCharacter)
        {
            // Background
            DrawBox(backColour, xStart, yStart, xStart + text.Length + 2 + (padding * 2), yStart + 3);

            // Text
            DrawText(text, xStart + 1 + padding, yStart + 1, highlightCharacter);
        }

        /// <summary>
        /// Splits the text on "&lt;br/&gt;" and draws each piece one row below the previous one, in
        /// white over the existing background. Character 8359 is left undrawn so the cell
        /// underneath shows through. Columns at or past the right edge are skipped.
        /// </summary>
        public static void DrawMultilineText(String text, int xStart, int yStart)
        {
            // The extra separator only adds an empty last piece, which draws nothing.
            text += "<br/>";

            int y = 0;
            // StringSplitOptions.None keeps empty pieces, so "A<br/><br/>B" puts B two rows below
            // A with a blank row between them.
            string[] lines = text.Split(new string[] { "<br/>" }, StringSplitOptions.None);
            
            foreach (var line in lines)
            {
                char[] chars = line.ToCharArray();

                for (int x = 0; x < chars.Length; x++)
                {
                    // Only the right edge is checked here. Negative columns and rows outside the
                    // screen are dropped later by DrawCharacter.
                    if (xStart + x < screenWidth && chars[x] != (char)8359)
                    {
                        DrawCharacter((short)ConsoleColors.White, chars[x], xStart + x, yStart + y);
                    }
                }

                y++;
            }           
        }

        /// <summary>
        /// Draws the string on one row from xStart in white, keeping each cell's background.
        /// Character 8359 leaves its cell untouched.
        /// </summary>
        public static void DrawText(String text, int xStart, int yStart)
        {
            char[] chars = text.ToCharArray();

            for (int x = 0; x < chars.Length; x++)
            {
                if (xStart + x < screenWidth && chars[x] != (char)8359)
                {
                    DrawCharacter((short)ConsoleColors.White, chars[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// Draws the text first, then searches a lowercased copy for highlightCharacter and turns
        /// the first match red. Only the text is lowercased, so a lowercase highlight letter
        /// matches either case: 'q' in "Quit" marks the Q at xStart. With no match the text stays
        /// all white.
        /// </summary>
        public static void DrawText(String text, int xStart, int yStart, char highlightCharacter)
        {
            DrawText(text, xStart, yStart);

            // IndexOf returns the position in the string, which is also the column offset, because
            // DrawText puts one character per column.
            int highlightPos = text.ToLower().IndexOf(highlightCharacter);

            // The screen array is written directly below, so the bounds have to be checked here
            // rather than by DrawCharacter.
            if (highlightPos > -1
                && xStart + highlightPos >= 0 && xStart + highlightPos < screenWidth
                && yStart >= 0 && yStart < screenHeight)
            {
                screen[xStart + highlightPos, yStart].FrontColour = (short)ConsoleColors.Red;
            }

        }

        /// <summary>
        /// Shifts the start left by half the length, rounded down. "HELLO" at 40 starts at 38, so
        /// its middle letter lands on 40. "ABCD" at 40 also starts at 38, which puts the third
        /// letter on 40.
        /// </summary>
        public static void DrawCentreText(String text, int xStart, int yStart)
        {
            char[] chars = text.ToCharArray();

            // Integer division, so odd lengths centre exactly and even lengths lean one column to
            // the right.
            xStart -= (chars.Length / 2);

            for (int x = 0; x < chars.Length; x++)
            {
                if (xStart + x < screenWidth && chars[x] != (char)8359)
                {
                    DrawCharacter((short)ConsoleColors.White, chars[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// Moves the start so the last character lands on xStart. "ABC" at 40 covers columns 38 to
        /// 40.
        /// </summary>
        public static void DrawRightText(String text, int xStart, int yStart)
        {
            char[] chars = text.ToCharArray();

            xStart -= (chars.Length - 1);

            for (int x = 0; x < chars.Length; x++)
            {
                if (xStart + x < screenWidth && chars[x] != (char)8359)
                {
                    DrawCharacter((short)ConsoleColors.White, chars[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// text.Length / 2 here equals chars.Length / 2 in the plain version, so highlighted and
        /// plain centred text line up.
        /// </summary>
        public static void DrawCentreText(String text, int xStart, int yStart, char highlightCharacter)
        {
            DrawText(text, xStart - (text.Length / 2), yStart, highlightCharacter);
        }

        /// <summary>
        /// Uses the same right-alignment shift as DrawRightText, then lets DrawText apply the
        /// highlight.
        /// </summary>
        public static void DrawRightText(String text, int xStart, int yStart, char highlightCharacter)
        {
            DrawText(text, xStart - (text.Length - 1), yStart, highlightCharacter);
        }

        /// <summary>
        /// Like DrawText in the given front colour. Backgrounds stay and '₧' cells are skipped.
        /// </summary>
        public static void DrawColouredText(String text, Int16 frontColour, int xStart, int yStart)
        {
            // There is no screen-width test here. DrawCharacter's bounds check alone clips the
            // text on every side.
            for (int x = 0; x < text.Length; x++)
            {
                if (text[x] != (char)8359)
                {
                    DrawCharacter(frontColour, text[x], xStart + x, yStart);
                }
            }
        }

        /// <summary>
        /// DrawButton for "<br/>"-separated lines: the box fits the longest line and has one row
        /// above and below the text.
        /// </summary>
        public static void DrawMultilineButton(String text, Int16 backColour, int xStart, int yStart, int padding)
        {
            // Split the same way as DrawMultilineText, so the box size and the drawn rows agree.
            string[] lines = text.Split(new string[] { "<br/>" }, StringSplitOptions.None);

            // Split always returns at least one piece, so Max always has input. Example:
            // "Yes<br/>Cancel" with padding 0 gives a box 8 columns wide (6 + 2) and 4 rows high
            // (2 + 2).
            DrawBox(backColour, xStart, yStart, xStart + lines.Max(line => line.Length) + 2 + (padding * 2), yStart + lines.Length + 2);
            DrawMultilineText(text, xStart + 1 + padding, yStart + 1);
        }

        /// <summary>
        /// Shows the columns xStart to xEnd - 1 of the text running right to left, one step per
        /// GameState.marqueeIndex, with a window's width of blanks between repeats. A null text
        /// draws nothing.
        /// </summary>
        public static void DrawMarquee(String text, int xStart, int yStart, int xEnd)
        {
            if (text != null)
            {
                // Pads with a window's width of spaces, so after the last letter the window
                // empties completely before the text starts again.
                text += new string(' ', xEnd - xStart);

                for (int x = xStart; x < xEnd; x++)
                {
                    // The index wraps with %. For "HI" in a 4-column window the padded string is
                    // "HI" followed by four spaces, length 6. marqueeIndex 1 shows 'I' and three
                    // spaces; marqueeIndex 5 shows a space, then "HI", then a space. Unlike the
                    // text helpers, this draws every character, including 8359.
                    DrawCharacter((short)ConsoleColors.White, text[(GameState.marqueeIndex + x - xStart) % text.Length], x, yStart);
                }
            }
        }

        /// <summary>
        /// Fills columns xStart to xEnd - 1 and rows yStart to yEnd - 1. The four corners get half
        /// blocks in the box colour: lower halves on the top row and upper halves on the bottom
        /// row. That rounds the corners, and their other halves keep the old background. Every
        /// other cell becomes a space on the box colour with its front colour unchanged. An empty
        /// or inverted range draws nothing.
        /// </summary>
        public static void DrawBox(Int16 colour, int xStart, int yStart, int xEnd, int yEnd)
        {
            for (int i = xStart; i < xEnd; i++)
            {
                for (int j = yStart; j < yEnd; j++)
                {
                    // The top-row test runs first, so a box only one row high gets lower half
                    // blocks at both ends.
                    if ((i == xStart && j == yStart)
                        || (i == xEnd - 1 && j == yStart))
                    {
                        DrawCharacter(colour, '▄', i, j);
                    }
                    else
                if ((i == xStart && j == yEnd - 1)
                    || (i == xEnd - 1 && j == yEnd - 1))
                    {
                        DrawCharacter(colour, '▀', i, j);
                    }
                    else
                    {
                        // Interior cells are written straight into the array, so they need their
                        // own bounds check.
                        if (i >= 0 && i < screenWidth && j >= 0 && j < screenHeight)
                        {
                            screen[i, j].Character = ' ';
                            screen[i, j].BackColour = colour;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A straight line is drawn including both ends, in whichever order the ends are given.
        /// Otherwise an L is drawn. When startX &lt; endX, the vertical leg runs down column startX
        /// and the horizontal leg along row endY. When startX &gt; endX, they use column endX and
        /// row startY. The corner glyph goes last and replaces the line characters at the joint.
        /// Example: (2, 1) to (6, 4) draws row 4 from 2 to 6, column 2 from 1 to 4, and '└' at (2,
        /// 4).
        /// </summary>
        public static void DrawLine(Int16 frontColour, int startX, int startY, int endX, int endY)
        {
            // If the line is completely straight
            if (startX == endX)
            {
                // The loop always counts upwards, so the smaller Y becomes the start.
                if (startY > endY)
                {
                    for (int i = endY; i <= startY; i++)
                    {
                        DrawCharacter(frontColour, '│', startX, i);
                    }
                }
                else
                {
                    for (int i = startY; i <= endY; i++)
                    {
                        DrawCharacter(frontColour, '│', startX, i);
                    }
                }
            }
            else
            if (startY == endY)
            {
                // Same ordering rule for a horizontal line: the smaller X becomes the start.
                if (startX > endX)
                {
                    for (int i = endX; i <= startX; i++)
                    {
                        DrawCharacter(frontColour, '─', i, startY);
                    }
                }
                else
                {
                    for (int i = startX; i <= endX; i++)
                    {
                        DrawCharacter(frontColour, '─', i, startY);
                    }
                }
            }
            else
            {
                // If startX is smaller than endX
                if (startX < endX)
                {
                    // If startY is smaller than endY
                    if (startY < endY)
                    {
                        for (int i = startX; i <= endX; i++)
                        {
                            DrawCharacter(frontColour, '─', i, endY);
                        }

                        for (int j = startY; j <= endY; j++)
                        {
                            DrawCharacter(frontColour, '│', startX, j);
                        }

                        DrawCharacter(frontColour, '└', startX, endY);
                    }
                    else
                    {
                        // End above start: the horizontal leg is the top row, endY, so the bend at
                        // its left end is '┌'.
                        for (int i = startX; i <= endX; i++)
                        {
                            DrawCharacter(frontColour, '─', i, endY);
                        }

                        for (int j = endY; j <= startY; j++)
                        {
                            DrawCharacter(frontColour, '│', startX, j);
                        }

                        DrawCharacter(frontColour, '┌', startX, endY);
                    }
                }
                else
                {
                     // If startY is smaller than endY
                    if (startY < endY)
                    {
                        // endX is the left end here. The horizontal leg runs along startY and the
                        // vertical leg drops from it down column endX, so they meet at a '┌' at
                        // (endX, startY).
                        for (int i = endX; i <= startX; i++)
                        {
                            DrawCharacter(frontColour, '─', i, startY);
                        }

                        for (int j = startY; j <= endY; j++)
                        {
                            DrawCharacter(frontColour, '│', endX, j);
                        }

                        DrawCharacter(frontColour, '┌', endX, startY);
                    }
                    else
                    {
                        // Both coordinates fall. The horizontal leg along startY is now the bottom
                        // row, so its left end at (endX, startY) takes '└'.
                        for (int i = endX; i <= startX; i++)
                        {
                            DrawCharacter(frontColour, '─', i, startY);
                        }

                        for (int j = endY; j <= startY; j++)
                        {
                            DrawCharacter(frontColour, '│', endX, j);
                        }

                        DrawCharacter(frontColour, '└', endX, startY);
                    }
                }
            }
        }

        /// <summary>
        /// The direction picks which leg leaves the start point. 0, 2 and any value outside 0 to 3
        /// go vertical first, down column startX, then horizontal along row endY. 1 and 3 go
        /// horizontal first, along row startY, then vertical down column endX. Both legs include
        /// their ends. The glyph drawn last at the bend matches the turn; for example, down then
        /// right gives '└'.
        /// </summary>
        public static void DrawLine(Int16 frontColour, int startX, int startY, int endX, int endY, byte direction)
        {
            switch (direction)
            {
                default:
                case 0:
                case 2: // If endY is the bigger value
                    // Equal Y values take the else branch. There the vertical leg is a single
                    // cell, and the corner glyph then overwrites it.
                    if (startY < endY)
                    {
                        // If endX is the bigger value
                        if (startX < endX)
                        {
                            for (int i = startY; i <= endY; i++)
                            {
                                DrawCharacter(frontColour, '│', startX, i);
                            }

                            for (int i = startX; i <= endX; i++)
                            {
                                DrawCharacter(frontColour, '─', i, endY);
                            }

                            // The bend is at (startX, endY): the line comes down and turns right.
                            DrawCharacter(frontColour, '└', startX, endY);
                        }
                        else // If startX is the bigger value
                        {
                            for (int i = startY; i <= endY; i++)
                            {
                                DrawCharacter(frontColour, '│', startX, i);
                            }

                            for (int i = endX; i <= startX; i++)
                            {
                                DrawCharacter(frontColour, '─', i, endY);
                            }

                            // Coming down and turning left, so the bend is '┘'.
                            DrawCharacter(frontColour, '┘', startX, endY);
                        }
                    }
                    else // If startY is the bigger value
                    {
                        // If endX is the bigger value
                        if (startX < endX)
                        {
                            for (int i = endY; i <= startY; i++)
                            {
                                DrawCharacter(frontColour, '│', startX, i);
                            }

                            for (int i = startX; i <= endX; i++)
                            {
                                DrawCharacter(frontColour, '─', i, endY);
                            }

                            // Going up and turning right gives '┌' at the top of the vertical leg.
                            DrawCharacter(frontColour, '┌', startX, endY);
                        }
                        else // If startX is the bigger value
                        {
                            for (int i = endY; i <= startY; i++)
                            {
                                DrawCharacter(frontColour, '│', startX, i);
                            }

                            for (int i = endX; i <= startX; i++)
                            {
                                DrawCharacter(frontColour, '─', i, endY);
                            }

                            // Going up and turning left gives '┐'.
                            DrawCharacter(frontColour, '┐', startX, endY);
                        }
                    }
                    break;
                case 1:
                case 3: // If endX is the bigger value
                    // Equal X values take the else branch. There the horizontal leg is a single
                    // cell before the corner replaces it.
                    if (startX < endX)
                    {
                        // If endY is the bigger value
                        if (startY < endY)
                        {
                            for (int i = startX; i <= endX; i++)
                            {
                                DrawCharacter(frontColour, '─', i, startY);
                            }

                            for (int i = startY; i <= endY; i++)
                            {
                                DrawCharacter(frontColour, '│', endX, i);
                            }

                            // Right, then down: the bend at (endX, startY) is '┐'.
                            DrawCharacter(frontColour, '┐', endX, startY);
                        }
                        else // If startY is the bigger value
                        {
                            for (int i = startX; i <= endX; i++)
                            {
                                DrawCharacter(frontColour, '─', i, startY);
                            }

                            for (int i = endY; i <= startY; i++)
                            {
                                DrawCharacter(frontColour, '│', endX, i);
                            }

                            // Right, then up: '┘'.
                            DrawCharacter(frontColour, '┘', endX, startY);
                        }
                    }
                    else // If startX is the bigger value
                    {
                        // If endY is the bigger value
                        if (startY < endY)
                        {
                            for (int i = endX; i <= startX; i++)
                            {
                                DrawCharacter(frontColour, '─', i, startY);
                            }

                            for (int i = startY; i <= endY; i++)
                            {
                                DrawCharacter(frontColour, '│', endX, i);
                            }

                            // Left, then down: '┌'.
                            DrawCharacter(frontColour, '┌', endX, startY);
                        }
                        else // If startY is the bigger value
                        {
                            for (int i = endX; i <= startX; i++)
                            {
                                DrawCharacter(frontColour, '─', i, startY);
                            }

                            for (int i = endY; i <= startY; i++)
                            {
                                DrawCharacter(frontColour, '│', endX, i);
                            }

                            // Left, then up: '└'.
                            DrawCharacter(frontColour, '└', endX, startY);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Plots 120 points, one every 3 degrees, and writes each cell fully with the given
        /// character and both colours. The vertical offset is halved, so radius 10 spans 21 columns
        /// but only 11 rows.
        /// </summary>
        public static void DrawCircle(Int16 frontColour, Int16 backColour, int x, int y, int radius, Char character)
        {
            for (int angle = 0; angle < 360; angle += 3)
            {
                // Angle 0 points straight up and angles grow clockwise. Sine gives the column
                // offset and minus cosine the row offset, because rows grow downwards. The int
                // cast truncates toward zero.
                int newX = (int)(Math.Sin(angle * (Math.PI / 180)) * radius);
                int newY = (int)(-Math.Cos(angle * (Math.PI / 180)) * radius * 0.5f);

                DrawCharacter(frontColour, backColour, character, x + newX, y + newY);
            }
        }

        /// <summary>
        /// Marks the raster along 120 spokes, sampling outward from distance 1 in half steps. Both
        /// colour arguments are the same, so every set pixel pair becomes a solid or half block in
        /// that colour. The raster reaches 32 + radius in each direction, so the radius must be 31
        /// or less to stay inside the 64x64 buffer.
        /// </summary>
        public static void DrawFilledCircle(Int16 colour, int x, int y, int radius)
        {
            ClearCircleBuffer();

            for (int angle = 0; angle < 360; angle += 3)
            {
                // The last sample lies at radius + 0.5. After truncation, offsets on the axes
                // reach exactly the radius.
                for (float j = 1; j <= radius + 0.5f; j += 0.5f)
                {
                    int newX = (int)(Math.Sin(angle * (Math.PI / 180)) * j);
                    int newY = (int)(-Math.Cos(angle * (Math.PI / 180)) * j);

                    // Y is not halved here, because DrawCircleBuffer later packs two pixel rows
                    // into each cell.
                    circleBuffer[32 + newX, 32 + newY] = 1;
                }
            }

            // The fill uses value 1 only, so it is drawn with the second colour argument, which
            // here is the same colour.
            DrawCircleBuffer(colour, colour, x, y);
        }

        /// <summary>
        /// Draws 120-point rings from radius 1 outward. Each ring starts angleOffset degrees
        /// earlier than the ring inside it, which twists the points into a spiral.
        /// masterAngleOffset turns the whole pattern. Rings below half the radius use the secondary
        /// colour and the rest use the primary. Example: radius 10 gives halfRadius 5, so rings 1
        /// to 4 are secondary and rings 5 to 10 primary.
        /// </summary>
        public static void DrawGasGiant(Int16 primaryColour, Int16 secondaryColour, int x, int y, int radius, float angleOffset, int masterAngleOffset)
        {
            float totalOffset = 360f;
            int halfRadius = radius / 2;

            for (int j = 1; j <= radius; j++)
            {
                // totalOffset is truncated to an int for each ring. Fractional offsets build up in
                // the float and only show once they cross a whole degree.
                for (int angle = (int)totalOffset; angle < 360f + totalOffset; angle += 3)
                {
                    int newX = (int)(Math.Sin((masterAngleOffset + angle) * (Math.PI / 180)) * j);
                    // The vertical offset is halved, as in DrawCircle, so the planet is about
                    // twice as wide in columns as it is tall in rows.
                    int newY = (int)(-Math.Cos((masterAngleOffset + angle) * (Math.PI / 180)) * j * 0.5f);

                    DrawCharacter(j < halfRadius ? secondaryColour : primaryColour, '≡', x + newX, y + newY);
                }

                totalOffset -= angleOffset;
            }

            // The centre cell is always drawn last, in the secondary colour, on top of the rings.
            DrawCharacter(secondaryColour, '≡', x, y);
        }

        /// <summary>
        /// Draws 18 spokes from the centre, one every 20 degrees, turned by angle. The six spokes
        /// at multiples of 60 degrees reach only half the radius, which gives a notched outline.
        /// Each point, and the centre, is drawn only inside the rectangle from leftBound and
        /// topBound (inclusive) to rightBound and bottomBound (exclusive). The usual screen
        /// clipping applies as well.
        /// </summary>
        public static void DrawRock(Int16 frontColour, Int16 backColour, int x, int y, int radius, Char character, int angle, int topBound, int bottomBound, int leftBound, int rightBound)
        {            
            int halfRadius = radius / 2;

            for (int angleOffset = 0; angleOffset < 360; angleOffset += 20)
            {
                int rockRadius = radius;

                // 0, 60, 120, 180, 240 and 300 are the multiples of 60 in range. halfRadius rounds
                // down, so radius 5 gives spokes of length 2.
                if (angleOffset % 60 == 0)
                {
                    rockRadius = halfRadius;
                }

                for (int j = 1; j <= rockRadius; j++)
                {
                    int newX = (int)(Math.Sin((angle + angleOffset) * (Math.PI / 180)) * j);
                    // The halved vertical offset matches the other outlines, so the rock is twice
                    // as wide in columns as it is tall in rows.
                    int newY = (int)(-Math.Cos((angle + angleOffset) * (Math.PI / 180)) * j * 0.5f);

                    if (x + newX >= leftBound && x + newX < rightBound && y + newY >= topBound && y + newY < bottomBound)
                    {
                        DrawCharacter(frontColour, backColour, character, x + newX, y + newY);
                    }
                }
            }

            if (x >= leftBound && x < rightBound && y >= topBound && y < bottomBound)
            {
                DrawCharacter(frontColour, backColour, character, x, y);
            }
        }

        /// <summary>
        /// Uses two-degree spoke spacing for radius 6 and below and one-degree spacing above. Each
        /// pixel gets a random 1 or 2, so the disc is a speckle of both colours that changes on
        /// every call. The radius limit from the 64x64 buffer applies here too.
        /// </summary>
        public static void DrawSun(Int16 frontColour, Int16 backColour, int x, int y, int radius)
        {
            ClearCircleBuffer();

            int stepSize = 2;

            if (radius > 6) stepSize = 1;

            int angle = 0;

            while (angle < 360)
            {
                for (float j = 1; j <= radius + 0.5f; j += 0.5f)
                {
                    int newX = (int)(Math.Sin(angle * (Math.PI / 180)) * j);
                    int newY = (int)(-Math.Cos(angle * (Math.PI / 180)) * j);

                    // random.Next(2) returns 0 or 1, so each pixel becomes 1 (backColour) or 2
                    // (frontColour) with equal chance.
                    circleBuffer[32 + newX, 32 + newY] = (byte)(1 + random.Next(2)) ;
                }

                angle += stepSize;
            }

            DrawCircleBuffer(frontColour, backColour, x, y);
        }

        /// <summary>
        /// Fills a disc like DrawFilledCircle, then splits it by angle. Pixels within 90 degrees
        /// either side of angleFromLight get value 1 and are drawn in colour. The rest get value 2
        /// and are drawn in litColour. Angles run clockwise from straight up, as in the other
        /// shapes.
        /// </summary>
        public static void DrawSphere(Int16 litColour, Int16 colour, int x, int y, int radius, int angleFromLight)
        {
            ClearCircleBuffer();

            for (int angle = 0; angle < 360; angle += 2)
            {
                for (float j = 1; j <= radius + 0.5f; j += 0.5f)
                {
                    int newX = (int)(Math.Sin(angle * (Math.PI / 180)) * j);
                    int newY = (int)(-Math.Cos(angle * (Math.PI / 180)) * j);

                    // Moves the light angle by a full turn when the ±90 window crosses 0/360, so
                    // the plain comparison still works. angleFromLight 330 with angle 30 uses -30,
                    // a window of -120 to 60 that contains 30. angleFromLight 20 with angle 300
                    // uses 380, a window of 290 to 470.
                    int lightAngle = angleFromLight;
                    if (angle < 90 && lightAngle + 90 > 360) lightAngle -= 360;
                    if (angle > 270 && lightAngle - 90 < 0) lightAngle += 360;

                    // Both bounds are strict, so pixels exactly 90 degrees away fall on the value
                    // 2 side.
                    circleBuffer[32 + newX, 32 + newY] = (byte)(angle > lightAngle - 90 && angle < lightAngle + 90 ? 1 : 2);
                }
            }

            DrawCircleBuffer(litColour, colour, x, y);
        }

        /// <summary>
        /// Draws several passes of concentric rings. Pass gapStep runs from 1 to gapSize - 1 and
        /// places a ring every gapStep from radius 1 outward, so a gapSize of 1 or less draws
        /// nothing. startAngle grows by masterAngleOffset after every point, and each ring starts
        /// at its current value, so later rings are turned further and form the spiral. Offsets of
        /// zero or less become 0.1 so the rotation always advances.
        /// </summary>
        public static void DrawGalaxy(int x, int y, int radius, int gapSize, float masterAngleOffset)
        {
            if (masterAngleOffset <= 0)
            {
                masterAngleOffset = 0.1f;
            }

            int colour = (int)ConsoleColors.White;
            // Colour bands by thirds with integer division. Radius 9 gives 3 and 6, so rings 1 and
            // 2 are white, 3 to 5 magenta and 6 to 9 blue.
            int oneThird = radius / 3;
            int twoThirds = (radius / 3) * 2;

            float startAngle = 0;

            for (int gapStep = 1; gapStep < gapSize; gapStep ++)
            {
                for (int rad = 1; rad <= radius; rad += gapStep)
                {
                    // Each ring starts at the integer part of the offset built up so far. With
                    // offset 0.5, a ring drawn after 30 points starts 15 degrees round.
                    int masterAngle = (int)startAngle;

                    if (rad < oneThird)
                    {
                        colour = (int)ConsoleColors.White;
                    }
                    else
                    {
                        if (rad < twoThirds)
                        {
                            colour = (int)ConsoleColors.Magenta;
                        }
                        else
                        {
                            colour = (int)ConsoleColors.Blue;
                        }
                    }

                    // The angle step is radius + gapStep, so every ring has the same number of
                    // points whatever its size. Outer rings therefore look sparser.
                    for (int angle = masterAngle; angle < 360 + masterAngle; angle += radius + gapStep)
                    {
                        int newX = (int)(Math.Sin(angle * (Math.PI / 180)) * rad);
                        int newY = (int)(-Math.Cos(angle * (Math.PI / 180)) * rad * 0.5f);

                        DrawCharacter((short)colour, '≡', x + newX, y + newY);

                        // Added once per point, not once per ring, so the number of points in
                        // earlier rings decides how far later rings are turned.
                        startAngle += masterAngleOffset;
                    }
                }
            }
        }

        /// <summary>
        /// One pass of rings, one every gapSize from radius 1 outward. The angle step is radius + 1
        /// - rad, so the innermost ring is the most widely spaced. Example: radius 150 gives ring 1
        /// a step of 150, which is three points, and ring 149 a step of 2. As in DrawGalaxy, each
        /// ring's start angle comes from an offset that grows with every point.
        /// </summary>
        public static void DrawNebula(int x, int y, int radius, int gapSize, float masterAngleOffset)
        {
            if (masterAngleOffset <= 0)
            {
                masterAngleOffset = 0.1f;
            }

            int colour = (int)ConsoleColors.White;
            int oneThird = radius / 3;
            int twoThirds = (radius / 3) * 2;
            float incomingAngle = 0;

            // With gapSize 2 the rings sit at radius 1, 3, 5 and so on. A ring at the full radius
            // is drawn only when radius - 1 is a multiple of gapSize.
            for (int rad = 1; rad <= radius; rad += gapSize)
            {
                int masterAngle = (int)incomingAngle;

                // The step never drops below 1, because rad never exceeds radius.
                for (int angle = masterAngle; angle < 360 + masterAngle; angle += radius + 1 - rad)
                {
                    int newX = (int)(Math.Sin(angle * (Math.PI / 180)) * rad);
                    int newY = (int)(-Math.Cos(angle * (Math.PI / 180)) * rad * 0.5f);

                    int newPosX = x + newX;
                    int newPosY = y + newY;

                    // Positions wrap around GameState's screen size instead of being clipped, so a
                    // nebula larger than the screen tiles across it. The loops handle offsets of
                    // any number of widths or heights.
                    while (newPosX < 0)
                    {
                        newPosX += GameState.screenWidth;
                    }

                    while (newPosX >= GameState.screenWidth)
                    {
                        newPosX -= GameState.screenWidth;
                    }

                    while (newPosY < 0)
                    {
                        newPosY += GameState.screenHeight;
                    }

                    while (newPosY >= GameState.screenHeight)
                    {
                        newPosY -= GameState.screenHeight;
                    }

                    // Bands by thirds: blue inside, red in the middle, magenta outside.
                    if (rad < oneThird)
                    {
                        colour = (int)ConsoleColors.Blue;
                    }
                    else
                    {
                        if (rad < twoThirds)
                        {
                            colour = (int)ConsoleColors.Red;
                        }
                        else
                        {
                            colour = (int)ConsoleColors.Magenta;
                        }
                    }

                    DrawCharacter((short)colour, '≡', newPosX, newPosY);

                    incomingAngle += masterAngleOffset;
                }
            }
        }

        /// <summary>
        /// Same ring layout and rotation as DrawNebula, but clipped at the edges instead of
        /// wrapped. The shading character changes by third along with the colour: light shade in
        /// blue inside, medium shade in red, dark shade in magenta outside.
        /// </summary>
        public static void DrawWormHole(int x, int y, int radius, int gapSize, float masterAngleOffset)
        {
            if (masterAngleOffset <= 0)
            {
                masterAngleOffset = 0.1f;
            }

            Char character = '░';
            int colour = (int)ConsoleColors.White;
            int oneThird = radius / 3;
            int twoThirds = (radius / 3) * 2;
            float incomingAngle = 0;

            for (int rad = 1; rad <= radius; rad += gapSize)
            {
                int masterAngle = (int)incomingAngle;

                for (int angle = masterAngle; angle < 360 + masterAngle; angle += radius + 1 - rad)
                {
                    int newX = (int)(Math.Sin(angle * (Math.PI / 180)) * rad);
                    int newY = (int)(-Math.Cos(angle * (Math.PI / 180)) * rad * 0.5f);

                    if (rad < oneThird)
                    {
                        character = '░';
                        colour = (int)ConsoleColors.Blue;
                    }
                    else
                    {
                        if (rad < twoThirds)
                        {
                            character = '▒';
                            colour = (int)ConsoleColors.Red;
                        }
                        else
                        {
                            character = '▓';
                            colour = (int)ConsoleColors.Magenta;
                        }
                    }

                    // The outermost one or two radii switch to '≡' and keep the band colour. With
                    // radius 20 and gapSize 2 the rings are 1, 3, ..., 19, so only ring 19
                    // qualifies.
                    if (rad >= radius - 1)
                    {
                        character = '≡';
                    }

                    DrawCharacter((short)colour, character, x + newX, y + newY);

                    // Grows per point, as in the nebula, so each ring starts further round than
                    // the one inside it.
                    incomingAngle += masterAngleOffset;
                }
            }
        }

        #endregion // drawing

        #region single_use_drawings

        /// <summary>
        /// Draws the lines of a scene from the top left corner of the screen.
        /// </summary>
        /// <param name="scene">Scene to be drawn.</param>
        public static void DrawScene(string[] scene)
        {
            // A null scene draws nothing. Each string is one row, top row first, written white on
            // black so the scene replaces the background beneath it. Cells holding character 8359,
            // and anything past the screen width, keep what they had.
            if (scene != null)
            {
                int y = 0;

                foreach (var line in scene)
                {
                    char[] chars = line.ToCharArray();

                    for (int x = 0; x < chars.Length; x++)
                    {
                        // Rows are not checked against the screen height here; DrawCharacter drops
                        // rows past the bottom.
                        if (x < screenWidth && chars[x] != (char)8359)
                        {
                            DrawCharacter((short)ConsoleColors.White, 
                                (short)ConsoleColors.Black, chars[x], x, y);
                        }
                    }

                    y++;
                }
            }
        }

        /// <summary>
        /// Picks a junction glyph from the four neighbour flags. Tiles 196 to 203 use the
        /// single-line set in blue. Every other tile value uses the double-line set in dark grey
        /// when lit and black otherwise. Both sets take the lit or dark ground colour as
        /// background.
        /// </summary>
        public static void DrawConnector(byte tile, int x, int y, bool lit, bool n, bool e, bool s, bool w)
        {
            char chosenCharacter;

            if ((tile >= 192 && tile <= 195) || !(tile >= 196 && tile <= 203))
            {
                chosenCharacter = '╬';

                // Exact matches come first: all four arms, then the four T-junctions, then the
                // four corners. Two fallbacks catch the rest. No north and no south gives a
                // horizontal bar; otherwise no east and no west gives a vertical bar. Every
                // combination of flags is covered: only north gives '║', north with south also
                // gives '║', and no flags gives '═'.
                if (n && e && s && w)
                {
                    chosenCharacter = '╬';
                }
                else
                if (!n && e && s && w)
                {
                    chosenCharacter = '╦';
                }
                else
                if (n && !e && s && w)
                {
                    chosenCharacter = '╣';
                }
                else
                if (n && e && !s && w)
                {
                    chosenCharacter = '╩';
                }
                else
                if (n && e && s && !w)
                {
                    chosenCharacter = '╠';
                }
                else
                if (!n && !e && s && w)
                {
                    chosenCharacter = '╗';
                }
                else
                if (!n && e && s && !w)
                {
                    chosenCharacter = '╔';
                }
                else
                if (n && !e && !s && w)
                {
                    chosenCharacter = '╝';
                }
                else
                if (n && e && !s && !w)
                {
                    chosenCharacter = '╚';
                }
                else
                if (!n && !s)
                {
                    chosenCharacter = '═';
                }
                else
                if (!e && !w)
                {
                    chosenCharacter = '║';
                }

                // The background follows the same rule as DrawTile: the lit or dark ground colour
                // of the body being drawn.
                DrawCharacter(lit ? (short)ConsoleColors.DarkGrey : (short)ConsoleColors.Black, 
                    (lit ? GameState.litGroundColour : GameState.darkGroundColour), 
                    chosenCharacter, x, y);
            }
            else
            {
                chosenCharacter = '┼';

                // Same selection order as the double-line set above, using the matching
                // single-line glyphs.
                if (n && e && s && w)
                {
                    chosenCharacter = '┼';
                }
                else
                if (!n && e && s && w)
                {
                    chosenCharacter = '┬';
                }
                else
                if (n && !e && s && w)
                {
                    chosenCharacter = '┤';
                }
                else
                if (n && e && !s && w)
                {
                    chosenCharacter = '┴';
                }
                else
                if (n && e && s && !w)
                {
                    chosenCharacter = '├';
                }
                else
                if (!n && !e && s && w)
                {
                    chosenCharacter = '┐';
                }
                else
                if (!n && e && s && !w)
                {
                    chosenCharacter = '┌';
                }
                else
                if (n && !e && !s && w)
                {
                    chosenCharacter = '┘';
                }
                else
                if (n && e && !s && !w)
                {
                    chosenCharacter = '└';
                }
                else
                if (!n && !s)
                {
                    chosenCharacter = '─';
                }
                else
                if (!e && !w)
                {
                    chosenCharacter = '│';
                }

                // Single-line glyphs are blue whether lit or not; only the background follows lit.
                DrawCharacter((short)ConsoleColors.Blue, (lit ? GameState.litGroundColour : GameState.darkGroundColour), chosenCharacter, x, y);
            }
        }

        /// <summary>
        /// Most tiles share one background rule: GameState.litGroundColour when lit and
        /// darkGroundColour otherwise. Tile values with no case draw nothing
        /// and leave the cell unchanged.
        /// </summary>
        public static void DrawTile(byte tile, int x, int y, bool lit)
        {
            // Cases 16, 17, 35, 131, 140 and 142 call random, so their look changes every time the
            // tile is redrawn.
            switch (tile)
            {
                case 1: // COMET WATER STUFF
                    DrawCharacter((short)ConsoleColors.DarkBlue, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '≈', x, y);
                    break;
                case 2: // Grass
                    DrawCharacter(lit ? (short)ConsoleColors.White : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'α', x, y);
                    break;
                case 3: // Base wall
                    DrawCharacter((short)ConsoleColors.DarkMagenta, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '■', x, y);
                    break;
                case 4: // Hedge
                    DrawCharacter((short)ConsoleColors.Green, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '#', x, y);
                    break;
                case 5: // Hedge
                    DrawCharacter((short)ConsoleColors.White, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '#', x, y);
                    break;
                case 6: // Air in a room/not outside
                    DrawCharacter((short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '≡', x, y);
                    break;
                case 7: // Portal Off
                    DrawCharacter((short)(lit ? ConsoleColors.Red : ConsoleColors.DarkRed), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '■', x, y);
                    break;
                case 8: // Portal On
                    DrawCharacter((short)(lit ? ConsoleColors.Red : ConsoleColors.MintGreen), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '•', x, y);
                    break;
                case 9: // Fire
                    DrawCharacter((short)(lit ? ConsoleColors.DarkBlue : ConsoleColors.Blue), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '■', x, y);
                    break;
                case 10: // Dark spot
                    DrawCharacter((short)ConsoleColors.Yellow, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '•', x, y);
                    break;
                case 11:
                    DrawCharacter((short)(lit ? ConsoleColors.DarkMagenta : ConsoleColors.Magenta), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '░', x, y);
                    break;
                case 12: // Diamond
                    DrawCharacter((short)(ConsoleColors.White), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '♦', x, y);
                    break;
                case 13: // Railing
                    DrawCharacter((short)(lit ? ConsoleColors.Green : ConsoleColors.Yellow), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '#', x, y);
                    break;
                case 14:
                    DrawCharacter((short)(lit ? ConsoleColors.DarkGrey : ConsoleColors.Black), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '•', x, y);
                    break;
                case 16: // Star field
                    // Re-rolled on every call, so the cell switches between white and dark blue
                    // from frame to frame.
                    DrawCharacter(random.Next(2) == 0 ? (short)ConsoleColors.White : (short)ConsoleColors.DarkBlue, (short)ConsoleColors.Black, '█', x, y);
                    break;
                case 17: // Star field 2
                    // One call in three draws nothing and leaves the cell as it was; the other two
                    // draw a light shade.
                    if (random.Next(3) != 0)
                    {
                        DrawCharacter((short)ConsoleColors.MintGreen, (short)ConsoleColors.Magenta, '░', x, y);
                    }
                    break;

                case 32:
                    DrawCharacter(lit ? (short)ConsoleColors.LightGrey : (short)ConsoleColors.DarkGrey, (short)ConsoleColors.DarkBlue, '◘', x, y);
                    break;
                case 33: // Bed, white in space, dark red on planet
                    DrawCharacter((short)(lit ? ConsoleColors.White : ConsoleColors.LightGrey), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '■', x, y);
                    break;
                case 34: // Base Wall
                    DrawCharacter((short)ConsoleColors.DarkMagenta, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '#', x, y);
                    break;
                case 35: // Flower
                    // The front colour is picked at random on each call, like the star field.
                    DrawCharacter(random.Next(2) == 0 ? (short)ConsoleColors.MintGreen : (short)ConsoleColors.Green, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▲', x, y);
                    break;
                case 36: // Bed, top
                    DrawCharacter((short)ConsoleColors.White, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▬', x, y);
                    break;
                case 37: // Bed
                    DrawCharacter((short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '■', x, y);
                    break;
                case 38: // Bed, top
                    DrawCharacter(lit ? (short)ConsoleColors.Red : (short)ConsoleColors.DarkRed, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▬', x, y);
                    break;
                case 39: // Bed, top
                    DrawCharacter(lit ? (short)ConsoleColors.Red : (short)ConsoleColors.MintGreen, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▬', x, y);
                    break;
                case 40: // Bed, top
                    DrawCharacter(lit ? (short)ConsoleColors.DarkBlue : (short)ConsoleColors.Blue, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▬', x, y);
                    break;
                case 41: // Bed, top
                    DrawCharacter((short)ConsoleColors.Yellow, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▬', x, y);
                    break;
                case 42:
                    DrawCharacter(lit ? (short)ConsoleColors.LightGrey : (short)ConsoleColors.DarkGrey, (short)(lit ? ConsoleColors.DarkRed : ConsoleColors.Magenta), '◘', x, y);
                    break;
                case 43:
                    DrawCharacter((short)ConsoleColors.White, (lit ? GameState.litGroundColour : GameState.darkGroundColour), ':', x, y);
                    break;
                case 44:
                    DrawCharacter(lit ? (short)ConsoleColors.Green : (short)ConsoleColors.Yellow, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '■', x, y);
                    break;
                case 45:
                    DrawCharacter(lit ? (short)ConsoleColors.DarkGrey : (short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▬', x, y);
                    break;
                case 46:
                    DrawCharacter(lit ? (short)ConsoleColors.LightGrey : (short)ConsoleColors.DarkGrey, (short)ConsoleColors.Black, '◘', x, y);
                    break;
                case 64:
                    DrawCharacter((short)ConsoleColors.LightGrey, (short)ConsoleColors.Black, '░', x, y);
                    break;
                case 65:
                    DrawCharacter((short)ConsoleColors.DarkGrey, (short)ConsoleColors.Black, '▒', x, y);
                    break;
                case 94:
                    DrawCharacter(lit ? (short)ConsoleColors.MintGreen : (short)ConsoleColors.Green, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '#', x, y);
                    break;
                case 95:
                    DrawCharacter((short)(lit ? ConsoleColors.LightGrey : ConsoleColors.DarkGrey), (short)(lit ? ConsoleColors.DarkGrey : ConsoleColors.Black), '▓', x, y);
                    break;
                case 96:
                    DrawCharacter((short)ConsoleColors.MintGreen, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'α', x, y);
                    break;
                case 97:
                    DrawCharacter((short)(lit ? ConsoleColors.White : ConsoleColors.LightGrey), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '☺', x, y);
                    break;
                case 98:
                    DrawCharacter((short)(lit ? ConsoleColors.LightGrey : ConsoleColors.DarkGrey), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '█', x, y);
                    break;
                case 99: // Water
                    // Here lit picks the lighter shade character instead of a colour, and the
                    // background is fixed.
                    DrawCharacter((short)ConsoleColors.Black, (short)ConsoleColors.Red, lit ? '░' : '▓', x, y);
                    break;
                case 100: // Water
                    DrawCharacter(lit ? (short)ConsoleColors.MintGreen : (short)ConsoleColors.Green, (short)ConsoleColors.Red, lit ? '░' : '▓', x, y);
                    break;
                case 101: // Water
                    DrawCharacter(lit ? (short)ConsoleColors.MintGreen : (short)ConsoleColors.Green, (short)ConsoleColors.Red, '♣', x, y);
                    break;
                case 102: // Water
                    DrawCharacter((short)(lit ? ConsoleColors.White : ConsoleColors.DarkGrey), (short)(lit ? ConsoleColors.LightBlue : ConsoleColors.Blue), '▒', x, y);
                    break;
                case 103: // Work station
                // Tile values 103 and 121 share one look.
                case 121:
                    DrawCharacter((short)(lit ? ConsoleColors.DarkGrey : ConsoleColors.Black), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '⌂', x, y);
                    break;
                case 104: // Info sign
                    // The background alternates with GameState.flash instead of following the lit
                    // rule.
                    DrawCharacter((short)(lit ? ConsoleColors.LightGrey : ConsoleColors.DarkGrey), GameState.flash ? (short)ConsoleColors.Red : (short)ConsoleColors.Blue, '◘', x, y);
                    break;
                case 105: // Metal Plating 1
                    DrawCharacter((short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'Æ', x, y);
                    break;
                case 106: // Metal Plating 2
                    DrawCharacter((short)ConsoleColors.Blue, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '¶', x, y);
                    break;
                case 107: // Metal Plating 3
                    DrawCharacter((short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'Å', x, y);
                    break;
                case 108: // Metal Plating 4
                    DrawCharacter((short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '∩', x, y);
                    break;
                case 109: // Cake
                    DrawCharacter((short)ConsoleColors.DarkBlue, lit ? (short)ConsoleColors.DarkGrey : (short)ConsoleColors.Black, '♦', x, y);
                    break;
                case 110: // Cake
                    DrawCharacter((short)ConsoleColors.DarkBlue, (short)ConsoleColors.Blue, '≡', x, y);
                    break;
                case 111: // Rune
                    DrawCharacter((short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'Ω', x, y);
                    break;
                case 112: // Energy arrow north
                    DrawCharacter(lit ? (short)ConsoleColors.Black : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '↑', x, y);
                    break;
                case 113: // Energy arrow east
                    DrawCharacter(lit ? (short)ConsoleColors.Black : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '→', x, y);
                    break;
                case 114: // Energy arrow south
                    DrawCharacter(lit ? (short)ConsoleColors.Black : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '↓', x, y);
                    break;
                case 115: // Energy arrow west
                    DrawCharacter(lit ? (short)ConsoleColors.Black : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '←', x, y);
                    break;
                case 116: // Energy arrow north/south
                // 116 and 117 share the vertical double arrow.
                case 117:
                    DrawCharacter(lit ? (short)ConsoleColors.Black : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '↕', x, y);
                    break;
                case 118: // Energy arrow east/west
                // 118 and 119 share the horizontal double arrow.
                case 119:
                    DrawCharacter(lit ? (short)ConsoleColors.Black : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '↔', x, y);
                    break;
                case 120: // Mine cart
                    DrawCharacter(lit ? (short)ConsoleColors.White : (short)ConsoleColors.LightGrey, lit ? (short)ConsoleColors.MintGreen : (short)ConsoleColors.Green, '◙', x, y);
                    break;
                case 122: // Mine cart
                    DrawCharacter(lit ? (short)ConsoleColors.White : (short)ConsoleColors.LightGrey, lit ? (short)ConsoleColors.MintGreen : (short)ConsoleColors.Green, '∩', x, y);
                    break;
                case 123: // Barrier
                    DrawCharacter(lit ? (short)ConsoleColors.White : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'ß', x, y);
                    break;
                case 124: // Food spiral
                    DrawCharacter(lit ? (short)ConsoleColors.DarkGrey : (short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '8', x, y);
                    break;
                case 128:
                    DrawCharacter((short)ConsoleColors.MintGreen, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'δ', x, y);
                    break;
                case 129: // Light collector
                    DrawCharacter((short)ConsoleColors.White, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '☼', x, y);
                    break;
                case 130: // Light collector, upside down
                    DrawCharacter((short)ConsoleColors.DarkMagenta, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▄', x, y);
                    break;
                case 131: // Cacti
                    DrawCharacter(random.Next(2) == 0 ? (short)ConsoleColors.MintGreen : (short)ConsoleColors.Green, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '♠', x, y);
                    break;
                case 132:
                    DrawCharacter(lit ? (short)ConsoleColors.White : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▒', x, y);
                    break;
                case 133: // Barrier
                    DrawCharacter(lit ? (short)ConsoleColors.Blue : (short)ConsoleColors.Magenta, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '≡', x, y);
                    break;
                case 134: // Rock
                    DrawCharacter(lit ? (short)ConsoleColors.LightGrey : (short)ConsoleColors.DarkGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '█', x, y);
                    break;
                case 135: // Crate
                    DrawCharacter((short)ConsoleColors.MintGreen, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '*', x, y);
                    break;
                case 136: // Square barrier
                    DrawCharacter((short)ConsoleColors.DarkBlue, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '■', x, y);
                    break;
                case 137: // Plant
                    DrawCharacter((short)ConsoleColors.Yellow, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '*', x, y);
                    break;
                case 138: // Rock
                    DrawCharacter(lit ? (short)ConsoleColors.DarkMagenta : (short)ConsoleColors.Magenta, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'σ', x, y);
                    break;
                case 139: // Rock #
                    // This overload sets only the character and front colour, here the ground
                    // colour, and leaves the cell's background as it was.
                    DrawCharacter((lit ? GameState.litGroundColour : GameState.darkGroundColour), '#', x, y);
                    break;
                case 140: // Plant
                    DrawCharacter(random.Next(2) == 0 ? (short)ConsoleColors.MintGreen : (short)ConsoleColors.Yellow, (short)ConsoleColors.Magenta, '░', x, y);
                    break;
                case 141: // Water
                    DrawCharacter((short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▄', x, y);
                    break;
                case 142: // Bolt receiver
                    // The background is picked at random on each call.
                    DrawCharacter(lit ? (short)ConsoleColors.LightGrey : (short)ConsoleColors.DarkGrey, random.Next(2) == 0 ? (short)ConsoleColors.Blue : (short)ConsoleColors.DarkBlue, '◘', x, y);
                    break;
                case 143: // Hedge
                    // Same two-field write: a white hash over whatever background is already
                    // there.
                    DrawCharacter((short)ConsoleColors.White, '#', x, y);
                    break;
                case 144: // Outdoor crop
                    DrawCharacter(lit ? (short)ConsoleColors.DarkGrey : (short)ConsoleColors.Black, (short)ConsoleColors.DarkGrey, '░', x, y);
                    break;
                case 204:
                    DrawCharacter((short)(lit ? ConsoleColors.MintGreen : ConsoleColors.Green), (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'ç', x, y);
                    break;
                case 205:
                    DrawCharacter(lit ? (short)ConsoleColors.Red : (short)ConsoleColors.DarkRed, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '▲', x, y);
                    break;
                case 240:
                    DrawCharacter(lit ? (short)ConsoleColors.DarkMagenta : (short)ConsoleColors.Magenta, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '☼', x, y);
                    break;
                case 241:
                    DrawCharacter(lit ? (short)ConsoleColors.LightBlue : (short)ConsoleColors.Blue, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '»', x, y);
                    break;
                case 243:
                    DrawCharacter(lit ? (short)ConsoleColors.Yellow : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '♀', x, y);
                    break;
                case 244:
                    DrawCharacter((short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), '♦', x, y);
                    break;
                case 245:
                    DrawCharacter(lit ? (short)ConsoleColors.DarkGrey : (short)ConsoleColors.Black, lit ? (short)ConsoleColors.White : (short)ConsoleColors.LightGrey, '≡', x, y);
                    break;
                case 246:
                    DrawCharacter(lit ? (short)ConsoleColors.White : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'S', x, y);
                    break;
                case 247:
                    DrawCharacter(lit ? (short)ConsoleColors.Magenta : (short)ConsoleColors.Blue, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'ö', x, y);
                    break;
                case 248:
                    DrawCharacter((short)ConsoleColors.Red, lit ? (short)ConsoleColors.LightGrey : (short)ConsoleColors.DarkGrey, '@', x, y);
                    break;
                case 249:
                    DrawCharacter(lit ? (short)ConsoleColors.White : (short)ConsoleColors.LightGrey, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'æ', x, y);
                    break;
                case 250:
                    DrawCharacter((short)ConsoleColors.Black, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'τ', x, y);
                    break;
                case 251:
                    DrawCharacter((short)ConsoleColors.Yellow, (lit ? GameState.litGroundColour : GameState.darkGroundColour), 'ä', x, y);
                    break;
                case 252: // Boost Lights
                    DrawCharacter((short)(lit ? ConsoleColors.White : ConsoleColors.LightGrey), (lit ? GameState.litGroundColour : GameState.darkGroundColour), '≈', x, y);
                    break;
            }
        }

        /// <summary>
        /// Draws the body at the centre of a system by type. 0, 1 and any unlisted value fall
        /// through to the default star. Disc bodies go through DrawSun, so their radius is bound by
        /// the 64x64 raster. The nebula and wormhole get a rotation offset of 0.1 times inSystem %
        /// 10; an offset of zero becomes 0.1 inside those methods.
        /// </summary>
        public static void DrawCentre(byte type, Int32 centrePosX, Int32 centrePosY)
        {
            switch (type)
            {
                default: //Star
                    DrawSun((short)ConsoleColors.DarkRed, (short)ConsoleColors.Red, centrePosX, centrePosY, 21); //43 pixels across
                    break;

                case 2: //Iceball
                    DrawSun((short)ConsoleColors.DarkYellow, (short)ConsoleColors.Yellow, centrePosX, centrePosY, 11);
                    break;

                case 3: //Gas giant
                    DrawSun((short)ConsoleColors.DarkBlue, (short)ConsoleColors.Blue, centrePosX, centrePosY, 19); //39 pixels across
                    break;

                case 4: //Desert planet
                    DrawSun((short)ConsoleColors.White, (short)ConsoleColors.LightGrey, centrePosX, centrePosY, 11);
                    break;

                case 5: //Red giant
                    DrawSun((short)ConsoleColors.Yellow, (short)ConsoleColors.Red, centrePosX, centrePosY, 7);
                    break;

                case 6: //Binary stars
                    // The two discs are mirrored about the centre, 18 columns and 8 rows apart.
                    DrawSun((short)ConsoleColors.DarkYellow, (short)ConsoleColors.Yellow, centrePosX - 9, centrePosY - 4, 9);
                    DrawSun((short)ConsoleColors.DarkYellow, (short)ConsoleColors.Yellow, centrePosX + 9, centrePosY + 4, 9);
                    break;

                case 7: // Neutron star
                    DrawSun((short)ConsoleColors.White, (short)ConsoleColors.DarkBlue, centrePosX, centrePosY, 3); //7 pixels across
                    break;

                case 8: //Nebula
                    // Radius 150 is far larger than the screen; DrawNebula wraps its points around
                    // the screen edges.
                    DrawNebula(centrePosX, centrePosY, 150, 2, 0.1f * (GameState.inSystem % 10));
                    break;

                case 9: // Black hole
                    DrawFilledCircle((short)ConsoleColors.Black, centrePosX, centrePosY, 19);
                    break;

                case 10: // Wormhole
                    DrawWormHole(centrePosX, centrePosY, 20, 2, 0.1f * (GameState.inSystem % 10));
                    break;
            }
        }
        /// <summary>
        /// Each frame is four text rows drawn with DrawText from (x, y) downward. Spaces overwrite
        /// the character but keep the background. Frame values with no case, including 0, draw the
        /// default frame.
        /// </summary>
        public static void DrawCharacterFrame(byte frame, int x, int y)
        {
            switch (frame)
            {
                default: //Normal
                    DrawText(" ▲__▲ ", x, y);
                    DrawText("( °ω°)", x, y + 1);
                    DrawText(" |U U|", x, y + 2);
                    DrawText("  \\∩_∩", x, y + 3);
                    break;
                case 1: // talking frame 1
                    DrawText(" ▲__▲ ", x, y);
                    DrawText("(°ω° )", x, y + 1);
                    DrawText("|U U| ", x, y + 2);
                    DrawText("∩_∩/  ", x, y + 3);
                    break;
                case 3: // talking frame 2
                    DrawText(" ▲__▲ ", x, y);
                    DrawText("(°ω° )", x, y + 1);
                    DrawText(" |U U|", x, y + 2);
                    DrawText("  \\∩_∩", x, y + 3);
                    break;
                case 2: // talking frame 3
                    DrawText(" ▲__▲ ", x, y);
                    DrawText("( °ω°)", x, y + 1);
                    DrawText("|U U| ", x, y + 2);
                    DrawText("∩_∩/  ", x, y + 3);
                    break;
                case 4: // slime thing main
                    DrawText(" |__| ", x, y);
                    DrawText("{ 0_0}", x, y + 1);
                    DrawText(" |▄ ▄|", x, y + 2);
                    DrawText(" \\▄_▄|", x, y + 3);
                    break;
                case 5: // slime thing alt 1
                    DrawText(" |__| ", x, y);
                    DrawText("{0_0 }", x, y + 1);
                    // Frames 5 and 6 have five-character rows, which leave the sixth column of
                    // those rows as it was.
                    DrawText("|▄ ▄|", x, y + 2);
                    DrawText("|▄_▄/", x, y + 3);
                    break;
                case 7: // slime thing left
                    DrawText(" |__| ", x, y);
                    DrawText("{0_0 }", x, y + 1);
                    DrawText(" |▄ ▄|", x, y + 2);
                    DrawText(" \\▄_▄|", x, y + 3);
                    break;
                case 6: // slime things alt 2
                    DrawText(" |__| ", x, y);
                    DrawText("{ 0_0}", x, y + 1);
                    DrawText("|▄ ▄|", x, y + 2);
                    DrawText("|▄_▄/", x, y + 3);
                    break;
                case 8: // Equine robot main
                    DrawText(" ╦__╦ ", x, y);
                    DrawText("[ ■■■]", x, y + 1);
                    DrawText("║ ¥ ¥║", x, y + 2);
                    DrawText("╚═¥═¥╝", x, y + 3);
                    break;
                case 9: // Equine robot left
                    DrawText(" ╦__╦ ", x, y);
                    DrawText("[■■■ ]", x, y + 1);
                    DrawText("║¥ ¥ ║", x, y + 2);
                    DrawText("╚¥═¥═╝", x, y + 3);
                    break;
                case 11: // Equine robot alt 1
                    DrawText(" ╦__╦ ", x, y);
                    DrawText("[■■■ ]", x, y + 1);
                    DrawText("║ ¥ ¥║", x, y + 2);
                    DrawText("╚═¥═¥╝", x, y + 3);
                    break;
                case 10: // Equine robot alt 2
                    DrawText(" ╦__╦ ", x, y);
                    DrawText("[ ■■■]", x, y + 1);
                    DrawText("║¥ ¥ ║", x, y + 2);
                    DrawText("╚¥═¥═╝", x, y + 3);
                    break;
                case 12: // Fly
                    DrawText(" ♀__♀ ", x, y);
                    DrawText("/ ○_○\\", x, y + 1);
                    DrawText("| U U|", x, y + 2);
                    DrawText("\\_∩_∩/", x, y + 3);
                    break;
                case 13: // Fly flap
                    DrawText(" ♀__♀ ", x, y);
                    DrawText("/○_○ \\", x, y + 1);
                    DrawText("|U U |", x, y + 2);
                    DrawText("\\∩_∩_/", x, y + 3);
                    break;
                case 15: // Fly alt
                    DrawText(" ♀__♀ ", x, y);
                    DrawText("/○_○ \\", x, y + 1);
                    DrawText("| U U|", x, y + 2);
                    DrawText("\\_∩_∩/", x, y + 3);
                    break;
                case 14: // Fly flap
                    DrawText(" ♀__♀ ", x, y);
                    DrawText("/ ○_○\\", x, y + 1);
                    DrawText("|U U |", x, y + 2);
                    DrawText("\\∩_∩_/", x, y + 3);
                    break;

                case 24: // EVIL EYES rank 1
                    DrawText("░▒▓▓░▓", x, y);
                    DrawText("▓▓░▒▓▓", x, y + 1);
                    DrawText("░▒▓▓▓░", x, y + 2);
                    DrawText("▓▓▒░▓▒", x, y + 3);
                    break;
                case 25: // EVIL EYES rank 2
                    DrawText("▓░▓▒▓░", x, y);
                    DrawText("▒▓▓░▒▓", x, y + 1);
                    DrawText("▓░▓▒▓▒", x, y + 2);
                    DrawText("▒▓▓▓░▓", x, y + 3);
                    break;
                case 26: // Administrator
                    DrawText(" ▄▄▄▄ ", x, y);
                    DrawText("(⌐■_■)", x, y + 1);
                    DrawText("/|══|\\", x, y + 2);
                    DrawText(" |__| ", x, y + 3);
                    break;

            }
        }

        /// <summary>
        /// Four-way arrow: 1 right, 2 down, 3 left, and 0 or any other value up.
        /// </summary>
        public static Char GetArrow4(byte direction)
        {
            switch (direction)
            {
                default:
                    return '▲';
                case 1:
                    return '►';
                case 2:
                    return '▼';
                case 3:
                    return '◄';
            }
        }

        /// <summary>
        /// Values 1, 5 and 9 give left, 2, 6 and 10 give down, 3, 7 and 11 give right. 0, 4, 8 and
        /// anything above 11 give up. Left and right are swapped compared with GetArrow4, so 1
        /// points left here but right there.
        /// </summary>
        public static Char GetArrow12(byte direction)
        {
            switch (direction)
            {
                default:
                    return '▲';
                case 1:
                case 5:
                case 9:
                    return '◄';
                case 2:
                case 6:
                case 10:
                    return '▼';
                case 3:
                case 7:
                case 11:
                    return '►';
            }
        }

        /// <summary>
        /// Draws a colour image at two pixels per cell. The image is indexed [column, pixel row],
        /// and rows j and j + 1 become the top and bottom halves of cell row y + j / 2. A null
        /// image draws nothing. The height must be even, because each step reads row j + 1.
        /// Example: a 4x6 image at (10, 5) fills columns 10 to 13 and rows 5 to 7.
        /// </summary>
        public static void DrawImage(Int16[,] image, int x, int y)
        {
            if (image != null)
            {
                int width = image.GetLength(0);
                int height = image.GetLength(1);

                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j += 2)
                    {
                        int newJ = j / 2;

                        if (x + i >= 0 && x + i < screenWidth && y + newJ >= 0 && y + newJ < screenHeight)
                        {
                            // Equal colours get a full block. Otherwise an upper half block shows
                            // row j in the front colour over row j + 1 as the background. Both
                            // branches write both colours, so the cell never keeps an old
                            // background.
                            if (image[i, j] == image[i, j + 1])
                            {
                                screen[x + i, y + newJ].Character = '█';
                                screen[x + i, y + newJ].FrontColour = image[i, j];
                                screen[x + i, y + newJ].BackColour = image[i, j + 1];
                            }
                            else
                            {
                                screen[x + i, y + newJ].Character = '▀';
                                screen[x + i, y + newJ].FrontColour = image[i, j];
                                screen[x + i, y + newJ].BackColour = image[i, j + 1];
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Reference chart: rows 10 to 25 each show one palette colour as a swatch on black and
        /// another on white, then a label and its number. The label is literal text, and the number
        /// is the colour's enum value cast to Int16.
        /// </summary>
        public static void DrawColourTest()
        {
            DrawCharacter((short)ConsoleColors.Black, (short)ConsoleColors.Black, '◘', 1, 10);
            DrawCharacter((short)ConsoleColors.Black, (short)ConsoleColors.White, '◘', 2, 10);
            Int16 colourNum = (Int16)ConsoleColors.Black;
            // String concatenation prints the Int16 as a decimal number.
            DrawText("Black " + colourNum, 4, 10);

            DrawCharacter((short)ConsoleColors.Blue, (short)ConsoleColors.Black, '◘', 1, 11);
            DrawCharacter((short)ConsoleColors.Blue, (short)ConsoleColors.White, '◘', 2, 11);
            colourNum = (Int16)ConsoleColors.Blue;
            DrawText("Blue " + colourNum, 4, 11);

            DrawCharacter((short)ConsoleColors.Green, (short)ConsoleColors.Black, '◘', 1, 12);
            DrawCharacter((short)ConsoleColors.Green, (short)ConsoleColors.White, '◘', 2, 12);
            colourNum = (Int16)ConsoleColors.Green;
            DrawText("Green " + colourNum, 4, 12);

            DrawCharacter((short)ConsoleColors.Cyan, (short)ConsoleColors.Black, '◘', 1, 13);
            DrawCharacter((short)ConsoleColors.Cyan, (short)ConsoleColors.White, '◘', 2, 13);
            colourNum = (Int16)ConsoleColors.Cyan;
            DrawText("Turquoise " + colourNum, 4, 13);

            DrawCharacter((short)ConsoleColors.Red, (short)ConsoleColors.Black, '◘', 1, 14);
            DrawCharacter((short)ConsoleColors.Red, (short)ConsoleColors.White, '◘', 2, 14);
            colourNum = (Int16)ConsoleColors.Red;
            DrawText("Red " + colourNum, 4, 14);

            DrawCharacter((short)ConsoleColors.Magenta, (short)ConsoleColors.Black, '◘', 1, 15);
            DrawCharacter((short)ConsoleColors.Magenta, (short)ConsoleColors.White, '◘', 2, 15);
            colourNum = (Int16)ConsoleColors.Magenta;
            DrawText("Purple " + colourNum, 4, 15);

            DrawCharacter((short)ConsoleColors.Yellow, (short)ConsoleColors.Black, '◘', 1, 16);
            DrawCharacter((short)ConsoleColors.Yellow, (short)ConsoleColors.White, '◘', 2, 16);
            colourNum = (Int16)ConsoleColors.Yellow;
            DrawText("Gold " + colourNum, 4, 16);

            DrawCharacter((short)ConsoleColors.LightGrey, (short)ConsoleColors.Black, '◘', 1, 17);
            DrawCharacter((short)ConsoleColors.LightGrey, (short)ConsoleColors.White, '◘', 2, 17);
            colourNum = (Int16)ConsoleColors.LightGrey;
            DrawText("Light grey " + colourNum, 4, 17);

            DrawCharacter((short)ConsoleColors.DarkGrey, (short)ConsoleColors.Black, '◘', 1, 18);
            DrawCharacter((short)ConsoleColors.DarkGrey, (short)ConsoleColors.White, '◘', 2, 18);
            colourNum = (Int16)ConsoleColors.DarkGrey;
            DrawText("Dark grey " + colourNum, 4, 18);

            DrawCharacter((short)ConsoleColors.LightBlue, (short)ConsoleColors.Black, '◘', 1, 19);
            DrawCharacter((short)ConsoleColors.LightBlue, (short)ConsoleColors.White, '◘', 2, 19);
            colourNum = (Int16)ConsoleColors.LightBlue;
            DrawText("Cyan " + colourNum, 4, 19);

            DrawCharacter((short)ConsoleColors.MintGreen, (short)ConsoleColors.Black, '◘', 1, 20);
            DrawCharacter((short)ConsoleColors.MintGreen, (short)ConsoleColors.White, '◘', 2, 20);
            colourNum = (Int16)ConsoleColors.MintGreen;
            DrawText("Mint " + colourNum, 4, 20);

            DrawCharacter((short)ConsoleColors.DarkBlue, (short)ConsoleColors.Black, '◘', 1, 21);
            DrawCharacter((short)ConsoleColors.DarkBlue, (short)ConsoleColors.White, '◘', 2, 21);
            colourNum = (Int16)ConsoleColors.DarkBlue;
            DrawText("Teal " + colourNum, 4, 21);

            DrawCharacter((short)ConsoleColors.DarkRed, (short)ConsoleColors.Black, '◘', 1, 22);
            DrawCharacter((short)ConsoleColors.DarkRed, (short)ConsoleColors.White, '◘', 2, 22);
            colourNum = (Int16)ConsoleColors.DarkRed;
            DrawText("Pink " + colourNum, 4, 22);

            DrawCharacter((short)ConsoleColors.DarkMagenta, (short)ConsoleColors.Black, '◘', 1, 23);
            DrawCharacter((short)ConsoleColors.DarkMagenta, (short)ConsoleColors.White, '◘', 2, 23);
            colourNum = (Int16)ConsoleColors.DarkMagenta;
            DrawText("Magenta " + colourNum, 4, 23);

            DrawCharacter((short)ConsoleColors.DarkYellow, (short)ConsoleColors.Black, '◘', 1, 24);
            DrawCharacter((short)ConsoleColors.DarkYellow, (short)ConsoleColors.White, '◘', 2, 24);
            colourNum = (Int16)ConsoleColors.DarkYellow;
            DrawText("Beige " + colourNum, 4, 24);

            DrawCharacter((short)ConsoleColors.White, (short)ConsoleColors.Black, '◘', 1, 25);
            DrawCharacter((short)ConsoleColors.White, (short)ConsoleColors.White, '◘', 2, 25);
            colourNum = (Int16)ConsoleColors.White;
            DrawText("White " + colourNum, 4, 25);

        }
    }
}
