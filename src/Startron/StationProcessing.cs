using System;
using Startron.MazeBase;
using Startron.Spacejack;

namespace Startron {
    /// <summary>
    /// The station's keys, room by room as StationRendering draws them (GameState.room). Rooms
    /// change only on a fresh key and not while the captain's log is open; the arcade games run
    /// their own keys either way.
    /// </summary>
    class StationProcessing {
        /// <summary>
        /// The walkway camera stands on a ring of this radius at stationTorusAngle, turned by
        /// CAMERA_TURN degrees from it, so that each sign is on screen inside its arc.
        /// </summary>
        const double CAMERA_RADIUS = 7D;
        const double CAMERA_TURN = 236D;
        const double WALK_STEP = 2D;
        /// <summary>
        /// Floor rows this near the horizon take the dark colour; the maze uses 16.
        /// </summary>
        const int STATION_LIGHT = 8;
        const int MAZE_LIGHT = 16;
        const int BANK_MAX_SIZE = 100000;
        // Engine colours of the pink, mint and cyan thrusters (addons rows 2 to 4).
        static readonly short[] THRUSTER_COLOURS = { 12, 10, 9 };
        const int PATRON_LINES = 5;

        static readonly Random random = new Random();
        /// <summary>
        /// The station the player is aboard, null once they leave; another body (or a new world)
        /// means a fresh arrival.
        /// </summary>
        static Entity dockedAt;

        public static void Process(Input input, Beeper beeper) {
            // While the doors close on the way out (stage 1) the player is leaving, not arriving.
            Entity station = GameUtil.GetCurrentEntity();
            if (station != dockedAt && GameState.transitionStage != 1) {
                Arrive(station);
            }

            // The games check the log themselves, and the rocks keep moving while it is open.
            switch (GameState.room) {
                case 7:
                    RockBlasterProcessing.Process(input);
                    break;
                case 11:
                    MazeBaseProcessing.Process(input, beeper);
                    break;
                case 9:
                    SpacejackProcessing.Process(input, beeper);
                    break;
            }

            if (GameState.captainsLogOpen || GameState.transitionStage != 0) return;

            // Walking goes on while an arrow is held, so it does not wait for a fresh key.
            if (IsWalkway() && (input.leftKey || input.rightKey)) {
                GameState.stationTorusAngle = ProgramUtil.WrapValue(GameState.stationTorusAngle + (input.rightKey ? WALK_STEP : -WALK_STEP));
                PlaceCamera();
            }

            if (GameState.keyLock) return;

            if (input.rKey) {
                TransmissionsProcessing.Toggle(beeper);
                return;
            }

            switch (GameState.room) {
                case 0:
                    ProcessDatabase(input, beeper);
                    break;
                case 1:
                    ProcessBar(input, beeper);
                    break;
                case 3:
                case 6:
                case 8:
                    if (!ProcessShop(input, beeper) && input.lKey) Enter(beeper, 5);
                    break;
                case 4:
                    ProcessAddons(input, beeper);
                    break;
                case 7:
                case 9:
                case 11:
                    if (input.lKey) {
                        Enter(beeper, 1);
                    }
                    break;
                case 10:
                    ProcessBank(input, beeper);
                    break;
                case 12:
                    if (input.pKey) {
                        if (GameState.chits < GameState.fine) {
                            Refuse(beeper, "notEnoughChits");
                        } else {
                            beeper.BeepAcknowledge();
                            GameState.chits -= GameState.fine;
                            GameState.fine = 0;
                        }
                    } else if (input.lKey) {
                        Enter(beeper, 5);
                    }
                    break;
                default:
                    ProcessWalkway(input, beeper);
                    break;
            }
        }

        /// <summary>
        /// A pirate hideout opens on its shop, and an unpaid fine on the administration;
        /// otherwise the walk starts on the walkway.
        /// </summary>
        static void Arrive(Entity station) {
            dockedAt = station;
            GameState.conversation = null;
            GameState.room = 5;
            if (IsPirate()) {
                GameState.room = 8;
                LoadMenu(Constant.PIRATE_MENU);
            } else if (GameState.fine > 0) {
                GameState.room = 12;
            }
            PlaceCamera();
        }

        /// <summary>
        /// The test StationRendering uses: a planet, worm hole or black hole system with exactly one
        /// way in.
        /// </summary>
        static bool IsPirate() {
            System system = GameUtil.GetCurrentSystem();
            int ways = (system.n > -1 ? 1 : 0) + (system.s > -1 ? 1 : 0) + (system.e > -1 ? 1 : 0) + (system.w > -1 ? 1 : 0);
            return ways == 1 && (system.type == SystemConstants.systemPlanet || system.type == SystemConstants.systemWormHole || system.type == SystemConstants.systemBlackHole);
        }

        static bool IsWalkway() {
            return GameState.room == 2 || GameState.room == 5 || GameState.room > 12;
        }

