using System;

using System.Collections.Generic;



namespace Game
{
	class AutoGenerator
	{
		static bool placedUrchin;
		static bool placedSocks;
		static bool placedShip;
		static bool placedRelic;
		static bool placed437;
		static bool placedScrolls;
		static bool placedBeandog;
		static bool placedFossil;
		static bool placedTrash;
		static bool placedBlade;
		static bool placedRobuddy;
		static bool placedFootprint;
		static byte placeExtraNextTime;

		static int entityCount;
		static int wormholeCount;
		static int rockyPlanetCount;
		static int gasPlanetCount;
		static int minorPlanetCount;
		static int asteroidFieldCount;
		static int materialsCount;
		static int spaceStationCount;
		static int shipCount;
		static int cometCount;
		static int crashedShipCount;
		static int salvageYardCount;

		// This is precomputed in order to save it from having to be re-computed on every call of AddVolcano or AddGeyser
		static int[] radiusVariance;
		static readonly Random random;

		static AutoGenerator()
		{
			random = new Random();
		}

		/// <summary>
		/// Causes the game to start automatically generating
		/// </summary>
		public static void Start()
		{
			ClearMessages();
			// The save tick value is chosen per platform: 15 on Windows and 40 elsewhere. It is
			// set before generation starts, so it applies to the save thread started at the end.
			ProgramState.savingTick = ProgramState.isWindows ? (short) 15 : (short) 40;

			bool success = false;

			try
			{
				// The whole cosmos is thrown away and rebuilt until GenerateCosmos reports
				// success. There is no attempt cap, so this loop only ends through success or an
				// exception.
				while (!success)
				{
					success = GenerateCosmos();

					// This should only be called in absolutely extreme cases, like proc generating a galaxy of all black voids with no space between them
					if (!success)
					{
						// The message box and readout are reset so the next attempt does not show
						// text left over from the failed one.
						ClearMessages();
						GameState.cosmosReadout = null;
						ProgramUtil.Warn(ProgramState.language.GetText("warnFailedCosmosGeneration"));
					}
				}
			}
			catch (Exception e)
			{
				ProgramUtil.Warn(ProgramState.language.GetText("errorGenerating"));
				DiagnosticUtil.Print(e.StackTrace);
			}

			if (success)
			{
				// The version tag is only stamped onto a cosmos that generated successfully.
				GameState.originalVersion = "v0.153";
				AddMessage(ProgramState.language.GetText("generateSaving"));
				// Saving runs on its own thread, and it starts only after every generation step
				// has finished writing GameState.
				WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
				WriteUtil.saveThread.Start();
			}
		}

		/// <summary>
		/// Generates a new cosmos
		/// </summary>
		static bool GenerateCosmos()
		{
			AddMessage(ProgramState.language.GetText("generateCosmosStart"));

			// Initialise all the essential variables to generate the map
			Cosmos.systems = new System[256];
			GameState.signCount = 0;
			GameState.signs = new Sign[1024];
			GameState.shipCount = 0;
			GameState.ships = new Ship[1024];
			GameState.bounties = new List<int>();
			wormholeCount = 0;
			rockyPlanetCount = 0;
			gasPlanetCount = 0;
			minorPlanetCount = 0;
			asteroidFieldCount = 0;
			materialsCount = 0;
			spaceStationCount = 0;
			shipCount = 0;
			cometCount = 0;
			crashedShipCount = 0;
			salvageYardCount = 0;
			Cosmos.systemCount = 0;
			// Starting at zero means no extra type 8 or 9 entity is added to the first system
			// generated. Note that entityCount is not reset here, so it carries over between
			// attempts.
			placeExtraNextTime = 0;

			// These variables are used to make sure certain collectibles get placed without overwriting eachother
			placedUrchin = false;
			placedSocks = false;
			placedShip = false;
			placedRelic = false;
			placed437 = false;
			placedScrolls = false;
			placedBeandog = false;
			placedFossil = false;
			placedTrash = false;
			placedRobuddy = false;
			placedBlade = false;
			placedFootprint = false;

			// Used to create slight variations between volcanoes
			radiusVariance = new int[360];

			// Each of the 360 degrees gets an offset from 0 to 4. AddVolcano and AddGeyser look
			// this offset up by direction to roughen their rims.
			for (int i = 0; i < 360; i++)
			{
				radiusVariance[i] = random.Next(5);
			}

			// Systems must all exist before FindConnection runs, because it searches across the
			// whole array.
			GenerateSystems();
			AddMessage(ProgramState.language.GetText("generateConnections"));
			// Links are built recursively, starting from the home system at index 0 and looking
			// north first.
			FindConnection(0, 0);

			// Checks for and replaces any system that's completely disconnected before placing collectibles. Doubtful this would happen, but you know, edge cases and all
			for (int i = 0; i < Cosmos.systemCount - 2; i++)
			{
				if (Cosmos.systems[i].n == -1 && Cosmos.systems[i].e == -1 && Cosmos.systems[i].s == -1 && Cosmos.systems[i].w == -1)
				{
					Cosmos.systems[i].type = 3;
				}
			}

			// Collectibles are placed before the homeworlds are renamed. Homeworld city stamping
			// can therefore draw over tiles that already hold a collectible.
			PlaceCollectibles();
			// GameState shares the same array object as Cosmos, so later edits through either name
			// affect both.
			GameState.systemCount = Cosmos.systemCount;
			GameState.systems = Cosmos.systems;

			AddMessage(ProgramState.language.GetText("generatePlayer"));
			// The player is reset after the systems exist and before the homeworld names are
			// applied.
			PlayerUtil.Reset();

			AddMessage(ProgramState.language.GetText("generateHomeworlds"));

			// Generates planets for Lintor, Beeboop and Grog

			bool lintorFound;
			bool beeboopFound;
			bool grogAlphaFound;
			bool grogBetaFound;

			// Lintor
			lintorFound = false;

			// The search walks down from the highest index and stops at index 1, so the home
			// system at 0 is never picked. It keeps going only while lintorianSystemIndex is still
			// negative, so it relies on that index starting below zero.
			for (int systemIndex = Cosmos.systemCount - 1; systemIndex > 0 && GameState.lintorianSystemIndex < 0; systemIndex--)
			{
				// A system with no links in any direction is skipped, so a homeworld is never
				// placed where it cannot be reached.
				if (Cosmos.systems[systemIndex] != null && (Cosmos.systems[systemIndex].n != -1 || Cosmos.systems[systemIndex].e != -1 || Cosmos.systems[systemIndex].s != -1 || Cosmos.systems[systemIndex].w != -1))
				{
					foreach (Entity entity in Cosmos.systems[systemIndex].entities)
					{
						if (entity != null)
						{
							switch (entity.type)
							{
								case 3:
									if (entity.hasCivilisation)
									{
										// The loop does not break here. If a system holds several
										// civilised rocky planets, the index is still the same
										// system, and the outer loop stops on its next check.
										GameState.lintorianSystemIndex = systemIndex;
									}
									break;
							}
						}
					}
				}
			}

			if (GameState.lintorianSystemIndex > -1)
			{
				// Numbering restarts for this system so its planets read "Lintor 1", "Lintor 2"
				// and so on. Rocky and gas planets share one counter.
				int rockyPlanetIndex = 0;
				int minorPlanetIndex = 0;

				// entityIndex counts null slots as well. This keeps it equal to the array position
				// that AddSign needs.
				int entityIndex = 0;

				foreach (Entity entity in Cosmos.systems[GameState.lintorianSystemIndex].entities)
				{
					if (entity != null)
					{
						switch (entity.type)
						{
							case 2:
								minorPlanetIndex++;

								entity.name = "Lintor " + ProgramState.language.GetText("minor") + " " + minorPlanetIndex;

								break;
							case 3:
								rockyPlanetIndex++;

								// Only the first civilised rocky planet becomes Lintor Prime. Any
								// others fall through to the numbered names.
								if (!lintorFound && entity.hasCivilisation)
								{
									Cosmos.systems[GameState.lintorianSystemIndex].name = "Lintor";
									entity.name = "Lintor Prime";

									// The bound 5 + random.Next(30) is evaluated again on every
									// pass, so the number of cities varies from run to run rather
									// than being drawn once.
									for (int i = 0; i < 5 + random.Next(30); i++)
									{
										AddCity(entity);
									}

									// x lands in 32..95 or 160..223, which is one half of the
									// 256-wide map or the other. z lands in 16..47.
									int x = random.Next(32, 96) + (random.Next(2) == 0 ? 128 : 0);
									int z = random.Next(16, 48);

									AddPort(entity, x, z);
									// The sign goes one tile left and two tiles up from the port
									// centre. This is just outside the 3x3 port stamp, whose top
									// row is z - 1.
									CosmosUtil.AddSign(ProgramState.language.GetText("lintorPortSign"), GameState.lintorianSystemIndex, entityIndex, x - 1, z - 2);

									lintorFound = true;
								}
								else
								{
									entity.name = "Lintor " + rockyPlanetIndex;
								}

								break;
							case 4:
								rockyPlanetIndex++;

								entity.name = "Lintor " + rockyPlanetIndex;

								break;
							case 7:
								entity.name = LanguageUtil.GenerateStationName(Cosmos.systems[GameState.lintorianSystemIndex]);

								break;
							case 12:
								entity.name = LanguageUtil.GenerateCometName(Cosmos.systems[GameState.lintorianSystemIndex]);

								break;
						}
					}

					entityIndex++;
				}
			}

			// Beeboop
			beeboopFound = false;

			// The Beeboop search starts at the middle index and walks down toward 1. Lintor, by
			// contrast, searches from the top.
			for (int systemIndex = Cosmos.systemCount / 2; systemIndex > 0 && GameState.beeboopSystemIndex < 0; systemIndex--)
			{
				if (Cosmos.systems[systemIndex] != null && (Cosmos.systems[systemIndex].n != -1 || Cosmos.systems[systemIndex].e != -1 || Cosmos.systems[systemIndex].s != -1 || Cosmos.systems[systemIndex].w != -1))
				{
					foreach (Entity entity in Cosmos.systems[systemIndex].entities)
					{
						if (entity != null)
						{
							switch (entity.type)
							{
								case 3:
									if (entity.hasCivilisation)
									{
										GameState.beeboopSystemIndex = systemIndex;
									}
									break;
							}
						}
					}
				}
			}

			if (GameState.beeboopSystemIndex > -1)
			{
				int rockyPlanetIndex = 0;
				int minorPlanetIndex = 0;

				int entityIndex = 0;

				foreach (Entity entity in Cosmos.systems[GameState.beeboopSystemIndex].entities)
				{
					if (entity != null)
					{
						switch (entity.type)
						{
							case 2:
								minorPlanetIndex++;

								entity.name = "10011001 " + ProgramState.language.GetText("minor") + " " + minorPlanetIndex;

								break;
							case 3:
								rockyPlanetIndex++;

								// As with Lintor, only the first civilised rocky planet in the
								// chosen system gets the homeworld name, cities and port.
								if (!beeboopFound && entity.hasCivilisation)
								{
									Cosmos.systems[GameState.beeboopSystemIndex].name = "10011001";
									entity.name = "Beep bop";

									for (int i = 0; i < 5 + random.Next(30); i++)
									{
										AddCity(entity);
									}

									int x = random.Next(32, 96) + (random.Next(2) == 0 ? 128 : 0);
									int z = random.Next(16, 48);

									AddPort(entity, x, z);
									CosmosUtil.AddSign(ProgramState.language.GetText("beebopPortSign"), GameState.beeboopSystemIndex, entityIndex, x - 1, z - 2);

									beeboopFound = true;
								}
								else
								{
									entity.name = "10011001 " + rockyPlanetIndex;
								}

								break;
							case 4:
								rockyPlanetIndex++;

								entity.name = "10011001 " + rockyPlanetIndex;

								break;
							case 7:
								entity.name = LanguageUtil.GenerateStationName(Cosmos.systems[GameState.beeboopSystemIndex]);

								break;
							case 12:
								entity.name = LanguageUtil.GenerateCometName(Cosmos.systems[GameState.beeboopSystemIndex]);

								break;
						}
					}

					entityIndex++;
				}
			}

			// Grog
			grogAlphaFound = false;
			grogBetaFound = false;

			// The Grog search walks upward from the middle index and stops before the last index.
			// A system qualifies only if it is linked and holds at least two rocky planets, so
			// that both Grog α and Grog ß have a planet.
			for (int systemIndex = Cosmos.systemCount / 2; systemIndex < Cosmos.systemCount - 1 && !grogAlphaFound; systemIndex++)
			{
				if (Cosmos.systems[systemIndex] != null && (Cosmos.systems[systemIndex].n != -1 || Cosmos.systems[systemIndex].e != -1 || Cosmos.systems[systemIndex].s != -1 || Cosmos.systems[systemIndex].w != -1))
				{
					// Only type 3 entities are counted here. Gas planets, type 4, do not count
					// toward the two that are needed.
					byte rockyPlanetsFound = 0;

					foreach (Entity entity in Cosmos.systems[systemIndex].entities)
					{
						if (entity != null)
						{
							switch (entity.type)
							{
								case 3:
									rockyPlanetsFound++;

									break;
							}
						}
					}

					if (rockyPlanetsFound >= 2)
					{
						int rockyPlanetIndex = 0;
						int minorPlanetIndex = 0;

						Cosmos.systems[systemIndex].name = "Grogoth";
						GameState.grogothSystemIndex = systemIndex;

						// The system type is changed after its entities already exist, so this
						// does not reroll what the system contains.
						Cosmos.systems[systemIndex].type = 1;

						foreach (Entity entity in Cosmos.systems[systemIndex].entities)
						{
							if (entity != null)
							{
								switch (entity.type)
								{
									case 2:
										minorPlanetIndex++;

										entity.name = "Grogoth " + ProgramState.language.GetText("minor") + " " + minorPlanetIndex;

										break;
									case 3:
										rockyPlanetIndex++;

										// In list order, the first rocky planet becomes Grog α,
										// the second Grog ß, and the rest get numbered names.
										if (!grogAlphaFound)
										{
											entity.name = "Grog α";

											for (int i = 0; i < 5 + random.Next(30); i++)
											{
												AddCity(entity);
											}

											// This fills a 5x5 block at u 21..25, v 22..26 with
											// ground 99 and clears its air. Air tile 216 then goes
											// at the block's centre, (23, 24).
											for (int u = 21; u <= 25; u++)
											{
												for (int v = 22; v <= 26; v++)
												{
													entity.SetGroundRaw(u, v, 99);
													entity.SetAirRaw(u, v, entity.GetClearTile());
												}
											}

											entity.SetAirRaw(23, 24, 216);


											entity.ratingScience = 250;

											grogAlphaFound = true;
										}
										else if (!grogBetaFound)
										{
											entity.name = "Grog ß";

											for (int i = 0; i < 5 + random.Next(30); i++)
											{
												AddCity(entity);
											}

											// This is the same 5x5 clearing as on Grog α, placed
											// 33 tiles further along x. Its centre is (56, 24).
											for (int u = 54; u <= 58; u++)
											{
												for (int v = 22; v <= 26; v++)
												{
													entity.SetGroundRaw(u, v, 99);
													entity.SetAirRaw(u, v, entity.GetClearTile());
												}
											}

											entity.SetAirRaw(56, 24, 216);

											entity.ratingScience = 250;

											grogBetaFound = true;
										}
										else
										{
											entity.name = "Grogoth " + rockyPlanetIndex;
										}

										break;
									case 4:
										rockyPlanetIndex++;

										entity.name = "Grogoth " + rockyPlanetIndex;

										break;
									case 7:
										entity.name = LanguageUtil.GenerateStationName(Cosmos.systems[systemIndex]);

										break;
									case 12:
										entity.name = LanguageUtil.GenerateCometName(Cosmos.systems[systemIndex]);

										break;
								}
							}
						}
					}
				}
			}

			// Makes sure there's always something east and west of the player

			// East
			int currentX = -120;
			int foundIndex = -1;

			// The bound leaves out the last two indices, so the R-G system at 255 can never be
			// chosen.
			for (int i = 0; i < Cosmos.systemCount - 2; i++)
			{
				if (GameState.systems[i].x > currentX)
				{
					currentX = GameState.systems[i].x;
					foundIndex = i;
				}
			}

			if (foundIndex > -1)
			{
				foreach (Entity entity in Cosmos.systems[foundIndex].entities)
				{
					if (entity != null)
					{
						// Only the first uncivilised rocky planet gets the name and subType 4. If
						// none exists, the system is left unchanged.
						if (entity.type == 3 && !entity.hasCivilisation)
						{
							entity.name = "East Eregg";
							entity.subType = 4;

							break;
						}
					}
				}
			}

			// West
			currentX = 120;
			foundIndex = -1;

			for (int i = 0; i < Cosmos.systemCount - 2; i++)
			{
				if (GameState.systems[i].x < currentX)
				{
					currentX = GameState.systems[i].x;
					foundIndex = i;
				}
			}

			if (foundIndex > -1)
			{
				foreach (Entity entity in Cosmos.systems[foundIndex].entities)
				{
					if (entity != null)
					{
						if (entity.type == 3 && !entity.hasCivilisation)
						{
							entity.name = "West Eros";
							entity.subType = 4;

							break;
						}
					}
				}
			}

			// The readout is built from counters that GenerateEntities increments. Only entities
			// actually created count, except ships, which are counted even when the ship table is
			// full.
			GameState.cosmosReadout = ProgramState.language.GetText("generationReadoutTitle") + ProgramState.language.GetText("generationReadoutSystems", Cosmos.systemCount) + ProgramState.language.GetText("generationReadoutWormholes", wormholeCount) + ProgramState.language.GetText("generationReadoutRockyPlanets", rockyPlanetCount) + ProgramState.language.GetText("generationReadoutGasPlanets", gasPlanetCount) + ProgramState.language.GetText("generationReadoutMinorPlanets", minorPlanetCount) + ProgramState.language.GetText("generationReadoutAsteroids", asteroidFieldCount) + ProgramState.language.GetText("generationReadoutComets", cometCount) + ProgramState.language.GetText("generationReadoutDebris", materialsCount) + ProgramState.language.GetText("generationReadoutSpaceStations", spaceStationCount) + ProgramState.language.GetText("generationReadoutSalvageYards", salvageYardCount) + ProgramState.language.GetText("generationReadoutShips", shipCount) + ProgramState.language.GetText("generationReadoutCrashedShips", crashedShipCount);

			// Any collectible whose placement ran out of retries gets a notice. Generation still
			// succeeds without it.
			if (!placedUrchin) AddMessage(ProgramState.language.GetText("generateNoUrchin") + " :(");
			if (!placedSocks) AddMessage(ProgramState.language.GetText("generateNoSocks") + " :(");
			if (!placedShip) AddMessage(ProgramState.language.GetText("generateNoShip") + " :(");
			if (!placedRelic) AddMessage(ProgramState.language.GetText("generateNoRelic") + " :(");
			if (!placed437) AddMessage(ProgramState.language.GetText("generateNo437") + " :(");
			if (!placedScrolls) AddMessage(ProgramState.language.GetText("generateNoScroll") + " :(");
			if (!placedBeandog) AddMessage(ProgramState.language.GetText("generateNoBeandog") + " :(");
			if (!placedFossil) AddMessage(ProgramState.language.GetText("generateNoFossil") + " :(");
			if (!placedTrash) AddMessage(ProgramState.language.GetText("generateNoTrash") + " :(");
			if (!placedBlade) AddMessage(ProgramState.language.GetText("generateNoBlade") + " :(");
			if (!placedRobuddy) AddMessage(ProgramState.language.GetText("generateNoRobuddy") + " :(");
			if (!placedFootprint) AddMessage(ProgramState.language.GetText("generateNoFootprint") + " :(");
			if (!lintorFound) AddMessage(ProgramState.language.GetText("generateNoLintorian") + " :(");
			if (!beeboopFound) AddMessage(ProgramState.language.GetText("generateNoBeeboop") + " :(");
			// Only Grog α is reported. When it exists, Grog ß may still be missing, because the
			// system needed only two type 3 planets and both claims happen in one pass.
			if (!grogAlphaFound) AddMessage(ProgramState.language.GetText("generateNoGrog") + " :(");

			AddMessage(ProgramState.language.GetText("generateCleanup"));
			// Null slots are cleaned up only now. Every index-based step before this, such as
			// AddSign's entity index and collectible placement, relies on the original slot
			// positions.
			CosmosUtil.CleanUpNullEntities();

			// Marks disconnected systems and fails the generation if there are too many of them
			int unexploredCount = 0;

			// This counts indices 0 to 254 and leaves out only the R-G system at 255. Unlike the
			// earlier check, index 254 is included.
			for (int i = 0; i < 255; i++)
			{
				if (GameState.systems[i].n == -1 && GameState.systems[i].s == -1 && GameState.systems[i].e == -1 && GameState.systems[i].w == -1)
				{
					GameState.systems[i].type = 3;
					unexploredCount++;
				}
			}
			// Generation fails when 25 or more systems end up with no links. With 24 it still
			// succeeds.
			return unexploredCount < 25;
		}

