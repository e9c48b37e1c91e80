/*
 * Draws the maze minigame for its current state: text screens for the menu, win and lose states,
 * and for play a software 3D view followed by the HUD. The 3D view projects each live geometry
 * node to a screen column and half-height, using the camera fields that the processing code eases
 * each update. It then queues the faces that pass an on-screen ordering test and a field-of-view
 * test into Graphics3DUtil's buffers before drawing them. The arcade frame, the title and the
 * leave hint follow in every state.
 */
using System;

namespace Startron.MazeBase
{
    internal class MazeBaseRendering
    {
        public static void Draw()
        {
            switch (MazeBaseGameState.state)
            {
                case (byte)MazeBaseGameStateEnum.MENU:
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("newGame"), GameState.midScreenX, GameState.midScreenY, 'n');
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseBlurb0"), GameState.midScreenX, GameState.midScreenY + 2);
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseBlurb1"), GameState.midScreenX, GameState.midScreenY + 3);
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseBlurb2"), GameState.midScreenX, GameState.midScreenY + 4);
                    break;

                case (byte)MazeBaseGameStateEnum.GAME:
                    DrawGame();
                    DrawUi();
                    break;

                case (byte)MazeBaseGameStateEnum.WIN:
                    // On one fixed month and day, an alternate set of win lines is shown; on any
                    // other day a single line is drawn.
                    if (DateTime.Today.Month == 4 && DateTime.Today.Day == 1)
                    {
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinLolBlurb0"), GameState.midScreenX, GameState.midScreenY - 6);
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinLolBlurb1"), GameState.midScreenX, GameState.midScreenY - 4);
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinLolBlurb2"), GameState.midScreenX, GameState.midScreenY - 3);
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinLolBlurb3"), GameState.midScreenX, GameState.midScreenY - 1);
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinLolBlurb4"), GameState.midScreenX, GameState.midScreenY);
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinLolBlurb5"), GameState.midScreenX, GameState.midScreenY + 2);
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinLolBlurb6"), GameState.midScreenX, GameState.midScreenY + 3);
                    }
                    else
                    {
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinBlurb"), GameState.midScreenX, GameState.midScreenY);
                    }
                    // The best possible score is the sum of POINTS_PER_LEVEL, recomputed every
                    // frame. Matching it exactly shows two extra lines.
                    int maxPoints = 0;

                    foreach (int levelPoint in MazeBaseConstant.POINTS_PER_LEVEL)
                    {
                        maxPoints += levelPoint;
                    }

                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseAliensSaved") + MazeBaseGameState.points.ToString() + "/" + maxPoints, GameState.midScreenX, GameState.midScreenY + 8);

                    if (maxPoints == MazeBaseGameState.points)
                    {
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinCookie0"), GameState.midScreenX, GameState.midScreenY + 10);
                        GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseWinCookie1"), GameState.midScreenX, GameState.midScreenY + 11);
                    }

                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("back"), GameState.midScreenX, GameState.midScreenY + 14, 'b');
                    break;

