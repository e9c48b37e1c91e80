/*
 * Edits a captain's log one line at a time. The text being typed lives in GameState.typedString.
 * Moving to another line first stores that text back into GameState.captainsLog, then loads the
 * target line for editing. Nothing happens while GameState.keyLock is set.
 */
namespace Startron
{
	class CaptainsLogProcessing
	{
		/***************************************************************************************/
		/*Publically Accessable Items                                                          */
		/***************************************************************************************/
		/*Method:  Process                                                                     */
		/*Inputs:  input, beeper                                                               */
		/*Outputs: none                                                                        */
		public static void Process (Input input, Beeper beeper)
		{
			if (!GameState.keyLock)
			{
				if (input.upKey && GameState.captainsLogLine > 0)
				{
					GameState.captainsLog[GameState.captainsLogLine] = GameState.typedString;
					GameState.captainsLogLine--;
					GameState.typedString = GameState.captainsLog[GameState.captainsLogLine];
				}
				if (input.downKey || input.enterKey)
				{
					if (GameState.captainsLogLine < 15)
					{
						GameState.captainsLog[GameState.captainsLogLine] = GameState.typedString;
						GameState.captainsLogLine++;
						GameState.typedString = GameState.captainsLog[GameState.captainsLogLine];
					}
					else
					{
						GameState.captainsLog[GameState.captainsLogLine] = GameState.typedString;
						GameState.captainsLogLine = 0;
						GameState.typedString = GameState.captainsLog[GameState.captainsLogLine];
					}
				}
			}
		}
	}
}