		/// <summary>
		/// This returns the squared distance to the closest placed system, ignoring the last two
		/// indices. For example, dx = 2 and dz = 1 gives 5.
		/// </summary>
		static int DistanceToNearestSystem(int x, int z)
		{
			int minimum = int.MaxValue;

			// Before any systems are placed, systemCount - 2 is negative, so the loop does not run
			// and int.MaxValue is returned.
			for (int i = 0; i < Cosmos.systemCount - 2; i++)
			{
				int dx = x - Cosmos.systems[i].x;
				int dz = z - Cosmos.systems[i].z;

				int distance = dx * dx + dz * dz;

				if (distance < minimum)
				{
					minimum = distance;
				}
			}

			return minimum;
		}

		/// <summary>
		/// Generates all the systems for the map
		/// </summary>
		static void GenerateSystems()
		{
			AddMessage(ProgramState.language.GetText("generateSystems"));

			// Index 0 is the home system at the origin. Index 255 is R-G at (0, -500), well
			// outside the random range. All others are random.
			for (int i = 0; i < 256; i++)
			{
				if (i == 0)
				{
					AddSystem(0, 0);
				}
				else if (i == 255)
				{
					Cosmos.systems[i] = GenerateRgSystem(0, -500);
					// GenerateRgSystem does not go through AddSystem, so the count is raised by
					// hand to keep systemCount in step with the array.
					Cosmos.systemCount++;
				}
				else
				{
					// Random.Next has an exclusive upper bound, so x falls in -120..119 and z in
					// -60..59.
					int x = random.Next(-120, 120);
					int z = random.Next(-60, 60);

					// Positions are redrawn until the squared distance to every placed system is
					// at least 5. For example, a spot 2 across and 1 down from a system gives 5
					// and is accepted. There is no retry cap.
					while (DistanceToNearestSystem(x, z) < 5)
					{
						x = random.Next(-120, 120);
						z = random.Next(-60, 60);
					}

					AddSystem(x, z);
				}
			}
		}

		/// <summary>
		/// Finds and connects the nearest systems to eachother recursively
		/// </summary>
		/// <param name="systemIndex">The system</param>
		/// <param name="direction">The direction to look for systems. 0 = North, 1 = East, 2 = South, 3 = West</param>
		public static void FindConnection(int systemIndex, byte direction)
		{
			// The depth counter lives in ProgramState and is shared by every call in the chain.
			// Each call that returns normally undoes its own increment.
			ProgramState.recursion++;

			// Guards against runaway recursion
			if (ProgramState.recursion >= 5000)
			{
				ProgramUtil.Warn(ProgramState.language.GetText("errorRecursion"));
				ProgramState.recursion = 0;

				return;
			}

			System system = Cosmos.systems[systemIndex];
			int find = FindNearestUnconnectedSystemInDirection(systemIndex, direction);

			if (find > -1)
			{
				System other = Cosmos.systems[find];

				int xDistance = other.x - system.x;
				int zDistance = other.z - system.z;

				// Whichever axis has the larger offset decides the link. Only a strictly larger z
				// offset makes it north or south, so equal offsets become east or west.
				if (Math.Abs(xDistance) < Math.Abs(zDistance))
				{
					// A smaller z counts as north here. Systems higher on the map connect through
					// their n slot.
					if (other.z < system.z)
					{
						if (system.n == -1)
						{
							// A link is made only when both ends have the facing slot free. If the
							// nearest candidate is blocked, nothing is linked in this direction.
							if (other.s == -1)
							{
								system.n = find;
								other.s = systemIndex;

								// After linking, each end searches its other three directions. The
								// direction just used is skipped, because that slot is now filled.
								FindConnection(systemIndex, 1);
								FindConnection(systemIndex, 2);
								FindConnection(systemIndex, 3);
								FindConnection(find, 0);
								FindConnection(find, 1);
								FindConnection(find, 3);
							}
						}
					}
					else
					{
						if (system.s == -1)
						{
							if (other.n == -1)
							{
								system.s = find;
								other.n = systemIndex;

								FindConnection(systemIndex, 0);
								FindConnection(systemIndex, 1);
								FindConnection(systemIndex, 3);
								FindConnection(find, 1);
								FindConnection(find, 2);
								FindConnection(find, 3);
							}
						}
					}
				}
				else
				{
					if (other.x > system.x)
					{
						if (system.e == -1)
						{
							if (other.w == -1)
							{
								system.e = find;
								other.w = systemIndex;

								FindConnection(systemIndex, 0);
								FindConnection(systemIndex, 2);
								FindConnection(systemIndex, 3);
								FindConnection(find, 0);
								FindConnection(find, 1);
								FindConnection(find, 2);
							}
						}
					}
					else
					{
						if (system.w == -1)
						{
							if (other.e == -1)
							{
								system.w = find;
								other.e = systemIndex;

								FindConnection(systemIndex, 0);
								FindConnection(systemIndex, 1);
								FindConnection(systemIndex, 2);
								FindConnection(find, 0);
								FindConnection(find, 2);
								FindConnection(find, 3);
							}
						}
					}
				}
			}

			ProgramState.recursion--;
		}

		/// <summary>
		/// Finds the nearest unconnected system in a given direction
		/// </summary>
		/// <param name="systemIndex">The index of the souce system</param>
		/// <param name="direction">The direction to look for systems. 0 = North, 1 = East, 2 = South, 3 = West</param>
		/// <returns>The index of that system</returns>
		static int FindNearestUnconnectedSystemInDirection(int systemIndex, byte direction)
		{
			System system = Cosmos.systems[systemIndex];

			int x = system.x;
			int z = system.z;

			long distance = long.MaxValue;
			int best = -1;

			// Only the first systemCount - 2 systems are candidates. A candidate must not already
			// be a neighbour and must have the slot that faces back toward the source free.
			for (int i = 0; i < Cosmos.systemCount - 2; i++)
			{
				// The direction only decides which of the candidate's slots must be free. It does
				// not limit where the candidate lies, and FindConnection picks the actual side
				// from the offsets.
				if (i != systemIndex && i != system.n && i != system.s && i != system.e && i != system.w && ((direction == 0 && Cosmos.systems[i].s == -1) || (direction == 2 && Cosmos.systems[i].n == -1) || (direction == 1 && Cosmos.systems[i].w == -1) || (direction == 3 && Cosmos.systems[i].e == -1)))
				{
					int dx = x - Cosmos.systems[i].x;
					int dz = z - Cosmos.systems[i].z;

					// The product is computed in int and then widened. The largest possible value
					// is 239² + 119² = 71282, so this does not overflow.
					long newDistance = dx * dx + dz * dz;

					if (newDistance < distance)
					{
						distance = newDistance;
						best = i;
					}
				}
			}

			return best;
		}

		/// <summary>
		/// Adds a system in the map
		/// </summary>
		/// <param name="x">The x position</param>
		/// <param name="z">The z position</param>
		static void AddSystem(int x, int z)
		{
			// systemCount doubles as the next free index, so systems must only be added through
			// here or with the same increment.
			Cosmos.systems[Cosmos.systemCount] = GenerateSystem(x, z);
			Cosmos.systemCount++;
		}

		/// <summary>
		/// Generates a new system
		/// </summary>
		/// <param name="x">The x position</param>
		/// <param name="z">The z position</param>
		/// <returns>The new <see cref="System"/> object</returns>
		static System GenerateSystem(int x, int z)
		{
			// The home system is recognised as the first one generated, while systemCount is still
			// 0.
			bool first = Cosmos.systemCount == 0;

			string name = first ? GameState.species switch
			{
				7 => "Doggus",
				8 => "Monquis",
				9 => "Rattois",
				_ => "Cattus"
			} : GenerateSystemName();

			byte type;

			if (first)
			{
				// The home system type is drawn from 9 to 15.
				type = (byte) random.Next(9, 16);
			}
			else
			{
				// With r in 0..99: under 5 gives type 3 (counted as a wormhole), under 15 gives
				// type 1, under 30 gives type 7, under 40 gives 4..6, under 60 gives 17..51, and
				// the remaining 40 give 8..15.
				int roll = AutoGenerator.random.Next(100);

				if (roll < 5)
				{
					type = 3;
					wormholeCount++;
				}
				else if (roll < 15)
				{
					type = 1;
				}
				else if (roll < 30)
				{
					type = 7;
				}
				else if (roll < 40)
				{
					type = (byte) AutoGenerator.random.Next(4, 7);
				}
				else if (roll < 60)
				{
					type = (byte) AutoGenerator.random.Next(17, 52);
				}
				else
				{
					type = (byte) AutoGenerator.random.Next(8, 16);
				}
			}

			// The system must exist before GenerateEntities runs, because entity names and station
			// presets read the system's name, type and position.
			System generated = new System(name, type, 0, x, z);
			GenerateEntities(generated, first);

			return generated;
		}

		/// <summary>
		/// Generates a System object for the R-G entity (the final boss of the game). This is public since it's also needed in Program.cs
		/// </summary>
		/// <param name="x">The X position of the system</param>
		/// <param name="z">The Z position of the system</param>
		/// <returns>The generated <see cref="System"/> object</returns>
		public static System GenerateRgSystem(int x, int z)
		{
			// The R-G system holds exactly one entity, so no other step adds bodies to it.
			System system = new System("R-G", 2, 0, x, z)
			{
				spaceColour = 1,
				entities = new Entity[1]
			};

			system.entities[0] = new Entity("R-G", 3, 2, 50, 0, 15);

			GenerateBarrenPlanetMap(system.entities[0], false, false, 5, system.entities[0].GetClearTile(), false);
			GenerateSkyMap(system.entities[0], 32);

			// This scatters 256 sky tiles of 195 at random over x 0..255 and z 0..63. Repeated
			// picks simply overwrite the same tile.
			for (int i = 0; i < 256; i++)
			{
				system.entities[0].SetSky(random.Next(0, 256), random.Next(0, 64), 195);
			}

			// Sorting and multiplying the angle by 10 mirrors what GenerateEntities does. Every
			// system therefore ends with its angles on the same scale.
			system.entities = SortEntitiesByAngle(system.entities);

			foreach (Entity entity in system.entities)
			{
				if (entity != null)
				{
					// Angles are multiples of 10 up to 350 before this, so afterwards they range
					// from 0 to 3500 in steps of 100.
					entity.angle = entity.angle * 10;
				}
			}

			return system;
		}

		/// <summary>
		/// Generates a new system name
		/// </summary>
		/// <returns>The system name</returns>
		static string GenerateSystemName()
		{
			string name;

			do
			{
				// A prefix plus one to three suffixes is rebuilt until the name is at most 12
				// characters long.
				name = ConstantAutoGeneration.SYSTEM_NAME_PREFIXES[random.Next(ConstantAutoGeneration.SYSTEM_NAME_PREFIXES.Length)];

				for (int count = random.Next(1, 4), i = 0; i < count; i++)
				{
					name += ConstantAutoGeneration.SYSTEM_NAME_SUFFIXES[random.Next(ConstantAutoGeneration.SYSTEM_NAME_SUFFIXES.Length)];
				}
			} while (name.Length > 12);

			// For as annoying as this looks, this is much faster than using a regular expression for the job
			for (int i = 97; i <= 122; i++)
			{
				name = name.Replace(((char) i).ToString() + ((char) i).ToString() + ((char) i).ToString(), ((char) i).ToString() + ((char) i).ToString());
			}

			return name;
		}

