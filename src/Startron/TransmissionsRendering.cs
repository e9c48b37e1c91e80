/*
 * Draws the transmissions panel. It picks the entry at GameState.viewingTransmission and frames it
 * in boxes that grow with that entry's line count. It then shows a character frame and the text,
 * and adds a position footer. When no entry is in range, it draws a fixed-size panel with the
 * noTransmissions text instead. Damage 3, or a black hole in the current system, scrambles the
 * text anew on every call, so it changes from one draw to the next.
 */
using System;

namespace Startron
{
    class TransmissionsRendering
    {
        /// <summary>
        /// One generator shared by every Draw call, created once in the static constructor.
        /// </summary>
        static readonly Random random;

        static TransmissionsRendering()
        {
            random = new Random();
        }

        public static void Draw()
        {
            Transmission transmission = null;
            
            // An index past the end leaves transmission null, which gives the empty panel even
            // when the list has entries.
            if (GameState.transmissions != null && GameState.viewingTransmission < GameState.transmissions.Count)
            {
                transmission = GameState.transmissions[GameState.viewingTransmission];
            }

            // Stays 0 for the empty panel, so the footer rows below fall back to their base
            // positions.
            int lineCount = 0;
            
            if (transmission == null)
            {
                GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, 1, 10, 67, 19);
                GeneralDrawUtil.DrawText(GameState.text.GetText("transmissions"), 2, 11, 'r');

                GeneralDrawUtil.DrawBox(0, 2, 13, 10, 17);

                GeneralDrawUtil.DrawBox(0, 11, 13, 65, 16);

                GeneralDrawUtil.DrawText(GameState.text.GetText("noTransmissions"), 12, 14);
            }
            else
            {
                lineCount = transmission.lineCount;

                // Both boxes grow by lineCount. For a 2-line message, the outer box's last
                // argument becomes 21 and the text box's becomes 18.
                GeneralDrawUtil.DrawBox(GameState.actionInterfaceColour, 1, 10, 67, 19 + lineCount);
                GeneralDrawUtil.DrawText(GameState.text.GetText("transmissions"), 2, 11, 'r');

                GeneralDrawUtil.DrawBox(0, 2, 13, 10, 17);

                GeneralDrawUtil.DrawBox(0, 11, 13, 65, 16 + lineCount);
                
                // When the stored frame is 24 or 25, damage 3 is present, or the static timer is
                // still ahead of the current time, the picture alternates between 24 and 25 with
                // GameState.flash instead of showing the stored frame.
                if (transmission.frame == 24 || transmission.frame == 25 || AttributeUtil.Contains(GameState.damages, 3) || GameState.transmissionStaticUpdate > ProgramUtil.GetMillis())
                {
                    ImageDrawUtil.DrawCharacterFrame(
                        GameState.flash ? (byte)24 : (byte)25,
                        3,
                        13);
                }
                else
                {
                    ImageDrawUtil.DrawCharacterFrame(
                        transmission.frame,
                        3,
                        13);
                }

                // && binds tighter than ||, so damage 3 scrambles even with the radiation neutraliser
                // fitted; the neutraliser only cancels the black hole case.
                if (AttributeUtil.Contains(GameState.damages, 3) || GameUtil.SystemHasBlackHole(GameState.systems[GameState.inSystem]) && !AttributeUtil.Contains(GameState.addons, Module.radiationNeutraliser))
                {
                    string text = "";

                    // Splitting on the tag keeps it out of the scramble, so line breaks survive.
                    // Each line gets the tag back after it, including the last.
                    var lines = transmission.text.Split("<br/>");

                    foreach (var line in lines)
                    {
                        for (int i = 0; i < line.Length; i++)
                        {
                            char character = line[i];
                            // random.Next(10) gives 0 to 9. Each character therefore has a 1 in 10
                            // chance each of becoming a random capital (65 plus 0 to 25), a
                            // lowercase letter (97 plus 0 to 25) or a digit (48 plus 0 to 9), and
                            // is kept 7 times in 10.
                            switch (random.Next(10))
                            {
                                case 0:
                                    text += ((char)(random.Next(26) + 65)).ToString();
                                    break;

                                case 1:
                                    text += ((char)(random.Next(26) + 97)).ToString();
                                    break;

                                case 2:
                                    text += ((char)(random.Next(10) + 48)).ToString();
                                    break;

                                default:
                                    text += character;
                                    break;
                            }
                        }

                        text += "<br/>";
                    }

                    GeneralDrawUtil.DrawMultilineText(text, 12, 14);
                }
                else
                {
                    GeneralDrawUtil.DrawMultilineText(transmission.text, 12, 14);
                }
            }

            if (GameState.transmissions != null && GameState.transmissions.Count > 0)
            {
                // The position is shown 1-based: index 0 of 3 entries reads as 1, then the "of"
                // text, then 3.
                GeneralDrawUtil.DrawText($"{GameState.viewingTransmission + 1}{GameState.text.GetText("of")}{GameState.transmissions.Count}", 11, 17 + lineCount);
                if (GameState.transmissions.Count > 1)
                {
                    // The scroll hint appears only when there is another entry to move to.
                    GeneralDrawUtil.DrawRightText(GameState.text.GetText("scrollTransmissions"), 65, 17 + lineCount);
                }
            }
        }
    }
}
