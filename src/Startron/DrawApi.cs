using System;
using static Startron.ConsoleUtil;

namespace Startron
{
    /// <summary>
    /// Class for rendering text and graphics to the screen buffer
    /// </summary>
    class DrawApi
    {
        //Static screen variables that need initilialised before rendering can occur.
        private static short screenWidth;
        private static short screenHeight;
        private static ColouredChar[,] screen;

        /// <summary>
        /// Create the screen array, they width and height are the size the console area is set to by windows.
        /// We put the window size in a variable so we know how many characters to create and so it doesnt accidentally resize later on at runtime.
        /// </summary>
        /// <param name="newScreenWidth"></param>
        /// <param name="newScreenHeight"></param>
        public static void CreateScreen(short newScreenWidth, short newScreenHeight)
        {
            //create the screen variable with correct window size measurements

            screen = new ColouredChar[newScreenWidth, newScreenHeight];

            //make a copy of the screen width and height so it wont accidentally resize later on.
            screenWidth = newScreenWidth;
            // Wipe, the bounds checks and every clip use these copies. Any change to the sizes
            // must keep them in step with the array created above, or direct buffer writes could
            // index past it.
            screenHeight = newScreenHeight;
        }
        /// <summary>
        /// A single shared Random is created once by the static constructor. All coin flips in
        /// circles and tiles draw from it.
        /// </summary>
        private static readonly Random random;

        //Singleton Random variable so random numbers can be used throughout the program
        static DrawApi() { random = new Random(); }

        /// <summary>
        /// function that erases what was on screen last frame and gets ready ofr rendering next frame.
        /// </summary>
        public static void WipeScreen()
        {
            // Every cell's character and both colours are reset, so nothing drawn in the previous
            // frame survives. This needs CreateScreen to have run first, because screen is null
            // until then.
            for (int x = 0; x < screenWidth; x++)
            {
                for (int y = 0; y < screenHeight; y++)
                {
                    //revert coloured character to blank and default colours
                    screen[x, y].Character = ' ';
                    screen[x, y].FrontColour = (short)Colours.White;
                    screen[x, y].BackColour = (short)Colours.Black;
                }
            }
        }

        /// <summary>
        /// call the render cycle of the console utility, to actually print the screen buffer to the console
        /// </summary>
        public static void Render()
        {

            //Call render function in console utility, giving it the DrawApi screen buffer to render.
            RenderScreen(screen);
        }

        /// <summary>
        /// Draw character to the screen buffer to be rendered next frame, defaulting to black background and white text
        /// the co-ordinate is only drawn if it is on screen.
        /// </summary>
        /// <param name="character">character (unicode) to be drawn</param>
        /// <param name="x">x co-ordinate of draw</param>
        /// <param name="y">y co-ordinate of draw</param>
        public static void DrawCharacter(char character, int x, int y)
        {
            //only draw if the co-ordinate is on screen so the program doesn't crash if text is off screen
            if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
            {
                //set character at specified location to the character
                screen[x, y].Character = character;
            }

        }

        /// <summary>
        /// draw character to screen buffer, defaulting to black background, allowing user to specify colour
        /// the co-ordinate is only drawn if it is on screen.
        /// </summary>
        /// <param name="frontColour">action colour of the character.</param>
        /// <param name="character">charcter to render (UNICODE)</param>
        /// <param name="x">x co-ordinate of draw</param>
        /// <param name="y">y co-ordinate of draw</param>
        public static void DrawCharacter(short frontColour, char character, int x, int y)
        {

            //only draw if the co-ordinate is on screen so the program doesn't crash if text is off screen
            if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
            {
                //set character at specified location to the desired character and colour
                screen[x, y].Character = character;
                // The background is left as it was in the buffer. The two-argument overload keeps
                // both colours, and the five-argument overload sets both.
                screen[x, y].FrontColour = frontColour;
            }
        }

        /// <summary>
        /// draw character to screen buffer to be rendered next frame, with the ability to define both the back and front colours
        /// the co-ordinate is only drawn if it is on screen.
        /// </summary>
        /// <param name="frontColour">colour of the character</param>
        /// <param name="backColour">colour of the background</param>
        /// <param name="character">character to be drawn (UNICODE)</param>
        /// <param name="x">x co-ordinate of draw</param>
        /// <param name="y">y cp-ordinate of draw</param>
        public static void DrawCharacter(short frontColour, short backColour, char character, int x, int y)
        {
            //only draw if the co-ordinate is on screen so the program doesn't crash if text is off screen
            if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
            {
                //set character to correct character and colour
                screen[x, y].Character = character;
                screen[x, y].FrontColour = frontColour;
                screen[x, y].BackColour = backColour;
            }

        }

        /// <summary>
        /// draw a button with a desired background colour, stretching to enclose the text with a border.
        /// </summary>
        /// <param name="text">text to be displayed in button</param>
        /// <param name="backColour">background colour of the button</param>
        /// <param name="xStart">x co-ordinate to draw from</param>
        /// <param name="yStart">y co-ordinate to draw from</param>
        public static void DrawButton(string text, short backColour, int xStart, int yStart)
        {
            //draw a button with no padding using the overloaded function.
            DrawButton(text, backColour, xStart, yStart, 0);
        }

        /// <summary>
        /// draw a button with a desired background colour, stretching to enclose the text with a border.
        /// </summary>
        /// <param name="text">text to be displayed in button</param>
        /// <param name="backColour">render colour of the button background</param>
        /// <param name="xStart">x co-ordinate to draw from</param>
        /// <param name="yStart">y co-ordinate to draw from</param>
        /// <param name="padding">amount of padding between the text and the edges of the button</param>
        public static void DrawButton(string text, short backColour, int xStart, int yStart, int padding)
        {
            //Draw the box the text will go in
            DrawBox(backColour, xStart, yStart, xStart + text.Length + 2 + (padding * 2), yStart + 3);

            //Draw the button text with the same padding as the button
            DrawText(text, xStart + 1 + padding, yStart + 1);
        }

        /// <summary>
        /// Draw a button with the ability to apply a highlight to one character
        /// </summary>
        /// <param name="text">text for the button</param>
        /// <param name="backColour">background render colour of the button</param>
        /// <param name="xStart">x co-ordinate to draw from</param>
        /// <param name="yStart">y co-ordinate to draw from</param>
        /// <param name="padding">padding to put around the text</param>
        /// <param name="highlightIndex">index of the character in "text" to be highlighted</param>
        public static void DrawButton(string text, short backColour, int xStart, int yStart, int padding, int highlightIndex)
        {
            //draw a box behind the text to provide the button
            DrawBox(backColour, xStart, yStart, xStart + text.Length + 2 + (padding * 2), yStart + 3);

            //Draw the text of the button above with the same padding as the box behind
            DrawText(text, xStart + 1 + padding, yStart + 1, highlightIndex);
        }

        /// <summary>
        /// Draw a string of character to the screen buffer,defaulting to a black background with white text
        /// </summary>
        /// <param name="text">string of text to draw</param>
        /// <param name="xStart">x co-ordinate to start drawing from (leftmost co-ordinate of text)</param>
        /// <param name="yStart">y co-ordinate to start drawing from (leftmost co-ordinate of text)</param>
        public static void DrawText(string text, int xStart, int yStart)
        {
            //convert user given text string to a char array so it can be more easily accessed.
            char[] characters = text.ToCharArray();

            //loop through and print out each character individually..
            for (int i = 0; i < characters.Length; i++)
            {
                // The '₧' character works as a transparent marker. It is skipped, so whatever is
                // already in that cell stays visible through the text. Only the right edge is
                // tested here; negative x and any y off screen are dropped by the bounds check
                // inside DrawCharacter. Each drawn cell gets a white foreground and keeps its
                // existing background.
                if (!(xStart + i >= screenWidth) && characters[i] != '₧')
                {
                    //draw the current character to the screen with default colours using the other drawcharacter function.
                    DrawCharacter((short)Colours.White, characters[i], xStart + i, yStart);
                }
            }
        }