		/// <summary>
		/// Generates a new array of entities
		/// </summary>
		/// <param name="system">The system to generate for</param>
		/// <param name="first">Whether or not the system is generating for the starting system</param>
		public static void GenerateEntities(System system, bool first)
		{
			bool hasCivilisation = false;

			int rockyPlanetIndex = 0;
			int minorPlanetIndex = 0;
			int asteroidIndex = 0;

			// The flag is read once, before the loop. A flag set while this system is being filled
			// therefore applies to the next system, not this one.
			byte extra = placeExtraNextTime;

			int maxEntities = GetEntityNumberForSystem(system.type);

			// The home system needs at least six slots, because slots 0 and 1 are always taken by
			// the homeworld and the space dock.
			if (first && maxEntities < 6)
			{
				maxEntities = 6;
			}

			// A slot is reserved past maxEntities for the extra type 8 or 9 entity added at the
			// end.
			system.entities = new Entity[maxEntities + (extra == 0 ? 0 : 1)];

			// Creates the home planet of the player's species
			if (first)
			{
				rockyPlanetIndex++;

				string planetName = GameState.species switch
				{
					2 => "Beep bop",
					3 => "Vectroe",
					4 => "Lintor Prime",
					5 => "Grog α",
					6 => "Grog ß",
					7 => "Doggus Prime",
					8 => "Monquis Prime",
					9 => "Rattois Prime",
					_ => "Cattus Prime"
				};

				// The home planet's name follows the player's species. The default case covers any
				// value not listed.
				system.entities[0] = new Entity(planetName, 3, (byte) random.Next(4), 80, 0, 15);
				system.entities[0].ratingScience = 128;
				system.entities[0].ratingTourism = 50;
				system.entities[0].ratingProduction = 10;

				// The last argument is false, so the home planet is never given the desert
				// treatment.
				GenerateBarrenPlanetMap(system.entities[0], true, first, 5, system.entities[0].GetClearTile(), false);
				GeneratePlanetPetroopStation(system.entities[0], true);
				GenerateSkyMap(system.entities[0], 32);

				// Default space station for the player
				system.entities[1] = new Entity("Space Dock 1", 7, 0, 200, 1);
				system.hasStation = true;

				GenerateStationMap(system, system.entities[1], 9);
			}

			// In the home system, slots 0 and 1 are already filled, so random entities start at
			// slot 2.
			for (int entityIndex = first ? 2 : 0; entityIndex < maxEntities; entityIndex++)
			{
				string name;
				int distance;
				byte type = GetEntityForSystem(system);

				// Type 6 would be a ship. In the home system it becomes a rocky planet instead.
				if (first && type == 6)
				{
					type = 3;
				}

				// Keeps salvage yards out of the starting system
				if (first && type == 14)
				{
					type = 1;
				}

				byte subType = 0;
				bool icePlanet = false,
					desertPlanet = false;

				switch (type)
				{
					case 2:
						minorPlanetIndex++;
						minorPlanetCount++;
						name = system.name + " " + ProgramState.language.GetText("minor") + " " + minorPlanetIndex;
						distance = random.Next(40, 170);

						break;
					case 3:
						rockyPlanetIndex++;
						rockyPlanetCount++;

						// The counter is cosmos-wide, so every sixth rocky planet generated is an
						// ice planet. For example, planets 6, 12 and 18.
						icePlanet = rockyPlanetCount % 6 == 0;
						// The flag is declared outside the loop and overwritten for every rocky
						// planet. It is only passed on when the entity is type 3.
						hasCivilisation = random.Next(10) == 0;

						if (hasCivilisation)
						{
							name = LanguageUtil.GeneratePlanetName();
						}
						else
						{
							name = system.name + " " + rockyPlanetIndex;
						}

						distance = random.Next(50, 190);

						if (icePlanet)
						{
							switch (random.Next(4))
							{
								case 0:
									subType = 5;

									break;
								case 1:
									subType = 6;

									break;
								case 2:
									subType = 7;

									break;
								case 3:
									subType = 8;

									break;
							}
						}
						else
						{
							switch (random.Next(4))
							{
								case 0:
									subType = 0;

									break;
								case 1:
									subType = 1;

									break;
								case 2:
									subType = 2;

									break;
								case 3:
									subType = 3;

									break;
							}

							// Every fifth rocky planet that is not ice gets a desert subtype, its
							// base subtype plus 10. Planet 30 is a multiple of both 5 and 6, so it
							// becomes ice, not desert.
							desertPlanet = rockyPlanetCount % 5 == 0;

							if (desertPlanet)
							{
								switch (subType)
								{
									case 0:
										subType = 10;

										break;
									case 1:
										subType = 11;

										break;
									case 2:
										subType = 12;

										break;
									case 3:
										subType = 13;

										break;
								}
							}
						}

						break;
					case 4:
						rockyPlanetIndex++;
						gasPlanetCount++;
						name = system.name + " " + rockyPlanetIndex;
						distance = random.Next(50, 190);

						switch (random.Next(5))
						{
							case 0:
								subType = 0;

								break;
							case 1:
								subType = 1;

								break;
							case 2:
								subType = 2;

								break;
							case 3:
								subType = 3;

								break;
							case 4:
								subType = 4;

								break;
						}

						break;
					case 5:
						materialsCount++;
						name = LanguageUtil.GenerateMaterialName();
						distance = random.Next(50, 210);

						break;
					case 6:
						shipCount++;
						name = ShipUtil.GenerateName();
						distance = random.Next(50, 210);

						break;
					case 7:
						spaceStationCount++;
						name = LanguageUtil.GenerateStationName(system);
						distance = random.Next(90, 230);
						system.hasStation = true;

						break;
					case 12:
						cometCount++;
						name = LanguageUtil.GenerateCometName(system);
						distance = random.Next(160, 260);

						break;
					case 14:
						salvageYardCount++;
						name = LanguageUtil.GenerateSalvageYardName(system);
						distance = random.Next(40, 260);

						break;
					default:
						// Belts are lettered from 'A' (65) upward within each system. Whether the
						// name uses "asteroids" or "rocks" depends on systemCount mod 3.
						name = ProgramState.language.GetText(Cosmos.systemCount % 3 == 0 ? "asteroids" : "rocks") + " " + (char) (asteroidIndex + 65);
						asteroidIndex++;
						asteroidFieldCount++;
						distance = random.Next(50, 130);

						break;
				}

				// I am aware that these lines could be abbreviated down to 3 short lines, but I am not doing that for the sake of legibility, and additionally, if it ain't broke, don't fix it. It works just fine the way it is.
				int angle = random.Next(36) * 10;
				bool found = false;

				while (!found)
				{
					found = true;

					foreach (Entity entity in system.entities)
					{
						if (entity != null)
						{
							if (entity.angle == angle)
							{
								found = false;
								angle = random.Next(36) * 10;

								break;
							}
						}
					}
				}

				// And now this mish mash of a mess. Why could I not have just done this before? I mean seriously, what the frick?
				switch (type)
				{
					case 1:
						system.entities[entityIndex] = new Entity(name, type, subType, distance, angle, false, 0, 0, (byte) (1 + random.Next(3)));

						break;
					case 2:
					case 4:
					case 12:
						system.entities[entityIndex] = new Entity(name, type, subType, distance, angle, 0);

						break;
					case 3:
						system.entities[entityIndex] = new Entity(name, type, subType, distance, angle, random.Next(3) == 0 ? (byte) 15 : (byte) 0);

						break;
					case 6:
						// Ships are stored in GameState.ships rather than in the system, so this
						// entity slot stays null. Once 1024 ships exist, further ones are dropped,
						// but shipCount above was already raised.
						if (GameState.shipCount < 1024)
						{
							// Draws 1 to 5 map to factions 2 to 6. A draw of 0 gives the player's
							// own species.
							byte faction = random.Next(6) switch
							{
								1 => (byte) 2,
								2 => (byte) 3,
								3 => (byte) 4,
								4 => (byte) 5,
								5 => (byte) 6,
								_ => GameState.species
							};

							// The ship is placed at x = sin(angle)·distance and
							// z = -cos(angle)·0.5·distance, measured from the system's origin.
							GameState.ships[GameState.shipCount] = new Ship(ShipUtil.GenerateName(), (int) ConstantAutoGeneration.SHIP_FACTIONS[random.Next(ConstantAutoGeneration.SHIP_FACTIONS.Length)], faction, 9, system.x, system.z, (int) (Math.Sin(angle * (Math.PI / 180)) * distance), (int) (-Math.Cos(angle * (Math.PI / 180)) * 0.5 * distance), 0, 0, true);

							// Ships in the home system never keep faction 5; they are moved to
							// faction 3.
							if (first && GameState.ships[GameState.shipCount].faction == 5)
							{
								GameState.ships[GameState.shipCount].faction = 3;
							}

							GameState.shipCount++;
						}

						break;
					case 7:
						system.entities[entityIndex] = new Entity(name, type, subType, distance, angle, false, 0, 0, (byte) random.Next(11));

						break;
					case 14:
						system.entities[entityIndex] = new Entity(name, type, subType, distance, angle, false, 0, 0, 0);

						break;
					default:
						system.entities[entityIndex] = new Entity(name, type, subType, distance, angle);

						break;
				}

				// Now it gets cooler
				switch (type)
				{
					// Type 1 belts store their rock preset in varD, 1..3. GenerateRocksMap reads
					// that value back.
					case 1:
						GenerateRocksMap(system.entities[entityIndex], system.entities[entityIndex].varD);

						break;
					case 2:
						GenerateMoonMap(system.entities[entityIndex]);
						GenerateSkyMap(system.entities[entityIndex], 16);

						break;
					case 3:
						if (icePlanet)
						{
							GenerateWaterWorldPlanetMap(system.entities[entityIndex], hasCivilisation, false, 5, system.entities[entityIndex].GetClearTile());
						}
						else
						{
							GenerateBarrenPlanetMap(system.entities[entityIndex], hasCivilisation, false, 5, system.entities[entityIndex].GetClearTile(), desertPlanet);
						}

						GeneratePlanetPetroopStation(system.entities[entityIndex], false);
						GenerateSkyMap(system.entities[entityIndex], 32);

						break;
					case 7:
						GenerateStationMap(system, system.entities[entityIndex], system.entities[entityIndex].varD);

						break;
					case 14:
						GenerateSalvageYardMap(system.entities[entityIndex]);

						break;
					case 4:
						GenerateGasGiantMap(system.entities[entityIndex]);
						GenerateSkyMap(system.entities[entityIndex], 128);

						break;
					case 12:
						GenerateCometMap(system.entities[entityIndex]);
						GenerateSkyMap(system.entities[entityIndex], 4);

						break;
				}

				// This counter is cosmos-wide and is never reset in this file. Every 100th entity
				// queues a type 8 extra for the next system, and every 200th queues type 9
				// instead, which overwrites the 8.
				entityCount++;

				if (entityCount % 100 == 0)
				{
					placeExtraNextTime = 8;
				}

				if (entityCount % 200 == 0)
				{
					placeExtraNextTime = 9;
				}
			}

			switch (extra)
			{
				case 8:
					system.entities[maxEntities] = new Entity(LanguageUtil.GenerateUnknownName(), 8, 0, random.Next(50, 190), random.Next(36) * 10, true, 2, (byte) random.Next(4), 100);
					// Clearing the flag after use means each trigger adds exactly one extra
					// entity.
					placeExtraNextTime = 0;

					break;
				case 9:
					system.entities[maxEntities] = new Entity(LanguageUtil.GenerateUnknownName(), 9, 0, random.Next(50, 190), random.Next(36) * 10, false, 20, 100, (byte) (random.Next(9975) + 25));
					placeExtraNextTime = 0;

					break;
			}

			// Belts are placed before sorting, so that the new angles they get are included in the
			// order.
			PutRocksInBelts(ref system.entities);
			system.entities = SortEntitiesByAngle(system.entities);

			foreach (Entity entity in system.entities)
			{
				if (entity != null)
				{
					// Angles are scaled ×10 only after sorting. A system with angle 350 ends at
					// 3500.
					entity.angle = entity.angle * 10;
				}
			}
		}

		/// <summary>
		/// Gets the maximum number of entities that can exist in a given system type
		/// </summary>
		/// <param name="type">The type of system it is</param>
		/// <returns>A number</returns>
		static int GetEntityNumberForSystem(byte type)
		{
			// Returns the number of entities for a system type. The upper bound of Next is
			// exclusive, so types 1–7 get 0..7 (type 3 only 0..1), types 8–11 get 2..7, types
			// 17–52 get 2..11, and anything else, including home types 12–16, gets 4..11.
			switch (type)
			{
				case 1:
				case 2:
					return random.Next(0, 8);
				case 3:
					return random.Next(0, 2);
				case 4:
				case 5:
				case 6:
					return random.Next(0, 8);
				case 7:
					return random.Next(0, 8);
				case 8:
				case 9:
				case 10:
				case 11:
					return random.Next(2, 8);
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
				case 23:
				case 24:
				case 25:
				case 26:
				case 27:
				case 28:
				case 29:
				case 30:
				case 31:
				case 32:
				case 33:
				case 34:
				case 35:
				case 36:
				case 37:
				case 38:
				case 39:
				case 40:
				case 41:
				case 42:
				case 43:
				case 44:
				case 45:
				case 46:
				case 47:
				case 48:
				case 49:
				case 50:
				case 51:
				case 52:
					return random.Next(2, 12);
			}

			return random.Next(4, 12);
		}

		/// <summary>
		/// Gets the type of entity to put in a given system
		/// </summary>
		/// <param name="system">The system object</param>
		/// <returns>The type</returns>
		static byte GetEntityForSystem(System system)
		{
			// With r in 0..99: under 20 gives type 1, under 30 type 5, under 50 type 2, under 60
			// type 12, under 75 type 3, under 89 type 4, 89 gives type 14, 90–91 give type 6, and
			// the last eight give 6 if a station already exists and 7 if not.
			int roll = AutoGenerator.random.Next(100);
			byte type;

			if (roll < 20)
			{
				type = 1;
			}
			else if (roll < 30)
			{
				type = 5;
			}
			else if (roll < 50)
			{
				type = 2;
			}
			else if (roll < 60)
			{
				type = 12;
			}
			else if (roll < 75)
			{
				type = 3;
			}
			else if (roll < 89)
			{
				type = 4;
			}
			else if (roll < 90)
			{
				type = 14;
			}
			else if (roll < 92)
			{
				type = 6;
			}
			else if (system.hasStation)
			{
				type = 6;
			}
			else
			{
				type = 7;
			}

			// Disallowed types are rerolled through recursion. Type 3 systems accept only 6, 7 or
			// 14, so each try succeeds with about a 1 in 10 chance.
			switch (system.type)
			{
				case 1:
				case 2:
					if (type != 3 && type != 4 && type != 14)
					{
						return type;
					}

					return GetEntityForSystem(system);
				case 3:
					if (type != 6 && type != 7 && type != 14)
					{
						return GetEntityForSystem(system);
					}

					return type;
				case 7:
					if (type != 2 && type != 3 && type != 14)
					{
						return type;
					}

					return GetEntityForSystem(system);
				case 4:
				case 5:
				case 6:
					switch (type)
					{
						case 1:
						case 5:
						case 14:
							return type;
						default:
							return GetEntityForSystem(system);
					}
				default:
					return type;
			}
		}

