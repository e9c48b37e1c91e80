/*
 * Runs world events once for each new value of GameState.cosmosClock. Each new positive clock
 * value triggers a damage check, and each value divisible by 1000 also drops a meteor.
 * GenerateMeteor picks random systems, entities and map cells, with bounded retries. It marks one
 * cell, sets the news headline and, when the player is on that entity, a message.
 */
using System;

namespace Startron
{
	class EventsProcessing
	{
		/// <summary>
		/// Clock value last handled, so repeated calls within one clock value act only once.
		/// </summary>
		static long lastCosmosClock = 0;
		/// <summary>
		/// Created once in the static constructor and reused for every random pick.
		/// </summary>
		static Random random;

		static EventsProcessing ()
		{
			random = new Random();
		}

		/***************************************************************************************/
		/*Publically Accessable Items                                                          */
		/***************************************************************************************/
		/*Method:  Process                                                                     */
		/*Inputs:  none                                                                        */
		/*Outputs: none                                                                        */
		public static void Process ()
		{
			// A clock of 0 is skipped, so the 1000 test never fires at time zero. For example,
			// clock values 999, 1000, 1000 give two damage checks and one meteor.
			if (GameState.cosmosClock > 0 && GameState.cosmosClock != lastCosmosClock)
			{
				GameUtil.CheckForDamage();
				if (GameState.cosmosClock % 1000 == 0)
				{
					GenerateMeteor();
				}
				lastCosmosClock = GameState.cosmosClock;
			}
		}

		/***************************************************************************************/
		/*Private Items                                                                        */
		/***************************************************************************************/
		/*Method:  GenerateMeteor                                                              */
		/*Inputs:  none                                                                        */
		/*Outputs: none                                                                        */
		static private void GenerateMeteor ()
		{
			bool landed = false;
			// Up to 128 random entity picks; the loop stops as soon as a meteor lands and ends
			// without effect if none does.
			for (int cycleCount = 128; !landed && cycleCount > 0; cycleCount--)
			{
				// Next(n) returns 0 to n-1, so systemCount must not exceed the length of
				// GameState.systems.
				int systemIndex = random.Next(GameState.systemCount);
				System system = GameState.systems[systemIndex];
				if (system.entities.Length > 0)
				{
					int entityIndex = random.Next(system.entities.Length);
					Entity entity = system.entities[entityIndex];
					// Only non-null entities of types 1 to 4 can receive a meteor.
					if (entity != null && entity.type >= 1 && entity.type <= 4)
					{
						// Up to 128 cell tries on the chosen entity before another entity is
						// picked.
						for (int count = 128; !landed && count > 0; count--)
						{
							int x = random.Next(entity.width);
							// The map holds two layers stacked vertically: y in the top half is
							// checked with ground, and the same x in the bottom half, offset by
							// height / 2, is checked with air and written.
							int y = random.Next(entity.height / 2);
							int ground = entity.map[x, y];
							int air = entity.map[x, (y + entity.height / 2)];
							// A cell qualifies when its ground value is positive and its air value
							// is below 240.
							if (ground > 0 && air < 240)
							{
								if (GameState.inSystem ==  systemIndex && GameState.inEntity == entityIndex)
								{
									GameUtil.SetMessage(GameState.text.GetText("meteorLanded"));
								}
								// The headline is set on every landing, wherever the player is.
								GameState.headline = GameState.text.GetText("eventMeteor") + entity.name + GameState.text.GetText("eventIn") + system.name + GameState.text.GetText("eventSystem");
								// Setting landed here ends both loops, so at most one cell is
								// written per call.
								entity.map[x, (y + entity.height / 2)] = 47;
								landed = true;
							}
						}
					}
				}
			}
		}
	}
}