                case (byte)MazeBaseGameStateEnum.LOSE:
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseLoseBlurb0"), GameState.midScreenX, GameState.midScreenY);
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("mazeBaseLoseBlurb1"), GameState.midScreenX, GameState.midScreenY + 2);
                    GeneralDrawUtil.DrawCentreText(GameState.text.GetText("back"), GameState.midScreenX, GameState.midScreenY + 14, 'b');
                    break;
            }

            // Drawn after the state-specific content in every state, play included.
            ImageDrawUtil.DrawScene(Resource.arcadeScene);
            GeneralDrawUtil.DrawText(GameState.text.GetText("mazeBase"), GameState.midScreenX - 40, GameState.midScreenY - 22);
            GeneralDrawUtil.DrawText(GameState.text.GetText("leave"), GameState.midScreenX - 40, GameState.midScreenY + 21, 'l');
        }

        /// <summary>
        /// Nodes are projected first because the face loop reads their drawX, drawY and
        /// angleToNode. The buffers are cleared first so faces from the previous frame don't
        /// remain.
        /// </summary>
        private static void DrawGame()
        {
            Graphics3DUtil.ClearBuffers();

            // Only the first lastNode entries are processed. The counter advances for null entries
            // too, and stops the loop there.
            int i = 0;
            foreach (Node3D node in MazeBaseGameState.geometry.nodes)
            {
                if (node != null)
                {
                    // angleToNode is the node's bearing from the camera in degrees plus the camera
                    // yaw. A value of 0 lands in the centre column.
                    node.angleToNode = GameState.cam3DAY + (Math.Atan2(GameState.cam3DX - node.x, node.z - GameState.cam3DZ) * (180 / Math.PI));

                    var rightness = Math.Sin(node.angleToNode * (Math.PI / 180));
                    var closeness = 1 - (rightness * 0.1);

                    // The column comes from the sine of the bearing: 0° gives midScreenX, 90°
                    // gives midScreenX − 108 and −90° gives midScreenX + 108. Nodes behind the
                    // camera also get a column in this range, which the face test below handles.
                    node.drawX = (int)(Graphics3DUtil.midScreenX - (rightness * 108));
                    // Half-height shrinks with log10 of the distance: 45 - 25·log10(d). At d = 10
                    // this gives 20, and at d = 100 it gives -5, which is clamped to 0. closeness
                    // adds a slight skew of ±10% by bearing.
                    node.drawY = closeness * (45 - (25 * Math.Log10(Math.Sqrt(((GameState.cam3DX - node.x) * (GameState.cam3DX - node.x)) + ((GameState.cam3DZ - node.z) * (GameState.cam3DZ - node.z))))));

                    if (node.drawY < 0)
                    {
                        node.drawY = 0;
                    }
                }

                if (++i >= MazeBaseGameState.geometry.lastNode)
                {
                    break;
                }
            }

            // Faces are likewise limited to the first lastFace entries.
            int j = 0;
            foreach (Face3D face in MazeBaseGameState.geometry.faces)
            {
                if (face != null)
                {
                    Node3D node1 = MazeBaseGameState.geometry.nodes[face.nodeIndexA];
                    Node3D node2 = MazeBaseGameState.geometry.nodes[face.nodeIndexB];

                    // A face is queued only when its first node projects to the left of its
                    // second. Faces whose nodes project in the opposite order are skipped.
                    if (node1.drawX < node2.drawX)
                    {
                        double angleA = node1.angleToNode;
                        double angleB = node2.angleToNode;

                        // The two bearings are unwrapped so they differ by at most 180 before
                        // averaging: 350 and 10 become 350 and 370, giving 360 instead of 180.
                        if (angleA < angleB - 180) { angleA += 360; }
                        if (angleB < angleA - 180) { angleB += 360; }

                        var midAngle = ProgramUtil.WrapValue((angleA + angleB) / 2);

                        // Keeps faces whose middle bearing lies within 120° of straight ahead,
                        // tested on both sides of the wrap (−120 to 120, or 240 to 480). This
                        // leaves out faces behind the camera even though the sine gave them a
                        // column.
                        if ((midAngle < 120 && midAngle > -120) || (midAngle < 480 && midAngle > 240))
                        {
                            // The top edge comes from node1 and the bottom edge from node2, each
                            // offset from midScreenY by twice the half-height. The last argument
                            // is twice node1's height relative to the camera's Y.
                            Graphics3DUtil.AddFaceToDepthBuffer(Resource.textures[face.textureIndex].bufferType, face.textureIndex, node1.drawX, (int)(Graphics3DUtil.midScreenY - node1.drawY * 2), node2.drawX, (int)(Graphics3DUtil.midScreenY + node2.drawY * 2), (int)((node1.y - GameState.cam3DY) * 2));
                        }
                    }
                }

                if (++j >= MazeBaseGameState.geometry.lastFace)
                {
                    break;
                }
            }

            Graphics3DUtil.DrawCeilingsAndFloors();
            Graphics3DUtil.DrawWalls();
            Graphics3DUtil.DrawScreenBuffer(20, GameState.squished ? 5 : 10);
        }

        /// <summary>
        /// HUD drawn over the 3D view: an optional coloured frame, then the status bar on the
        /// bottom rows.
        /// </summary>
        private static void DrawUi()
        {
            // While vignetteTicks is positive, four boxes in the vignette colour line the top,
            // bottom, left and right edges of the view, which spans midScreenX − 40 to + 40.
            if(MazeBaseGameState.vignetteTicks > 0)
            {
                GeneralDrawUtil.DrawBox(MazeBaseGameState.vignetteColour, GameState.midScreenX - 40, GameState.midScreenY - 20, GameState.midScreenX + 40, GameState.midScreenY - 16);
                GeneralDrawUtil.DrawBox(MazeBaseGameState.vignetteColour, GameState.midScreenX - 40, GameState.midScreenY + 12, GameState.midScreenX + 40, GameState.midScreenY + 16);
                GeneralDrawUtil.DrawBox(MazeBaseGameState.vignetteColour, GameState.midScreenX - 40, GameState.midScreenY - 20, GameState.midScreenX - 36, GameState.midScreenY + 20);
                GeneralDrawUtil.DrawBox(MazeBaseGameState.vignetteColour, GameState.midScreenX + 36, GameState.midScreenY - 20, GameState.midScreenX + 40, GameState.midScreenY + 20);
            }

            // Grey bar over rows midScreenY + 16 to + 20, with a black gap in the middle where the
            // character frame is drawn.
            GeneralDrawUtil.DrawBox((short)Colour.GREY, GameState.midScreenX - 40, GameState.midScreenY + 16, GameState.midScreenX + 40, GameState.midScreenY + 20);
            GeneralDrawUtil.DrawBox((short)Colour.BLACK, GameState.midScreenX - 4, GameState.midScreenY + 16, GameState.midScreenX + 4, GameState.midScreenY + 20);
            ImageDrawUtil.DrawCharacterFrame(MazeBaseGameState.cattoFrame, GameState.midScreenX - 3, GameState.midScreenY + 16);
            GeneralDrawUtil.DrawCharacter((short)Colour.RED, (short)Colour.WHITE, '+', GameState.midScreenX - 39, GameState.midScreenY + 17); 

            // Ten health cells, red below the current health and black from there on. For example,
            // health 7 shows 7 red cells and 3 black.
            for(int j = 0; j < 10; j++)
            {
                if(j < MazeBaseGameState.health)
                {
                    GeneralDrawUtil.DrawCharacter((short)Colour.RED, (short)Colour.RED, '█', GameState.midScreenX - 37 + j, GameState.midScreenY + 17);
                }
                else
                {
                    GeneralDrawUtil.DrawCharacter((short)Colour.BLACK, (short)Colour.BLACK, '█', GameState.midScreenX - 37 + j, GameState.midScreenY + 17);
                }
            }

            // One glyph per key held, on the row below the health cells and starting at the same
            // column.
            for (int k = 0; k < MazeBaseGameState.keys; k++)
            {
                GeneralDrawUtil.DrawCharacter((short)Colour.YELLOW, (short)Colour.RED, '¥', GameState.midScreenX - 37 + k, GameState.midScreenY + 18);
            }

            // Level is stored from 0, so level 0 shows as 1/5.
            GeneralDrawUtil.DrawRightText(GameState.text.GetText("level") + (MazeBaseGameState.level + 1) + "/5", GameState.midScreenX + 38, GameState.midScreenY + 17);

            if (MazeBaseGameState.points > 0)
            {
                // Point icons grow leftward from midScreenX + 34 and stop at 30 icons. Scores
                // above 30 show only in the "x" count.
                for (int i = 0; i < MazeBaseGameState.points && i < 30; i++)
                {
                    GeneralDrawUtil.DrawCharacter((short)ConsoleColor.Green, 'δ', GameState.midScreenX + 34 - i, GameState.midScreenY + 18);
                }

                GeneralDrawUtil.DrawRightText("x" + MazeBaseGameState.points, GameState.midScreenX + 38, GameState.midScreenY + 18);
            }

            // The sword's height follows swordPosition. At 20, the outer box starts 20 rows above
            // midScreenY + 16, and it sinks as HandleTimers counts the value down; the inner white
            // box starts 2 rows lower.
            if (MazeBaseGameState.swordPosition > 0)
            {
                GeneralDrawUtil.DrawBox(GameState.engineColour, GameState.midScreenX + 10, GameState.midScreenY + 16 - MazeBaseGameState.swordPosition, GameState.midScreenX + 20, GameState.midScreenY + 16);
                GeneralDrawUtil.DrawBox((short)Colour.WHITE, GameState.midScreenX + 12, GameState.midScreenY + 18 - MazeBaseGameState.swordPosition, GameState.midScreenX + 18, GameState.midScreenY + 16);
            }
        }
    }
}
