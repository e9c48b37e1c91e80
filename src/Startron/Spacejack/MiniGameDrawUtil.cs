/*
 * Draws playing cards as text-mode art through GeneralDrawUtil, either face up or face down, in an
 * upright 10x7 box or a sideways 14x5 box. DrawingPlayingCardFront turns a 0–51 card index into a
 * rank character, a suit glyph and a colour. It draws the box and the corner labels, then passes
 * the rank, suit, colour and the caller's original centre point to one of two private insignia
 * routines that paint the middle art. DrawingPlayingCardBack draws the same box filled with a
 * checkerboard of shade characters. Every position is given as the centre of the card, and the
 * class keeps no state between calls.
 */
namespace Startron.Sprock
{
    class MiniGameDrawUtil
    {
        /// <summary>
        /// Draws one face-up card centred on (x, y). The rank is card % 13 + 1, so 0 gives 1 (ace)
        /// and 24 gives 12 (queen). Ranks 1, 11, 12 and 13 show as A, J, Q and K, and 2–9 as their
        /// digit. The suit comes from which block of 13 the index falls in, so card 24 is a red
        /// queen of diamonds. Indexes above 51 still get a rank from the modulo and fall into the
        /// spade branch.
        /// </summary>
        public static void DrawingPlayingCardFront(byte card, int x, int y, bool sideways)
        {
            // The centre is kept before x and y are moved to the top-left corner, because the
            // insignia routines place their art around the centre.
            int cx = x;
            int cy = y;
            // Only handles a standard deck

            int width, height;
            // Sideways cards are wider and shorter than upright ones: 14x5 against 10x7.
            if (sideways)
            {
                width = 14;
                height = 5;
            }
            else
            {
                width = 10;
                height = 7;
            }
            // Integer halving moves the point to the top-left corner: upright, a centre of (40,
            // 12) gives a corner of (35, 9); sideways, 14/2 = 7 and 5/2 = 2 give (33, 10).
            x -= width / 2;
            y -= height / 2;
            GeneralDrawUtil.DrawBox(15, x, y, x + width, y + height);

            // Deck colour
            short colour;
            // Convert 52 card index
            byte value = (byte)((card % 13) + 1);
            // Card value
            char valueChar = value switch
            {
                1 => 'A',
                11 => 'J',
                12 => 'Q',
                13 => 'K',
                _ => value.ToString()[0],
            };
            // Card suit
            char suit;
            // Indexes 0–12 are hearts, 13–25 diamonds, 26–38 clubs and the rest spades; the two
            // red suits share colour 4 and the two black suits colour 0. The ace switches in both
            // insignia routines match these suit characters literally, so changing a glyph here
            // means changing it there too.
            if (card < 13)
            {
                suit = '♥';
                colour = 4;
            }
            else if (card < 26)
            {
                suit = '♦';
                colour = 4;
            }
            else if (card < 39)
            {
                suit = '♣';
                colour = 0;
            }
            else
            {
                suit = '♠';
                colour = 0;
            }


            // 10 is the only card to have 3 characters
            if (value == 10)
            {
                // For a ten, value.ToString()[0] yields '1', so the '0' is drawn by hand beside
                // it. On a sideways card the top suit moves one column right (x + 3 instead of x +
                // 2) to clear the wider label, while upright cards put the suit on the row below
                // and need no shift.
                if (sideways)
                {
                    GeneralDrawUtil.DrawCharacter(colour, suit, x + 3, y + 1);
                    GeneralDrawUtil.DrawCharacter(colour, suit, x + width - 4, y + height - 2);
                }
                else
                {
                    GeneralDrawUtil.DrawCharacter(colour, suit, x + 1, y + 2);
                    GeneralDrawUtil.DrawCharacter(colour, suit, x + width - 2, y + height - 3);
                }
                // The rank sits just inside the top-left corner and is mirrored near the
                // bottom-right; at the bottom the '1' is placed one column further left so that
                // "10" still ends at x + width - 2.
                GeneralDrawUtil.DrawCharacter(colour, valueChar, x + 1, y + 1);
                GeneralDrawUtil.DrawCharacter(colour, valueChar, x + width - 3, y + height - 2);
                GeneralDrawUtil.DrawCharacter(colour, '0', x + 2, y + 1);
                GeneralDrawUtil.DrawCharacter(colour, '0', x + width - 2, y + height - 2);
            }
            else
            {
                // Single-character ranks use the innermost cells, top-left at (x + 1, y + 1) and
                // bottom-right at (x + width - 2, y + height - 2). The suit goes in the next cell:
                // beside the rank when sideways, below it at the top and above it at the bottom
                // when upright.
                if (sideways)
                {
                    GeneralDrawUtil.DrawCharacter(colour, suit, x + 2, y + 1);
                    GeneralDrawUtil.DrawCharacter(colour, suit, x + width - 3, y + height - 2);
                }
                else
                {
                    GeneralDrawUtil.DrawCharacter(colour, suit, x + 1, y + 2);
                    GeneralDrawUtil.DrawCharacter(colour, suit, x + width - 2, y + height - 3);
                }
                GeneralDrawUtil.DrawCharacter(colour, valueChar, x + 1, y + 1);
                GeneralDrawUtil.DrawCharacter(colour, valueChar, x + width - 2, y + height - 2);
            }


            // The insignia get the saved centre (cx, cy) rather than the shifted corner.
            if (sideways)
            {
                DrawHorizontalInsignia(value, suit, colour, cx, cy);
            }
            else
            {
                DrawVerticalInsignia(value, suit, colour, cx, cy);
            }
        }

