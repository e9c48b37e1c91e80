/*
 * Draws the game screen on each call from RockBlasterGameState. It shows a framed play area
 * centred on GameState's mid-screen point, with title, score, high score and leave text around it.
 * Inside, it draws either the ship, live bullets and rocks, or a game-over message. Grid cell (x,
 * y) maps to screen cell (midScreenX - 40 + x, midScreenY - 20 + y).
 */
using Startron.RockBlaster;
namespace Startron
{
    class RockBlasterRendering
    {
        public static void Draw()
        {
            ImageDrawUtil.DrawScene(Resource.arcadeScene);
            // The outer box is one cell larger on every side than the inner box around the play
            // area.
            GeneralDrawUtil.DrawBox(15, GameState.midScreenX - 41, GameState.midScreenY - 21, GameState.midScreenX + 41, GameState.midScreenY + 21);

            GeneralDrawUtil.DrawBox(0, GameState.midScreenX - 40, GameState.midScreenY - 20, GameState.midScreenX + 40, GameState.midScreenY + 20);

            GeneralDrawUtil.DrawText(GameState.text.GetText("rockBlaster"), GameState.midScreenX - 40, GameState.midScreenY - 22);
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("score") + RockBlasterGameState.points.ToString(), GameState.midScreenX + 40, GameState.midScreenY - 22);
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("highScore") + GameState.rockBlasterHighScore.ToString(), GameState.midScreenX + 40, GameState.midScreenY + 21);
            GeneralDrawUtil.DrawText(GameState.text.GetText("leave"), GameState.midScreenX - 40, GameState.midScreenY + 21, 'l');

            int screenStartX = GameState.midScreenX - 40;
            int screenStartY = GameState.midScreenY - 20;

            if (RockBlasterGameState.alive)
            {
                // GetArrow4 receives the direction code 0 to 3 set by the processing code.
                GeneralDrawUtil.DrawCharacter(15, GeneralDrawUtil.GetArrow4(RockBlasterGameState.shipDirection), screenStartX + RockBlasterGameState.shipX, screenStartY + RockBlasterGameState.shipY);

                foreach (Bullet b in RockBlasterGameState.bullets)
                {
                    if (b != null)
                    {
                        if (b.ticks > 0)
                        {
                            GeneralDrawUtil.DrawCharacter(15, '∙', screenStartX + b.x, screenStartY + b.y);
                        }
                    }
                }

                foreach (Rock r in RockBlasterGameState.rocks)
                {
                    if (r != null)
                    {
                        if (r.health > 0)
                        {
                            // Radius 6 above health 5, else 3: the same split as the collision hit
                            // box, so a rock shrinks on screen once its health falls to 5. Float
                            // positions are truncated to cells.
                            int radius = (r.health > 5 ? 6 : 3);
                            GeneralDrawUtil.DrawRock(15, 0, screenStartX + (int)r.x, screenStartY + (int)r.y, radius, '█', r.angle, GameState.midScreenY - 20, GameState.midScreenY + 20, GameState.midScreenX - 40, GameState.midScreenX + 40);
                        }
                    }
                }
            } else
            {
                GeneralDrawUtil.DrawCentreText(GameState.text.GetText("gameOver"), GameState.midScreenX, GameState.midScreenY - 4);
                // points keeps the ended game's score until ResetGame clears it; a zero score is
                // not shown.
                if (RockBlasterGameState.points > 0)
                {
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("score") + RockBlasterGameState.points.ToString(), GameState.midScreenX, GameState.midScreenY - 2);
                }
                GeneralDrawUtil.DrawCentreText(GameState.text.GetText("pressSpace"), GameState.midScreenX, GameState.midScreenY + 6);
            }
        }
    }
}
