/*
 * Draws one frame of the Spacejack table from the static SpacejackGameState and keeps no state of
 * its own. Draw paints the table scene, title, chit total and leave prompt, then three boxes, then
 * a centre panel chosen by the mode. After that it draws the three opponents' character frames,
 * and last every non-null card, so cards are drawn after everything else. Bets, folds, pot and
 * winner text appear only in the modes that read them. The bet controls appear only when the
 * bottom player is betting and the game is not halted.
 */
using Startron.Sprock;

namespace Startron.Spacejack
{
	internal class SpacejackRendering               // RENDERING
	{
		public static void Draw( )
		{
			int midScreenX = GameState.midScreenX;
			// The centre-panel coordinates are offsets from boxY. For example, boxY - 3 - 2 = 20
			// puts a prompt above the deck box, and boxY + 3 + 1 = 29 is the box's bottom row.
			int boxY = 25;

			ImageDrawUtil.DrawScene(Resource.tableScene);
			GeneralDrawUtil.DrawButton(GameState.text.GetText("spacejack"), GameState.actionInterfaceColour, 0, 0, 2);
			string chitsText = GameState.text.GetText("chits") + ": ¢" + GameState.chits.ToString();
			// Right-aligns the chit button by subtracting the text length and 6 from screenWidth.
			// With a width of 80 and a 10-character text, it starts at column 70 - 6 = 64.
			GeneralDrawUtil.DrawButton(chitsText, GameState.actionInterfaceColour, GameState.screenWidth - chitsText.Length - 6, 0, 2);
			GeneralDrawUtil.DrawCentreText(GameState.text.GetText("leave"), GameState.midScreenX, GameState.screenHeight - 2, 'l');

			// Drawn in this order so each box can overlap the one before. The first is a strip
			// over rows 39 to 42. The second covers rows 9 to 41. The third is inset by one column
			// and one row on each side.
			GeneralDrawUtil.DrawBox(8, 9, 39, GameState.screenWidth - 9, 42);
			GeneralDrawUtil.DrawBox(7, 9, 9, GameState.screenWidth - 9, 41);
			GeneralDrawUtil.DrawBox(2, 10, 10, GameState.screenWidth - 10, 40);

			// END shares its case with default, so an unrecognised mode draws the deal prompt.
			switch( SpacejackGameState.mode )	// CENTRE ELEMENT
			{
				case SpacejackConstant.END:
				default:									{																							// END
																// The deck box spans midScreenX ± 5 and rows boxY -
																// 3 to boxY + 4, which is rows 22 to 29 when boxY is
																// 25. The card back is drawn one row above boxY.
																GeneralDrawUtil.DrawBox(7, midScreenX - 5, boxY - 3, midScreenX + 5, boxY + 3 + 1);
																MiniGameDrawUtil.DrawingPlayingCardBack(midScreenX, boxY - 1);
																GeneralDrawUtil.DrawCentreText(GameState.text.GetText("deal"), midScreenX , boxY - 3 - 2, 'd');		break; 	}
				case SpacejackConstant.DEAL:				{																							// DEAL
																GeneralDrawUtil.DrawBox(7, midScreenX - 5, boxY - 3, midScreenX + 5, boxY + 3 + 1);
																// DEAL shows only the deck, with no prompt.
																MiniGameDrawUtil.DrawingPlayingCardBack(midScreenX, boxY - 1);		break; 	}
				case SpacejackConstant.DRAW:				{																							// DRAW
																GeneralDrawUtil.DrawBox(7, midScreenX - 5, boxY - 3, midScreenX + 5, boxY + 3 + 1);
																MiniGameDrawUtil.DrawingPlayingCardBack(midScreenX, boxY - 1);
																// The draw prompt appears only while
																// playerBottomLastCard is below MAX_HAND (5). Once
																// it reaches 5, only the bet option remains.
																if( SpacejackGameState.playerBottomLastCard < SpacejackConstant.MAX_HAND ) 	{ GeneralDrawUtil.DrawCentreText(GameState.text.GetText("drawCard"), midScreenX , boxY - 3 - 2, 'd');	}
																// The bet option starts at the deck box's left edge
																// on its bottom row.
																GeneralDrawUtil.DrawText(GameState.text.GetText("bet"), midScreenX - 5, boxY + 3 + 1, 'b');			break; 	}
				case SpacejackConstant.OTHER_PLAYERS_DRAW:	{																							// OTHER PLAYERS
																GeneralDrawUtil.DrawBox(7, midScreenX - 5, boxY - 3, midScreenX + 5, boxY + 3 + 1);
																MiniGameDrawUtil.DrawingPlayingCardBack(midScreenX, boxY - 1);
																GeneralDrawUtil.DrawCentreText(GameState.text.GetText("otherPlayersDrawing"), midScreenX, boxY + 3 + 1);	break;	}	
				case SpacejackConstant.BET:				{																							// BET
																// Each opponent line shows the fold text if that
																// player folded, otherwise betChits plus the bet.
																// Nothing is drawn while the bet is 0 and the player
																// has not folded. The left line ends 8 columns left
																// of centre, the top line sits 7 rows above boxY,
																// and the right line starts 7 columns right of
																// centre.
																if( ( SpacejackGameState.playerLeftBet > 0 )||( SpacejackGameState.playerLeftFold ) )   				{ GeneralDrawUtil.DrawRightText( ( SpacejackGameState.playerLeftFold ) ? GameState.text.GetText("fold") : ( GameState.text.GetText("betChits") + SpacejackGameState.playerLeftBet.ToString() ), midScreenX - 5 - 3, boxY); }				
																if( ( SpacejackGameState.playerTopBet > 0 )||( SpacejackGameState.playerTopFold ) ) 					{ GeneralDrawUtil.DrawCentreText( ( SpacejackGameState.playerTopFold ) ? GameState.text.GetText("fold") : ( GameState.text.GetText("betChits") + SpacejackGameState.playerTopBet.ToString() ),  midScreenX, boxY - 3 - 4); }
																if( ( SpacejackGameState.playerRightBet > 0  )||( SpacejackGameState.playerRightFold ) ) 				{ GeneralDrawUtil.DrawText( ( SpacejackGameState.playerRightFold ) ? GameState.text.GetText("fold") : ( GameState.text.GetText("betChits") + SpacejackGameState.playerRightBet.ToString() ), midScreenX + 5 + 2, boxY); }				
																// The pot button starts two columns left of centre
																// on the boxY row and is hidden while the pot is 0.
																if( SpacejackGameState.pot > 0 )  { GeneralDrawUtil.DrawButton("¢" + SpacejackGameState.pot.ToString(), 6, midScreenX - 2, boxY); }
																if( SpacejackGameState.playerBottomFold )   { GeneralDrawUtil.DrawCentreText(GameState.text.GetText("fold"), midScreenX, boxY + 3 + 3); }
																
																// Any other betting player gets the waiting text on
																// the deck box's bottom row instead of controls.
																if( SpacejackGameState.playerBetting == SpacejackConstant.BOTTOM_PLAYER ) 					// BET CONTROLS
																{
																	// A folded bottom player gets a fold line at boxY +
																	// 5 instead of controls. This is on top of the one
																	// drawn at boxY + 6 above. When halted and not
																	// folded, nothing is drawn here.
																	if( SpacejackGameState.playerBottomFold )								{	GeneralDrawUtil.DrawCentreText(GameState.text.GetText("fold"), midScreenX, boxY + 3 + 2);	}
																	else	if( !SpacejackGameState.halt )							{	GeneralDrawUtil.DrawText("↑", midScreenX + 5, boxY + 3 + 2, '↑');
																																		GeneralDrawUtil.DrawText("↓", midScreenX + 5 + 1, boxY + 3 + 2, '↓');
																																		GeneralDrawUtil.DrawCentreText(GameState.text.GetText("betChits") + SpacejackGameState.playerBottomBet.ToString(), midScreenX, boxY + 3 + 2);
																																		GeneralDrawUtil.DrawText(GameState.text.GetText("placeBet"), midScreenX - 5, boxY + 3 + 3, 'p');
																																		GeneralDrawUtil.DrawText(GameState.text.GetText("fold"), midScreenX - 5, boxY + 3 + 4, 'f');	}
																} else {																															GeneralDrawUtil.DrawCentreText(GameState.text.GetText("otherPlayersDrawing"), midScreenX , boxY + 3 + 1); }			break; 	}
				case SpacejackConstant.REVEAL:				{																							// REVEAL
																// REVEAL repeats the opponent bet lines from BET and
																// adds the bottom player's own line at boxY + 5.
																if( ( SpacejackGameState.playerBottomBet > 0 )||( SpacejackGameState.playerBottomFold ) )   			{ GeneralDrawUtil.DrawCentreText( ( SpacejackGameState.playerBottomFold ) ? GameState.text.GetText("fold") : ( GameState.text.GetText("betChits") + SpacejackGameState.playerBottomBet.ToString() ), midScreenX , boxY + 3 + 2); }
																if( ( SpacejackGameState.playerLeftBet > 0 )||( SpacejackGameState.playerLeftFold ) )   				{ GeneralDrawUtil.DrawRightText( ( SpacejackGameState.playerLeftFold ) ? GameState.text.GetText("fold") : ( GameState.text.GetText("betChits") + SpacejackGameState.playerLeftBet.ToString() ), midScreenX - 5 - 3, boxY); }				
																if( ( SpacejackGameState.playerTopBet > 0 )||( SpacejackGameState.playerTopFold ) ) 					{ GeneralDrawUtil.DrawCentreText( ( SpacejackGameState.playerTopFold ) ? GameState.text.GetText("fold") : ( GameState.text.GetText("betChits") + SpacejackGameState.playerTopBet.ToString() ),  midScreenX, boxY - 3 - 4); }
																if( ( SpacejackGameState.playerRightBet > 0 )||( SpacejackGameState.playerRightFold ) ) 				{ GeneralDrawUtil.DrawText( ( SpacejackGameState.playerRightFold ) ? GameState.text.GetText("fold") : ( GameState.text.GetText("betChits") + SpacejackGameState.playerRightBet.ToString() ), midScreenX + 5 + 2, boxY); }				
																if( SpacejackGameState.pot > 0 )  																		{ GeneralDrawUtil.DrawButton("¢" + SpacejackGameState.pot.ToString(), 6, midScreenX - 2, boxY); }
																
																// The play-again prompt takes row 20, where the deal
																// prompt sits in END.
																GeneralDrawUtil.DrawCentreText(GameState.text.GetText("playAgain"), midScreenX, boxY - 3 - 2, 'p');
																
																// Halt hides only the result text; bets, pot and
																// prompt are still drawn.
																if( !SpacejackGameState.halt )
																{
																	// The result is drawn at boxY - 2 and boxY - 1, and
																	// the winnings come from lastPot rather than pot.
																	switch( SpacejackGameState.playerWon )								// WIN OR LOSE
																	{			
																		case SpacejackConstant.BOTTOM_PLAYER: 		{	GeneralDrawUtil.DrawCentreText(GameState.text.GetText("youWin"), midScreenX, boxY - 2); GeneralDrawUtil.DrawCentreText(GameState.text.GetText("winnings") + SpacejackGameState.lastPot.ToString(), midScreenX, boxY - 1);	break;	}
																		case SpacejackConstant.LEFT_PLAYER:		{	GeneralDrawUtil.DrawCentreText(GameState.text.GetText("leftWin"), midScreenX, boxY - 2); GeneralDrawUtil.DrawCentreText(GameState.text.GetText("winnings") + SpacejackGameState.lastPot.ToString(), midScreenX, boxY - 1);	break;	}
																		case SpacejackConstant.TOP_PLAYER: 		{	GeneralDrawUtil.DrawCentreText(GameState.text.GetText("topWin"), midScreenX, boxY - 2); GeneralDrawUtil.DrawCentreText(GameState.text.GetText("winnings") + SpacejackGameState.lastPot.ToString(), midScreenX, boxY - 1);	break;	}
																		case SpacejackConstant.RIGHT_PLAYER: 		{	GeneralDrawUtil.DrawCentreText(GameState.text.GetText("rightWin"), midScreenX, boxY - 2); GeneralDrawUtil.DrawCentreText(GameState.text.GetText("winnings") + SpacejackGameState.lastPot.ToString(), midScreenX, boxY - 1);	break;	}
																		// Covers NO_PLAYER and any value outside 0 to 3.
																		default: 					{	GeneralDrawUtil.DrawCentreText(GameState.text.GetText("noWin"), midScreenX, boxY - 2);	break;	}
																	}
																}				break;	}
			}
			
			// The frames are drawn after the centre panel: left at column 2, top at the centre on
			// row 4, right 8 columns from the screen's right edge.
			ImageDrawUtil.DrawCharacterFrame (SpacejackGameState.leftFrame, 2, 25);	// CHARACTERS
			ImageDrawUtil.DrawCharacterFrame (SpacejackGameState.topFrame, GameState.midScreenX, 4);
			ImageDrawUtil.DrawCharacterFrame (SpacejackGameState.rightFrame, GameState.screenWidth - 8, 25);

			// Null slots in the card array are skipped.
			foreach( Card card in SpacejackGameState.cards )
			{
				if( card != null )
				{
					// REVEAL turns every card face up whatever its shown flag; in other modes the
					// flag decides. sideways is passed through for both faces.
					if( card.shown || SpacejackGameState.mode == SpacejackConstant.REVEAL ) 	{ MiniGameDrawUtil.DrawingPlayingCardFront(card.face, card.x, card.y, card.sideways); }
					else { MiniGameDrawUtil.DrawingPlayingCardBack(card.x, card.y, card.sideways);	}
				}
			}

		}
	}
}