        public static void DrawText(string text, int xStart, int yStart, int highlightIndex)
        {
            //draw normal text with default colours first.
            DrawText(text, xStart, yStart);

            //draw the selected index to the previously defined colour 
            //(currently hard coded to a character of dark red to draw hightlighted text easily)
            if (!(xStart + highlightIndex >= screenWidth || xStart + highlightIndex < 0 || yStart >= screenHeight || yStart < 0))
            {
                // This runs after the plain DrawText call, so the dark red overrides the white
                // that was just written. Only the foreground changes; the character and background
                // stay as DrawText left them. The index is relative to xStart, and the explicit
                // bounds test guards the direct array write.
                screen[xStart + highlightIndex, yStart].FrontColour = (short)Colours.DarkRed;
            }
        }

        /// <summary>
        /// draw centre aligned text to the screen buffer, defaulting to a black background and white text
        /// </summary>
        /// <param name="text">text to be rendered</param>
        /// <param name="xStart">x co-ordinate to draw from (centre point of the text)</param>
        /// <param name="yStart">y co-ordinate to draw from (centre point of the text)</param>
        public static void DrawCentreText(string text, int xStart, int yStart)
        {
            //convert user given text to a string of characters for easier processing.
            char[] characters = text.ToCharArray();

            //calculate the outermost left co-ordinate of the text and assigned it to be the the xStart
            xStart -= characters.Length / 2;

            //for each character in the string..
            for (int i = 0; i < characters.Length; i++)
            {
                // xStart was pulled left by half the length, using integer division. "Hello" (5
                // chars) at x=40 starts at 38 and fills 38..42. "Ship" (4 chars) at x=40 starts at
                // 38 and fills 38..41, so even lengths sit one cell right of true centre.
                if (!(xStart + i >= screenWidth) && characters[i] != '₧')
                {
                    //draw the current character to the screen with default colours using the other drawcharacter function.
                    DrawCharacter((short)Colours.White, characters[i], xStart + i, yStart);
                }
            }

        }

        /// <summary>
        /// draw right aligned text to the screen buffer, defaulting to a black background and white text
        /// </summary>
        /// <param name="text">text to be rendered</param>
        /// <param name="xStart">x co-ordinate to draw from (rightmost point of the text)</param>
        /// <param name="yStart">y co-ordinate to draw from (rightmost point of the text)</param>
        public static void DrawRightText(string text, int xStart, int yStart)
        {
            //convert user given text to a string of characters for easier processing.
            char[] characters = text.ToCharArray();

            //calculate the outermost left co-ordinate of the text and assigned it to be the the xStart
            xStart -= characters.Length - 1;

            //for each character in the string..
            for (int i = 0; i < characters.Length; i++)
            {
                // xStart was pulled left by length-1, so the last character lands exactly on the
                // given x. "Hello" at x=40 fills 36..40, and a single character lands on x itself.
                if (!(xStart + i >= screenWidth) && characters[i] != '₧')
                {
                    //draw the current character to the screen with default colours using the other drawcharacter function.
                    DrawCharacter((short)Colours.White, characters[i], xStart + i, yStart);
                }
            }
        }


        /// <summary>
        /// draw a box to the screen buffer with a background only, this function defaults to the corners also being rendered as part of the box
        /// </summary>
        /// <param name="colour">background colour for the box</param>
        /// <param name="xStart">x co-ordinate to draw from</param>
        /// <param name="yStart">y co-ordinate to draw from</param>
        /// <param name="xEnd">x co-ordinate to draw to</param>
        /// <param name="yEnd">y co-ordinate to draw to</param>
        public static void DrawBox(short colour, int xStart, int yStart, int xEnd, int yEnd)
        {
            //loop from xStart to xEnd (across each x value you want the box to be on)
            for (int x = xStart; x < xEnd; x++)
            {
                //loop from yStart to yEnd (across each y value you want the box to be on)
                for (int y = yStart; y < yEnd; y++)
                {
                    //if the x and y are equal to the top left corner...
                    if ((x == xStart && y == yStart) || (x == xEnd - 1 && y == yStart))
                    {
                        //draw half height block with blank underneath
                        DrawCharacter(colour, '▄', x, y);
                    }
                    //if the x and y are equal to the bottom left corner...
                    else if ((x == xStart && y == yEnd - 1) || (x == xEnd - 1 && y == yEnd - 1))
                    {
                        //draw half height block with blank underneath
                        DrawCharacter(colour, '▀', x, y);
                    }
                    //if the remaining x and y values on screen
                    else if (!(y >= screenHeight || y < 0 || x >= screenWidth || x < 0))
                    {
                        //draw a space character with a specified background colour (renders a box to the screen without a border or text)
                        screen[x, y].Character = ' ';
                        // This writes straight into the buffer instead of calling DrawCharacter.
                        // Only the character and background are set, so the cell's previous
                        // foreground colour is kept. The surrounding test is what keeps the
                        // indices inside the array.
                        screen[x, y].BackColour = colour;
                    }
                }
            }
        }

        /// <summary>
        /// Draw a perfect straight line to the screen using simple unicode charactetrs
        /// </summary>
        /// <param name="frontColour">FOREGROUND colour to render</param>
        /// <param name="startX">x co-ordinate to start drawing from</param>
        /// <param name="startY">y co-ordinate to start drawing from</param>
        /// <param name="endX">x co-ordinate to end drawing at</param>
        /// <param name="endY">y co-ordinate to end drawing at</param>
        public static void DrawLine(short frontColour, int startX, int startY, int endX, int endY)
        {
            //if starting x is less than the end .
            if (startX < endX)
            {
                //if starting y is less than the ending 
                if (startY < endY)
                {
                    //for each integer between starting x and ending x..
                    for (int currentX = startX; currentX <= endX; currentX++)
                    {
                        //draw a row to screen from starting x to ending x 
                        DrawCharacter(frontColour, '─', currentX, endY);
                    }
                    //for each integer between starting y and ending y..
                    for (int currentY = startY; currentY <= endY; currentY++)
                    {
                        //draw a column to screen from starting y to ending y
                        DrawCharacter(frontColour, '│', startX, currentY);
                    }
                    //draw the corner at the end of the line (bottom left)
                    DrawCharacter(frontColour, '└', startX, endY);
                    // Each case returns here so only one L is drawn.
                    return;
                }

                //start y is greater than end y

                //for each integer between starting x and ending x..
                for (int currentX = startX; currentX <= endX; currentX++)
                {
                    //draw a row to screen from starting x to ending x 
                    DrawCharacter(frontColour, '─', currentX, endY);
                }
                //for each integer between starting y and ending y..
                for (int currentY = endY; currentY <= startY; currentY++)
                {
                    //draw a column to screen from starting y to ending y
                    DrawCharacter(frontColour, '│', startX, currentY);
                }
                //draw the corner at the end of the line (top left)
                DrawCharacter(frontColour, '┌', startX, endY);
                // This is the same horizontal-on-end-row, vertical-on-start-column case as above,
                // for start y at or below end y.
                return;
            }

            //start x is greater than end x
            if (startY < endY)
            {
                //for each integer between starting x and ending x..
                for (int currentX = endX; currentX <= startX; currentX++)
                {
                    //draw a row to screen from starting x to ending x 
                    DrawCharacter(frontColour, '─', currentX, startY);
                }
                //for each integer between starting y and ending y..
                for (int currentY = startY; currentY <= endY; currentY++)
                {
                    //draw a column to screen from starting y to ending y
                    DrawCharacter(frontColour, '│', endX, currentY);
                }
                //draw the corner at the end of the line (top left)
                DrawCharacter(frontColour, '┌', endX, startY);
                // From here on startX is at or left of endX. The horizontal run is drawn on the
                // start row, and the vertical run on the end column.
                return;
            }

            //start y greater than end y
            //for each integer between starting x and ending x..
            for (int currentX = endX; currentX <= startX; currentX++)
            {
                //draw a row to screen from starting x to ending x 
                DrawCharacter(frontColour, '─', currentX, startY);
            }
            //for each integer between starting y and ending y..
            for (int currentY = endY; currentY <= startY; currentY++)
            {
                //draw a column to screen from starting y to ending y
                DrawCharacter(frontColour, '│', endX, currentY);
            }
            //draw the corner at the end of the line (bottom left)
            DrawCharacter(frontColour, '└', endX, startY);
        }