        static void PlaceCamera() {
            double angle = GameState.stationTorusAngle * (Math.PI / 180D);
            GameState.cam3DX = CAMERA_RADIUS * Math.Sin(angle);
            GameState.cam3DZ = CAMERA_RADIUS * Math.Cos(angle);
            GameState.cam3DAY = ProgramUtil.WrapValue(GameState.stationTorusAngle + CAMERA_TURN);
            Graphics3DUtil.ambientLight = STATION_LIGHT;
        }

        static void Enter(Beeper beeper, byte room) {
            beeper.BeepAcknowledge();
            if (GameState.room == 11) {
                PlaceCamera();
            }
            GameState.room = room;
        }

        static void LoadMenu(int[,] menu) {
            GameState.currentMenu = menu;
            GameState.menuChoice = 0;
        }

        static void Refuse(Beeper beeper, string key) {
            beeper.BeepError();
            GameUtil.SetWarning(GameState.text.GetText(key));
        }

        static bool InArc(double from, double to) {
            return GameState.stationTorusAngle >= from && GameState.stationTorusAngle <= to;
        }

        /// <summary>
        /// Each sign's key works inside the arc where StationRendering shows the sign.
        /// </summary>
        static void ProcessWalkway(Input input, Beeper beeper) {
            if (input.dKey && (InArc(0D, 20D) || InArc(160D, 200D) || InArc(340D, 360D))) {
                GameState.page = 0;
                Enter(beeper, 0);
            } else if (input.aKey && InArc(12D, 42D) && GameState.inEntity % 2 == 0) {
                GameState.menuChoice = 0;
                Enter(beeper, 4);
            } else if (input.pKey && InArc(12D, 42D) && GameState.inEntity % 2 == 1) {
                LoadMenu(Constant.PARTS_MENU);
                Enter(beeper, 3);
            } else if (input.kKey && InArc(60D, 90D)) {
                Enter(beeper, 10);
            } else if (input.cKey && InArc(102D, 132D)) {
                LoadMenu(Constant.SCRAP_MENU);
                Enter(beeper, 6);
            } else if (input.bKey && InArc(282D, 312D)) {
                LoadMenu(Constant.BAR_MENU);
                GameState.conversation = null;
                Enter(beeper, 1);
            } else if (input.lKey && InArc(238D, 270D)) {
                beeper.BeepAcknowledge();
                dockedAt = null;
                GameUtil.Transition(GameState.location, Core.perspectiveOverview);
                // The body view runs next in this frame; the lock keeps it from acting on this l.
                GameState.keyLock = true;
            }
        }

        static void ProcessDatabase(Input input, Beeper beeper) {
            int pages = (IsPirate() ? GameState.text.pirateDatabase : GameState.text.database).GetLength(0);
            if (input.leftKey && GameState.page > 0) {
                beeper.BeepMessage();
                GameState.page--;
            } else if (input.rightKey && GameState.page < pages - 1) {
                beeper.BeepMessage();
                GameState.page++;
            } else if (input.lKey) {
                Enter(beeper, 5);
            }
        }

        /// <summary>
        /// ↑/↓ choose a row of currentMenu, ← buys one and → sells one. True when a key was used.
        /// </summary>
        static bool ProcessShop(Input input, Beeper beeper) {
            int rows = GameState.currentMenu.GetLength(0);
            int item = GameState.currentMenu[GameState.menuChoice, 0];
            int buyPrice = GameState.currentMenu[GameState.menuChoice, 1];
            if (input.upKey || input.downKey) {
                beeper.BeepMessage();
                GameState.menuChoice = (byte) ((GameState.menuChoice + (input.upKey ? rows - 1 : 1)) % rows);
            } else if (input.leftKey) {
                if (buyPrice < 0) {
                    Refuse(beeper, "notForSale");
                } else if (GameState.chits < buyPrice) {
                    Refuse(beeper, "notEnoughChits");
                } else if (!InventoryUtil.Give(GameState.inventory, (byte) item)) {
                    Refuse(beeper, "cargoFull");
                } else {
                    beeper.BeepAcknowledge();
                    GameState.chits -= buyPrice;
                }
            } else if (input.rightKey) {
                if (InventoryUtil.GetAmount(GameState.inventory, (byte) item) < 1) {
                    Refuse(beeper, "noStock");
                } else {
                    beeper.BeepAcknowledge();
                    InventoryUtil.Take(GameState.inventory, (byte) item);
                    GameState.chits += GameState.currentMenu[GameState.menuChoice, 2];
                }
            } else {
                return false;
            }
            return true;
        }