        /// <summary>
        /// Paints the middle art of an upright card around the centre (x, y). Ranks 2–13 draw from
        /// a fixed layout and return at once, while rank 1 leaves the switch and reaches the ace
        /// block below, which picks a large suit shape. Any other value matches no case and draws
        /// nothing. DrawColouredText takes the text first and the colour second, the reverse of
        /// DrawCharacter.
        /// </summary>
        private static void DrawVerticalInsignia(byte value, char suit, short colour, int x, int y)
        {
            // art for 7x5 rectangle on a 10x7 box (cx, cy is centre of the 10x7 box)
            switch (value)
            {
                case 1:
                    break;
                // Each ▄ is one pip, so the glyph count equals the rank: 2 here, 1 + 2 = 3 for
                // three, up to 3 + 3 + 3 + 1 = 10 for ten. Rows are placed by their left edge, so
                // a five-character row such as "▄ ▄ ▄" at x - 2 spans x - 2 to x + 2.
                case 2:
                    GeneralDrawUtil.DrawColouredText("▄", colour, x, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄", colour, x, y);
                    return;
                case 3:
                    GeneralDrawUtil.DrawColouredText("▄", colour, x, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 1, y);
                    return;
                case 4:
                    GeneralDrawUtil.DrawColouredText("▄", colour, x, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 1, y);
                    GeneralDrawUtil.DrawColouredText("▄", colour, x, y + 1);
                    return;
                case 5:
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄   ▄", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄", colour, x - 1, y + 1);
                    return;
                case 6:
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄   ▄", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y + 1);
                    return;
                case 7:
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y + 1);
                    return;
                case 8:
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y - 2);
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y);
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y + 1);
                    return;
                case 9:
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y + 1);
                    return;
                case 10:
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y + 1);
                    GeneralDrawUtil.DrawColouredText("▄", colour, x, y + 2);
                    return;
                // Jack, queen and king use five rows of art from y - 2 to y + 2, with the
                // six-character rows starting at x - 3. DrawHorizontalInsignia repeats the same
                // three faces unchanged.
                case 11:
                    GeneralDrawUtil.DrawColouredText("Ω Ω Ω", colour, x - 2, y - 2);
                    GeneralDrawUtil.DrawColouredText("| • •|", colour, x - 3, y - 1);
                    GeneralDrawUtil.DrawColouredText("\\  ─ /", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄██▀█▄", colour, x - 3, y + 1);
                    GeneralDrawUtil.DrawColouredText("██ ☺ █", colour, x - 3, y + 2);
                    return;
                case 12:
                    GeneralDrawUtil.DrawColouredText("▲ ▲ ▲", colour, x - 2, y - 2);
                    GeneralDrawUtil.DrawColouredText("| Ö Ö|", colour, x - 3, y - 1);
                    GeneralDrawUtil.DrawColouredText("\\  = /", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄██│█▄", colour, x - 3, y + 1);
                    GeneralDrawUtil.DrawColouredText("███│██", colour, x - 3, y + 2);
                    return;
                case 13:
                    GeneralDrawUtil.DrawColouredText("▲ ▲ ▲", colour, x - 2, y - 2);
                    GeneralDrawUtil.DrawColouredText("| ô ô|", colour, x - 3, y - 1);
                    GeneralDrawUtil.DrawColouredText("\\≈≈µ≈/", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄██╤█▄", colour, x - 3, y + 1);
                    GeneralDrawUtil.DrawColouredText("███|██", colour, x - 3, y + 2);
                    return;
            }
            // Ace only
			if (value == 1)
			{
				// The value check keeps out-of-range ranks, which also leave the switch, from
				// drawing an ace. The suit switch compares against the exact characters chosen in
				// DrawingPlayingCardFront, and any other character draws nothing.
				switch (suit)
				{
					case '♥':
						GeneralDrawUtil.DrawColouredText("▄  ▄", colour, x - 2, y - 2);
						GeneralDrawUtil.DrawColouredText("██████", colour, x - 3, y - 1);
						GeneralDrawUtil.DrawColouredText("██████", colour, x - 3, y);
						GeneralDrawUtil.DrawColouredText("████", colour, x - 2, y + 1);
						GeneralDrawUtil.DrawColouredText("▀▀ ", colour, x - 1, y + 2);
						break;
					case '♦':
						GeneralDrawUtil.DrawColouredText("▄▄", colour, x - 1, y - 2);
						GeneralDrawUtil.DrawColouredText("████", colour, x - 2, y - 1);
						GeneralDrawUtil.DrawColouredText("██████", colour, x - 3, y);
						GeneralDrawUtil.DrawColouredText("████", colour, x - 2, y + 1);
						GeneralDrawUtil.DrawColouredText("▀▀", colour, x - 1, y + 2);
						break;
					case '♣':
						GeneralDrawUtil.DrawColouredText("▄▄▄▄", colour, x - 2, y - 2);
						GeneralDrawUtil.DrawColouredText("▀██▀", colour, x - 2, y - 1);
						GeneralDrawUtil.DrawColouredText("▄▄████▄▄", colour, x - 4, y);
						GeneralDrawUtil.DrawColouredText("▀▀ ██ ▀▀", colour, x - 4, y + 1);
						GeneralDrawUtil.DrawColouredText("▀  ▀", colour, x - 2, y + 2);
						break;
					case '♠':
						GeneralDrawUtil.DrawColouredText("▄▄", colour, x - 1, y - 2);
						GeneralDrawUtil.DrawColouredText("████", colour, x - 2, y - 1);
						GeneralDrawUtil.DrawColouredText("██████", colour, x - 3, y);
						GeneralDrawUtil.DrawColouredText("██████", colour, x - 3, y + 1);
						GeneralDrawUtil.DrawColouredText("▄▀▀▄", colour, x - 2, y + 2);
						break;
				}
			}
        }

        /// <summary>
        /// Sideways counterpart of DrawVerticalInsignia with the same control flow: ranks 2–13 draw
        /// and return, rank 1 falls through to the ace block, and other values draw nothing.
        /// Face-card art and the 5, 6, 7 and 9 layouts match the upright ones, while 2, 3, 4, 8 and
        /// 10 are rearranged for the wider, shorter box.
        /// </summary>
        private static void DrawHorizontalInsignia(byte value, char suit, short colour, int x, int y)
        {
            // art for 9x3 rectangle on an 14x5 box (cx, cy is centre of the 14x5 box)
            switch (value)
            {
                case 1:
                    break;
                // These layouts mix ▀ (upper half) and ▄ (lower half) block characters, so pips
                // can sit in the top or bottom half of a text cell. Two ▀ make the two, one ▄ plus
                // ▀ and ▄ make the three, and two rows of four ▀ make the eight.
                case 2:
                    GeneralDrawUtil.DrawColouredText("▀ ▀", colour, x - 2, y);
                    return;
                case 3:
                    GeneralDrawUtil.DrawColouredText("▄", colour, x + 1, y - 1);
                    GeneralDrawUtil.DrawColouredText("▀ ▄", colour, x - 1, y);
                    return;
                case 4:
                    GeneralDrawUtil.DrawColouredText("▄", colour, x, y - 1);
                    GeneralDrawUtil.DrawColouredText("▀ ▄ ▀", colour, x - 2, y);
                    return;
                case 5:
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄   ▄", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄", colour, x - 1, y + 1);
                    return;
                case 6:
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄   ▄", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y + 1);
                    return;
                case 7:
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄ ▄", colour, x - 2, y + 1);
                    return;
                case 8:
                    GeneralDrawUtil.DrawColouredText("▀ ▀ ▀ ▀", colour, x - 4, y);
                    GeneralDrawUtil.DrawColouredText("▀ ▀ ▀ ▀", colour, x - 4, y + 1);
                    return;
                case 9:
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y + 1);
                    return;
                case 10:
                    // Ten pips in three rows, 3 + 4 + 3, with the middle row widened to start at x
                    // - 4.
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y - 1);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄ ▄", colour, x - 4, y);
                    GeneralDrawUtil.DrawColouredText("▄ ▄ ▄", colour, x - 2, y + 1);
                    return;
                case 11:
                    GeneralDrawUtil.DrawColouredText("Ω Ω Ω", colour, x - 2, y - 2);
                    GeneralDrawUtil.DrawColouredText("| • •|", colour, x - 3, y - 1);
                    GeneralDrawUtil.DrawColouredText("\\  ─ /", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄██▀█▄", colour, x - 3, y + 1);
                    GeneralDrawUtil.DrawColouredText("██ ☺ █", colour, x - 3, y + 2);
                    return;
                case 12:
                    GeneralDrawUtil.DrawColouredText("▲ ▲ ▲", colour, x - 2, y - 2);
                    GeneralDrawUtil.DrawColouredText("| Ö Ö|", colour, x - 3, y - 1);
                    GeneralDrawUtil.DrawColouredText("\\  = /", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄██│█▄", colour, x - 3, y + 1);
                    GeneralDrawUtil.DrawColouredText("███│██", colour, x - 3, y + 2);
                    return;
                case 13:
                    GeneralDrawUtil.DrawColouredText("▲ ▲ ▲", colour, x - 2, y - 2);
                    GeneralDrawUtil.DrawColouredText("| ô ô|", colour, x - 3, y - 1);
                    GeneralDrawUtil.DrawColouredText("\\≈≈µ≈/", colour, x - 3, y);
                    GeneralDrawUtil.DrawColouredText("▄██╤█▄", colour, x - 3, y + 1);
                    GeneralDrawUtil.DrawColouredText("███|██", colour, x - 3, y + 2);
                    return;
            }
            // Ace only
			if (value == 1)
			{
				// The suits are listed in a different order from the upright routine; order has no
				// effect, since each case matches one exact suit character.
				switch (suit)
				{
					case '♠':
						GeneralDrawUtil.DrawColouredText(" ▄▄████ ▄", colour, x - 4, y - 1);
						GeneralDrawUtil.DrawColouredText("████████", colour, x - 4, y);
						GeneralDrawUtil.DrawColouredText(" ▀▀████ ▀", colour, x - 4, y + 1);
						break;
					case '♦':
						GeneralDrawUtil.DrawColouredText("▄▄███▄▄", colour, x - 4, y - 1);
						GeneralDrawUtil.DrawColouredText("█████████", colour, x - 5, y);
						GeneralDrawUtil.DrawColouredText("▀▀███▀▀", colour, x - 4, y + 1);
						break;
					case '♣':
						GeneralDrawUtil.DrawColouredText("▄▄", colour, x, y - 2);
						GeneralDrawUtil.DrawColouredText("▄▄ ▄█▀ ▄", colour, x - 4, y - 1);
						GeneralDrawUtil.DrawColouredText("███████", colour, x - 4, y);
						GeneralDrawUtil.DrawColouredText("▀▀ ▀█▄ ▀", colour, x - 4, y + 1);
						GeneralDrawUtil.DrawColouredText("▀▀", colour, x, y + 2);
						break;
					case '♥':
						GeneralDrawUtil.DrawColouredText("▄████▄▄", colour, x - 4, y - 1);
						GeneralDrawUtil.DrawColouredText("███████", colour, x - 3, y);
						GeneralDrawUtil.DrawColouredText("▀████▀▀", colour, x - 4, y + 1);
						break;
				}
			}
        }

        /// <summary>
        /// Draws a face-down card centred on (x, y) with the same box sizes as the front. The
        /// colour defaults to 4, the value the front uses for red suits, and orientation defaults
        /// to upright.
        /// </summary>
        public static void DrawingPlayingCardBack(int x, int y, bool sideways = false, short colour = 4)
        {
            int width, height;
            if (sideways)
            {
                width = 14;
                height = 5;
            }
            else
            {
                width = 10;
                height = 7;
            }


            // Same centring as the front, so a back and a front drawn at the same point and
            // orientation cover the same box.
            x -= width / 2;
            y -= height / 2;
            GeneralDrawUtil.DrawBox(15, x, y, x + width, y + height);

            // Fills only the interior, skipping the border columns and rows: for an upright card j
            // runs from x + 1 to x + 8 and k from y + 1 to y + 5.
            for (int j = x + 1; j < x + width - 1; j++)
            {
                for (int k = y + 1; k < y + height - 1; k++)
                {
                    // A shade character goes wherever column and row have the same parity, giving
                    // a checkerboard. Parity is taken from absolute screen positions, so moving
                    // the card by one cell swaps which cells are filled. For example, at row 10
                    // (even) columns 36, 38 and so on are shaded, and at row 11 (odd) columns 35,
                    // 37 and so on.
                    if ((k & 1) == 0)
                    {
                        if ((j & 1) == 0)
                        {
                            GeneralDrawUtil.DrawCharacter(colour, '▓', j, k);
                        }
                    }
                    else
                    {
                        if ((j & 1) == 1)
                        {
                            GeneralDrawUtil.DrawCharacter(colour, '▓', j, k);
                        }
                    }
                }
            }

        }
    }
}
