/*
 * Every 30 ms the credits splash moves: the first panel slides left by 4 until it passes
 * -midScreenX, then the second slides left by 32. After that comes the menu, or the intro when no
 * saved cosmos exists; keyLock jumps straight to the menu.
 */
namespace Startron {
	class SplashProcessing {

		static long lastMoveTime;

		public static void Process(Input input, Beeper beeper) {
			// skip splash
			if (GameState.keyLock) {
				GameState.mode = Core.modeMenu;
			}
			// second splash screen
			long millis = ProgramUtil.GetMillis();
			if (millis >= lastMoveTime + 30) {
				if (GameState.creditsSplashPosition1 > -GameState.midScreenX) {
					GameState.creditsSplashPosition2 = GameState.midScreenX;
					GameState.creditsSplashPosition1 -= 4;
				} else {
					if (GameState.creditsSplashPosition1 <= -GameState.midScreenX) {
						if (GameState.creditsSplashPosition2 > -GameState.midScreenX) {
							GameState.creditsSplashPosition2 -= 32;
						} else {
							ReadUtil.CheckForCosmos(GameState.cosmosName);
							if (GameState.cosmosExists) {
								GameState.mode = Core.modeMenu;
							} else {
								GameState.mode = Core.modeIntro;
							}
						}
					}
				}
				lastMoveTime = millis;
			}
		}
	}
}