        /// <summary>
        /// draw a perfect straight line to the screen using unicode characters and a specified direction of bending (bend);
        /// </summary>
        /// <param name="frontColour">color to draw line with</param>
        /// <param name="startX">x co-ordinate to start from</param>
        /// <param name="startY">y co-ordinate to start from</param>
        /// <param name="endX">x co-ordinate to end at</param>
        /// <param name="endY">y co-ordinate to end at</param>
        /// <param name="direction">direction for the bend in the line to follow (vertical then horizontal / horizontal then vertical)</param>
        public static void DrawLine(short frontColour, int startX, int startY, int endX, int endY, byte direction)
        {

            //vertical then horizontal (every direction except 1 and 3)
            if (direction != 1 && direction != 3)
            {
                //start y is less than end y (goes on a downwards angle initially)
                if (startY < endY)
                {
                    //start x is less than end x (ends up on a rightwards angle)
                    if (startX < endX)
                    {
                        //for each Integer from start y to end y (vertical wall)
                        for (int currentY = startY; currentY <= endY; currentY++)
                        {
                            //draw a vertical wall
                            DrawCharacter(frontColour, '│', startX, currentY);
                        }
                        //for each integer between start x to end x  (horizontal wall)
                        for (int currentX = startX; currentX <= endX; currentX++)
                        {
                            //draw a horizontal wall
                            DrawCharacter(frontColour, '─', currentX, endY);
                        }
                        //draw finishing corner (left hand end)
                        DrawCharacter(frontColour, '└', startX, endY);
                        // Each case returns after its corner is drawn. The corner is drawn last so
                        // it replaces the crossing of the two runs.
                        return;
                    }
                    else //start x is greater than end x
                    {
                        //for each Integer from start y to end y (vertical wall)
                        for (int currentY = startY; currentY <= endY; currentY++)
                        {
                            //draw a vertical wall
                            DrawCharacter(frontColour, '│', startX, currentY);
                        }
                        //for each integer between end x to start x  (horizontal wall)
                        for (int currentX = endX; currentX <= startX; currentX++)
                        {
                            //draw a horizontal wall
                            DrawCharacter(frontColour, '─', currentX, endY);
                        }
                        //draw finishing corner (right hand end)
                        DrawCharacter(frontColour, '┘', startX, endY);
                        return;
                    }

                }
                else
                {
                    //start x is less than end x (ends up on a rightwards angle)
                    if (startX < endX)
                    {
                        //for each Integer from end y to start y (vertical wall)
                        for (int currentY = endY; currentY <= startY; currentY++)
                        {
                            //draw a vertical wall
                            DrawCharacter(frontColour, '│', startX, currentY);
                        }
                        //for each integer between start x to end x  (horizontal wall)
                        for (int currentX = startX; currentX <= endX; currentX++)
                        {
                            //draw a horizontal wall
                            DrawCharacter(frontColour, '─', currentX, endY);
                        }
                        //draw finishing corner (left hand end)
                        DrawCharacter(frontColour, '┌', startX, endY);
                        return;
                    }
                    else //start x is greater than end x
                    {
                        //for each Integer from end y to start y (vertical wall)
                        for (int currentY = endY; currentY <= startY; currentY++)
                        {
                            //draw a vertical wall
                            DrawCharacter(frontColour, '│', startX, currentY);
                        }
                        //for each integer between end x to start x  (horizontal wall)
                        for (int currentX = endX; currentX <= startX; currentX++)
                        {
                            //draw a horizontal wall
                            DrawCharacter(frontColour, '─', currentX, endY);
                        }
                        //draw finishing corner (right hand end)
                        DrawCharacter(frontColour, '┐', startX, endY);
                        return;
                    }
                }
            }

            //start y is less than end y (goes on a downwards angle initially)
            if (startY < endY)
            {
                //start x is less than end x (ends up on a rightwards angle)
                if (startX < endX)
                {
                    //for each integer from the starting x to the ending x.. (horizontal wall)
                    for (int currentX = startX; currentX <= endX; currentX++)
                    {
                        //draw a horizontal wall
                        DrawCharacter(frontColour, '─', currentX, startY);
                    }
                    //for each integer from the starting Y to the ending Y.. (vertical wall)
                    for (int currentY = startY; currentY <= endY; currentY++)
                    {
                        //draw a vertical wall
                        DrawCharacter(frontColour, '│', endX, currentY);
                    }
                    //draw finishing corner (right hand end)
                    DrawCharacter(frontColour, '┐', endX, startY);
                    return;
                }
                else //start x is greater than end x (ends up on a leftwards angle)
                {
                    //for each integer from the ending x to the starting x.. (horizontal wall)
                    for (int currentX = endX; currentX <= startX; currentX++)
                    {
                        //draw a horizontal wall
                        DrawCharacter(frontColour, '─', currentX, startY);
                    }
                    //for each integer from the starting Y to the ending Y.. (vertical wall)
                    for (int currentY = startY; currentY <= endY; currentY++)
                    {
                        //draw a vertical wall
                        DrawCharacter(frontColour, '│', endX, currentY);
                    }
                    //draw finishing corner (left hand end)
                    DrawCharacter(frontColour, '┌', endX, startY);
                    return;
                }

            }
            else //start y is greater than end
            {
                //start x is less than end x (ends up on a rightwards angle)
                if (startX < endX)
                {
                    //for each integer from the starting x to the ending x.. (horizontal wall)
                    for (int currentX = startX; currentX <= endX; currentX++)
                    {
                        //draw a horizontal wall
                        DrawCharacter(frontColour, '─', currentX, startY);
                    }
                    //for each integer from the ending Y to the starting Y.. (vertical wall)
                    for (int currentY = endY; currentY <= startY; currentY++)
                    {
                        //draw a vertical wall
                        DrawCharacter(frontColour, '│', endX, currentY);
                    }
                    //draw finishing corner (right hand end)
                    DrawCharacter(frontColour, '┘', endX, startY);
                    return;
                }
                else //start x is greater than end x (ends up on a leftwards angle)
                {
                    //for each integer from the ending x to the starting x.. (horizontal wall)
                    for (int currentX = endX; currentX <= startX; currentX++)
                    {
                        //draw a horizontal wall
                        DrawCharacter(frontColour, '─', currentX, startY);
                    }
                    //for each integer from the ending Y to the starting Y.. (vertical wall)
                    for (int currentY = endY; currentY <= startY; currentY++)
                    {
                        //draw a vertical wall
                        DrawCharacter(frontColour, '│', endX, currentY);
                    }
                    //draw finishing corner (left hand end)
                    DrawCharacter(frontColour, '└', endX, startY);
                    return;
                }
            }
        }