		/// <summary>
		/// Neatly organises planets into belts instead of letting them scatter about
		/// </summary>
		/// <param name="entities">The entities to use for reference</param>
		static void PutRocksInBelts(ref Entity[] entities)
		{
			// The first belt keeps its own place. Every later belt is moved to the first belt's
			// distance, 15 degrees further around. For example, a start of 350 gives 5 next, since
			// 365 wraps down to 5.
			bool found = false;
			int start = 0;
			int currentDistance = 0;

			for (int i = 0; i < entities.Length; i++)
			{
				if (entities[i] != null)
				{
					if (entities[i].type == 1)
					{
						if (found)
						{
							start += 15;

							if (start > 360)
							{
								start -= 360;
							}

							entities[i].distance = currentDistance;
							entities[i].angle = start;
						}
						else
						{
							start = entities[i].angle;
							currentDistance = entities[i].distance;

							found = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sorts a collection of entities by their angle
		/// </summary>
		/// <param name="entities">The original entities</param>
		/// <returns>The sorted entities</returns>
		static Entity[] SortEntitiesByAngle(Entity[] entities)
		{
			// This is a selection sort that takes the lowest angle on each pass. It empties the
			// input array as it goes and pushes nulls to the end of the result.
			int index = 0;
			Entity[] newEntities = new Entity[entities.Length];

			for (int i = 0; i < entities.Length; i++)
			{
				int lowestIndex = -1;
				int lowestAngle = 360;

				for (int j = 0; j < entities.Length; j++)
				{
					Entity entity = entities[j];

					if (entity != null)
					{
						// The <= means that among equal angles the later index wins. Angles must
						// be below 360 for an entity to be picked up.
						if (entity.angle <= lowestAngle)
						{
							lowestIndex = j;
							lowestAngle = entity.angle;
						}
					}
				}

				if (lowestIndex > -1)
				{
					newEntities[index] = entities[lowestIndex];
					entities[lowestIndex] = null;
					index++;
				}
			}

			return newEntities;
		}

		/// <summary>
		/// Selects which rocks to place and calls other methods
		/// </summary>
		public static void GenerateRocksMap(Entity entity, byte type)
		{
			switch (type)
			{
				case 0:
					GenerateSquareRocks(entity);

					break;
				case 1:
					GenerateLargeRocks(entity);

					break;
				case 2:
					GenerateSmallRocks(entity);

					break;
				case 3:
				default:
					GenerateShardsRocks(entity);

					break;
			}
		}

		/// <summary>
		/// Generates a square rock belt
		/// </summary>
		/// <param name="entity">The entity to use</param>
		static void GenerateSquareRocks(Entity entity)
		{
			var mineralTypes = 2;

			var mineralList = new byte[mineralTypes];

			for (int i = 0; i < mineralTypes; i++)
			{
				mineralList[i] = (byte) random.Next(1, 15);
			}

			foreach (byte mineral in mineralList)
			{
				// Creates little symbols to describe a leak of natural *whatever*
				for (byte i = 0; i < 10; i++)
				{
					int seedX = random.Next(64);
					int seedZ = random.Next(32);

					for (int direction = 0; direction < 360; direction += 5)
					{
						for (int distance = 1; distance < random.Next(10); distance++)
						{
							int x = (int) (seedX + Math.Cos(direction * (Math.PI / 180)) * distance);
							int z = (int) (seedZ + Math.Sin(direction * (Math.PI / 180)) * distance);

							// Writes stay within x 0..62 and z 0..30, one short of the 64x32 map.
							if (x >= 0 && x < 63 && z >= 0 && z < 31)
							{
								int r = random.Next(250);

								if (r == 0 && random.Next(10) == 0)
								{
									entity.SetGroundRaw(x, z, 98);
									int r2 = random.Next(3);

									if (r2 == 0)
									{
										entity.SetAirRaw(x, z, 103);
									}
									else if (r2 == 1)
									{
										entity.SetAirRaw(x, z, 122);
									}
									else if (r2 == 2)
									{
										entity.SetAirRaw(x, z, 94);
									}

									if (random.Next(10) == 0)
									{
										entity.SetGround(x + 1, z, 109);
										entity.SetAir(x + 1, z, ConstantAutoGeneration.RANDOM_YARD_CONTENTS[random.Next(ConstantAutoGeneration.RANDOM_YARD_CONTENTS.Length)]);
									}
								}
								else if (r < 30)
								{
									entity.SetGroundRaw(x, z, 98);
									entity.SetAirRaw(x, z, 102);
								}
								else if (r < 50)
								{
									entity.SetGroundRaw(x, z, mineral);

									if (mineral == 1)
									{
										entity.hasLithrogen = true;
									}
								}
								else
								{
									// Tile 109 from an earlier leak is left in place, so later
									// bursts do not erase it.
									if (entity.GetGroundRaw(x, z) != 109)
									{
										entity.SetGroundRaw(x, z, 98);
									}
								}
							}
						}
					}
				}
			}

			// Checks asteroidFieldCount after the field was counted, so the 10th, 35th, 60th and
			// so on field gets a sanctuary.
			if (asteroidFieldCount % 25 == 10)
			{
				GenerateSanctuary(entity);
			}
		}

		/// <summary>
		/// Generates a large rock belt
		/// </summary>
		/// <param name="entity">The entity to use</param>
		static void GenerateLargeRocks(Entity entity)
		{
			var mineralTypes = 2;

			var mineralList = new byte[mineralTypes];

			for (int i = 0; i < mineralTypes; i++)
			{
				if (random.Next(10) == 0)
				{
					mineralList[i] = 20;
				}
				else
				{
					mineralList[i] = (byte) random.Next(1, 15);
				}
			}

			for (int i = 0; i < (1 + random.Next(3)); i++)
			{
				int x = random.Next(16, 48);
				int z = random.Next(8, 24);

				GenerateRandomFilledCircle(entity, x, z, 98);
			}

			for (int i = 0; i < (1 + random.Next(4)); i++)
			{
				int x = 32 + random.Next(32);
				int z = random.Next(16);

				GenerateRandomFilledCircle(entity, x, z, 0);
			}

			for (int i = 0; i < (1 + random.Next(4)); i++)
			{
				int x = random.Next(32);
				int z = 16 + random.Next(16);

				GenerateRandomFilledCircle(entity, x, z, 0);
			}

			for (int i = 0; i < random.Next(3); i++)
			{
				int x = random.Next(32);
				int z = random.Next(16);

				GenerateRandomFilledCircle(entity, x, z, 0);
			}

			for (int i = 0; i < random.Next(3); i++)
			{
				int x = 32 + random.Next(32);
				int z = 16 + random.Next(16);

				GenerateRandomFilledCircle(entity, x, z, 0);
			}

			for (int shardIndex = 0; shardIndex < random.Next(16); shardIndex++)
			{
				int x = random.Next(64);
				int z = random.Next(32);

				int maxRadius = random.Next(3, 12);

				for (int direction = 0; direction < 360; direction += 5)
				{
					for (int distance = 1; distance < maxRadius; distance++)
					{
						int cx = (int) (x + Math.Cos(direction * (Math.PI / 180)) * distance);
						int cz = (int) (z + 0.5 * Math.Sin(direction * (Math.PI / 180)) * distance);

						if (cx > 0 && cz > 0 && cx < 63 && cz < 31)
						{
							if (entity.GetGroundRaw(cx, cz) == 98 || entity.GetGroundRaw(cx, cz) == 99)
							{
								entity.SetAir(cx, cz, 102);
							}
						}
					}

					int ax = (int) (x + Math.Cos(direction * (Math.PI / 180)) * maxRadius);
					int az = (int) (z + 0.5 * Math.Sin(direction * (Math.PI / 180)) * maxRadius);

					if (ax > 0 && az > 0 && ax < 63 && az < 31)
					{
						if (entity.GetGroundRaw(ax, az) == 98 || entity.GetGroundRaw(ax, az) == 99)
						{
							entity.SetAirRaw(ax, az, 93);
						}
					}
				}
			}

			// Creates mineral stringers amid the asteroid belt
			for (int mineralTypeIndex = 0; mineralTypeIndex < mineralTypes; mineralTypeIndex++)
			{
				// The outer loop repeats the whole set, so each mineral is laid as 2 × 5 = 10
				// stringers of 5 steps each.
				int count = 5;

				foreach (byte mineral in mineralList)
				{
					int mineralRadius = 5;

					for (byte stringers = 0; stringers < count; stringers++)
					{
						// Seed
						int x = random.Next(64);
						int z = random.Next(32);

						int iterations = 5;
						byte dropDirection = (byte) random.Next(4);

						for (int step = 0; step < mineralRadius; step++)
						{
							switch (dropDirection)
							{
								case 0:
									z--;

									if (z < 0)
									{
										z += 32;
									}

									break;
								case 1:
									x++;

									if (x > 63)
									{
										x -= 64;
									}

									break;
								case 2:
									z++;

									if (z > 31)
									{
										z -= 32;
									}

									break;
								case 3:
									x--;

									if (x < 0)
									{
										x += 64;
									}

									break;
							}

							// Minerals only replace tile 98, so open space and other minerals stay
							// as they are.
							if (entity.GetGroundRaw(x, z) == 98)
							{
								entity.SetGroundRaw(x, z, mineral);

								if (mineral == 1)
								{
									entity.hasLithrogen = true;
								}
							}

							// After 5 steps the counter reaches zero. With a 5-step stringer, the
							// direction is therefore redrawn only at the last step.
							iterations--;

							if (iterations <= 0)
							{
								dropDirection = (byte) random.Next(4);
							}
						}
					}
				}
			}

			// Makes some leaks just for the hell of it
			for (int i = 0; i < random.Next(12); i++)
			{
				int x = random.Next(64);
				int z = random.Next(32);

				if (entity.GetGroundRaw(x, z) == 98 || entity.GetGroundRaw(x, z) == 99)
				{
					int r2 = random.Next(3);

					if (r2 == 0)
					{
						entity.SetAirRaw(x, z, 103);
					}
					else if (r2 == 1)
					{
						entity.SetAirRaw(x, z, 122);
					}
					else if (r2 == 2)
					{
						entity.SetAirRaw(x, z, 94);
					}

					if (random.Next(10) == 0)
					{
						entity.SetGround(x + 1, z, 109);
						entity.SetAir(x + 1, z, ConstantAutoGeneration.RANDOM_YARD_CONTENTS[random.Next(ConstantAutoGeneration.RANDOM_YARD_CONTENTS.Length)]);
					}
				}
			}

			if (asteroidFieldCount % 25 == 10)
			{
				GenerateSanctuary(entity);
			}
		}

		/// <summary>
		/// Generates a small rock belt
		/// </summary>
		/// <param name="entity">The entity to use</param>
		static void GenerateSmallRocks(Entity entity)
		{
			var mineralTypes = 2;

			var mineralList = new byte[mineralTypes];

			for (int i = 0; i < mineralTypes; i++)
			{
				if (random.Next(10) == 0)
				{
					mineralList[i] = 20;
				}
				else
				{
					mineralList[i] = (byte) random.Next(1, 15);
				}
			}

			for (int i = 0; i < 4 + random.Next(28); i++)
			{
				int x = random.Next(64);
				int z = random.Next(32);

				GenerateRandomFilledCircle(entity, x, z, 98, 12);
			}

			for (int i = 0; i < 4 + random.Next(28); i++)
			{
				int x = random.Next(64);
				int z = random.Next(32);

				GenerateRandomFilledCircle(entity, x, z, 0, 12);
			}

			// Creates shards jutting out of the asteroid fields
			for (int shardIndex = 0; shardIndex < random.Next(16); shardIndex++)
			{
				int x = random.Next(64);
				int z = random.Next(32);

				int maxRadius = random.Next(3, 12);

				for (int direction = 0; direction < 360; direction += 5)
				{
					for (int distance = 1; distance < maxRadius; distance++)
					{
						int cx = (int) (x + Math.Cos(direction * (Math.PI / 180)) * distance);
						int cz = (int) (z + 0.5 * Math.Sin(direction * (Math.PI / 180)) * distance);

						if (cx > 0 && cz > 0 && cx < 63 && cz < 31)
						{
							if (entity.GetGroundRaw(cx, cz) == 98 || entity.GetGroundRaw(cx, cz) == 99)
							{
								entity.SetAir(cx, cz, 102);
							}
						}
					}

					int ax = (int) (x + Math.Cos(direction * (Math.PI / 180)) * maxRadius);
					int az = (int) (z + 0.5 * Math.Sin(direction * (Math.PI / 180)) * maxRadius);

					if (ax > 0 && az > 0 && ax < 63 && az < 31)
					{
						if (entity.GetGroundRaw(ax, az) == 98 || entity.GetGroundRaw(ax, az) == 99)
						{
							entity.SetAirRaw(ax, az, 93);
						}
					}
				}
			}

			// Creates mineral stringers amid the asteroid belt
			for (int mineralTypeIndex = 0; mineralTypeIndex < mineralTypes; mineralTypeIndex++)
			{
				int count = 5;

				foreach (byte mineral in mineralList)
				{
					int mineralRadius = 5;

					for (byte stringers = 0; stringers < count; stringers++)
					{
						// Seed
						int x = random.Next(64);
						int z = random.Next(32);

						int iterations = 5;
						byte dropDirection = (byte) random.Next(4);

						for (int step = 0; step < mineralRadius; step++)
						{
							switch (dropDirection)
							{
								case 0:
									z--;

									if (z < 0)
									{
										z += 32;
									}

									break;
								case 1:
									x++;

									if (x > 63)
									{
										x -= 64;
									}

									break;
								case 2:
									z++;

									if (z > 31)
									{
										z -= 32;
									}

									break;
								case 3:
									x--;

									if (x < 0)
									{
										x += 64;
									}

									break;
							}

							if (entity.GetGroundRaw(x, z) == 98)
							{
								entity.SetGroundRaw(x, z, mineral);

								if (mineral == 1)
								{
									entity.hasLithrogen = true;
								}
							}

							iterations--;

							if (iterations <= 0)
							{
								dropDirection = (byte) random.Next(4);
							}
						}
					}
				}
			}

			// Makes some leaks just for the hell of it
			for (int i = 0; i < random.Next(12); i++)
			{
				int x = random.Next(64);
				int z = random.Next(32);

				if (entity.GetGroundRaw(x, z) == 98 || entity.GetGroundRaw(x, z) == 99)
				{
					int r2 = random.Next(3);

					if (r2 == 0)
					{
						entity.SetAirRaw(x, z, 103);
					}
					else if (r2 == 1)
					{
						entity.SetAirRaw(x, z, 122);
					}
					else if (r2 == 2)
					{
						entity.SetAirRaw(x, z, 94);
					}

					if (random.Next(10) == 0)
					{
						entity.SetGround(x + 1, z, 109);
						entity.SetAir(x + 1, z, ConstantAutoGeneration.RANDOM_YARD_CONTENTS[random.Next(ConstantAutoGeneration.RANDOM_YARD_CONTENTS.Length)]);
					}
				}
			}

			if (asteroidFieldCount % 25 == 10)
			{
				GenerateSanctuary(entity);
			}
		}

		/// <summary>
		/// Generates a rock belt with walls
		/// </summary>
		/// <param name="entity">The entity to use</param>
		static void GenerateShardsRocks(Entity entity)
		{
			int mineralTypes = 2;

			byte[] mineralList = new byte[mineralTypes];

			for (int i = 0; i < mineralTypes; i++)
			{
				if (random.Next(10) == 0)
				{
					mineralList[i] = 20;
				}
				else
				{
					mineralList[i] = (byte) random.Next(1, 15);
				}
			}

			// Creates some shards jutting out of the asteroid fields
			for (int shardIndex = 0; shardIndex < 12 + random.Next(28); shardIndex++)
			{
				int x = random.Next(64);
				int z = random.Next(32);

				GenerateRandomShard(entity, x, z, 98, 12);
			}

			for (int shardIndex = 0; shardIndex < 12 + random.Next(28); shardIndex++)
			{
				int x = random.Next(64);
				int z = random.Next(32);

				GenerateRandomShard(entity, x, z, 0, 12);
			}

			// Creates mineral stringers amid the asteroid belt
			for (int mineralTypeIndex = 0; mineralTypeIndex < mineralTypes; mineralTypeIndex++)
			{
				int count = 5;

				foreach (byte mineral in mineralList)
				{
					int mineralRadius = 5;

					for (byte stringers = 0; stringers < count; stringers++)
					{
						int x = random.Next(64);
						int z = random.Next(32);

						int iterations = 5;
						byte dropDirection = (byte) random.Next(4);

						for (int step = 0; step < mineralRadius; step++)
						{
							switch (dropDirection)
							{
								case 0:
									z--;

									if (z < 0)
									{
										z += 32;
									}

									break;
								case 1:
									x++;

									if (x > 63)
									{
										x -= 64;
									}

									break;
								case 2:
									z++;

									if (z > 31)
									{
										z -= 32;
									}

									break;
								case 3:
									x--;

									if (x < 0)
									{
										x += 64;
									}

									break;
							}

							if (entity.GetGroundRaw(x, z) == 98)
							{
								entity.SetGroundRaw(x, z, mineral);

								if (mineral == 1)
								{
									entity.hasLithrogen = true;
								}
							}

							iterations--;

							if (iterations <= 0)
							{
								dropDirection = (byte) random.Next(4);
							}
						}
					}
				}
			}

			if (asteroidFieldCount % 25 == 10)
			{
				GenerateSanctuary(entity);
			}
		}

		/// <summary>
		/// Generates a new random circle filled with a tile. This will not override planets
		/// </summary>
		static void GenerateRandomFilledCircle(Entity entity, int x, int z, byte tile)
		{
			int lx = x,
				lz = z,
				rx = 64 - x,
				rz = 32 - z,
				min = 64;

			// The radius is capped by the distance to each edge, with z counted double because
			// rows are half height. For example, x 10 and z 5 give min(10, 10, 54, 54) = 10, so
			// the radius is 9.
			if (lx < min)
			{
				min = lx;
			}

			if (lz * 2 < min)
			{
				min = lz * 2;
			}

			if (rx < min)
			{
				min = rx;
			}

			if (rz * 2 < min)
			{
				min = rz * 2;
			}

			// A centre on or beyond an edge gives no radius, so nothing is drawn.
			if (min < 1)
			{
				return;
			}

			GenerateFilledCircle(entity, min - 1, x, z, tile);
		}

		/// <summary>
		/// Generates a new random circle filled with a tile the maximum of which is equal to the max radius. This will not override anything
		/// </summary>
		static void GenerateRandomFilledCircle(Entity entity, int x, int z, byte tile, int maxRadius)
		{
			int lx = x,
				lz = z,
				rx = 64 - x,
				rz = 32 - z,
				min = 64;

			if (lx < min)
			{
				min = lx;
			}

			if (lz * 2 < min)
			{
				min = lz * 2;
			}

			if (rx < min)
			{
				min = rx;
			}

			if (rz * 2 < min)
			{
				min = rz * 2;
			}

			// Clamping to maxRadius here is the only difference from the other overload.
			if (min > maxRadius)
			{
				min = maxRadius;
			}

			if (min < 1)
			{
				return;
			}

			GenerateFilledCircle(entity, min - 1, x, z, tile);
		}

		/// <summary>
		/// Generates a new filled circle of a tile
		/// </summary>
		static void GenerateFilledCircle(Entity entity, int radius, int x, int z, byte tile)
		{
			// Rows cover half the radius, and dz is doubled in the distance, which makes a circle
			// that is twice as wide as it is tall.
			int verticalDivider = radius / 2;

			for (int gx = x - radius; gx <= x + radius; gx++)
			{
				for (int gz = z - verticalDivider; gz <= z + verticalDivider; gz++)
				{
					int dx = gx - x;
					int dz = gz - z;

					double radiusDistance = Math.Sqrt(dx * dx + dz * 2 * dz * 2);

					if (radiusDistance < radius)
					{
						entity.SetGround(gx, gz, tile);
					}
				}
			}
		}

		/// <summary>
		/// Generates a new filled circle of a tile the maximum of which is equal to the max radius. The circle will be scrunched
		/// </summary>
		static void GenerateRandomShard(Entity entity, int x, int z, byte tile, int maxRadius)
		{
			int lx = x,
				lz = z,
				rx = 64 - x,
				rz = 32 - z,
				min = 64;

			if (lx < min)
			{
				min = lx;
			}

			if (lz * 2 < min)
			{
				min = lz * 2;
			}

			if (rx < min)
			{
				min = rx;
			}

			if (rz * 2 < min)
			{
				min = rz * 2;
			}

			if (min > maxRadius)
			{
				min = maxRadius;
			}

			if (min < 1)
			{
				return;
			}

			GenerateShard(entity, min - 1, x, z, tile);
		}

		/// <summary>
		/// Generates a new filled circle of a tile. The circle will be scrunched
		/// </summary>
		static void GenerateShard(Entity entity, int radius, int x, int z, byte tile)
		{
			// A z half-height of radius/8, with dz weighted ×8, flattens the shape into a thin
			// horizontal sliver.
			int verticalDivider = radius / 8;

			for (int gx = x - radius; gx <= x + radius; gx++)
			{
				for (int gz = z - verticalDivider; gz <= z + verticalDivider; gz++)
				{
					int dx = gx - x;
					int dz = gz - z;

					double radiusDistance = Math.Sqrt(dx * dx + dz * 8 * dz * 8);

					if (radiusDistance < radius)
					{
						entity.SetGround(gx, gz, tile);
					}
				}
			}
		}

		/// <summary>
		/// Generates a sanctuary for asteroid fields
		/// </summary>
		/// <param name="entity">The entity to place the sanctuary in</param>
		static void GenerateSanctuary(Entity entity)
		{
			// The sanctuary renames the belt to the "X" letter, replacing the lettered name set in
			// GenerateEntities.
			entity.name = ProgramState.language.GetText(Cosmos.systemCount % 3 == 0 ? "asteroids" : "rocks") + " X";

			for (int i = 0; i < 5; i++)
			{
				int x, z;

				// The five centres sit in a fixed layout: one at the top middle, two in the middle
				// row and two near the bottom.
				switch (i)
				{
					case 0:
						x = 32;
						z = 8;
						break;
					case 1:
						x = 16;
						z = 16;
						break;
					case 2:
						x = 48;
						z = 16;
						break;
					case 3:
						x = 24;
						z = 24;
						break;
					default:
						x = 40;
						z = 24;
						break;
				}

				for (int direction = 0; direction < 360; direction += 5)
				{
					for (int distance = 1; distance <= 5; distance++)
					{
						int cx = (int) (x + Math.Cos(direction * (Math.PI / 180)) * distance);
						int cz = (int) (z + Math.Sin(direction * (Math.PI / 180)) * distance);

						// Makes sure it doesn't override the side of the map
						if (cx >= 0 && cx < 63 && cz >= 0 && cz < 31)
						{
							// Rings 1..3 become tile 98 and rings 4..5 are cleared to 0, with the
							// air emptied throughout. The centre is then set to 130.
							if (distance <= 3)
							{
								entity.SetGroundRaw(cx, cz, 98);
								entity.SetAirRaw(cx, cz, 0);
							}
							else
							{
								entity.SetGroundRaw(cx, cz, 0);
								entity.SetAirRaw(cx, cz, 0);
							}
						}
					}
				}

				entity.SetGroundRaw(x, z, 130);
				entity.SetAirRaw(x, z, 0);
			}
		}

		/// <summary>
		/// Generates a moon map
		/// </summary>
		/// <param name="entity">The entity to place the map in</param>
		static void GenerateMoonMap(Entity entity)
		{
			int x = 32;
			int z = 16;

			// Use this to prevent the "ground" from being *too* close to the edge
			int dy = entity.distance / 20;

			// This code simply generates the ground barriers
			for (int direction = 0; direction < 360; direction++)
			{
				for (int distance = 1; distance < 32; distance++)
				{
					int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * distance);
					int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * distance * 0.5);

					byte tile = 98;

					// It checks if it's near to the edge. If it is, then it randomises the edge a little so it doesn't look like a perfect circle
					if (z + cz < dy || z + cz > 32 - dy)
					{
						// Only the first row past the band boundary is mixed, with a 1 in 4 chance
						// of being the edge tile, so the edge does not look like a perfect circle.
						if (z + cz == dy - 1 || z + cz == 33 - dy)
						{
							tile = random.Next(4) == 0 ? (byte) 102 : (byte) 98;
						}
						else
						{
							tile = 102;
						}
					}

					entity.SetGroundRaw(x + cx, z + cz, tile);
					// The same disc is mirrored, offset by the editable width, so the two halves
					// of the wrap-around map match.
					entity.SetGroundRaw(x + entity.GetEditableWidth() - cx, z + cz, tile);
					entity.SetAirRaw(x + cx, z + cz, 0);
					entity.SetAirRaw(x + entity.GetEditableWidth() - cx, z + cz, 0);
				}
			}

			int mineralTypes = 3;

			byte[] mineralList = new byte[mineralTypes];

			for (int i = 0; i < mineralTypes; i++)
			{
				mineralList[i] = (byte) random.Next(1, 15);
			}

			int count = 5;

			foreach (byte mineral in mineralList)
			{
				int mineralRadius = 20;

				if (mineral == 1)
				{
					// Mineral 1 walks 320 steps instead of 20, and its direction holds for 16
					// steps before changing.
					mineralRadius *= 16;
				}

				for (byte stringers = 0; stringers < count; stringers++)
				{
					// Seed
					int cx = random.Next(0, 128);
					int cz = random.Next(0, 32);

					int iterations = mineral == 1 ? 16 : 1;
					byte dropDirection = (byte) random.Next(4);

					for (int step = 0; step < mineralRadius; step++)
					{
						switch (dropDirection)
						{
							case 0:
								cz--;

								if (cz < 0)
								{
									cz += 32;
								}

								break;
							case 1:
								cx++;

								// Moon maps wrap at 128 by 32, unlike belts, which wrap at 64 by
								// 32.
								if (cx > 127)
								{
									cx -= 128;
								}

								break;
							case 2:
								cz++;

								if (cz > 31)
								{
									cz -= 32;
								}

								break;
							case 3:
								cx--;

								if (cx < 0)
								{
									cx += 128;
								}

								break;
						}

						if (entity.GetGroundRaw(cx, cz) == 98)
						{
							entity.SetGroundRaw(cx, cz, mineral);

							if (mineral == 1)
							{
								entity.hasLithrogen = true;
							}
						}

						iterations--;

						if (iterations <= 0)
						{
							dropDirection = (byte) random.Next(4);
						}
					}
				}
			}

			// Creates craters on the moon
			for (int i = 0; i < random.Next(64); i++)
			{
				int seedX = random.Next(0, 128);
				int seedZ = random.Next(0, 32);
				int distanceRange = random.Next(3, 12);

				for (int direction = 0; direction < 360; direction += 5)
				{
					int cx = (int) (seedX + Math.Cos(direction * (Math.PI / 180)) * distanceRange);
					int cz = (int) (seedZ + 0.5 * Math.Sin(direction * (Math.PI / 180)) * distanceRange);

					// Only the crater rim is drawn. Each point sits at the full range in one of 72
					// directions.
					if (cx > 0 && cz > 0 && cx < 127 && cz < 31)
					{
						if (entity.GetGroundRaw(cx, cz) == 98 || entity.GetGroundRaw(cx, cz) == 99)
						{
							entity.SetAirRaw(cx, cz, 93);
						}
					}
				}
			}
		}

		/// <summary>
		/// Generates a new rocky map
		/// </summary>
		/// <param name="entity">The entity to use</param>
		/// <param name="hasCivilisation">Whether or not the place has civilisation</param>
		/// <param name="first">Whether or not the place is the first</param>
		/// <param name="mineralTypeCount">The number of mineral types in the map</param>
		/// <param name="clearTile">What the clear tile for the land is</param>
		/// <param name="desertPlanet">Whether the whole surface is covered by the edge tile</param>
		public static void GenerateBarrenPlanetMap(Entity entity, bool hasCivilisation, bool first, int mineralTypeCount, byte clearTile, bool desertPlanet)
		{
			int x = 64;
			int z = 32;

			// Use this to prevent the "ground" from being *too* close to the edge
			int dy = entity.distance / 20;

			// When the flag is set, the whole surface uses tile 102.
			bool hasBorders = desertPlanet;

			if (hasBorders)
			{
				// Setting dy to the half-height only matters together with hasBorders, which skips
				// the edge band entirely.
				dy = z;
			}

			// This is set before the city pass and may be cleared again below if that pass places
			// too little.
			entity.hasCivilisation = hasCivilisation;

			// This code simply generates the ground barriers
			for (int direction = 0; direction < 360; direction++)
			{
				for (int distance = 1; distance < 64; distance++)
				{
					int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * distance);
					int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * distance * 0.5);
					byte tile = (byte) (desertPlanet ? 102 : 99);

					if (!hasBorders)
					{
						// It checks if it's near to the edge. If it is, then it randomises the edge a little so it doesn't look like a perfect circle
						if (z + cz < dy || z + cz > 64 - dy)
						{
							if (z + cz == dy - 1 || z + cz == 65 - dy)
							{
								// This is the ragged boundary row, where 1 in 4 tiles become edge
								// tile 102.
								tile = random.Next(4) == 0 ? (byte) 102 : (byte) 99;
							}
							else
							{
								tile = 102;
							}
						}
					}

					entity.SetGroundRaw(x + cx, z + cz, tile);
					entity.SetGroundRaw(x + entity.GetEditableWidth() - cx, z + cz, tile);
					entity.SetAirRaw(x + cx, z + cz, clearTile);
					entity.SetAirRaw(x + entity.GetEditableWidth() - cx, z + cz, clearTile);

					if (!desertPlanet)
					{
						if (tile == 102)
						{
							// Places geysers (Aphotic Frontier reference)
							if (random.Next(1000) == 0)
							{
								if (random.Next(2) == 0)
								{
									entity.SetAirRaw(x + cx, z + cz, 176);
								}
								else
								{
									entity.SetAirRaw(x + entity.GetEditableWidth() - cx, z + cz, 176);
								}
							}
						}
					}
				}
			}

			// Places a ton of geysers (Aphotic Frontier reference + Godzilla King of the Monsters. Don't act like you didn't know what the title was referencing *wink*)
			if (desertPlanet)
			{
				for (int i = 0; i < 5 + random.Next(27); i++)
				{
					AddGeyser(entity, random.Next(0, 256), random.Next(0, 64));
				}
			}

			int mineralTypes = mineralTypeCount;
			byte[] mineralList = new byte[mineralTypes];

			// The home planet draws only from 101, 191 and 100. Other planets draw from 1..14, and
			// on maps whose clear tile is 15 the later checks can still override that pick, with
			// the last one to succeed winning.
			for (int i = 0; i < mineralTypes; i++)
			{
				if (first)
				{
					switch (random.Next(3))
					{
						case 0:
							mineralList[i] = 101;
							break;
						case 1:
							mineralList[i] = 191;
							break;
						case 2:
							mineralList[i] = 100;
							break;
					}
				}
				else
				{
					mineralList[i] = (byte) random.Next(1, 15);

					// Rare glowrael
					if (random.Next(10) == 0 && clearTile == 15)
					{
						mineralList[i] = 101;
					}

					// Somewhat rare rock pillars, replacing echothium
					if (random.Next(4) == 0 && clearTile == 15)
					{
						mineralList[i] = 191;
					}

					// Extremely rare glaciem
					if (random.Next(8) == 0 && clearTile == 15)
					{
						mineralList[i] = 100;
					}
				}
			}

			int count = 5;

			foreach (byte mineral in mineralList)
			{
				int mineralRadius = 30;

				switch (mineral)
				{
					case 1:
					case 101:
					case 100:
						// Minerals 1, 101 and 100 walk 480 steps instead of 30.
						mineralRadius *= 16;
						break;
				}

				for (byte stringers = 0; stringers < count; stringers++)
				{
					// Seed
					int cx = random.Next(0, 256);
					int cz = random.Next(0, 64);

					int iterations = mineral == 1 ? 16 : 1;
					byte dropDirection = (byte) random.Next(4);

					for (int step = 0; step < mineralRadius; step++)
					{
						switch (dropDirection)
						{
							case 0:
								cz--;

								if (cz < 0)
								{
									cz += 64;
								}

								break;
							case 1:
								cx++;

								if (cx > 255)
								{
									cx -= 256;
								}

								break;
							case 2:
								cz++;

								if (cz > 63)
								{
									cz -= 64;
								}

								break;
							case 3:
								cx--;

								if (cx < 0)
								{
									cx += 256;
								}

								break;
						}

						// Minerals only replace ground 99.
						if (entity.GetGroundRaw(cx, cz) == 99)
						{
							entity.SetGroundRaw(cx, cz, mineral);

							if (mineral == 1)
							{
								entity.hasLithrogen = true;
							}
						}

						iterations--;

						if (iterations <= 0)
						{
							dropDirection = (byte) random.Next(4);
						}
					}
				}
			}

			// Creates random blotches of buildings
			bool foundBuilding = false;
			bool foundArtificialSource = false;

			if (hasCivilisation)
			{
				// The home world gets exactly 30 city walks. Others get 5..34, with the bound
				// redrawn on every check.
				for (int i = 0; i < (first ? 30 : 5 + random.Next(30)); i++)
				{
					int seedX = random.Next(0, 256);
					int seedZ = random.Next(0, 64);

					byte direction = (byte) random.Next(4);

					int stepsUntilTurn = 1;

					for (int j = 0; j < 50; j++)
					{
						switch (direction)
						{
							case 0:
								seedZ--;

								if (seedZ < 0)
								{
									seedZ += 64;
								}

								break;
							case 1:
								seedX++;

								if (seedX > 255)
								{
									seedX -= 256;
								}

								break;
							case 2:
								seedZ++;

								if (seedZ > 63)
								{
									seedZ -= 64;
								}

								break;
							case 3:
								seedX--;

								if (seedX < 0)
								{
									seedX += 256;
								}

								break;
						}

						// Each 50-step walk draws only where ground is non-zero. Each spot becomes
						// 99 with air 103 (1 in 8), a yard tile (1 in 25 of the rest), or building
						// tile 192.
						if (entity.GetGroundRaw(seedX, seedZ) != 0)
						{
							if (random.Next(8) == 0)
							{
								entity.SetGroundRaw(seedX, seedZ, 99);
								entity.SetAirRaw(seedX, seedZ, 103);
								foundArtificialSource = true;
							}
							else if (random.Next(25) == 0)
							{
								entity.SetGroundRaw(seedX, seedZ, 109);
								entity.SetAirRaw(seedX, seedZ, ConstantAutoGeneration.RANDOM_YARD_CONTENTS[random.Next(ConstantAutoGeneration.RANDOM_YARD_CONTENTS.Length)]);
							}
							else
							{
								entity.SetGroundRaw(seedX, seedZ, 192);
								entity.SetAirRaw(seedX, seedZ, random.Next(2) == 0 ? (byte) 97 : clearTile);
								foundBuilding = true;
							}
						}

						// This counter turns the walk every other step.
						if (stepsUntilTurn <= 0)
						{
							direction = (byte) random.Next(4);
							stepsUntilTurn = 1;
						}
						else
						{
							stepsUntilTurn--;
						}
					}
				}
			}

			// Civilisation survives only if at least one building tile and at least one 103 source
			// were placed.
			if (!foundBuilding || !foundArtificialSource)
			{
				entity.hasCivilisation = false;
			}

			// Creates circles of pond sizes
			if (clearTile == 0)
			{
				for (int i = 0; i < random.Next(32); i++)
				{
					int seedX = random.Next(0, 256);
					int seedZ = random.Next(0, 64);

					int distanceRange = random.Next(3, 12);

					for (int direction = 0; direction < 360; direction += 5)
					{
						int cx = (int) (seedX + Math.Cos(direction * (Math.PI / 180)) * distanceRange);
						int cz = (int) (seedZ + 0.5 * Math.Sin(direction * (Math.PI / 180)) * distanceRange);

						if (cx > 0 && cz > 0 && cx < 255 && cz < 63)
						{
							if (entity.GetGroundRaw(cx, cz) == 98 || entity.GetGroundRaw(cx, cz) == 99)
							{
								entity.SetAirRaw(cx, cz, 93);
							}
						}
					}
				}
			}

			// Creates circles of trees
			if (clearTile == 15)
			{
				for (int i = 0; i < random.Next(64); i++)
				{
					int treeX = random.Next(0, 256);
					int treeZ = random.Next(0, 64);

					// Just a failsafe check, probably never happens :p
					if (treeX > 0 && treeZ > 0 && treeX < 255 && treeZ < 63)
					{
						if (entity.GetGroundRaw(treeX, treeZ) == 98 || entity.GetGroundRaw(treeX, treeZ) == 99)
						{
							entity.SetAirRaw(treeX, treeZ, random.Next(2) == 0 ? (byte) 116 : (byte) 120);
						}
					}
				}
			}

			// Creates volcanoes
			for (int i = 0; i < random.Next(3); i++)
			{
				int seedX = random.Next(0, 256);
				int seedZ = random.Next(0, 64);

				if (seedX > 0 && seedZ > 0 && seedX < 255 && seedZ < 63)
				{
					if (entity.GetGroundRaw(seedX, seedZ) == 98 || entity.GetGroundRaw(seedX, seedZ) == 99)
					{
						AddVolcano(entity, seedX, seedZ);
					}
				}
			}

			// Maps with the flag set get one more 176 tile at a random spot, but only if that spot
			// is edge tile 102.
			if (desertPlanet)
			{
				int seedX = random.Next(0, 256);
				int seedZ = random.Next(0, 64);

				if (seedX > 0 && seedZ > 0 && seedX < 255 && seedZ < 63)
				{
					if (entity.GetGroundRaw(seedX, seedZ) == 102)
					{
						entity.SetAirRaw(seedX, seedZ, 176);
					}
				}
			}
		}

		/// <summary>
		/// Generates a random lonely city in the map
		/// </summary>
		/// <param name="entity">The entity to place the city in</param>
		static void AddCity(Entity entity)
		{
			// This draws the same kind of 50-step building walk as the civilised map pass. It uses
			// the entity's own clear tile and does not touch hasCivilisation.
			int seedX = random.Next(0, 256);
			int seedZ = random.Next(0, 64);

			byte direction = (byte) random.Next(4);
			int stepsUntilTurn = 1;

			for (int i = 0; i < 50; i++)
			{
				switch (direction)
				{
					case 0:
						seedZ--;

						if (seedZ < 0)
						{
							seedZ += 64;
						}

						break;
					case 1:
						seedX++;

						if (seedX > 255)
						{
							seedX -= 256;
						}

						break;
					case 2:
						seedZ++;

						if (seedZ > 63)
						{
							seedZ -= 64;
						}

						break;
					case 3:
						seedX--;

						if (seedX < 0)
						{
							seedX += 256;
						}

						break;
				}

				if (entity.GetGroundRaw(seedX, seedZ) != 0)
				{
					if (random.Next(8) == 0)
					{
						entity.SetGroundRaw(seedX, seedZ, 99);
						entity.SetAirRaw(seedX, seedZ, 103);
					}
					else if (random.Next(25) == 0)
					{
						entity.SetGroundRaw(seedX, seedZ, 109);
						entity.SetAirRaw(seedX, seedZ, ConstantAutoGeneration.RANDOM_YARD_CONTENTS[random.Next(ConstantAutoGeneration.RANDOM_YARD_CONTENTS.Length)]);
					}
					else
					{
						entity.SetGroundRaw(seedX, seedZ, 192);
						entity.SetAirRaw(seedX, seedZ, random.Next(2) == 0 ? (byte) 97 : entity.GetClearTile());
					}
				}

				if (stepsUntilTurn <= 0)
				{
					direction = (byte) random.Next(4);
					stepsUntilTurn = 1;
				}
				else
				{
					stepsUntilTurn--;
				}
			}
		}

		/// <summary>
		/// Adds a geyser at given position
		/// </summary>
		static void AddGeyser(Entity entity, int x, int z)
		{
			int radius,
				range;

			// The number of branches, 0..9, is redrawn on every check. Each branch runs up to
			// 5..99 steps from the centre.
			for (int j = 0; j < random.Next(10); j++)
			{
				int countMax = 5 + random.Next(95);
				int seedX = x;
				int seedZ = z;

				int movementDirection = random.Next(8);
				int startDirection = movementDirection;

				for (int i = 0; i < countMax; i++)
				{
					switch (movementDirection)
					{
						case 0:
							seedZ--;

							break;
						case 1:
							seedX++;

							// This bounds check uses <= on width and depth, which is one wider
							// than the range used elsewhere in this file.
							if (seedX >= 0 && seedX <= entity.GetWidth() && seedZ >= 0 && seedZ <= entity.GetEditableDepth() && entity.GetGround(seedX, seedZ) != 0)
							{
								entity.SetGround(seedX, seedZ, 99);

								seedZ--;
							}

							break;
						case 2:
							seedX++;

							break;
						case 3:
							seedX++;

							if (seedX >= 0 && seedX <= entity.GetWidth() && seedZ >= 0 && seedZ <= entity.GetEditableDepth() && entity.GetGround(seedX, seedZ) != 0)
							{
								entity.SetGround(seedX, seedZ, 99);

								seedZ++;
							}

							break;
						case 4:
							seedZ++;

							break;
						case 5:
							seedZ++;

							if (seedX >= 0 && seedX <= entity.GetWidth() && seedZ >= 0 && seedZ <= entity.GetEditableDepth() && entity.GetGround(seedX, seedZ) != 0)
							{
								entity.SetGround(seedX, seedZ, 99);

								seedX--;
							}

							break;
						case 6:
							seedX--;

							break;
						case 7:
							seedX--;

							if (seedX >= 0 && seedX <= entity.GetWidth() && seedZ >= 0 && seedZ <= entity.GetEditableDepth() && entity.GetGround(seedX, seedZ) != 0)
							{
								entity.SetGround(seedX, seedZ, 99);

								seedZ--;
							}

							break;
					}

					// Each step has a half chance of returning to the branch's starting heading.
					// Otherwise it takes a random heading.
					if (random.Next(2) == 0)
					{
						movementDirection = startDirection;
					}
					else
					{
						movementDirection = random.Next(8);
					}

					// A branch stops at the map edge or at the first empty tile.
					if (!(seedX >= 0 && seedX <= entity.GetWidth() && seedZ >= 0 && seedZ <= entity.GetEditableDepth()) || entity.GetGround(seedX, seedZ) == 0)
					{
						break;
					}

					entity.SetGround(seedX, seedZ, 99);
				}
			}

			radius = 6;
			// The range is 2..4, and the distance is strictly below it, so the ring radii are
			// 1..3.
			range = 2 + random.Next(3);

			for (int direction = 0; direction < 360; direction++)
			{
				for (int distance = 1; distance < range; distance++)
				{
					int nd = distance;

					if (nd > radius)
					{
						nd -= radiusVariance[direction];
					}

					int sx = x + (int) (Math.Cos(direction * (Math.PI / 180)) * nd);
					int sz = z + (int) (Math.Sin(direction * (Math.PI / 180)) * nd);

					if (entity.GetGround(sx, sz) != 0)
					{
						// The centre is left for the marker 234 that is placed below.
						if (sx != x || sz != z)
						{
							entity.SetGround(sx, sz, 1);

							if (nd == range - 1)
							{
								entity.SetAir(sx, sz, 93);
							}
						}
					}
				}
			}

			if (entity.GetGround(x, z) != 0)
			{
				entity.SetGround(x, z, 234);
			}
		}

		/// <summary>
		/// Adds a volcano at given position
		/// </summary>
		static void AddVolcano(Entity entity, int x, int z)
		{
			int radius = 6;
			// The range is 1..6, so the lava rings have radius 0..5. A range of 1 draws nothing.
			int range = 1 + random.Next(6);

			for (int direction = 0; direction < 360; direction++)
			{
				for (int distance = 1; distance < range; distance++)
				{
					int nd = distance;

					// This gives it a variation on the width of the lava pool from directions darn near the origin
					if (nd > radius)
					{
						nd -= radiusVariance[direction];
					}

					int sx = x + (int) (Math.Cos(direction * (Math.PI / 180)) * nd);
					int sz = z + (int) (Math.Sin(direction * (Math.PI / 180)) * nd);

					if (entity.GetGround(sx, sz) != 0)
					{
						entity.SetGround(sx, sz, 20);

						if (nd == range - 1)
						{
							entity.SetAir(sx, sz, 93);
						}
					}
				}
			}
		}

		/// <summary>
		/// Generates a new water world map
		/// </summary>
		/// <param name="entity">The entity to use</param>
		/// <param name="hasCivilisation">Whether it has civilisation or not</param>
		/// <param name="first">Whether it's the first</param>
		/// <param name="mineralTypeCount">The number of mineral types</param>
		/// <param name="clearTile">What the clear tile is</param>
		public static void GenerateWaterWorldPlanetMap(Entity entity, bool hasCivilisation, bool first, int mineralTypeCount, byte clearTile)
		{
			int x = 64;
			int z = 32;

			// Use this to prevent the "ground" from being *too* close to the edge
			int dy = entity.distance / 20;

			// Water worlds are always flagged as having lithrogen, whatever minerals they actually
			// receive.
			entity.hasLithrogen = true;
			entity.hasCivilisation = hasCivilisation;

			// This code simply generates the ground barriers
			for (int direction = 0; direction < 360; direction++)
			{
				for (int distance = 1; distance < 64; distance++)
				{
					int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * distance);
					int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * distance * 0.5);

					// Water worlds start from ground 1 instead of 99. Islands then raise land over
					// it.
					byte tile = 1;

					// It checks if it's near to the edge. If it is, then it randomises the edge a little so it doesn't look like a perfect circle
					if (z + cz < dy || z + cz > 64 - dy)
					{
						if (z + cz == dy - 1 || z + cz == 65 - dy)
						{
							tile = random.Next(4) == 0 ? (byte) 102 : (byte) 1;
						}
						else
						{
							tile = 102;
						}
					}

					entity.SetGroundRaw(x + cx, z + cz, tile);
					entity.SetGroundRaw(x + entity.GetEditableWidth() - cx, z + cz, tile);
					entity.SetAirRaw(x + cx, z + cz, clearTile);
					entity.SetAirRaw(x + entity.GetEditableWidth() - cx, z + cz, clearTile);
				}
			}

