/*
 * Runs one frame of the title menu: it reads key flags from Input, moves between the main menu,
 * the help/about screen (menuMode 1) and the options screen (menuMode 2), and advances the menu
 * animations and background tasks. Key handling is skipped while GameState.keyLock is set, but the
 * timed updates below it still run. Each timed block compares ProgramUtil.GetMillis with its own
 * static timestamp, so it runs at most once per 30 or 100 ms however often Process is called. The
 * generation and save tasks live in WriteUtil; Process swaps finished ones for fresh unstarted
 * tasks, and Play loads the cosmos and switches to gameplay.
 */
using System;
using System.Threading.Tasks;

namespace Startron {
	class MenuProcessing {

		/// <summary>
		/// Millisecond timestamps of the last run of each throttled block in Process; as static
		/// longs they start at zero, so each block first fires once the clock reaches its interval.
		/// </summary>
		static long lastStarTime;
		static long lastGenerationTime;
		static long lastMessageUpdate;
		static long lastSystemUpdate;
		static long lastCloudsUpdate;

		/// <summary>
		/// The static constructor runs before the class is first used, so cosmosExists is already
		/// set when the first menu frame decides whether play is offered.
		/// </summary>
		static MenuProcessing() {
			// check for a game
			ReadUtil.CheckForCosmos(GameState.cosmosName);
		}