        /// <summary>
        /// Attempt at matrix code to form a circle shape, HORRENDOUS but it looks kind of sphere like so I kept it
        /// </summary>
        /// <param name="frontColour">foreground colour to draw the circle outline with</param>
        /// <param name="backColour">background colour to fill the circle with</param>
        /// <param name="x">x xo-ordinate of draw</param>
        /// <param name="y">y co-ordinate of draw</param>
        /// <param name="radius">radius the circle should draw</param>
        /// <param name="character">character to draw the circle with</param>
        /// <param name="filled">determines if the circle is filled or just an outline</param>
        public static void DrawCircle(short frontColour, short backColour, int x, int y, int radius, char character, bool filled)
        {
            //If the circle should be filled
            if (filled)
            {
                //for each integer from 0 to 360, steps by 3
                for (int angle = 0; angle < 360; angle += 3)
                {
                    //for each integer from 1 to  the radius..
                    for (int radiusStep = 1; radiusStep <= radius; radiusStep++)
                    {
                        //Don't touch this required for matrix vectors etc
                        int currentX = (int)(Math.Sin(angle * (Math.PI / 180)) * (radiusStep));
                        // The same halved, truncated polar mapping as the outline branch is used
                        // here. With radius 4, x offsets run -4..4 and y offsets run -2..2.
                        int currentY = (int)(-Math.Cos(angle * (Math.PI / 180)) * (radiusStep) * 0.5);

                        //flip a coin and either draw whats passed is the front colour or the back colour
                        DrawCharacter(random.Next(2) == 0 ? frontColour : backColour, backColour, character, x + currentX, y + currentY);
                    }
                }
                //draw the centre of the circle in a random colour too.
                DrawCharacter(random.Next(2) == 0 ? frontColour : backColour, backColour, character, x, y);
            }
            else
            {
                //for each integer from 0 to 360, steps by 3
                for (int angle = 0; angle < 360; angle += 3)
                {
                    //don't touch this required for matrix vectors etc
                    int currentX = (int)(Math.Sin(angle * (Math.PI / 180)) * radius);
                    // There is one ring of 120 points at a 3-degree step. At small radii several
                    // points truncate to the same cell and are simply drawn again.
                    int currentY = (int)(-Math.Cos(angle * (Math.PI / 180)) * radius * 0.5);
                    //draw the given character at the correct location to create a circle.
                    DrawCharacter(frontColour, backColour, character, x + currentX, y + currentY);
                }
            }

        }

        /// <summary>
        /// function to draw an asteroid with shading using a filled circle and returned co-ordinates from the matrix algorithm
        /// </summary>
        /// <param name="litColour">colour to paint the x coordinates that are in the angle but not covered by the full shadow (colour the sun can reach partially)</param>
        /// <param name="colour">normal colour of the object</param>
        /// <param name="x">screen x to draw at</param>
        /// <param name="y">screen y to draw at</param>
        /// <param name="radius">size of the sphere drawn as a diameter</param>
        /// <param name="angleFromLight">angle the sun is compared too</param>
        public static void DrawSphere(short litColour, short colour, int x, int y, int radius, int angleFromLight)
        {
            //for each integer from 0 to 360 step by 5
            for (int angle = 0; angle < 360; angle += 5)
            {
                //for each integer from 1 to the radius..
                for (int radiusStep = 1; radiusStep <= radius; radiusStep++)
                {
                    //don't touch this
                    int currentX = (int)(Math.Sin(angle * (Math.PI / 180)) * (radiusStep));
                    // The y offset is halved, so a radius r spans 2r+1 columns but only about r+1
                    // rows. Angle 0 points up because cos is negated, and angles increase
                    // clockwise on screen. The int cast truncates toward zero, which pulls points
                    // slightly toward the centre.
                    int currentY = (int)(-Math.Cos(angle * (Math.PI / 180)) * (radiusStep) * 0.5);

                    int modifiedAngle = angleFromLight;

                    //if the angle is on the boundary between 0 and 360 then this can effect the left and right sides of the asteroid,
                    //therefore a check is required to make sure the angle from light is correct for this computation.
                    if (angle < 90 && (modifiedAngle + 90) > 360)
                    {
                        modifiedAngle -= 360;
                    }
                    // This is the mirror case for the other end. If the light is at 30 and the
                    // plotted angle is 310, shifting the light to 390 gives a band of 300..480,
                    // and 310 falls inside it. The band is exclusive at both ends, so a plotted
                    // angle of exactly 300 falls outside.
                    if (angle > 270 && modifiedAngle - 90 < 0)
                    {
                        modifiedAngle += 360;
                    }

                    //if the angle is within the angle the sun can reach on the asteroids surface, paint it the normal colour
                    if (angle > (modifiedAngle - 90) && angle < (modifiedAngle + 90))
                    {
                        DrawCharacter(colour, colour, '█', x + currentX, y + currentY);
                    }
                    else //if the angle cant be reach, paint the co-ordinate with the paied colour to make this an obvious difference
                    {
                        DrawCharacter(litColour, litColour, '█', x + currentX, y + currentY);
                    }
                }
            }


            //after calculating where the angles and radius says to draw, draw a character at the centre of the asteroid to stop "blind spots" being created.
            DrawCharacter(colour, colour, '█', x, y);

        }

        /// <summary>
        /// Function to draw a spiral galaxy on the screen buffer
        /// </summary>
        /// <param name="x">x screen co-ordinate to draw at</param>
        /// <param name="y">y scren co-ordinate to draw at</param>
        /// <param name="radius">radius of the galaxy</param>
        /// <param name="gapSize">how much should be removed each time between spaces</param>
        /// <param name="masterAngleOffset">the anngle multiplier each time</param>
        public static void DrawGalaxy(int x, int y, int radius, int gapSize, float masterAngleOffset)
        {
            //Anything less and thanks to integers not accepting decimals will lead to the offset never occuring.
            if (masterAngleOffset <= 0)
            {
                // Each plotted point adds masterAngleOffset to a running float, which is cast to
                // int at the start of each ring. Forcing a positive value makes that start angle
                // keep moving, which is what twists the rings into arms.
                masterAngleOffset = 0.1f;
            }

            // coreRadius and armRadius use integer division. With radius 9, steps 1-2 are white,
            // 3-5 purple and 6+ blue. Any radius below 3 gives a core of 0, so every step is blue.
            int coreRadius = radius / 3;
            int armRadius = 2 * coreRadius;

            //starting angle offset to move the galaxy formation each time.
            float angle = 0.0f;

            //for each integer from 1 to the gap Size picked and spreads away from the core..
            for (int gapStep = 1; gapStep < gapSize; gapStep++)
            {
                //for each integer from 1 to te radius, subtracting the gaps size previously given..
                for (int radiusStep = 1; radiusStep <= radius; radiusStep += gapStep)
                {
                    //make sure the spiral angle i start at is the same every radius step, so all the steps align well.
                    int angleStart = (int)angle;

                    //colour to paint this step..
                    short frontColour;

                    //if the radius would be in the core..
                    if (radiusStep < coreRadius)
                    {
                        //paint the whole step a bright colour.
                        frontColour = (short)Colours.White;
                    }
                    else if (radiusStep < armRadius) //radius step is in the "arms" of the spiral..
                    {
                        //paint this whole step a medium hue.
                        frontColour = (short)Colours.Purple;
                    }
                    else //radius step on the outskirts of the spiral"tail"..
                    {
                        //paint this whole step a dimer colour.
                        frontColour = (short)Colours.Blue;
                    }

                    //from the starting angle to 360 degrees starting at the initial angle, moving around the spiral
                    //by the radius plus the gap step each time..
                    for (int galaxyAngleStep = angleStart; galaxyAngleStep < 360 + angleStart; galaxyAngleStep += radius + gapStep)
                    {
                        //don't touch this.
                        int currentX = (int)(Math.Sin(galaxyAngleStep * (Math.PI / 180)) * (radiusStep));
                        int currentY = (int)(-Math.Cos(galaxyAngleStep * (Math.PI / 180)) * (radiusStep) * 0.5);

                        //draw a character at this co-ordinate to form the galaxy's appearance.
                        DrawCharacter(frontColour, '≡', x + currentX, y + currentY);

                        //offset the starting angle by a specified amount so the next step produced will also have a spiral shape (but slimmer)
                        angle += masterAngleOffset;
                    }
                }
            }
        }

