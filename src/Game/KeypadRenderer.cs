/*
 * Draws the keypad screen from global state in a fixed order: the keypad, then a countdown clock
 * while the destruction system is on with time left, then the keypad menu. The keypad and menu
 * appear only while showUi is set, but the clock does not depend on it. The keypad is two nested
 * boxes around a 3x3 grid of keys 1 to 9, plus a field showing the entered code.
 */
namespace Game
{
	class KeypadRenderer
	{
		public void Draw()
		{
			DrawKeypad();

			if(GameState.destructionSystemOn && GameState.destructionCountdown > 0)
			{
				UiDrawUtil.DrawCountdownClock(ProgramState.midScreenX - 6, 2);
			}

			if(ProgramState.showUi)
			{
				DrawUi();
			}
		}

		private void DrawKeypad()
		{
			if(ProgramState.showUi)
			{
				int keypadStartX = ProgramState.midScreenX;
				int keypadStartY = ProgramState.midScreenY;
				Graphics2D.DrawRoundedBox(0, keypadStartX - 10, keypadStartY - 10, keypadStartX + 11, keypadStartY + 16);
				Graphics2D.DrawRoundedBox(8, keypadStartX - 9, keypadStartY - 9, keypadStartX + 10, keypadStartY + 14);
				int keyStartX = keypadStartX - 8;
				int keyStartY = keypadStartY - 8;

				for(int i = 0; i < 9; i++)
				{
					// Key i sits at column i % 3 and row i / 3 on a 6-cell pitch, so 5-wide keys
					// keep a one-cell gap; i = 4 gives key '5' at keyStartX + 6, keyStartY + 6.
					int keyX = keyStartX + i % 3 * 6;
					int keyY = keyStartY + i / 3 * 6;
					char keyCharacter = (char)(i + '1');
					// The most recently pressed key is drawn in the neutral colour and every other
					// key in the action colour.
					Graphics2D.DrawRoundedBox(GameState.lastKey == keyCharacter ? ProgramState.neutralInterfaceColour : ProgramState.actionInterfaceColour, keyX, keyY, keyX + 5, keyY + 5);
					if(ProgramState.highlightCharacterMode)
					{
						Graphics2D.DrawCharacter(ImageConstants.SPRITE_4, keyCharacter, keyX + 2, keyY + 2);
					}
					else
					{
						Graphics2D.DrawCharacter(ImageConstants.SPRITE_15, ImageConstants.SPRITE_4, keyCharacter, keyX + 2, keyY + 2);
					}
				}

				Graphics2D.DrawRoundedBox(0, keypadStartX - 8, keypadStartY + 10, keypadStartX + 9, keypadStartY + 13);
				Graphics2D.DrawText(GameState.keyCode, keypadStartX - 6, keypadStartY + 11);

				// While the keypad timeout is positive, a 3x3 block pattern is drawn at the right
				// end of the code field.
				if(GameState.keypadTimeout > 0)
				{
					Graphics2D.DrawColouredText("█ █", ImageConstants.SPRITE_4, keypadStartX + 4, keypadStartY + 10);
					Graphics2D.DrawColouredText("█", ImageConstants.SPRITE_4, keypadStartX + 5, keypadStartY + 11);
					Graphics2D.DrawColouredText("█ █", ImageConstants.SPRITE_4, keypadStartX + 4, keypadStartY + 12);
				}
			}
		}

		private void DrawUi()
		{
			SdarsDrawUtil.DrawMenu(Sdars.KEYPAD_MENU, ProgramState.screenWidth - 1, ProgramState.screenHeight, false, true, false);
		}
	}
}
