using Startron.RockBlaster;
namespace Startron
{
    /// <summary>
    /// Draws the 80 by 40 play area centred on screen, with ship and rock coordinates offset from
    /// its top left corner.
    /// </summary>
    class RockBlasterRendering
    {
        public static void Draw()
        {
            DrawApi.DrawScene(Image.arcadeScene);
            // Outer box one cell larger on each side forms the border; the inner box clears the
            // play area.
            DrawApi.DrawBox(15, GameState.midScreenX - 41, GameState.midScreenY - 21, GameState.midScreenX + 41, GameState.midScreenY + 21);

            DrawApi.DrawBox(0, GameState.midScreenX - 40, GameState.midScreenY - 20, GameState.midScreenX + 40, GameState.midScreenY + 20);

            DrawApi.DrawText(Text.GetText("rockBlaster"), GameState.midScreenX - 40, GameState.midScreenY - 22);
            DrawApi.DrawRightText(Text.GetText("score") + RockBlasterGameState.points.ToString(), GameState.midScreenX + 40, GameState.midScreenY - 22);
            DrawApi.DrawRightText(Text.GetText("highScore") + GameState.rockBlasterHighScore.ToString(), GameState.midScreenX + 40, GameState.midScreenY + 21);
            DrawApi.DrawText(Text.GetText("leave"), GameState.midScreenX - 40, GameState.midScreenY + 21, 0);

            int screenStartX = GameState.midScreenX - 40;
            int screenStartY = GameState.midScreenY - 20;

            if (RockBlasterGameState.alive)
            {
                DrawApi.DrawCharacter(color: (short)15, character: DrawApi.GetArrow4(RockBlasterGameState.shipDirection), x: screenStartX + RockBlasterGameState.shipX, y: screenStartY + RockBlasterGameState.shipY);

                foreach (Bullet b in RockBlasterGameState.bullets)
                {
                    if (b != null)
                    {
                        if (b.ticks > 0)
                        {
                            DrawApi.DrawCharacter(color: (short)15, character: '∙', x: screenStartX + b.x, y: screenStartY + b.y);
                        }
                    }
                }

                foreach (Rock r in RockBlasterGameState.rocks)
                {
                    if (r != null)
                    {
                        if (r.health > 0)
                        {
                            // Drawn size, 6 for large and 3 for small; collision uses a smaller
                            // box derived the same way.
                            int hitBoxSize = (r.health > 5 ? 6 : 3);
                            // The boundary arguments keep rock drawing inside the play area frame.
                            DrawApi.DrawRock(fg: 15, bg: 0, x: screenStartX + (int)r.x, y: screenStartY + (int)r.y, boxSize: hitBoxSize, character: '█', angle: r.angle, boundaryMaxY: GameState.midScreenY + 20, boundaryMinY: GameState.midScreenY - 20, boundaryMinX: GameState.midScreenX - 40, boundaryMaxX: GameState.midScreenX + 40);
                        }
                    }
                }
            } else
            {
                DrawApi.DrawCentreText(Text.GetText("gameOver"), GameState.midScreenX, GameState.midScreenY - 4);
                // Score line is shown only when the last run scored, so the first screen shows no
                // score.
                if (RockBlasterGameState.points > 0)
                {
                    DrawApi.DrawCentreText(Text.GetText("score") + RockBlasterGameState.points.ToString(), GameState.midScreenX, GameState.midScreenY - 2);
                }
                DrawApi.DrawCentreText(Text.GetText("pressSpace"), GameState.midScreenX, GameState.midScreenY + 6);
            }
        }
    }
}