        /// <summary>
        /// Eerie creepy nebula, linear version of the DrawGalaxy function.
        /// </summary>
        /// <param name="x"> x co-ordinate to draw at</param>
        /// <param name="y">y co-ordinate to draw at</param>
        /// <param name="radius">radius the nebula should stretch for</param>
        /// <param name="gapSize">size of the gaps between spirals</param>
        /// <param name="masterAngleOffset">The angle to move each time</param>
        public static void DrawNebula(int x, int y, int radius, int gapSize, float masterAngleOffset)
        {
            //prevent integer truncation and ensure the masterAngleOffset is atleast 0.1 to move the galaxy linearly
            if (masterAngleOffset <= 0)
            {
                // This has the same purpose as in DrawGalaxy. A positive offset is what makes each
                // ring's start angle advance.
                masterAngleOffset = 0.1f;
            }

            //determine the core and arm radii
            int coreRadius = radius / 3;
            int armRadius = 2 * coreRadius;

            //float angle to move the nebula slightly by.
            float angle = 0.0f;

            //for each integer from 1 to radius, stepping by the gapSize
            for (int radiusStep = 1; radiusStep <= radius; radiusStep += gapSize)
            {
                //set the ending for each circle to the same angle to keep the circular shapes
                int angleEnding = (int)angle;

                //short type variable for colour of the draw
                short frontColour;

                //if the radius step is less than the core radius set colour to the core colour
                if (radiusStep < coreRadius)
                {
                    // Colour bands use the same integer thirds as DrawGalaxy. Here they run blue
                    // at the core, dark red in the middle and purple at the rim.
                    frontColour = (short)Colours.Blue;
                }
                else if (radiusStep < armRadius) //otherwise if the desired radius step is less than arm radius, set colour to the medium one.
                {
                    frontColour = (short)Colours.DarkRed;
                }
                else //otherwise set it to the outer colour.
                {
                    frontColour = (short)Colours.Purple;
                }

                //for each integer from the starting x  angle to 360 plus the starting angle, do a full revolution 
                //starting at the starting angle, incrementing by the radius + 1 - the desired radius step
                //(this pushed the line one step closer to forming a galaxy shape)
                for (int galaxyAngleStep = angleEnding; galaxyAngleStep < 360 + angleEnding; galaxyAngleStep += (radius + 1 - radiusStep))
                {
                    //dont touch this..
                    int currentX = (int)(Math.Sin(galaxyAngleStep * (Math.PI / 180)) * (radiusStep));
                    int currentY = (int)(-Math.Cos(galaxyAngleStep * (Math.PI / 180)) * (radiusStep) * 0.5);

                    //draw a character at the co-ordinates specified plus the desired colour.
                    DrawCharacter(frontColour, '≡', x + currentX, y + currentY);

                    //increment angle by the master angle offset value.
                    angle += masterAngleOffset;
                }
            }
        }

        /// <summary>
        /// Drawing a spiral that ends in the centre instead of a flat(ish) radius that spans each time.
        /// </summary>
        /// <param name="x">Screen x co-ordinate to draw at</param>
        /// <param name="y">screen y co-ordinate to draw at</param>
        /// <param name="radius">Radius of the spiral</param>
        /// <param name="gapSize">step size of the spiral</param>
        /// <param name="masterAngleOffset">amount to move the spiral at the end of each step.</param>
        public static void DrawWormHole(int x, int y, int radius, int gapSize, float masterAngleOffset)
        {
            //prevent integer truncation and ensure the masterAngleOffset is atleast 0.1 to move the galaxy linearly

            if (masterAngleOffset <= 0)
            {
                masterAngleOffset = 0.1f;
            }

            //determine the core and arm radii
            int coreRadius = radius / 3;
            int armRadius = 2 * coreRadius;

            //float to dictate the angle to rotate the worm hole by at the end of each circle
            float angle = 0.0f;

            //for each integer between 1 and the radius with a gap of the radius step..
            for (int radiusStep = 1; radiusStep <= radius; radiusStep += gapSize)
            {
                //fix the angle array so the plot always look like a circle
                int angleStart = (int)angle;

                //character to plot
                char character;

                //foreground colour to plot in
                short frontColour;

                //if the radius step is less than the core radius..
                if (radiusStep < coreRadius)
                {
                    //set the core segment to its own pattern and colour
                    character = '░';
                    frontColour = (short)Colours.Blue;
                }
                else if (radiusStep < armRadius) //the radius step is less than the arm
                {
                    //set the arms to another preset colour
                    character = '▒';
                    frontColour = (short)Colours.DarkRed;
                }
                else //anything that dints fit the core or arms patch.
                {
                    //set the outskirt colour
                    character = '▓';
                    frontColour = (short)Colours.Purple;
                }

                //the outermost steps of the worm hole form its rim
                if (radiusStep >= radius - 1)
                {
                    character = '≡';
                }

                //for each integer between the angle starting point to 360 + the angle starting point, 
                //stepping each time by the radius..
                for (int angleStep = angleStart; angleStep < 360 + angleStart; angleStep += radius + 1 - radiusStep)
                {
                    //dont touch this
                    int currentX = (int)(Math.Sin(angleStep * (Math.PI / 180)) * (radiusStep));
                    int currentY = (int)(-Math.Cos(angleStep * (Math.PI / 180)) * (radiusStep) * 0.5);

                    //print a character to the screen of a predefined colour and pattern at the
                    //co-ordinates calculate from the angle and radius.
                    DrawCharacter(frontColour, character, x + currentX, y + currentY);

                    //increment by the master angle offset so each step isn't identical to the last
                    angle += masterAngleOffset;
                }

            }
        }

        /// <summary>
        /// Draw a background scene that has been previously loaded from a file full of unicode characters 
        /// </summary>
        /// <param name="scene">scene to draw.</param>
        public static void DrawScene(string[] scene)
        {
            //if scene isnt null..
            if (scene != null)
            {
                //counter for changing the line being drawn.
                int currentLine = 0;

                //for each string in scene..
                foreach (string line in scene)
                {

                    //turn the string into a char array for easier processing.
                    char[] characters = line.ToCharArray();

                    //for each character in the array
                    for (int x = 0; x < characters.Length; x++)
                    {
                        //if the image is clipping off the right of the screen, skip to the next character.
                        if (!(x >= screenWidth) && characters[x] != '₧')
                        {
                            // Each string is one screen row, starting at column 0 and numbered
                            // from row 0. '₧' cells are left untouched, so they show what is
                            // already there. Every other cell is reset to white on black. Rows
                            // below the screen are dropped by DrawCharacter's bounds check.
                            DrawCharacter((short)Colours.White, (short)Colours.Black, characters[x], x, currentLine);
                        }
                    }

                    //increment current line each string
                    currentLine++;
                }
            }

        }

        /// <summary>
        /// draw 3x3 light switch or pipe connectors that will bend or attach depending on the neighbouring tiles
        /// </summary>
        /// <param name="tile">The tile integer id</param>
        /// <param name="x">x co-ordinate to draw at</param>
        /// <param name="y">y co-ordinate to draw at</param>
        public static void DrawConnector(byte tile, int x, int y, bool lit, bool north, bool east, bool south, bool west)
        {
            char character;

            // Connector tiles, and any id outside the pipe range PipeStraight..PipeCornerTL, use
            // the double-line glyph set. Only ids inside the pipe range (and not in the connector
            // range) fall through to the single-line set below.
            if ((tile >= (byte)Tiles.ConnectorOff && tile <= (byte)Tiles.ConnectorOn) || !(tile >= (byte)Tiles.PipeStraight && tile <= (byte)Tiles.PipeCornerTL))
            {
                character = '╬';

                if (north && east && south && west)
                {
                    character = '╬';
                }
                else if (!north && east && south && west)
                {
                    character = '╦';
                }
                else if (north && !east && south && west)
                {
                    character = '╣';
                }
                else if (north && east && !south && west)
                {
                    character = '╩';
                }
                else if (north && east && south && !west)
                {
                    character = '╠';
                }
                else if (!north && !east && south && west)
                {
                    character = '╗';
                }
                else if (!north && east && south && !west)
                {
                    character = '╔';
                }
                else if (north && !east && !south && west)
                {
                    character = '╝';
                }
                else if (north && east && !south && !west)
                {
                    character = '╚';
                }
                else if (!north && !south)
                {
                    character = '═';
                }
                else if (!east && !west)
                {
                    character = '║';
                }

                // lit selects DarkGrey on DarkRed, and unlit selects Black on Gold.
                DrawCharacter(lit ? (short)Colours.DarkGrey : (short)Colours.Black, lit ? (short)Colours.DarkRed : (short)Colours.Gold, character, x, y);
                return;
            }


            character = '┼';

            if (north && east && south && west)
            {
                character = '┼';
            }
            else if (!north && east && south && west)
            {
                character = '┬';
            }
            else if (north && !east && south && west)
            {
                character = '┤';
            }
            else if (north && east && !south && west)
            {
                character = '┴';
            }
            else if (north && east && south && !west)
            {
                character = '├';
            }
            else if (!north && !east && south && west)
            {
                character = '┐';
            }
            else if (!north && east && south && !west)
            {
                character = '┌';
            }
            else if (north && !east && !south && west)
            {
                character = '┘';
            }
            else if (north && east && !south && !west)
            {
                character = '└';
            }
            else if (!north && !south)
            {
                character = '─';
            }
            else if (!east && !west)
            {
                character = '│';
            }

            // lit selects DarkerBlue on DarkRed, and unlit selects Blue on Gold.
            DrawCharacter(lit ? (short)Colours.DarkerBlue : (short)Colours.Blue, lit ? (short)Colours.DarkRed : (short)Colours.Gold, character, x, y);
        }

