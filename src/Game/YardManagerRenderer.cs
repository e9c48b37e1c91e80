/*
 * Renders the yard manager screen only while showUi is set. With no active conversation it shows
 * either the fitting list or the shop, plus tile info; with a conversation it shows a dialogue box
 * instead. Every panel moves further down the screen when transmissions or the captain's log are
 * open. The fitting list shows six rows around menuChoice: priced entries show their price, and
 * the rest show the owned count and whether the item is installed.
 */
using System;

namespace Game
{
	class YardManagerRenderer
	{
		public void Draw()
		{
			DrawUi();
		}
		private void DrawUi()
		{
			if(ProgramState.showUi)
			{
				if(GameState.conversation == null)
				{
					if(GameState.yardManagerFitting)
					{
						// The box starts halfMidScreenY columns from the left edge and ends the
						// same distance from the right edge, and it sits 10 rows higher when no
						// side panel is open.
						DrawFittingInterface(ProgramState.halfMidScreenY, (GameState.transmissionsOpen || GameState.captainsLogOpen) ? ProgramState.midScreenY : ProgramState.midScreenY - 10, ProgramState.screenWidth - ProgramState.halfMidScreenY);
					}
					else
					{
						UiDrawUtil.DrawShop(ProgramState.language.GetText("yardManager"), ProgramState.midScreenX - 35, (GameState.transmissionsOpen || GameState.captainsLogOpen) ? ProgramState.midScreenY : ProgramState.midScreenY - 10, Sdars.YARD_MANAGER_SHOP_CONTEXT_MENU);
					}
					UiDrawUtil.DrawTileInfo(20, 8);
				}
				else
				{
					DrawConversation(10, (GameState.transmissionsOpen || GameState.captainsLogOpen) ? ProgramState.midScreenY + 10 : 20);
				}
			}
		}

		private void DrawFittingInterface(int boxStartX, int boxStartY, int boxEndX)
		{
			// The list frame spans rows boxStartY + 3 to boxStartY + 9, and j from -2 to 3 fills
			// rows + 3 to + 8. The selected item falls on row + 5, the baseOffset.
			const int height = 4;
			const int baseOffset = 5;
			Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, boxStartX, boxStartY, boxEndX, boxStartY + 16);
			Graphics2D.DrawText(ProgramState.language.GetText("yardManager"), boxStartX + 2, boxStartY + 1);
			Graphics2D.DrawColouredRightText(ProgramState.language.GetText("chits") + ": ¢" + GameState.chits.ToString(), ImageConstants.SPRITE_4, boxEndX - 2, boxStartY + 1);
			Graphics2D.DrawBox(ImageConstants.SPRITE_0, boxStartX + 2, boxStartY + 3, boxEndX - 23, boxStartY + 5 + height);
			Graphics2D.DrawRoundedBox(ImageConstants.SPRITE_0, boxEndX - 22, boxStartY + 3, boxEndX - 2, boxStartY + 3 + height + 4);