		public static void Process(Input input, Beeper beeper) {
			// menu controls
			if (!GameState.keyLock) {
				if (GameState.menuMode == 1 || GameState.menuMode == 2) {
					// about, options or help mode
					if (GameState.menuMode == 2) {
						// options mode
						if (input.oKey || input.lKey || input.escapeKey || input.qKey) {
							// The config is written only if an option changed, because opening the
							// options screen clears optionsModified.
							beeper.BeepAcknowledge();
							if (GameState.optionsModified) {
								// Save config file
								WriteUtil.SaveConfig();
							}
							GameState.menuMode = 0;
						}
						if (input.upKey) {
							beeper.BeepMessage();
							if (GameState.optionsChoice > 0) {
								GameState.optionsChoice--;
							} else {
								// Up on the first entry wraps to the last. The option list differs
								// by platform, so the length must come from the same array that
								// the option name is looked up in.
								GameState.optionsChoice = (ProgramUtil.isWindows ? Constant.WINDOWS_OPTIONS : Constant.LINUX_OPTIONS).Length - 1;
							}
						} else if (input.downKey) {
							beeper.BeepMessage();
							// Down on the last entry wraps back to 0.
							if (GameState.optionsChoice < (ProgramUtil.isWindows ? Constant.WINDOWS_OPTIONS : Constant.LINUX_OPTIONS).Length - 1) {
								GameState.optionsChoice++;
							} else {
								GameState.optionsChoice = 0;
							}
						} else if (input.leftKey) {
							beeper.BeepMessage();
							// anticlockwise
							String option = (ProgramUtil.isWindows ? Constant.WINDOWS_OPTIONS : Constant.LINUX_OPTIONS)[GameState.optionsChoice];
							if (option.Equals("language")) {
								if (GameState.languageSelector > 0) {
									GameState.languageSelector -= 1;
								} else {
									// Wraps from the first language to the last; with three
									// languages, 0 becomes 2.
									GameState.languageSelector = (byte) (Constant.LANGUAGES.Length - 1);
								}
								// The language is applied at once, so the options text changes
								// while the screen is still open.
								InitialisationUtil.SwitchLanguage(Constant.LANGUAGES[GameState.languageSelector]);
							} else if (option.Equals("autosave")) {
								// Autosave has only two settings: left picks 10000 and right picks
								// 600000.
								GameState.autosaveInterval = 10000;
							} else if (option.Equals("obfuscateSave")) {
								GameState.obfuscatePlayerData = false;
							} else if (option.Equals("transitionCinematics")) {
								GameState.transitionCinematics = false;
							} else if (option.Equals("interfaceBeep")) {
								GameState.beeperOn = false;
							} else if (option.Equals("linuxWindowRefresh")) {
								GameState.refreshLinuxTerminalOnDraw = false;
							} else if (option.Equals("neutralInterfaceColour") || option.Equals("actionInterfaceColour")) {
								// Both colours cycle through the fixed order
								// 0,1,2,3,5,6,8,9,10,11,13. Left steps back through it, so 5
								// becomes 3, and 0 or any value outside the list, such as 4, wraps
								// to 13.
								switch (option) {
									case "neutralInterfaceColour":
										switch (GameState.neutralInterfaceColour) {
											case 1:
												GameState.neutralInterfaceColour = 0;
												break;
											case 2:
												GameState.neutralInterfaceColour = 1;
												break;
											case 3:
												GameState.neutralInterfaceColour = 2;
												break;
											case 5:
												GameState.neutralInterfaceColour = 3;
												break;
											case 6:
												GameState.neutralInterfaceColour = 5;
												break;
											case 8:
												GameState.neutralInterfaceColour = 6;
												break;
											case 9:
												GameState.neutralInterfaceColour = 8;
												break;
											case 10:
												GameState.neutralInterfaceColour = 9;
												break;
											case 11:
												GameState.neutralInterfaceColour = 10;
												break;
											case 13:
												GameState.neutralInterfaceColour = 11;
												break;
											default:
												GameState.neutralInterfaceColour = 13;
												break;
										}
										break;
									case "actionInterfaceColour":
										switch (GameState.actionInterfaceColour) {
											case 1:
												GameState.actionInterfaceColour = 0;
												break;
											case 2:
												GameState.actionInterfaceColour = 1;
												break;
											case 3:
												GameState.actionInterfaceColour = 2;
												break;
											case 5:
												GameState.actionInterfaceColour = 3;
												break;
											case 6:
												GameState.actionInterfaceColour = 5;
												break;
											case 8:
												GameState.actionInterfaceColour = 6;
												break;
											case 9:
												GameState.actionInterfaceColour = 8;
												break;
											case 10:
												GameState.actionInterfaceColour = 9;
												break;
											case 11:
												GameState.actionInterfaceColour = 10;
												break;
											case 13:
												GameState.actionInterfaceColour = 11;
												break;
											default:
												GameState.actionInterfaceColour = 13;
												break;
										}
										break;
								}
							}
							// This is set on every left press, even when the option matches no
							// branch, so leaving the screen then writes the config.
							GameState.optionsModified = true;
						} else if (input.rightKey) {
							beeper.BeepMessage();
							String option = (ProgramUtil.isWindows ? Constant.WINDOWS_OPTIONS : Constant.LINUX_OPTIONS)[GameState.optionsChoice];
							if (option.Equals("language")) {
								if (GameState.languageSelector < Constant.LANGUAGES.Length - 1) {
									GameState.languageSelector += 1;
								} else {
									GameState.languageSelector = 0;
								}
								InitialisationUtil.SwitchLanguage(Constant.LANGUAGES[GameState.languageSelector]);
							} else if (option.Equals("autosave")) {
								GameState.autosaveInterval = 600000;
							} else if (option.Equals("obfuscateSave")) {
								GameState.obfuscatePlayerData = true;
							} else if (option.Equals("transitionCinematics")) {
								GameState.transitionCinematics = true;
							} else if (option.Equals("interfaceBeep")) {
								GameState.beeperOn = true;
							} else if (option.Equals("linuxWindowRefresh")) {
								GameState.refreshLinuxTerminalOnDraw = true;
							} else if (option.Equals("neutralInterfaceColour") || option.Equals("actionInterfaceColour")) {
								// Right steps forward through the same order, so 3 becomes 5 and
								// 13 wraps to 0; any value outside the list becomes 1.
								switch (option) {
									case "neutralInterfaceColour":
										switch (GameState.neutralInterfaceColour) {
											case 1:
												GameState.neutralInterfaceColour = 2;
												break;
											case 2:
												GameState.neutralInterfaceColour = 3;
												break;
											case 3:
												GameState.neutralInterfaceColour = 5;
												break;
											case 5:
												GameState.neutralInterfaceColour = 6;
												break;
											case 6:
												GameState.neutralInterfaceColour = 8;
												break;
											case 8:
												GameState.neutralInterfaceColour = 9;
												break;
											case 9:
												GameState.neutralInterfaceColour = 10;
												break;
											case 10:
												GameState.neutralInterfaceColour = 11;
												break;
											case 11:
												GameState.neutralInterfaceColour = 13;
												break;
											case 13:
												GameState.neutralInterfaceColour = 0;
												break;
											default:
												GameState.neutralInterfaceColour = 1;
												break;
										}
										break;
									case "actionInterfaceColour":
										switch (GameState.actionInterfaceColour) {
											case 1:
												GameState.actionInterfaceColour = 2;
												break;
											case 2:
												GameState.actionInterfaceColour = 3;
												break;
											case 3:
												GameState.actionInterfaceColour = 5;
												break;
											case 5:
												GameState.actionInterfaceColour = 6;
												break;
											case 6:
												GameState.actionInterfaceColour = 8;
												break;
											case 8:
												GameState.actionInterfaceColour = 9;
												break;
											case 9:
												GameState.actionInterfaceColour = 10;
												break;
											case 10:
												GameState.actionInterfaceColour = 11;
												break;
											case 11:
												GameState.actionInterfaceColour = 13;
												break;
											case 13:
												GameState.actionInterfaceColour = 0;
												break;
											default:
												GameState.actionInterfaceColour = 1;
												break;
										}
										break;
								}
							}
							GameState.optionsModified = true;
						}
					} else {
						// help or about mode
						if (input.cKey || input.lKey || input.escapeKey || input.qKey) {
							beeper.BeepAcknowledge();
							GameState.menuMode = 0;
						}
					}
				} else {
					// main menu
					if (input.cKey) {
						beeper.BeepAcknowledge();
						GameState.menuMode = 1;
					}
					// Options cannot open in developer mode, because the developer block below
					// also handles the o key.
					if (input.oKey && !GameState.devMode) {
						beeper.BeepAcknowledge();
						// -8 is the buttons' resting place, so a slide still under way ends here.
						GameState.menuButtonPosition = -8;
						GameState.optionsModified = false;
						GameState.menuMode = 2;
					}
					// only enable new and load if not saving or generating
					if (GameState.savingTick == 0 && WriteUtil.saveThread.Status != TaskStatus.Running && WriteUtil.generationThread.Status == TaskStatus.Created) {
						if (GameState.cosmosExists) {
							if (input.gKey) {
								beeper.BeepAcknowledge();
								// Clearing cosmosExists hides play until the existence check below
								// finds the new cosmos. That check runs only after the finished
								// generation task has been replaced.
								GameState.menuButtonPosition = -8;
								GameState.cosmosReadout = null;
								GameState.cosmosExists = false;
								// make new game
								WriteUtil.generationThread.Start();
							} else if ((input.pKey || (!GameState.devMode && (input.spaceKey || input.enterKey)))) {
								Play(beeper);
							}
						} else {
							if (input.gKey) {
								beeper.BeepAcknowledge();
								GameState.menuButtonPosition = -8;
								GameState.cosmosReadout = null;
								GameState.cosmosExists = false;
								// make new game
								WriteUtil.generationThread.Start();
							}
						}
					} else {
						// play game if loadable
						if (GameState.cosmosExists) {
							// While a save or generation is in progress, a cosmos that was already
							// found can still be played with p, space or enter.
							if (input.pKey || input.spaceKey || input.enterKey) {
								Play(beeper);
							}
						}
					}
					// The d, i and u keys each flip a flag and report its new state through
					// SetMessage.
					if (input.dKey) {
						beeper.BeepAcknowledge();
						GameState.devMode = !GameState.devMode;
						GameUtil.SetMessage("Developer mode " + (GameState.devMode ? "on" : "off"));
					}
					if (input.iKey) {
						beeper.BeepAcknowledge();
						GameState.itemMode = !GameState.itemMode;
						GameUtil.SetMessage("Item mode " + (GameState.itemMode ? "on" : "off"));
					}
					if (input.uKey) {
						beeper.BeepAcknowledge();
						GameState.buildUnlimited = !GameState.buildUnlimited;
						GameUtil.SetMessage("Unlimited build mode " + (GameState.buildUnlimited ? "on" : "off"));
					}
					// Developer mode edits a 32x32 picture indexed [x, y]. The arrows move the
					// cursor within 0..31, minus and plus step the colour within 0..15, e, space
					// or enter paint one cell, and f fills every cell.
					if (GameState.devMode) {
						if (input.upKey) {
							if (GameState.cursorY > 0) {
								GameState.cursorY--;
							}
						} else if (input.downKey) {
							if (GameState.cursorY < 31) {
								GameState.cursorY++;
							}
						} else if (input.leftKey) {
							if (GameState.cursorX > 0) {
								GameState.cursorX--;
							}
						} else if (input.rightKey) {
							if (GameState.cursorX < 31) {
								GameState.cursorX++;
							}
						} else if (input.minusKey) {
							if (GameState.drawColour > 0) {
								GameState.drawColour--;
							}
						} else if (input.plusKey) {
							if (GameState.drawColour < 15) {
								GameState.drawColour++;
							}
						} else if (input.eKey || input.spaceKey || input.enterKey) {
							GameState.picture[GameState.cursorX, GameState.cursorY] = GameState.drawColour;
						} else if (input.oKey) {
							for (int row = 0; row < 32; row++) {
								String rowData = "";
								for (int column = 0; column < 32; column++) {
									rowData += GameState.picture[column, row].ToString() + ",";
								}
							}
						} else if (input.fKey) {
							for (int row = 0; row < 32; row++) {
								for (int column = 0; column < 32; column++) {
									GameState.picture[column, row] = GameState.drawColour;
								}
							}
						}
					}
					if (input.escapeKey || input.qKey) {
						// quit
						beeper.BeepAcknowledge();
						// Quitting is refused while a save task is running, though the key still
						// beeps; mode 0 ends the program.
						if (WriteUtil.saveThread.Status != TaskStatus.Running) {
							GameState.mode = 0; // exit
						}
					}
				}
			}

			// processing
			long millis = ProgramUtil.GetMillis();
			// stars
			if (millis >= lastStarTime + 30) {
				GameState.menuStarsX += 1;
				if (GameState.menuZoom < 0.5f) {
					GameState.menuZoom += 0.01f;
				}
				if (GameState.menuTitlePosition < GameState.midScreenY - 12) {
					GameState.menuTitlePosition += 0.5f;
				}
				if (GameState.menuButtonPosition > -8) {
					GameState.menuButtonPosition -= 1;
				}
				lastStarTime = millis;
			}
			// planets
			if (millis >= lastSystemUpdate + 30) {
				if (GameState.menuPlanet != null) {
					// The planet turns one degree per tick, and 359 wraps to 0.
					int angle = GameState.menuPlanet.angle + 1;
					if (angle >= 360) {
						angle -= 360;
					}
					GameState.menuPlanet.angle = angle;
				}
				lastSystemUpdate = millis;
			}
			// clouds
			if (GameState.cloudLimits == null) {
				// The cloud limits are computed on first need, so the clouds do not move on that
				// frame.
				InitialisationUtil.CalculateCloudLimits(GameState.menuPlanet);
			} else {
				if (millis >= lastCloudsUpdate + 100) {
					for (int id = 0; id < GameState.clouds.Length; id++) {
						Cloud cloud = GameState.clouds[id];
						if (cloud != null) {
							// check for out of bounds
							int y = cloud.y;
							// cloudLimits is indexed by row. A cloud on row 0 or on a row beyond
							// the table is removed.
							if (y > 0 && y < GameState.cloudLimits.Length) {
								cloud.x -= 1;
								// Clouds drift left one column every 100 ms and wrap around a
								// centre at 64. With a row limit of 20, a cloud that passes below
								// 41 jumps to 87.
								if (cloud.x < 64 - GameState.cloudLimits[y] - 3) {
									cloud.x = (64 + GameState.cloudLimits[y]) + 3;
								}
							} else {
								GameState.clouds[id] = null;
							}
						}
					}
					lastCloudsUpdate = millis;
				}
			}
			// check for generation thread states
			if (millis >= lastGenerationTime + 100) {
				// A finished task cannot be started again, so it is replaced by a new unstarted
				// one. This puts the status back to Created and re-enables new game. The save task
				// is replaced only when generation is not finished.
				if (WriteUtil.generationThread.IsCompleted) {
					WriteUtil.generationThread = new Task(() => CosmosGenerator.Generate());
				} else {
					if (WriteUtil.saveThread.IsCompleted) {
						WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
					}
				}
				// Whether a cosmos exists is rechecked only when both tasks are unstarted, so a
				// newly generated cosmos is picked up once the finished generation task has been
				// replaced.
				if (WriteUtil.generationThread.Status.Equals(TaskStatus.Created)) {
					// check if cosmos exists
					if (WriteUtil.saveThread.Status.Equals(TaskStatus.Created)) {
						ReadUtil.CheckForCosmos(GameState.cosmosName);
					}
				}
				// savingTick counts down once per 100 ms, and new and load stay disabled until it
				// reaches zero.
				if (GameState.savingTick > 0) {
					GameState.savingTick--;
				}
				lastGenerationTime = millis;
			}
			// messages and warnings
			if (millis >= lastMessageUpdate + 100) {
				// messageTick counts down once per 100 ms; after it reaches zero, the message and
				// warning are cleared on the next tick.
				if (GameState.messageTick > 0) {
					GameState.messageTick--;
				} else {
					GameState.message = null;
					GameState.warning = null;
				}
				lastMessageUpdate = millis;
			}
		}