        /// <summary>
        /// draw a tile with a simple unicode character (extended ASCII TABLE)
        /// </summary>
        /// <param name="tile">the tile integer id</param>
        /// <param name="x">x co-ordinate to draw at</param>
        /// <param name="y">y co-ordinate to draw at</param>
        /// <param name="lit">determines if the tile should be drawn to the back buffer for burning</param>
        public static void DrawTile(byte tile, int x, int y, bool lit)
        {
            //depending on the id of this tile..
            switch (tile)
            {
                // Every tile is a single cell. Unknown ids hit the default case and draw nothing,
                // leaving the cell as it was.
                case (byte)Tiles.Water:
                    {
                        DrawCharacter((short)Colours.DarkerBlue, (short)Colours.DarkGrey, '≈', x, y);
                        break;
                    }
                case (byte)Tiles.Stone:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.FrostStone:
                    {
                        DrawCharacter((short)Colours.Magenta, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.Brick:
                    {
                        DrawCharacter((short)Colours.Green, (short)Colours.DarkGrey, '#', x, y);
                        break;
                    }
                case (byte)Tiles.BrickDamagedA:
                    {
                        DrawCharacter((short)Colours.LightGrey, (short)Colours.DarkGrey, '#', x, y);
                        break;
                    }
                case (byte)Tiles.IceBlockA:
                    {
                        DrawCharacter((short)Colours.Black, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.IceBlockB:
                    {
                        DrawCharacter((short)Colours.DarkRed, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.BrickDisjoint:
                    {
                        DrawCharacter((short)Colours.Mint, (short)Colours.DarkGrey, '#', x, y);
                        break;
                    }
                case (byte)Tiles.Titanium:
                    {
                        DrawCharacter((short)Colours.DarkerBlue, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.TitaniumRusted:
                    {
                        DrawCharacter((short)Colours.Gold, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.Gravel:
                    {
                        DrawCharacter((short)Colours.Purple, (short)Colours.DarkGrey, '░', x, y);
                        break;
                    }
                case (byte)Tiles.Gold:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '♦', x, y);
                        break;
                    }
                case (byte)Tiles.Corroded:
                    {
                        DrawCharacter((short)Colours.Gold, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.Rock:
                    {
                        DrawCharacter((short)Colours.Black, (short)Colours.DarkGrey, '#', x, y);
                        break;
                    }
                case (byte)Tiles.Random:
                    {

                        // The foreground is re-rolled on every call, so this tile flickers between
                        // white and dark blue from frame to frame.
                        DrawCharacter(random.Next(2) == 0 ? (short)Colours.White : (short)Colours.DarkerBlue, (short)Colours.Black, '█', x, y);
                        break;
                    }
                //PICKUPS AND TRANSPORT
                //LIGHT ON AND OFF
                case (byte)Tiles.LightOff:
                    {
                        DrawCharacter(lit ? (short)Colours.LightGrey : (short)Colours.DarkGrey, (short)Colours.DarkerBlue, '◘', x, y);
                        break;
                    }
                case (byte)Tiles.LightOn:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.LightOffComplex:
                    {
                        DrawCharacter((short)Colours.Magenta, (short)Colours.DarkGrey, '#', x, y);
                        break;
                    }
                case (byte)Tiles.Player:
                    {
                        DrawCharacter((short)Colours.Green, (short)Colours.DarkGrey, '▲', x, y);
                        break;
                    }
                case (byte)Tiles.DropBlockA:
                    {
                        DrawCharacter((short)Colours.LightGrey, (short)Colours.DarkGrey, '▄', x, y);
                        break;
                    }
                case (byte)Tiles.Button:
                    {
                        DrawCharacter((short)Colours.Black, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.DropBlockC:
                    {
                        DrawCharacter((short)Colours.DarkRed, (short)Colours.DarkGrey, '▄', x, y);
                        break;
                    }
                case (byte)Tiles.DropBlockD:
                    {
                        DrawCharacter((short)Colours.Mint, (short)Colours.DarkGrey, '▄', x, y);
                        break;
                    }
                case (byte)Tiles.DropBlockE:
                    {
                        DrawCharacter((short)Colours.Blue, (short)Colours.DarkGrey, '▄', x, y);
                        break;
                    }
                case (byte)Tiles.DropBlockF:
                    {
                        DrawCharacter((short)Colours.Gold, (short)Colours.DarkGrey, '▄', x, y);
                        break;
                    }
                case (byte)Tiles.LightShapeA:
                    {
                        DrawCharacter(lit ? (short)Colours.LightGrey : (short)Colours.DarkGrey, (short)Colours.Purple, '◘', x, y);
                        break;
                    }
                case (byte)Tiles.LightShapeB:
                    {
                        DrawCharacter(lit ? (short)Colours.LightGrey : (short)Colours.DarkGrey, (short)Colours.White, ':', x, y);
                        break;
                    }
                case (byte)Tiles.ButtonPressed:
                    {
                        DrawCharacter((short)Colours.Gold, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.DropBlockB:
                    {
                        DrawCharacter((short)Colours.DarkGrey, (short)Colours.DarkGrey, '▄', x, y);
                        break;
                    }


                case (byte)Tiles.LightOnComplex:
                    {
                        DrawCharacter(lit ? (short)Colours.LightGrey : (short)Colours.DarkGrey, (short)Colours.Black, '◘', x, y);
                        break;
                    }
                case (byte)Tiles.Mist:
                    {
                        DrawCharacter((short)Colours.LightGrey, (short)Colours.Black, '░', x, y);
                        break;
                    }
                case (byte)Tiles.MistDense:
                    {
                        DrawCharacter((short)Colours.DarkGrey, (short)Colours.Black, '▒', x, y);
                        break;
                    }
                case (byte)Tiles.PickupAlpha:
                    {
                        DrawCharacter((short)Colours.Mint, (short)Colours.Black, 'α', x, y);
                        break;
                    }
                case (byte)Tiles.Friendly:
                    {
                        DrawCharacter(lit ? (short)Colours.White : (short)Colours.LightGrey, (short)Colours.Black, '☺', x, y);
                        break;
                    }
                case (byte)Tiles.LightBlock:
                    {
                        DrawCharacter(lit ? (short)Colours.LightGrey : (short)Colours.DarkGrey, lit ? (short)Colours.LightGrey : (short)Colours.DarkGrey, '█', x, y);
                        break;
                    }
                case (byte)Tiles.Crate:
                    {
                        DrawCharacter((short)Colours.DarkGrey, lit ? (short)Colours.DarkRed : (short)Colours.Gold, '▓', x, y);
                        break;
                    }
                case (byte)Tiles.CrateLit:
                    {
                        DrawCharacter(lit ? (short)Colours.Mint : (short)Colours.Green, lit ? (short)Colours.DarkRed : (short)Colours.Gold, '▓', x, y);
                        break;
                    }
                case (byte)Tiles.Plant:
                    {
                        DrawCharacter(lit ? (short)Colours.Mint : (short)Colours.Green, lit ? (short)Colours.DarkRed : (short)Colours.Gold, '♣', x, y);
                        break;
                    }
                case (byte)Tiles.Door:
                    {
                        DrawCharacter(lit ? (short)Colours.White : (short)Colours.LightGrey, lit ? (short)Colours.DarkRed : (short)Colours.Gold, '⌂', x, y);
                        break;
                    }
                case (byte)Tiles.Lamp:
                    {
                        DrawCharacter(lit ? (short)Colours.White : (short)Colours.LightGrey, lit ? (short)Colours.LightGrey : (short)Colours.DarkGrey, '◘', x, y);
                        break;
                    }
                //HOSTILES
                case (byte)Tiles.Spikes:
                    {
                        DrawCharacter((short)Colours.Black, (short)Colours.DarkGrey, 'Æ', x, y);
                        break;
                    }
                case (byte)Tiles.Spikes2:
                    {
                        DrawCharacter((short)Colours.Blue, (short)Colours.DarkGrey, '¶', x, y);
                        break;
                    }
                case (byte)Tiles.Spikes3:
                    {
                        DrawCharacter((short)Colours.Black, (short)Colours.DarkGrey, 'Å', x, y);
                        break;
                    }
                case (byte)Tiles.Spikes4:
                    {

                        DrawCharacter((short)Colours.Black, (short)Colours.DarkGrey, '∩', x, y);
                        break;
                    }
                case (byte)Tiles.Enemy:
                    {
                        DrawCharacter((short)Colours.DarkerBlue, lit ? (short)Colours.DarkGrey : (short)Colours.Black, '♦', x, y);
                        break;
                    }
                case (byte)Tiles.Fire:
                    {
                        DrawCharacter((short)Colours.DarkerBlue, (short)Colours.Blue, '≡', x, y);
                        break;
                    }
                case (byte)Tiles.Laser:
                    {
                        DrawCharacter((short)Colours.Black, (short)Colours.DarkGrey, 'Ω', x, y);
                        break;
                    }
                case (byte)Tiles.LaserArrowUp:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '↑', x, y);
                        break;
                    }
                case (byte)Tiles.LaserArrowRight:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '→', x, y);
                        break;
                    }
                case (byte)Tiles.LaserArrowDown:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '↓', x, y);
                        break;
                    }
                case (byte)Tiles.LaserArrowLeft:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '←', x, y);
                        break;
                    }
                // Both cycler variants in each pair share one glyph, so they look the same on
                // screen.
                case (byte)Tiles.CyclerUpDown:
                case (byte)Tiles.CyclerUpDownCW:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '↕', x, y);
                        break;
                    }
                case (byte)Tiles.CyclerLeftRight:
                case (byte)Tiles.CyclerLeftRightCW:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '↔', x, y);
                        break;
                    }
                case (byte)Tiles.EnemySmall:
                    {
                        DrawCharacter((short)Colours.Mint, (short)Colours.DarkGrey, 'δ', x, y);
                        break;
                    }
                case (byte)Tiles.SolarFlare:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '☼', x, y);
                        break;
                    }
                case (byte)Tiles.Pipe:
                    {
                        DrawCharacter((short)Colours.Magenta, (short)Colours.DarkGrey, '▄', x, y);
                        break;
                    }
                case (byte)Tiles.EnemySimple:
                    {
                        DrawCharacter((short)Colours.Mint, (short)Colours.DarkGrey, '♠', x, y);
                        break;
                    }
                case (byte)Tiles.DamageWater:
                    {
                        DrawCharacter((short)Colours.LightGrey, (short)Colours.DarkGrey, '▒', x, y);
                        break;
                    }
                case (byte)Tiles.Pump:
                    {
                        DrawCharacter((short)Colours.Purple, (short)Colours.DarkGrey, '≡', x, y);
                        break;
                    }
                case (byte)Tiles.Boulder:
                    {
                        DrawCharacter((short)Colours.LightGrey, (short)Colours.DarkGrey, '█', x, y);
                        break;
                    }
                case (byte)Tiles.EnemySimpleSlow:
                    {
                        DrawCharacter((short)Colours.Mint, (short)Colours.DarkGrey, '*', x, y);
                        break;
                    }
                case (byte)Tiles.SimpleLight:
                    {
                        DrawCharacter((short)Colours.DarkerBlue, (short)Colours.DarkGrey, '■', x, y);
                        break;
                    }
                case (byte)Tiles.Asteroid:
                    {
                        DrawCharacter((short)Colours.Gold, (short)Colours.DarkGrey, '*', x, y);
                        break;
                    }
                case (byte)Tiles.AsteroidShard:
                    {
                        DrawCharacter(lit ? (short)Colours.LightGrey : (short)Colours.DarkGrey, (short)Colours.Purple, 'σ', x, y);
                        break;
                    }
                case (byte)Tiles.CyclerWall:
                    {
                        DrawCharacter(lit ? (short)Colours.LightGrey : (short)Colours.DarkGrey, (short)Colours.Black, '#', x, y);
                        break;
                    }
                case (byte)Tiles.EnemyConstant:
                    {
                        DrawCharacter((short)Colours.Mint, (short)Colours.Purple, '░', x, y);
                        break;
                    }
                case (byte)Tiles.SolarFlareComplex:
                    {
                        DrawCharacter((short)Colours.DarkGrey, (short)Colours.Black, '▄', x, y);
                        break;
                    }
                case (byte)Tiles.AsteroidShardA:
                    {
                        // The background is re-rolled on every draw, so the shard shimmers between
                        // two blues.
                        DrawCharacter((short)Colours.White, random.Next(2) == 0 ? (short)Colours.Blue : (short)Colours.DarkerBlue, '◘', x, y);
                        break;
                    }
                case (byte)Tiles.Mine:
                    {
                        DrawCharacter((short)Colours.White, (short)Colours.DarkGrey, '#', x, y);
                        break;
                    }
                case (byte)Tiles.Shadow:
                    {
                        DrawCharacter((short)Colours.DarkGrey, (short)Colours.DarkGrey, '█', x, y);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// function to draw either a playable entity or non playable entity sprite to the screen.
        /// </summary>
        /// <param name="x"> x coordinate to draw from</param>
        /// <param name="y"> y coordinate to draw from</param>
        /// <param name="frame">index of the sprite defined by the game</param>
        public static void DrawCharacter(int x, int y, byte frame)
        {
            //depending on the given entity frame to draw..
            switch (frame)
            {

                //PLAYABLE ENTITY FRAMES
                //we start at these frames because the logic picks either a playable or nonplayable individual
                //depending on the index

                case (byte)Entities.CatBlinkA:
                // The default case shares CatBlinkA's body, so any unrecognised frame byte draws
                // that cat.
                default:
                    {
                        // Each sprite is four rows of text below (x, y). They are drawn through
                        // DrawText, so they come out white, clip at the right edge and keep the
                        // existing background.
                        DrawText(" ▲__▲ ", x, y);
                        DrawText("( °ω°)", x, y + 1);
                        DrawText(" |U U|", x, y + 2);
                        // The doubled backslash is a C# escape and puts a single backslash on
                        // screen.
                        DrawText("  \\∩_∩", x, y + 3);
                        break;
                    }

                case (byte)Entities.CatBlinkB:
                    {
                        DrawText(" ▲__▲ ", x, y);
                        DrawText("(°ω° )", x, y + 1);
                        DrawText("|U U| ", x, y + 2);
                        DrawText("∩_∩/  ", x, y + 3);
                        break;
                    }
                case (byte)Entities.CatB:
                    {
                        DrawText(" ▲__▲ ", x, y);
                        DrawText("(°ω° )", x, y + 1);
                        DrawText(" |U U|", x, y + 2);
                        DrawText("  \\∩_∩", x, y + 3);
                        break;
                    }
                case (byte)Entities.CatA:
                    {
                        DrawText(" ▲__▲ ", x, y);
                        DrawText("( °ω°)", x, y + 1);
                        DrawText("|U U| ", x, y + 2);
                        DrawText("∩_∩/  ", x, y + 3);
                        break;
                    }




                //non playable entity frames


                case (byte)Entities.InvaderA:
                    {
                        DrawText(" |__| ", x, y);
                        DrawText("{ 0_0}", x, y + 1);
                        DrawText(" |▄ ▄|", x, y + 2);
                        DrawText(" \\▄_▄|", x, y + 3);
                        break;
                    }
                case (byte)Entities.InvaderB:
                    {
                        DrawText(" |__| ", x, y);
                        DrawText("{0_0 }", x, y + 1);
                        // This row is one character narrower than the others, so the sprite only
                        // overwrites five cells here and the sixth keeps what was under it.
                        DrawText("|▄ ▄|", x, y + 2);
                        DrawText("|▄_▄/", x, y + 3);
                        break;
                    }
                case (byte)Entities.InvaderD:
                    {
                        DrawText(" |__| ", x, y);
                        DrawText("{0_0 }", x, y + 1);
                        DrawText(" |▄ ▄|", x, y + 2);
                        DrawText(" \\▄_▄|", x, y + 3);
                        break;
                    }
                case (byte)Entities.InvaderC:
                    {
                        DrawText(" |__| ", x, y);
                        DrawText("{ 0_0}", x, y + 1);
                        DrawText("|▄ ▄|", x, y + 2);
                        DrawText("|▄_▄/", x, y + 3);
                        break;
                    }

                case (byte)Entities.RobotA:
                    {
                        DrawText(" ╦__╦ ", x, y);
                        DrawText("[ ■■■]", x, y + 1);
                        DrawText("║ ¥ ¥║", x, y + 2);
                        DrawText("╚═¥═¥╝", x, y + 3);
                        break;
                    }
                case (byte)Entities.RobotB:
                    {
                        DrawText(" ╦__╦ ", x, y);
                        DrawText("[■■■ ]", x, y + 1);
                        DrawText("║¥ ¥ ║", x, y + 2);
                        DrawText("╚¥═¥═╝", x, y + 3);
                        break;
                    }
                case (byte)Entities.RobotD:
                    {
                        DrawText(" ╦__╦ ", x, y);
                        DrawText("[■■■ ]", x, y + 1);
                        DrawText("║ ¥ ¥║", x, y + 2);
                        DrawText("╚═¥═¥╝", x, y + 3);
                        break;
                    }
                case (byte)Entities.RobotC:
                    {
                        DrawText(" ╦__╦ ", x, y);
                        DrawText("[ ■■■]", x, y + 1);
                        DrawText("║¥ ¥ ║", x, y + 2);
                        DrawText("╚¥═¥═╝", x, y + 3);
                        break;
                    }
                case (byte)Entities.AlienA:
                    {
                        DrawText(" ♀__♀ ", x, y);
                        DrawText("/ ○_○\\", x, y + 1);
                        DrawText("| U U|", x, y + 2);
                        DrawText("\\_∩_∩/", x, y + 3);
                        break;
                    }
                case (byte)Entities.AlienB:
                    {
                        DrawText(" ♀__♀ ", x, y);
                        DrawText("/○_○ \\", x, y + 1);
                        DrawText("|U U |", x, y + 2);
                        DrawText("\\∩_∩_/", x, y + 3);
                        break;
                    }
                case (byte)Entities.AlienD:
                    {
                        DrawText(" ♀__♀ ", x, y);
                        DrawText("/○_○ \\", x, y + 1);
                        DrawText("| U U|", x, y + 2);
                        DrawText("\\_∩_∩/", x, y + 3);
                        break;
                    }
                case (byte)Entities.AlienC:
                    {
                        DrawText(" ♀__♀ ", x, y);
                        DrawText("/ ○_○\\", x, y + 1);
                        DrawText("|U U |", x, y + 2);
                        DrawText("\\∩_∩_/", x, y + 3);
                        break;
                    }
            }
        }

        /// <summary>
        /// call this function when drawing sentry enemies so they point in the right direction
        /// </summary>
        /// <param name="direction">direction of the sentry enemy</param>
        /// <returns>returns a unicode arrow character depending on its direction</returns>
        public static char GetArrow4(byte direction)
        {
            // 1 maps right, 2 down and 3 left. Any other value, including 0, maps up.
            switch (direction)
            {
                case 1:
                    {
                        return '►';
                    }
                case 2:
                    {
                        return '▼';
                    }
                case 3:
                    {
                        return '◄';
                    }
                default:
                    {
                        return '▲';
                    }
            }
        }

        /// <summary>
        /// call this when drawing cycler enemies so they face in the correct direction
        /// </summary>
        /// <param name="direction"> direction the cycler is going</param>
        /// <returns>the correct unicode arrow character for when the cycler is moving and rotating</returns>
        public static char GetArrow12(byte direction)
        {
            // The values repeat in groups of four up to 11. 1, 5 and 9 map left, 2, 6 and 10 down,
            // and 3, 7 and 11 right. Everything else, including 0, 4 and 8, maps up. This mapping
            // differs from GetArrow4, where 1 means right.
            switch (direction)
            {
                case 1:
                case 5:
                case 9:
                    {
                        return '◄';
                    }
                case 2:
                case 6:
                case 10:
                    {
                        return '▼';
                    }
                case 3:
                case 7:
                case 11:
                    {
                        return '►';
                    }
                default:
                    {
                        return '▲';
                    }
            }
        }
        /// <summary>
        /// Draws a test set of colours to the screen buffer so you aren't just guessing the colours when making levels
        /// </summary>
        public static void DrawColourTest()
        {
            // Each row is a swatch at column 0 with its label at column 2, covering rows 0 to 15.
            // The swatch's foreground is the colour under test, and its background is always
            // black.
            DrawCharacter((short)Colours.Black, (short)Colours.Black, '◘', 0, 0);
            DrawText("Black", 2, 0);
            DrawCharacter((short)Colours.Blue, (short)Colours.Black, '◘', 0, 1);
            DrawText("Blue", 2, 1);
            DrawCharacter((short)Colours.Green, (short)Colours.Black, '◘', 0, 2);
            DrawText("Green", 2, 2);
            DrawCharacter((short)Colours.Teal, (short)Colours.Black, '◘', 0, 3);
            DrawText("Turquoise", 2, 3);
            DrawCharacter((short)Colours.DarkRed, (short)Colours.Black, '◘', 0, 4);
            DrawText("Red", 2, 4);
            DrawCharacter((short)Colours.Purple, (short)Colours.Black, '◘', 0, 5);
            DrawText("Purple", 2, 5);
            DrawCharacter((short)Colours.Gold, (short)Colours.Black, '◘', 0, 6);
            DrawText("Gold", 2, 6);
            DrawCharacter((short)Colours.LightGrey, (short)Colours.Black, '◘', 0, 7);
            DrawText("Light grey", 2, 7);
            DrawCharacter((short)Colours.DarkGrey, (short)Colours.Black, '◘', 0, 8);
            DrawText("Dark grey", 2, 8);
            DrawCharacter((short)Colours.LightBlue, (short)Colours.Black, '◘', 0, 9);
            DrawText("Light blue", 2, 9);
            DrawCharacter((short)Colours.Mint, (short)Colours.Black, '◘', 0, 10);
            DrawText("Mint", 2, 10);
            DrawCharacter((short)Colours.DarkerBlue, (short)Colours.Black, '◘', 0, 11);
            DrawText("Teal", 2, 11);
            DrawCharacter((short)Colours.Pink, (short)Colours.Black, '◘', 0, 12);
            DrawText("Pink", 2, 12);
            DrawCharacter((short)Colours.Magenta, (short)Colours.Black, '◘', 0, 13);
            DrawText("Magenta", 2, 13);
            DrawCharacter((short)Colours.PastelYellow, (short)Colours.Black, '◘', 0, 14);
            DrawText("Beige", 2, 14);
            DrawCharacter((short)Colours.White, (short)Colours.Black, '◘', 0, 15);
            DrawText("White", 2, 15);
        }
    }


}