			if(GameState.currentMenu != null)
			{
				// Indices wrap around the menu both ways, so a menu of 4 with choice 0 shows items
				// 2, 3, 0, 1, 2, 3, and a menu shorter than 3 entries wraps more than once.
				for(short j = -2; j <= 3; j++)
				{
					// An empty menu would make this modulo divide by zero, so a non-null
					// currentMenu must hold at least one entry.
					int menuItem = (GameState.menuChoice + j) % GameState.currentMenu.GetLength(0);
					if(menuItem < 0)
					{
						menuItem += GameState.currentMenu.GetLength(0);
					}
					if(menuItem >= GameState.currentMenu.GetLength(0))
					{
						menuItem -= GameState.currentMenu.GetLength(0);
					}
					short itemId = (short)GameState.currentMenu[menuItem].ItemId;
					Graphics2D.DrawText(ProgramState.language.GetTileName(itemId), boxStartX + 3, boxStartY + baseOffset + j);
					// A BuyPrice of 0 or more marks an entry for sale and shows its price. Any
					// lower value marks a fitting entry, which shows the owned count and install
					// state instead.
					if(GameState.currentMenu[menuItem].BuyPrice > -1)
					{
						Graphics2D.DrawColouredRightText("¢" + GameState.currentMenu[menuItem].BuyPrice.ToString(), ImageConstants.SPRITE_4, boxEndX - 24, boxStartY + baseOffset + j);
					}
					else
					{
						int amount = CargoBayUtil.GetAmount(itemId);
						// The count is drawn in SPRITE_4 when at least one is owned and in
						// SPRITE_15 when the count is zero.
						Graphics2D.DrawColouredText("x" + amount.ToString(), amount > 0 ? ImageConstants.SPRITE_4 : ImageConstants.SPRITE_15, boxStartX + 32, boxStartY + baseOffset + j);
						// Items 147, 148 and 149 count as installed when engineColour is 12, 9 and
						// 10 respectively. Any other item counts as installed when its id,
						// narrowed to a byte, is in the addons list.
						switch(itemId)
						{
							case 147:
								Graphics2D.DrawRightText(ProgramState.language.GetText(GameState.engineColour == 12 ? "installed" : "install"), boxEndX - 24, boxStartY + baseOffset + j);
							break;
							case 148:
								Graphics2D.DrawRightText(ProgramState.language.GetText(GameState.engineColour == 9 ? "installed" : "install"), boxEndX - 24, boxStartY + baseOffset + j);
							break;
							case 149:
								Graphics2D.DrawRightText(ProgramState.language.GetText(GameState.engineColour == 10 ? "installed" : "install"), boxEndX - 24, boxStartY + baseOffset + j);
							break;
							default:
								Graphics2D.DrawRightText(ProgramState.language.GetText(AttributeUtil.Contains(GameState.addons, (byte)itemId) ? "installed" : "install"), boxEndX - 24, boxStartY + baseOffset + j);
							break;
						}
					}
				}

				// The preview image of the selected item is drawn three columns further right for
				// priced entries than for fitting entries.
				if(GameState.currentMenu[GameState.menuChoice].BuyPrice > -1)
				{
					ImageDrawUtil.DrawImage(Resource.items[GameState.currentMenu[GameState.menuChoice].ItemId], boxEndX - 20 + 3, boxStartY + 4);
				}
				else
				{
					ImageDrawUtil.DrawImage(Resource.items[GameState.currentMenu[GameState.menuChoice].ItemId], boxEndX - 20, boxStartY + 4);
				}

				// The arrow marks row baseOffset, where j = 0, which is the selected entry.
				Graphics2D.DrawCharacter(ImageConstants.SPRITE_15, ImageConstants.SPRITE_4, '→', boxStartX + 2, boxStartY + baseOffset);
			}

			SdarsDrawUtil.DrawMenu(Sdars.YARD_MANAGER_FITTING_MENU, boxStartX + 1, boxStartY + 15, false, false, false);
		}

		private void DrawConversation(int x, int y)
		{
			// The box is 66 columns wide and grows with the text. For lineCount 3, the text box
			// ends at y + 9, the action row is y + 10 and the outer box ends at y + 12.
			Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x, y, 64 + x + 2, y + 9 + GameState.conversation.lineCount);
			// A job index above -1 switches the header to the delegate title and the left action
			// to hand-in. Otherwise the header names the patron's species, taken from the
			// conversation frame.
			if(GameState.jobIndex > -1)
			{
				Graphics2D.DrawText(ProgramState.language.GetText("yardManagerDelegate"), x + 1, y + 1);
			}
			else
			{
				Graphics2D.DrawText(ProgramState.language.GetText("randomPatron", ProgramState.language.GetText(CrewUtil.GetSpecies(GameState.conversation.frame))), x + 1, y + 1);
			}
			Graphics2D.DrawRoundedBox(0, x + 1, y + 3, x + 9, y + 7);
			Graphics2D.DrawRoundedBox(0, x + 10, y + 3, x + 64, y + 6 + GameState.conversation.lineCount);
			SpeciesDrawUtil.DrawPortrait(GameState.conversation.frame, x + 2, y + 3);
			Graphics2D.DrawMultilineText(GameState.conversation.text, x + 11, y + 4);
			if(GameState.jobIndex > -1)
			{
				Graphics2D.DrawText(ProgramState.language.GetText("handIn"), x + 1, y + 7 + GameState.conversation.lineCount, 'h');
			}
			else
			{
				if(GameState.conversationCanBeRecruited)
				{
					// The recruit label takes the RECRUIT_ORACOTS entry at
					// conversationRecruitPosition; without recruitment the action is plain talk.
					Graphics2D.DrawText(ProgramState.language.GetText("recruit", Constant.RECRUIT_ORACOTS[GameState.conversationRecruitPosition]), x + 1, y + 7 + GameState.conversation.lineCount, 'e');
				}
				else
				{
					Graphics2D.DrawText(ProgramState.language.GetText("talk"), x + 1, y + 7 + GameState.conversation.lineCount, 't');
				}
			}
			// Leave is right-aligned on the same row as the left-hand action.
			Graphics2D.DrawRightText(ProgramState.language.GetText("leave"), x + 64 - 1, y + 7 + GameState.conversation.lineCount, 'l');
		}
	}
}