		/// <summary>
		/// Loads the saved cosmos and switches to gameplay. If loading fails, it beeps an error,
		/// shows the localised missingFile warning and stays in the menu.
		/// </summary>
		private static void Play(Beeper beeper) {
			// play game if loadable
			if (ReadUtil.LoadCosmos(GameState.cosmosName)) {
				beeper.BeepAcknowledge();
				GameState.mode = Core.modeGameplay;
			} else {
				beeper.BeepError();
				GameUtil.SetWarning(GameState.text.GetText("missingFile"));
				return;
			}
			// go to last player location
			GameState.seekingLocation = GameState.location;
			GameState.seekingPerspective = GameState.perspective;
			// If there is no current entity, the earlier body position is kept, and the camera
			// starts on that position.
			Entity currentEntity = GameUtil.GetCurrentEntity();
			if (currentEntity != null) {
				GameState.bodyPosX = currentEntity.lastPlayerX;
				GameState.bodyPosY = currentEntity.lastPlayerY;
			}
			GameState.camPosX = GameState.bodyPosX;
			GameState.camPosY = GameState.bodyPosY;
			// reset menu
			GameState.menuZoom = 0.5f;
			GameState.menuTitlePosition = GameState.midScreenY - 12;
			GameState.menuButtonPosition = -8;
		}
	}
}
