/*
 * Advances a cutscene slideshow on a 100 ms tick. Each tick bumps a local frame counter and
 * GameState.cutsceneFrame, and the slide index moves on once the counter exceeds the current
 * slide's displayFor. Running past the last slide, or GameState.keyLock being set, switches
 * GameState.mode to gameplay.
 */
namespace Startron
{
	class CutsceneProcessing
	{
		/// <summary>
		/// Ticks spent on the current slide, reset to 0 on a slide change. With displayFor 20, the
		/// slide advances when the count reaches 21.
		/// </summary>
		static private short frameCount = 0;
		/// <summary>
		/// GetMillis time of the last handled tick; ticks fire only once 100 ms have passed since
		/// it.
		/// </summary>
		static long lastTick = 0;

		/***************************************************************************************/
		/*Publically Accessable Items                                                          */
		/***************************************************************************************/
		/*Method:  Process                                                                     */
		/*Inputs:  input, beeper                                                               */
		/*Outputs: none                                                                        */
		public static void Process (Input input, Beeper beeper)
		{
			if (GameState.keyLock)
			{
				GameState.mode = Core.modeGameplay;
			}
			long now = ProgramUtil.GetMillis();
			if (now >= lastTick + 100)
			{
				frameCount++;
				GameState.cutsceneFrame++;
				// Checked before indexing cutsceneSlides, so the slide index never reads past the
				// array's end.
				if (GameState.cutsceneSlide >= Resource.cutsceneSlides.Length)
				{
					GameState.mode = Core.modeGameplay;
				}
				else if (frameCount > Resource.cutsceneSlides[GameState.cutsceneSlide].displayFor)
				{
					frameCount = 0;
					GameState.cutsceneSlide++;
				}
				lastTick = now;
			}
		}
	}
}