			// Creates islands that then become land masses
			for (int islandIndex = 0; islandIndex < 5 + random.Next(35); islandIndex++)
			{
				int range = 2 + random.Next(8);

				int centerX = random.Next(0, 256);
				int centerZ = random.Next(0, 64);

				for (int i = 0; i < random.Next(30); i++)
				{
					centerX += (int) (Math.Sin(random.Next(360) * (Math.PI / 180)) * range);
					centerZ += (int) (-Math.Cos(random.Next(360) * (Math.PI / 180)) * range * 0.5);

					for (int direction = 0; direction < 360; direction++)
					{
						for (int distance = 1; distance < range; distance++)
						{
							int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * distance);
							int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * distance * 0.5);

							byte tile = entity.GetGround(centerX + cx, centerZ + cz);

							if (tile != 0)
							{
								// The outer two rings turn water into 99. Rings 2..3 further in,
								// and the core, turn into the 191, 100 or 101 land types, but only
								// when the clear tile is 15.
								if (distance >= range - 2)
								{
									if (tile == 1)
									{
										entity.SetGround(centerX + cx, centerZ + cz, 99);
									}
								}
								else if (distance >= range - 4)
								{
									if (clearTile == 15)
									{
										if (tile == 1 || tile == 99)
										{
											entity.SetGround(centerX + cx, centerZ + cz, random.Next(4) == 0 ? (byte) 191 : (byte) 100);
										}
									}
								}
								else
								{
									if (clearTile == 15)
									{
										if (tile == 1 || tile == 99 || tile == 191 || tile == 100)
										{
											entity.SetGround(centerX + cx, centerZ + cz, random.Next(3) == 0 ? (byte) 99 : (byte) 101);
										}
									}
								}
							}
						}
					}
				}
			}

			int mineralTypes = mineralTypeCount;
			byte[] mineralList = new byte[mineralTypes];

			for (int i = 0; i < mineralTypes; i++)
			{
				if (first)
				{
					switch (random.Next(3))
					{
						case 0:
							mineralList[i] = 101;
							break;
						case 1:
							mineralList[i] = 191;
							break;
						case 2:
							mineralList[i] = 100;
							break;
					}
				}
				else
				{
					mineralList[i] = (byte) random.Next(1, 15);

					if (random.Next(10) == 0 && clearTile == 15)
					{
						mineralList[i] = 101;
					}

					if (random.Next(4) == 0 && clearTile == 15)
					{
						mineralList[i] = 191;
					}

					if (random.Next(8) == 0 && clearTile == 15)
					{
						mineralList[i] = 100;
					}
				}
			}

			// Water worlds lay 25 stringers per mineral instead of 5.
			int count = 25;

			foreach (byte mineral in mineralList)
			{
				int mineralRadius = 30;

				switch (mineral)
				{
					case 1:
					case 101:
					case 100:
						mineralRadius *= 16;
						break;
				}

				for (byte stringers = 0; stringers < count; stringers++)
				{
					int cx = random.Next(0, 256);
					int cz = random.Next(0, 64);

					int iterations = mineral == 1 ? 16 : 1;
					byte dropDirection = (byte) random.Next(4);

					for (int step = 0; step < mineralRadius; step++)
					{
						switch (dropDirection)
						{
							case 0:
								cz--;

								if (cz < 0)
								{
									cz += 64;
								}

								break;
							case 1:
								cx++;

								if (cx > 255)
								{
									cx -= 256;
								}

								break;
							case 2:
								cz++;

								if (cz > 63)
								{
									cz -= 64;
								}

								break;
							case 3:
								cx--;

								if (cx < 0)
								{
									cx += 256;
								}

								break;
						}

						byte groundTile = entity.GetGroundRaw(cx, cz);

						// Minerals only land on the island land types, never on water tile 1.
						if (groundTile == 99 || groundTile == 100 || groundTile == 101 || groundTile == 191)
						{
							entity.SetGroundRaw(cx, cz, mineral);
						}

						iterations--;

						if (iterations <= 0)
						{
							dropDirection = (byte) random.Next(4);
						}
					}
				}
			}

			// Creates random blotches of buildings
			if (hasCivilisation)
			{
				for (int i = 0; i < (first ? 30 : 5 + random.Next(30)); i++)
				{
					int seedX = random.Next(0, 256);
					int seedZ = random.Next(0, 64);
					byte direction = (byte) random.Next(4);

					for (int j = 0; j < 50; j++)
					{
						switch (direction)
						{
							case 0:
								seedZ--;

								if (seedZ < 0)
								{
									seedZ += 64;
								}

								break;
							case 1:
								seedX++;

								if (seedX > 255)
								{
									seedX -= 256;
								}

								break;
							case 2:
								seedZ++;

								if (seedZ > 63)
								{
									seedZ -= 64;
								}

								break;
							case 3:
								seedX--;

								if (seedX < 0)
								{
									seedX += 256;
								}

								break;
						}

						// City walks skip both empty space and water.
						if (entity.GetGroundRaw(seedX, seedZ) != 0 && entity.GetGroundRaw(seedX, seedZ) != 1)
						{
							if (random.Next(8) == 0)
							{
								entity.SetGroundRaw(seedX, seedZ, 99);
								entity.SetAirRaw(seedX, seedZ, 103);
							}
							else
							{
								entity.SetGroundRaw(seedX, seedZ, 192);
								entity.SetAirRaw(seedX, seedZ, clearTile);
							}
						}

						// Here the direction changes on every step, so these blotches come out
						// tighter than the walks on barren planets.
						direction = (byte) random.Next(4);
					}
				}
			}

			// Creates circles of trees
			if (clearTile == 15)
			{
				for (int i = 0; i < random.Next(64); i++)
				{
					int treeX = random.Next(0, 256);
					int treeZ = random.Next(0, 64);

					// Just a failsafe check, probably never happens
					if (treeX > 0 && treeZ > 0 && treeX < 255 && treeZ < 63)
					{
						if (entity.GetGroundRaw(treeX, treeZ) == 98 || entity.GetGroundRaw(treeX, treeZ) == 99)
						{
							entity.SetAirRaw(treeX, treeZ, random.Next(2) == 0 ? (byte) 116 : (byte) 120);
						}
					}
				}
			}
		}

		/// <summary>
		/// Generates a sky map
		/// </summary>
		/// <param name="entity">The entity to use</param>
		/// <param name="seeds">The seeds</param>
		public static void GenerateSkyMap(Entity entity, int seeds)
		{
			// Sky walks take 32 steps each, and every step wraps around the width and depth. Steps
			// to the right and to the left each have a 10 in 20 and 8 in 20 chance, which skews
			// the drift to the right.
			int width = entity.GetWidth();
			int depth = entity.GetEditableDepth();

			for (int i = 0; i < seeds; i++)
			{
				int seedX = random.Next(0, width);
				int seedZ = random.Next(0, depth);

				for (int j = 0; j < 32; j++)
				{
					int dir = random.Next(0, 20);

					if (dir < 10)
					{
						seedX += 1;
					}

					if (dir == 10)
					{
						seedZ += 1;
					}

					if (dir == 11)
					{
						seedZ -= 1;
					}

					if (dir > 11)
					{
						seedX -= 1;
					}

					if (seedX > width - 1)
					{
						seedX -= width;
					}

					if (seedX < 0)
					{
						seedX += width;
					}

					if (seedZ > depth - 1)
					{
						seedZ -= depth;
					}

					if (seedZ < 0)
					{
						seedZ += depth;
					}

					entity.SetSkyRaw(seedX, seedZ, 197);
				}
			}
		}

		/// <summary>
		/// Generates a small petroop station on a planet
		/// </summary>
		/// <param name="entity">The entity to place the planet in</param>
		/// <param name="first">Whether it's the first generated or not</param>
		public static void GeneratePlanetPetroopStation(Entity entity, bool first)
		{
			// Randomised
			if (random.Next(10) == 0 | first)
			{
				// Each case stamps the front at one quarter of the map and the back on the
				// mirrored half. For example, x 124 is paired with x 132.
				switch (random.Next(4))
				{
					case 0:
						GeneratePetroopStation(entity, 124, 4);
						GeneratePetroopStationBack(entity, 132, 4);

						break;
					case 1:
						GeneratePetroopStation(entity, 4, 4);
						GeneratePetroopStationBack(entity, 252, 4);

						break;
					case 2:
						GeneratePetroopStation(entity, 124, 60);
						GeneratePetroopStationBack(entity, 132, 60);

						break;
					case 3:
						GeneratePetroopStation(entity, 4, 60);
						GeneratePetroopStationBack(entity, 252, 60);

						break;
				}

				// A station sets exactly one of the three ratings to 128, overriding what the home
				// planet set before.
				switch (random.Next(3))
				{
					case 0:
						entity.ratingScience = 128;
						break;
					case 1:
						entity.ratingTourism = 128;
						break;
					case 2:
						entity.ratingProduction = 128;
						break;
				}
			}
		}

		/// <summary>
		/// Generates a small Petroop station on a planet
		/// </summary>
		/// <param name="entity">The entity to place the planet in</param>
		static void GeneratePetroopStation(Entity entity, short x, short z)
		{
			// Cosmetics
			for (int i = x - 2; i <= x + 2; i++)
			{
				for (int j = z - 2; j <= z + 2; j++)
				{
					entity.SetGroundRaw(i, j, 134);
				}
			}

			// This is to make it octagonal
			entity.SetGroundRaw(x - 2, z - 2, 0);
			entity.SetGroundRaw(x + 2, z - 2, 0);
			entity.SetGroundRaw(x - 2, z + 2, 0);
			entity.SetGroundRaw(x + 2, z + 2, 0);

			// Gameplay
			entity.SetAirRaw(x - 1, z - 1, 121);
			entity.SetAirRaw(x - 1, z, 95);
			entity.SetAirRaw(x, z, 95);
			entity.SetAirRaw(x + 1, z, 95);
			entity.SetAirRaw(x + 1, z + 1, 126);
			entity.SetAirRaw(x - 1, z + 1, 126);
		}

		/// <summary>
		/// Generates the other side to a small Petroop station on a planet
		/// </summary>
		/// <param name="entity">The entity to place the planet in</param>
		static void GeneratePetroopStationBack(Entity entity, short x, short z)
		{
			// Cosmetics
			for (int i = x - 2; i <= x + 2; i++)
			{
				for (int j = z - 2; j <= z + 2; j++)
				{
					entity.SetGroundRaw(i, j, 134);
				}
			}

			// This is to make it octagonal
			entity.SetGroundRaw(x - 2, z - 2, 0);
			entity.SetGroundRaw(x + 2, z - 2, 0);
			entity.SetGroundRaw(x - 2, z + 2, 0);
			entity.SetGroundRaw(x + 2, z + 2, 0);
		}

		/// <summary>
		/// Generates a gas giant map
		/// </summary>
		/// <param name="entity">The Entity object for the gas giant</param>
		static void GenerateGasGiantMap(Entity entity)
		{
			int mineralTypes = 3;

			byte[] mineralList = new byte[mineralTypes];

			for (int i = 0; i < mineralTypes; i++)
			{
				if (random.Next(4) == 0)
				{
					mineralList[i] = (byte) random.Next(1, 15);
				}
				else
				{
					switch (random.Next(4))
					{
						case 0:
							mineralList[i] = 11;
							break;
						case 1:
							mineralList[i] = 15;
							break;
						case 2:
							mineralList[i] = 16;
							break;
						case 3:
							mineralList[i] = 17;
							break;
					}
				}
			}

			int stringerCount = 16;
			int stringerLength = 10;
			float start = 63;
			int angle = 0;
			// The first material is chosen once here and then re-chosen only every 51 rings.
			byte chosenMaterial = mineralList[random.Next(mineralList.Length)];
			int sinceChange = 0;

			// The spiral runs 62 rings, radius 63 down to 2. Each ring turns 20 degrees further
			// and draws 16 stringers on a random half of the rings.
			while (start > 1)
			{
				int seedZ = (int) (32 + Math.Sin(angle * (Math.PI / 180)) * start * 0.5);

				if (random.Next(2) == 0)
				{
					for (byte stringers = 0; stringers < stringerCount; stringers++)
					{
						int cx = (int) (64 + Math.Cos(angle * (Math.PI / 180)) * start);
						int cz = seedZ;
						byte dropDirection = (byte) random.Next(4);

						for (byte step = 0; step < stringerLength; step++)
						{
							switch (dropDirection)
							{
								case 0:
									cz--;

									if (cz < 0)
									{
										cz += 64;
									}

									break;
								case 1:
									cx++;

									if (cx > 127)
									{
										cx -= 128;
									}

									break;
								case 2:
									cz++;

									if (cz > 63)
									{
										cz -= 64;
									}

									break;
								case 3:
									cx--;

									if (cx < 0)
									{
										cx += 128;
									}

									break;
							}

							int r = random.Next(160);

							if (r < 20)
							{
								entity.SetGroundRaw(cx, cz, 98);
								entity.SetAirRaw(cx, cz, 102);
							}
							else if (r < 60)
							{
								entity.SetGroundRaw(cx, cz, chosenMaterial);

								if (chosenMaterial == 1)
								{
									entity.hasLithrogen = true;
								}
							}
							else
							{
								entity.SetGroundRaw(cx, cz, 98);
							}

							dropDirection = (byte) random.Next(4);
						}
					}
				}

				if (sinceChange > 50)
				{
					chosenMaterial = mineralList[random.Next(mineralList.Length)];
					sinceChange = 0;
				}

				sinceChange++;

				angle += 20;
				start--;
			}

			// Sky tiles 194 are sprinkled only over the first 64 columns, and only where the
			// ground is 98 or 99 and the air is 0, 15 or 239.
			for (int i = 0; i < 64; i++)
			{
				for (int j = 0; j < 64; j++)
				{
					if (random.Next(200) == 0)
					{
						byte ground = entity.GetGroundRaw(i, j);
						byte air = entity.GetAirRaw(i, j);

						if ((ground == 98 || ground == 99) && (air == 0 || air == 15 || air == 239))
						{
							entity.SetSky(i, j, 194);
						}
					}
				}
			}
		}

		/// <summary>
		/// Generates the map for a given space station using type as the preset designator
		/// </summary>
		/// <param name="system">The system the station is in</param>
		/// <param name="entity">The entity to use</param>
		/// <param name="type">The type of preset to use</param>
		public static void GenerateStationMap(System system, Entity entity, byte type)
		{
			int centreX = 16;
			int centreZ = 8;

			switch (type)
			{
				case 0:
					GenerateStation2001(entity, centreX, centreZ);

					break;
				case 1:
					GenerateStationDeathStar(entity, centreX, centreZ);

					break;
				case 2:
					GenerateStationDs9(entity, centreX, centreZ);

					break;
				case 3:
					GenerateStationArgusArray(entity, centreX, centreZ);

					break;
				case 4:
					GenerateStationEarthSpacedock(entity, centreX);

					break;
				case 5:
					GenerateStationIss(entity, centreZ);

					break;
				case 6:
					GenerateStationBorgHub(entity, centreX, centreZ);

					break;
				case 7:
					GenerateStationSquareBoi(entity, centreX, centreZ);

					break;
				case 8:
					GenerateStationHexagon(entity, centreX, centreZ);

					break;
				case 9:
					GenerateStationRing(entity, centreX, centreZ);

					break;
				case 10:
					GenerateStationPendant(entity, centreX, centreZ);

					break;
			}

			// On pirate stations, 1 in 10 tiles in the 16x16 corner are opened up, leaving 104
			// tiles alone. At most two air tiles 232 are placed afterwards.
			if (IsPirateStation(system, entity))
			{
				for (int i = 0; i < 16; i++)
				{
					for (int j = 0; j < 16; j++)
					{
						if (random.Next(10) == 0 && entity.GetGroundRaw(i, j) != 104)
						{
							entity.SetGroundRaw(i, j, 0);
						}
					}
				}

				int nestsPlaced = 0;

				for (int i = 0; i < 64; i++)
				{
					if (random.Next(16) == 0)
					{
						int x = random.Next(16);
						int z = random.Next(16);

						if ((entity.GetGroundRaw(x, z) == 134 || entity.GetGroundRaw(x, z) == 130 || entity.GetGroundRaw(x, z) == 110) && entity.GetAirRaw(x, z) == 0)
						{
							entity.SetAirRaw(x, z, 232);
							nestsPlaced++;
						}
					}

					if (nestsPlaced >= 2)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Checks to see if a given space station should be counted as a pirate station
		/// </summary>
		/// <param name="system">The system to check, which has to lie outside the central area</param>
		/// <param name="entity">The entity to use</param>
		/// <returns>True or false</returns>
		static bool IsPirateStation(System system, Entity entity)
		{
			if (entity == null)
			{
				return false;
			}

			// A station counts as pirate only outside the central 101x101 box and only in system
			// types 1, 3, 7 or 17.
			return entity.type == 7 && (system.x > 50 || system.x < -50 || system.z > 50 || system.z < -50) && (system.type == 1 || system.type == 3 || system.type == 7 || system.type == 17);
		}

		/// <summary>
		/// Generates a new station replica of the 2001: A Space Odyssey space station
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStation2001(Entity entity, int centreX, int centreZ)
		{
			// Core rim
			for (int direction = 0; direction < 360; direction++)
			{
				for (int distance = 10; distance < 14; distance++)
				{
					int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * distance);
					int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * distance * 0.5);
					entity.SetGroundRaw(centreX + cx, centreZ + cz, 134);
				}
			}

			// World's saddest cross
			for (int i = 1; i < 31; i++)
			{
				entity.SetGroundRaw(i, centreZ, 134);
			}

			for (int i = 1; i < 15; i++)
			{
				entity.SetGroundRaw(centreX, i, 134);
			}

			// Platting used to hold the arms up
			for (int direction = 0; direction < 360; direction++)
			{
				int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * 12d);
				int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * 12d * 0.5);
				entity.SetGroundRaw(centreX + cx, centreZ + cz, cx % 3 == 0 && cz % 3 == 0 ? (byte) 139 : (byte) 134);
			}

			// These tiles at the ends of the cross arms are set last so they overwrite the rim and
			// cross.
			entity.SetGroundRaw(1, centreZ, 104);
			entity.SetGroundRaw(entity.GetWidth() - 1, centreZ, 104);
			entity.SetGroundRaw(centreX, 1, 104);
			entity.SetGroundRaw(centreX, 15, 104);
		}

		/// <summary>
		/// Generates a new station replica of the Death Star from Star Wars
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStationDeathStar(Entity entity, int centreX, int centreZ)
		{
			// Core rim
			for (int direction = 0; direction < 360; direction += 2)
			{
				for (int distance = 1; distance < 16; distance++)
				{
					int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * distance);
					int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * distance * 0.5);
					entity.SetGroundRaw(centreX + cx, centreZ + cz, 134);
				}
			}

			// Superlaser
			for (int direction = 0; direction < 360; direction += 2)
			{
				for (int distance = 1; distance < 16; distance++)
				{
					int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * distance);
					int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * distance * 0.5);

					if (cz % 4 == 0 && cz % 2 == 0 && cx % 3 == 0 && distance < 15)
					{
						entity.SetGroundRaw(centreX + cx, centreZ + cz, 139);
					}
				}
			}

			for (int i = 0; i < 32; i++)
			{
				entity.SetGroundRaw(i, centreZ, 130);
			}

			int size = 5;
			int sizeHalf = size / 2;

			for (int direction = 0; direction < 360; direction += 5)
			{
				for (int distance = 1; distance < size; distance++)
				{
					int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * distance);
					int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * distance * 0.5);

					entity.SetGroundRaw(centreX + size + cx, centreZ - sizeHalf + cz, 130);
				}
			}

			entity.SetGroundRaw(centreX + size, centreZ - sizeHalf, 134);

			// The left end is cleared for three tiles before 104 is placed at x 3, and the right
			// end is cleared for two before 104 is placed at x 29.
			entity.SetGroundRaw(0, centreZ, 0);
			entity.SetGroundRaw(1, centreZ, 0);
			entity.SetGroundRaw(2, centreZ, 0);
			entity.SetGroundRaw(3, centreZ, 104);
			entity.SetGroundRaw(31, centreZ, 0);
			entity.SetGroundRaw(30, centreZ, 0);
			entity.SetGroundRaw(29, centreZ, 104);
		}

		/// <summary>
		/// Generates a new station replica of the Deep Space 9 Space Station
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStationDs9(Entity entity, int centreX, int centreZ)
		{
			int width = 2;
			int northPad = width;
			int southPad = 16 - width;

			int radius = 15;

			for (int i = 1; i < 32; i++)
			{
				entity.SetGroundRaw(i, centreZ, 134);
			}

			for (int direction = 0; direction < 360; direction += 5)
			{
				int cx = centreX + (int) (Math.Sin(direction * (Math.PI / 180)) * radius);
				int cz = centreZ + (int) (-Math.Cos(direction * (Math.PI / 180)) * radius * 0.5);

				if (cz > northPad && cz < southPad)
				{
					entity.SetGroundRaw(cx, cz, 130);
				}
			}

			for (int direction = 0; direction < 360; direction += 5)
			{
				int cx = centreX + (int) (Math.Sin(direction * (Math.PI / 180)) * radius * 0.5);
				int cz = centreZ + (int) (-Math.Cos(direction * (Math.PI / 180)) * radius * 0.5);

				if (cz > northPad && cz < southPad)
				{
					entity.SetGroundRaw(cx, cz, 130);
				}
			}

			entity.SetGroundRaw(northPad * 4, northPad, 104);
			entity.SetGroundRaw(northPad * 4 - 1, northPad + 1, 126);
			entity.SetGroundRaw(entity.GetWidth() - northPad * 4, northPad, 104);
			entity.SetGroundRaw(entity.GetWidth() + 1 - northPad * 4, northPad + 1, 126);
			entity.SetGroundRaw(northPad * 4, southPad, 104);
			entity.SetGroundRaw(entity.GetWidth() - northPad * 4, southPad, 104);
		}

		/// <summary>
		/// Generates a new station replica of the Argus Array
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStationArgusArray(Entity entity, int centreX, int centreZ)
		{
			for (int i = 0; i < 32; i++)
			{
				entity.SetGroundRaw(i, centreZ, 134);
			}

			for (int i = 0; i < 32; i++)
			{
				entity.SetGroundRaw(i, centreZ - 4, i % 4 == 2 ? (byte) 110 : (byte) 0);
				entity.SetGroundRaw(i, centreZ - 3, i % 4 != 0 ? (byte) 110 : (byte) 0);
				entity.SetGroundRaw(i, centreZ - 2, i % 4 != 0 ? (byte) 110 : (byte) 0);
				entity.SetGroundRaw(i, centreZ - 1, i % 4 == 2 ? (byte) 110 : (byte) 0);
			}

			for (int i = 3; i < 31; i++)
			{
				entity.SetGroundRaw(i, centreZ, i % 4 == 0 ? (byte) 110 : (byte) 134);

				entity.SetGroundRaw(i, centreZ + 1, i % 4 != 2 ? (byte) 110 : (byte) 0);
				entity.SetGroundRaw(i, centreZ + 2, i % 4 != 2 ? (byte) 110 : (byte) 0);

				entity.SetGroundRaw(i, centreZ + 3, i % 4 == 0 ? (byte) 110 : (byte) 0);
			}

			entity.SetGroundRaw(0, centreZ, 104);
			entity.SetGroundRaw(31, centreZ, 104);
		}

		/// <summary>
		/// Generates a new station replica of the Earth Spacedock
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		static void GenerateStationEarthSpacedock(Entity entity, int centreX)
		{
			for (int i = 0; i < 16; i++)
			{
				int radius;

				switch (i)
				{
					case 0:
					case 1:
						radius = 0;
						break;
					case 2:
						radius = 8;
						break;
					case 3:
						radius = 10;
						break;
					case 4:
						radius = 12;
						break;
					case 7:
						radius = 3;
						break;
					case 8:
						radius = 4;
						break;
					case 9:
						radius = 5;
						break;
					case 15:
						radius = 1;
						break;
					default:
						radius = 2;
						break;
				}

				for (int j = centreX - radius; j <= centreX + radius; j++)
				{
					entity.SetGroundRaw(j, i, (i == 3 && j % 2 == 0) || (i == 8 && j % 2 == 0) ? (byte)139 : (byte) 134);
				}

				// These three tiles are redrawn on every pass of the row loop. The final pass
				// leaves them as set here.
				entity.SetGroundRaw(centreX - 10, 3, 104);
				entity.SetGroundRaw(centreX, 3, 126);
				entity.SetGroundRaw(centreX + 10, 3, 104);
			}
		}

		/// <summary>
		/// Generates a new station replica of the ISS Space Station
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStationIss(Entity entity, int centreZ)
		{
			for (int i = 2; i < 31; i++)
			{
				int radius;

				switch (i)
				{
					case 2:
					case 30:
						radius = 2;
						break;
					case 4:
					case 5:
					case 17:
					case 24:
					case 25:
					case 26:
					case 27:
					case 28:
						radius = 1;
						break;
					case 7:
					case 8:
					case 9:
					case 10:
					case 11:
					case 15:
					case 20:
						radius = 2;
						break;
					case 13:
					case 22:
						radius = 6;
						break;
					default:
						radius = 0;
						break;
				}

				for (int j = centreZ - radius; j <= centreZ + radius; j++)
				{
					if (j == centreZ)
					{
						entity.SetGroundRaw(i, j, i % 2 == 0 ? (byte)139 : (byte) 134);
					}
					else
					{
						entity.SetGroundRaw(i, j, i switch
						{
							13 => (byte)110,
							22 => (byte)110,
							_ =>  (byte)134
						});
					}
				}

				// These are written after each column, so they survive later columns, including
				// the last, 30.
				entity.SetGroundRaw(2, centreZ, 104);
				entity.SetGroundRaw(30, centreZ, 104);
			}
		}

		/// <summary>
		/// Generates a new station replica of The Borg Hub
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStationBorgHub(Entity entity, int centreX, int centreZ)
		{
			// Big X
			for (int i = 2; i < 30; i++)
			{
				entity.SetGroundRaw(i, centreZ, 134);
			}

			for (int i = 2; i < 14; i++)
			{
				entity.SetGroundRaw(centreX, i, 134);
			}

			for (int i = 6; i < 26; i++)
			{
				entity.SetGroundRaw(i, i / 2, 134);
				entity.SetGroundRaw(i, 16 - i / 2, 134);
			}

			for (int i = 0; i < 10; i++)
			{
				// Each of the ten blobs uses the same six-tile pattern at a random spot. Its reach
				// of -1..+2 stays on the 2..width-2 and 2..13 range.
				int seedX = random.Next(2, entity.GetWidth() - 2);
				int seedZ = random.Next(2, 14);

				entity.SetGroundRaw(seedX, seedZ - 1, 130);
				entity.SetGroundRaw(seedX - 1, seedZ, 130);
				entity.SetGroundRaw(seedX - 1, seedZ + 1, 130);
				entity.SetGroundRaw(seedX + 1, seedZ, 130);
				entity.SetGroundRaw(seedX + 1, seedZ + 1, 130);
				entity.SetGroundRaw(seedX, seedZ + 2, 130);
			}

			entity.SetGroundRaw(centreX, centreZ, 104);
		}

		/// <summary>
		/// Generates a new station replica of the Square Boi space station
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStationSquareBoi(Entity entity, int centreX, int centreZ)
		{
			for (int i = 0; i < 15; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					entity.SetGroundRaw(8 + i, 4 + j, 134);
				}
			}

			for (int i = 0; i < 15; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					if (i > 0 && i < 14 && j > 0 && j < 6)
					{
						entity.SetGroundRaw(i, j, 134);
						entity.SetGroundRaw(16 + i, j, 134);
						entity.SetGroundRaw(i, 8 + j, 134);
						entity.SetGroundRaw(16 + i, 8 + j, 134);
					}
					else
					{
						entity.SetGroundRaw(i, j, 130);
						entity.SetGroundRaw(16 + i, j, 130);
						entity.SetGroundRaw(i, 8 + j, 130);
						entity.SetGroundRaw(16 + i, 8 + j, 130);
					}
				}
			}

			entity.SetGroundRaw(7, 3, 139);
			entity.SetGroundRaw(23, 3, 139);
			entity.SetGroundRaw(7, 11, 139);
			entity.SetGroundRaw(23, 11, 139);
			entity.SetGroundRaw(centreX - 5, centreZ - 1, 139);
			entity.SetGroundRaw(centreX + 3, centreZ - 1, 139);
			entity.SetGroundRaw(centreX - 1, centreZ - 4, 139);
			entity.SetGroundRaw(centreX - 1, centreZ + 2, 139);
			entity.SetGroundRaw(centreX - 8, centreZ - 1, 104);
			entity.SetGroundRaw(centreX + 6, centreZ - 1, 104);
		}

		/// <summary>
		/// Generates a new station replica of the Hexagon space station
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStationHexagon(Entity entity, int centreX, int centreZ)
		{
			for (int i = 0; i < 32; i++)
			{
				for (int j = 0; j < 16; j++)
				{
					if (j == centreZ)
					{
						entity.SetGroundRaw(i, j, 130);
					}
					else
					{
						entity.SetGroundRaw(i, j, 134);
					}
				}
			}

			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < 16; j++)
				{
					// Left
					if (j <= i)
					{
						// These blanks cut the four corners into diagonals.
						entity.SetGroundRaw(8 - i - 1, j, 0);
						entity.SetGroundRaw(32 + i - 8, j, 0);
						entity.SetGroundRaw(8 - i - 1, 16 - j, 0);
						entity.SetGroundRaw(32 + i - 8, 16 - j, 0);
					}

					if (j == i)
					{
						entity.SetGroundRaw(8 + i, j, 130);
						entity.SetGroundRaw(32 - i - 8 - 1, j, 130);
						entity.SetGroundRaw(8 + i, 16 - j, 130);
						entity.SetGroundRaw(32 - i - 8 - 1, 16 - j, 130);
					}
				}
			}

			entity.SetGroundRaw(centreX, centreZ + 3, 104);
			entity.SetGroundRaw(centreX - 1, centreZ + 3, 126);
		}

		/// <summary>
		/// Genereates a new station replica of the Ring space station
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStationRing(Entity entity, int centreX, int centreZ)
		{
			entity.SetGroundRaw(7, 1, 134);
			entity.SetGroundRaw(7, 2, 134);
			entity.SetGroundRaw(7, 3, 134);

			entity.SetGroundRaw(6, 1, 134);
			entity.SetGroundRaw(6, 2, 134);
			entity.SetGroundRaw(6, 3, 134);

			entity.SetGroundRaw(5, 2, 134);
			entity.SetGroundRaw(5, 3, 134);

			entity.SetGroundRaw(4, 3, 134);

			// West set

			entity.SetGroundRaw(25, 1, 134);
			entity.SetGroundRaw(25, 2, 134);
			entity.SetGroundRaw(25, 3, 134);

			entity.SetGroundRaw(26, 1, 134);
			entity.SetGroundRaw(26, 2, 134);
			entity.SetGroundRaw(26, 3, 134);

			entity.SetGroundRaw(27, 2, 134);
			entity.SetGroundRaw(27, 3, 134);

			entity.SetGroundRaw(28, 3, 134);

			entity.SetGroundRaw(7, 15, 134);
			entity.SetGroundRaw(7, 14, 134);
			entity.SetGroundRaw(7, 13, 134);

			entity.SetGroundRaw(6, 15, 134);
			entity.SetGroundRaw(6, 14, 134);
			entity.SetGroundRaw(6, 13, 134);

			entity.SetGroundRaw(5, 14, 134);
			entity.SetGroundRaw(5, 13, 134);

			entity.SetGroundRaw(4, 13, 134);

			// East set

			entity.SetGroundRaw(25, 15, 134);
			entity.SetGroundRaw(25, 14, 134);
			entity.SetGroundRaw(25, 13, 134);

			entity.SetGroundRaw(26, 15, 134);
			entity.SetGroundRaw(26, 14, 134);
			entity.SetGroundRaw(26, 13, 134);

			entity.SetGroundRaw(27, 14, 134);
			entity.SetGroundRaw(27, 13, 134);

			entity.SetGroundRaw(28, 13, 134);

			// North and South sets

			for (int i = 8; i <= 24; i++)
			{
				entity.SetGroundRaw(i, 1, 134);
				entity.SetGroundRaw(i, 3, 134);

				entity.SetGroundRaw(i, 15, 134);
				entity.SetGroundRaw(i, 13, 134);

				if (i > 9 && i < 23 && i % 2 == 0)
				{
					entity.SetGroundRaw(i, 2, 139);
					entity.SetGroundRaw(i, 14, 139);
				}
				else
				{
					entity.SetGroundRaw(i, 2, 134);
					entity.SetGroundRaw(i, 14, 134);
				}
			}

			// Belibers West & East

			for (int i = 4; i <= 12; i++)
			{
				if (i != centreZ)
				{
					entity.SetGroundRaw(1, i, 134);
					entity.SetGroundRaw(2, i, 134);
					entity.SetGroundRaw(3, i, 134);

					entity.SetGroundRaw(31, i, 134);
					entity.SetGroundRaw(30, i, 134);
					entity.SetGroundRaw(29, i, 134);
				}

				entity.SetGroundRaw(4, i, 134);
				entity.SetGroundRaw(6, i, 134);

				entity.SetGroundRaw(28, i, 134);
				entity.SetGroundRaw(26, i, 134);

				if (i > 4 && i < 11)
				{
					entity.SetGroundRaw(5, i, 139);
					entity.SetGroundRaw(27, i, 139);
				}
				else
				{
					entity.SetGroundRaw(5, i, 134);
					entity.SetGroundRaw(27, i, 134);
				}
			}

			entity.SetGroundRaw(centreX - 1, 0, 134);
			entity.SetGroundRaw(centreX, 0, 104);
			entity.SetGroundRaw(centreX + 1, 0, 134);
		}

		/// <summary>
		/// Generates a new station replica of the Pendant space station
		/// </summary>
		/// <param name="entity">The entity to place the spacestation in</param>
		/// <param name="centreX">The center X of the space station</param>
		/// <param name="centreZ">The center Z of the space station</param>
		static void GenerateStationPendant(Entity entity, int centreX, int centreZ)
		{
			for (int i = 0; i < 32; i++)
			{
				for (int j = 0; j < 16; j++)
				{
					entity.SetGroundRaw(i, j, 134);
				}
			}

			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < 16; j++)
				{
					if (j <= i)
					{
						// The same corner cut as the hexagon, without the diagonal edges. Two
						// rectangles are then cleared to make the pendant shape.
						entity.SetGroundRaw(8 - i - 1, j, 0);
						entity.SetGroundRaw(32 + i - 8, j, 0);
						entity.SetGroundRaw(8 - i - 1, 16 - j, 0);
						entity.SetGroundRaw(32 + i - 8, 16 - j, 0);
					}
				}
			}

			for (int i = 0; i < 16; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					entity.SetGroundRaw(i, j, 0);
				}
			}

			for (int i = 16; i < 32; i++)
			{
				for (int j = 10; j < 16; j++)
				{
					entity.SetGroundRaw(i, j, 0);
				}
			}

			for (int i = 1; i < 32; i++)
			{
				entity.SetGroundRaw(i, centreZ - 1, 130);
				entity.SetGroundRaw(i, centreZ + 1, 130);
			}

			entity.SetGroundRaw(centreX - 14, centreZ, 104);
			entity.SetGroundRaw(centreX + 14, centreZ, 104);
		}

		/// <summary>
		/// Generates a salvage yard map
		/// </summary>
		/// <param name="entity">The entity to use</param>
		public static void GenerateSalvageYardMap(Entity entity)
		{
			// Makes the edge
			for (int direction = 0; direction < 360; direction++)
			{
				int distance = 11;
				// Both rims are ellipses stretched ×2 along x, at radii 11 and 16. Tiles alternate
				// between 134 and 141 by (x + z) parity.
				int cx = 32 + (int) (Math.Cos(direction * (Math.PI / 180)) * distance * 2);
				int cz = 16 + (int) (Math.Sin(direction * (Math.PI / 180)) * distance);

				entity.SetGround(cx, cz, (cx + cz) % 2 == 0 ? (byte) 134 : (byte) 141);

				distance = 16;
				cx = 32 + (int) (Math.Cos(direction * (Math.PI / 180)) * distance * 2);
				cz = 16 + (int) (Math.Sin(direction * (Math.PI / 180)) * distance);

				entity.SetGround(cx, cz, (cx + cz) % 2 == 0 ? (byte) 134 : (byte) 141);
			}

			int wreckageCount = random.Next(16, 48);

			for (int i = 0; i < wreckageCount; i++)
			{
				int position = random.Next(360);
				// Wreckage only lands between the two rims.
				int distance = random.Next(11, 16);
				int cx = 32 + (int) (Math.Cos(position * (Math.PI / 180)) * distance * 2);
				int cz = 16 + (int) (Math.Sin(position * (Math.PI / 180)) * distance);

				switch (random.Next(4))
				{
					case 0:
						GenerateRandomFilledCircle(entity, cx, cz, 98, random.Next(4, 12));
						break;
					case 1:
						GenerateRandomFilledCircle(entity, cx, cz, 0, random.Next(4, 12));
						break;
					case 2:
						entity.SetAir(cx, cz, 235);
						break;
					case 3:
						entity.SetAir(cx, cz, 49);
						break;
				}
			}

			// Crater generation
			for (int i = 0; i < random.Next(16); i++)
			{
				int x = random.Next(0, 64);
				int z = random.Next(0, 32);

				int maxRadius = random.Next(3, 12);

				for (int direction = 0; direction < 360; direction += 5)
				{
					for (int distance = 1; distance < maxRadius; distance++)
					{
						int cx = (int) (x + Math.Cos(direction * (Math.PI / 180)) * distance);
						int cz = (int) (z + 0.5 * Math.Sin(direction * (Math.PI / 180)) * distance);

						if (cx > 0 && cz > 0 && cx < 63 && cz < 31)
						{
							if (entity.GetGroundRaw(cx, cz) == 98 || entity.GetGroundRaw(cx, cz) == 99)
							{
								entity.SetAir(cx, cz, 102);
							}
						}
					}

					int ax = (int) (x + Math.Cos(direction * (Math.PI / 180)) * maxRadius);
					int az = (int) (z + 0.5 * Math.Sin(direction * (Math.PI / 180)) * maxRadius);

					if (ax > 0 && az > 0 && ax < 63 && az < 31)
					{
						if (entity.GetGroundRaw(ax, az) == 98 || entity.GetGroundRaw(ax, az) == 99)
						{
							entity.SetAirRaw(ax, az, 93);
						}
					}
				}
			}

			// Spawn port generation
			int portDirection = random.Next(360);
			int portDistance = 11;
			int portX = 32 + (int) (Math.Cos(portDirection * (Math.PI / 180)) * portDistance * 2);
			int portZ = 16 + (int) (Math.Sin(portDirection * (Math.PI / 180)) * portDistance);

			// Because it'll probably spawn inside of the entity otherwise
			GenerateRandomFilledCircle(entity, portX, portZ, 98, 7);

			entity.SetGround(portX - 1, portZ, 109);
			entity.SetGround(portX - 1, portZ - 1, 109);
			entity.SetGround(portX, portZ - 1, 109);
			entity.SetAir(portX, portZ, 104);
		}

		/// <summary>
		/// Generates a dark ship map
		/// </summary>
		/// <param name="entity">The entity</param>
		public static void GenerateDarkShipMap(Entity entity)
		{
			int x = 24;
			int z = 8;

			// The first dimension of the table is rows (z) and the second is columns (x).
			int height = ConstantAutoGeneration.DARK_SHIP_GROUND_MAP.GetLength(0);
			int width = ConstantAutoGeneration.DARK_SHIP_GROUND_MAP.GetLength(1);

			for (int i = 0; i < height; i++)
			{
				for (int j = 0; j < width; j++)
				{
					entity.SetGround(x + j, z + i, ConstantAutoGeneration.DARK_SHIP_GROUND_MAP[i, j]);

					// Each air tile from the table has a 3 in 4 chance of being kept. Any tile
					// with ground then has a 1 in 50 chance of becoming 228.
					if (random.Next(4) != 0)
					{
						entity.SetAir(x + j, z + i, ConstantAutoGeneration.DARK_SHIP_AIR_MAP[i, j]);
					}

					if (random.Next(50) == 0 && entity.GetGround(x + j, z + i) != 0)
					{
						entity.SetAir(x + j, z + i, 228);
					}
				}
			}

			entity.SetAir(x + 12, z, 104);
		}

		/// <summary>
		/// Generates a new comet map
		/// </summary>
		/// <param name="entity">The entity to use</param>
		static void GenerateCometMap(Entity entity)
		{
			// The comet body is drawn twice, offset by the editable width, but it is not mirrored
			// the way planets are.
			int x = 16;
			int z = 8;

			// Makes ice barriers
			for (int direction = 0; direction < 360; direction++)
			{
				for (int distance = 1; distance < 16; distance++)
				{
					int cx = (int) (Math.Sin(direction * (Math.PI / 180)) * distance);
					int cz = (int) (-Math.Cos(direction * (Math.PI / 180)) * distance * 0.5);

					entity.SetGroundRaw(x + cx, z + cz, random.Next(4) == 0 ? (byte) 102 : (byte) 98);
					entity.SetGroundRaw(x + entity.GetEditableWidth() + cx, z + cz, random.Next(4) == 0 ? (byte) 102 : (byte) 98);
					entity.SetAirRaw(x + cx, z + cz, 0);
					entity.SetAirRaw(x + entity.GetEditableWidth() + cx, z + cz, 0);
				}
			}

			int mineralTypes = 1;

			byte[] mineralList = new byte[mineralTypes];

			for (int i = 0; i < mineralTypes; i++)
			{
				mineralList[i] = (byte) random.Next(1, 15);
			}

			int count = 5;

			foreach (byte mineral in mineralList)
			{
				int mineralRadius = 15;

				if (mineral == 1)
				{
					mineralRadius *= 16;
				}

				for (byte stringers = 0; stringers < count; stringers++)
				{
					// Seed
					int cx = random.Next(0, 64);
					int cz = random.Next(0, 16);

					int iterations = mineral == 1 ? 16 : 1;
					byte dropDirection = (byte) random.Next(4);

					for (int step = 0; step < mineralRadius; step++)
					{
						switch (dropDirection)
						{
							case 0:
								cz--;

								if (cz < 0)
								{
									cz += 16;
								}

								break;
							case 1:
								cx++;

								if (cx > 63)
								{
									cx -= 64;
								}

								break;
							case 2:
								cz++;

								if (cz > 15)
								{
									cz -= 16;
								}

								break;
							case 3:
								cx--;

								if (cx < 0)
								{
									cx += 64;
								}

								break;
						}

						if (entity.GetGroundRaw(cx, cz) == 98)
						{
							entity.SetGroundRaw(cx, cz, mineral);

							if (mineral == 1)
							{
								entity.hasLithrogen = true;
							}
						}

						iterations--;

						if (iterations <= 0)
						{
							dropDirection = (byte) random.Next(4);
						}
					}
				}
			}
		}

		/// <summary>
		/// Places a lot of collectibles around for collection at random places
		/// </summary>
		static void PlaceCollectibles()
		{
			AddMessage(ProgramState.language.GetText("generateCollectibles"));

			// Each collectible gets 128 random system picks and up to 128 tile tries per suitable
			// entity. After that it is reported as missing.
			int retries = 128;

			// The sea urchin
			while (!placedUrchin && retries > 0)
			{
				// Next(systemCount - 1) returns 0..254, so R-G at 255 is never picked. Index 0 is
				// then rejected by the check below.
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						if (entity.hasLithrogen)
						{
							switch (entity.type)
							{
								case 1:
								case 2:
								case 3:
								case 4:
									int entityRetries = 128;

									while (!placedUrchin && entityRetries > 0)
									{
										int x = random.Next(entity.GetWidth());
										int z = random.Next(entity.GetEditableDepth());

										// Air values of 240 and up are left alone, so a
										// collectible never overwrites another one.
										if (entity.GetGroundRaw(x, z) == 1 && entity.GetAirRaw(x, z) < 240)
										{
											entity.SetAirRaw(x, z, 240);

											placedUrchin = true;
										}

										entityRetries--;
									}

									break;
							}
						}
					}
				}

				retries--;
			}

			// The socks
			retries = 128;

			while (!placedSocks && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 1:
							case 2:
							case 3:
							case 4:
							case 12:
								int entityRetries = 128;

								while (!placedSocks && entityRetries > 0)
								{
									int x = random.Next(entity.GetWidth());
									int z = random.Next(entity.GetEditableDepth());

									if (entity.GetGroundRaw(x, z) != 0 && entity.GetAirRaw(x, z) < 240)
									{
										entity.SetAirRaw(x, z, 241);

										placedSocks = true;
									}

									entityRetries--;
								}

								break;
						}
					}
				}

				retries--;
			}

			// The UFO
			retries = 128;

			while (!placedShip && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 1:
							case 2:
							case 3:
							case 4:
							case 12:
							case 14:
								int entityRetries = 128;

								while (!placedShip && entityRetries > 0)
								{
									int x = random.Next(entity.GetWidth());
									int z = random.Next(entity.GetEditableDepth());

									if (entity.GetGroundRaw(x, z) != 0 && entity.GetAirRaw(x, z) < 240)
									{
										entity.SetAirRaw(x, z, 243);

										placedShip = true;
									}

									entityRetries--;
								}

								break;
						}
					}
				}

				retries--;
			}

			// The cursed relic
			retries = 128;

			while (!placedRelic && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 1:
							case 2:
							case 3:
							case 4:
							case 12:
								int entityRetries = 128;

								while (!placedRelic && entityRetries > 0)
								{
									int x = random.Next(entity.GetWidth());
									int z = random.Next(entity.GetEditableDepth());

									if (entity.GetGroundRaw(x, z) != 0 && entity.GetAirRaw(x, z) < 240)
									{
										entity.SetAirRaw(x, z, 244);

										placedRelic = true;
									}

									entityRetries--;
								}

								break;
						}
					}
				}

				retries--;
			}

			// The 437 phone
			retries = 128;

			while (!placed437 && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 12:
								int entityRetries = 128;

								while (!placed437 && entityRetries > 0)
								{
									int x = random.Next(entity.GetWidth());
									int z = random.Next(entity.GetEditableDepth());

									if (entity.GetGroundRaw(x, z) != 0 && entity.GetAirRaw(x, z) < 240)
									{
										entity.SetAirRaw(x, z, 245);

										placed437 = true;
									}

									entityRetries--;
								}

								break;
						}
					}
				}

				retries--;
			}

			// The Centurean scrolls
			retries = 1024;

			while (!placedScrolls && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						if (entity.hasCivilisation)
						{
							switch (entity.type)
							{
								case 3:
									int entityRetries = 128;

									while (!placedScrolls && entityRetries > 0)
									{
										int x = random.Next(entity.GetWidth());
										int z = random.Next(entity.GetEditableDepth());

										if (entity.GetGroundRaw(x, z) == 1 && entity.GetAirRaw(x, z) < 240)
										{
											entity.SetAirRaw(x, z, 246);

											placedScrolls = true;
										}

										entityRetries--;
									}

									break;
							}
						}
					}
				}

				retries--;
			}

			// The Beandog
			retries = 128;

			while (!placedBeandog && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 1:
							case 2:
							case 3:
							case 4:
							case 12:
								int entityRetries = 128;

								while (!placedBeandog && entityRetries > 0)
								{
									int x = random.Next(entity.GetWidth());
									int z = random.Next(entity.GetEditableDepth());

									if (entity.GetGroundRaw(x, z) != 0 && entity.GetAirRaw(x, z) < 240)
									{
										entity.SetAirRaw(x, z, 247);

										placedBeandog = true;
									}

									entityRetries--;
								}

								break;
						}
					}
				}

				retries--;
			}

			// The mammoth fossil
			retries = 128;

			while (!placedFossil && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 1:
							case 2:
							case 3:
							case 4:
							case 12:
								int entityRetries = 128;

								while (!placedFossil && entityRetries > 0)
								{
									int x = random.Next(entity.GetWidth());
									int z = random.Next(entity.GetEditableDepth());

									if (entity.GetGroundRaw(x, z) != 0 && entity.GetAirRaw(x, z) < 240)
									{
										entity.SetAirRaw(x, z, 248);

										placedFossil = true;
									}

									entityRetries--;
								}

								break;
						}
					}
				}

				retries--;
			}

			// The pile of junk your uncles have been collecting for the past eight years
			retries = 128;

			while (!placedTrash && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						if (entity.hasLithrogen)
						{
							switch (entity.type)
							{
								case 3:
									int entityRetries = 128;

									while (!placedTrash && entityRetries > 0)
									{
										int x = random.Next(entity.GetWidth());
										int z = random.Next(entity.GetEditableDepth());

										if (entity.GetGroundRaw(x, z) == 1 && entity.GetAirRaw(x, z) < 240)
										{
											entity.SetAirRaw(x, z, 249);

											placedTrash = true;
										}

										entityRetries--;
									}

									break;
							}
						}
					}
				}

				retries--;
			}

			// The blade
			retries = 128;

			while (!placedBlade && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 1:
							case 2:
							case 3:
							case 4:
							case 12:
								int entityRetries = 128;

								while (!placedBlade && entityRetries > 0)
								{
									int x = random.Next(entity.GetWidth());
									int z = random.Next(entity.GetEditableDepth());

									if (entity.GetGroundRaw(x, z) != 0 && entity.GetAirRaw(x, z) < 240)
									{
										entity.SetAirRaw(x, z, 250);

										placedBlade = true;
									}

									entityRetries--;
								}

								break;
						}
					}
				}

				retries--;
			}

			// Let's see... Robud... Robuddy... Robuddy, write down! Robuddy...
			retries = 128;

			while (!placedRobuddy && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 1:
							case 2:
							case 3:
							case 4:
							case 12:
								int entityRetries = 128;

								while (!placedRobuddy && entityRetries > 0)
								{
									int x = random.Next(entity.GetWidth());
									int z = random.Next(entity.GetEditableDepth());

									if (entity.GetGroundRaw(x, z) != 0 && entity.GetAirRaw(x, z) < 240)
									{
										entity.SetAirRaw(x, z, 251);

										placedRobuddy = true;
									}

									entityRetries--;
								}

								break;
						}
					}
				}

				retries--;
			}

			// Bigfoot
			retries = 128;

			while (!placedFootprint && retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 2:
								int entityRetries = 128;

								while (!placedFootprint && entityRetries > 0)
								{
									int x = random.Next(entity.GetWidth());
									int z = random.Next(entity.GetEditableDepth());

									if (entity.GetGroundRaw(x, z) != 0 && entity.GetAirRaw(x, z) < 240)
									{
										entity.SetAirRaw(x, z, 252);

										placedFootprint = true;
									}

									entityRetries--;
								}

								break;
						}
					}
				}

				retries--;
			}

			// The limb-gas stones
			retries = 128 + random.Next(127);

			while (retries > 0)
			{
				int systemIndex = random.Next(Cosmos.systemCount - 1);
				System system = Cosmos.systems[systemIndex];

				if (systemIndex > 0 && system.entities.Length != 0)
				{
					Entity entity = system.entities[random.Next(system.entities.Length)];

					if (entity != null)
					{
						switch (entity.type)
						{
							case 1:
							case 2:
							case 3:
							case 4:
							case 12:
								int x = random.Next(entity.GetWidth());
								int z = random.Next(entity.GetEditableDepth());

								byte ground = entity.GetGroundRaw(x, z);
								byte air = entity.GetAirRaw(x, z);

								// Stones only land on ground 98 or 99 with air 0 or 15. Each
								// neighbour then has a 1 in 10 chance of getting a 137.
								if ((ground == 98 || ground == 99) && (air == 0 || air == 15))
								{
									entity.SetAirRaw(x, z, 235);

									crashedShipCount++;

									// Neighbouring stones
									if (random.Next(10) == 0 && (entity.GetGround(x - 1, z) == 98 || entity.GetGround(x - 1, z) == 99) && (entity.GetAir(x - 1, z) == 0 || entity.GetAir(x - 1, z) == 15))
									{
										entity.SetAirRaw(x - 1, z, 137);
									}

									if (random.Next(10) == 0 && (entity.GetGround(x + 1, z) == 98 || entity.GetGround(x + 1, z) == 99) && (entity.GetAir(x + 1, z) == 0 || entity.GetAir(x + 1, z) == 15))
									{
										entity.SetAirRaw(x + 1, z, 137);
									}

									if (random.Next(10) == 0 && (entity.GetGround(x, z - 1) == 98 || entity.GetGround(x, z - 1) == 99) && (entity.GetAir(x, z - 1) == 0 || entity.GetAir(x, z - 1) == 15))
									{
										entity.SetAirRaw(x, z - 1, 137);
									}

									if (random.Next(10) == 0 && (entity.GetGround(x, z + 1) == 98 || entity.GetGround(x, z + 1) == 99) && (entity.GetAir(x, z + 1) == 0 || entity.GetAir(x, z + 1) == 15))
									{
										entity.SetAirRaw(x, z + 1, 137);
									}
								}

								break;
						}
					}
				}

				retries--;
			}
		}

		/// <summary>
		/// Adds a port stamp to a given spot
		/// </summary>
		public static void AddPort(Entity entity, int x, int z)
		{
			// This stamps a 3x3 block around (x, z), with the 104 tile at the centre. AddSign
			// placements above assume this footprint.
			entity.SetGround(x - 1, z - 1, 192);
			entity.SetGround(x - 1, z, 192);
			entity.SetGround(x - 1, z + 1, 109);
			entity.SetGround(x, z - 1, 192);
			entity.SetGround(x, z, 134);
			entity.SetAir(x, z, 104);
			entity.SetGround(x, z + 1, 109);
			entity.SetGround(x + 1, z - 1, 134);
			entity.SetAir(x + 1, z - 1, 103);
			entity.SetGround(x + 1, z, 192);
			entity.SetGround(x + 1, z + 1, 134);
			entity.SetAir(x + 1, z + 1, 103);
		}

		/// <summary>
		/// Clears the generation message dialogue box
		/// </summary>
		public static void ClearMessages()
		{
			// The twelve slots set the most messages shown at once.
			GameState.generationMessages = new string[12];
		}

		/// <summary>
		/// Adds a message to the generation message dialogue box
		/// </summary>
		/// <param name="message">The message to add</param>
		static void AddMessage(string message)
		{
			// Shifting everything down one places the newest message at index 0 and drops the
			// oldest off the end.
			for (int i = GameState.generationMessages.Length - 1; i > 0; i--)
			{
				GameState.generationMessages[i] = GameState.generationMessages[i - 1];
			}

			GameState.generationMessages[0] = message;
		}
	}
}