        static void ProcessAddons(Input input, Beeper beeper) {
            int row = GameState.menuChoice;
            int price = Constant.ADDONS_MENU[row, 1];
            bool thruster = row >= 2 && row <= 4;
            if (input.upKey || input.downKey) {
                beeper.BeepMessage();
                GameState.menuChoice = (byte) ((row + (input.upKey ? 6 : 1)) % 7);
            } else if (input.spaceKey || input.enterKey) {
                if (thruster ? GameState.engineColour == THRUSTER_COLOURS[row - 2] : AttributeUtil.Contains(GameState.addons, (byte) Constant.ADDONS_MENU[row, 0])) {
                    Refuse(beeper, "addonHeld");
                } else if (!thruster && !AttributeUtil.Contains(GameState.addons, 0)) {
                    Refuse(beeper, "noAddonSlot");
                } else if (GameState.chits < price) {
                    Refuse(beeper, "notEnoughChits");
                } else {
                    beeper.BeepAcknowledge();
                    GameState.chits -= price;
                    if (thruster) {
                        GameState.engineColour = THRUSTER_COLOURS[row - 2];
                    } else {
                        AttributeUtil.Add(GameState.addons, (byte) Constant.ADDONS_MENU[row, 0]);
                    }
                }
            } else if (input.lKey) {
                Enter(beeper, 5);
            }
        }

        /// <summary>
        /// With a conversation open, l closes it and h hands in the job's goods; otherwise the
        /// bar's shop, its games, talk and work.
        /// </summary>
        static void ProcessBar(Input input, Beeper beeper) {
            if (GameState.conversation != null) {
                if (input.lKey) {
                    beeper.BeepMessage();
                    GameState.conversation = null;
                } else if (input.hKey && GameState.jobIndex > -1) {
                    HandIn(beeper);
                }
                return;
            }
            if (ProcessShop(input, beeper)) return;

            if (input.aKey && GameState.inEntity % 3 == 0) {
                Enter(beeper, 7);
            } else if (input.aKey && GameState.inEntity % 3 == 1) {
                Graphics3DUtil.ambientLight = MAZE_LIGHT;
                // The ring moved the camera; it goes back on the player's maze cell.
                GameState.cam3DX = 4 * MazeBaseGameState.positionX * MazeBaseGameState.wallSize;
                GameState.cam3DZ = 4 * MazeBaseGameState.positionZ * MazeBaseGameState.wallSize;
                GameState.cam3DAY = MazeBaseGameState.camAngle;
                Enter(beeper, 11);
            } else if (input.pKey) {
                SpacejackProcessing.SetUp();
                Enter(beeper, 9);
            } else if (input.tKey) {
                beeper.BeepMessage();
                GameState.jobIndex = -1;
                GameState.conversation = new Transmission(GameUtil.GetRandomFrame((byte) random.Next(4)), GameState.text.GetText("patron" + random.Next(PATRON_LINES)));
            } else if (input.oKey) {
                beeper.BeepMessage();
                GameState.jobIndex = random.Next(Constant.WORK_OPTIONS.GetLength(0));
                GameState.conversation = new Transmission(GameUtil.GetRandomFrame((byte) random.Next(4)), GameState.text.GetText("jobOffer1")
                        + Constant.WORK_OPTIONS[GameState.jobIndex, 1] + " x " + GameState.text.GetResourceName((byte) Constant.WORK_OPTIONS[GameState.jobIndex, 0])
                        + GameState.text.GetText("jobOffer2") + Constant.WORK_OPTIONS[GameState.jobIndex, 2] + ".");
            } else if (input.lKey) {
                Enter(beeper, 5);
            }
        }

        /// <summary>
        /// Takes the job's resources for its reward and changes the station's rating of the
        /// delegate's kind.
        /// </summary>
        static void HandIn(Beeper beeper) {
            int job = GameState.jobIndex;
            byte resource = (byte) Constant.WORK_OPTIONS[job, 0];
            short amount = (short) Constant.WORK_OPTIONS[job, 1];
            if (InventoryUtil.GetAmount(GameState.inventory, resource) < amount) {
                Refuse(beeper, "jobShort");
                return;
            }
            beeper.BeepAcknowledge();
            InventoryUtil.Take(GameState.inventory, resource, amount);
            GameState.chits += Constant.WORK_OPTIONS[job, 2];
            GameUtil.ModifyEntityRating(GameUtil.GetCurrentEntity(), Constant.WORK_OPTIONS[job, 4], Constant.WORK_OPTIONS[job, 3]);
            GameState.conversation = null;
            GameState.jobIndex = -1;
            GameUtil.SetMessage(GameState.text.GetText("jobDone"));
        }

        /// <summary>
        /// i and e change the transaction size tenfold, d and w move that many chits in and out.
        /// </summary>
        static void ProcessBank(Input input, Beeper beeper) {
            int size = GameState.bankTransactionSize;
            if (input.iKey && size < BANK_MAX_SIZE) {
                beeper.BeepMessage();
                GameState.bankTransactionSize = size * 10;
            } else if (input.eKey && size > 1) {
                beeper.BeepMessage();
                GameState.bankTransactionSize = size / 10;
            } else if (input.dKey || input.wKey) {
                if ((input.dKey ? GameState.chits : GameState.bankChits) < size) {
                    Refuse(beeper, input.dKey ? "notEnoughChits" : "notEnoughInBank");
                    return;
                }
                beeper.BeepAcknowledge();
                int change = input.dKey ? size : -size;
                GameState.chits -= change;
                GameState.bankChits += change;
            } else if (input.lKey) {
                Enter(beeper, 5);
            }
        }
    }
}
