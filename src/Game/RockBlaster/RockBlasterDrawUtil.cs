/*
 * Draws a rotated, jagged rock as spokes of one character around a centre point, skipping any
 * point outside a bounding rectangle.
 */
namespace Game.RockBlaster
{
    using System;
    using static Graphics2D;
    using static ProgramState;

    internal class RockBlasterDrawUtil
    {
        public static void DrawRock(short frontColour, short backColour, int x, int y, int radius, char character, int angle, int topBound, int bottomBound, int leftBound, int rightBound)
        {
            var halfRadius = radius / 2;

            // Eighteen spokes sit 20 degrees apart, and the six at multiples of 60 stop at half
            // radius to make the notches; radius 5 gives spokes of 5 and 2 points.
            for (int i = 0; i < 360; i += 20)
            {
                var maxRadius = radius;

                if (i % 60 == 0)
                {
                    maxRadius = halfRadius;
                }

                for (int j = 1; j <= maxRadius; j++)
                {
                    var nextX = (int)(Math.Sin((angle + i) * (Math.PI / 180)) * j);
                    // Sine gives x and negative cosine gives y, so angle 0 points up; y is halved
                    // and both offsets are truncated toward zero.
                    var nextY = (int)(-Math.Cos((angle + i) * (Math.PI / 180)) * j * 0.5);

                    // Left and top bounds are inclusive and right and bottom exclusive; a point
                    // outside is skipped, not clamped.
                    if (x + nextX >= leftBound && x + nextX < rightBound && y + nextY >= topBound && y + nextY < bottomBound)
                    {
                        DrawCharacter(frontColour, backColour, character, x + nextX, y + nextY);
                    }
                }
            }

            if (x >= leftBound && x < rightBound && y >= topBound && y < bottomBound)
            {
                DrawCharacter(frontColour, backColour, character, x, y);
            }
        }
    }
}
