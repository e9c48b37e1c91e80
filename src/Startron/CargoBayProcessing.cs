namespace Startron {
    /// <summary>
    /// The cargo bay's keys: the arrows move over the 30 slots (5 a row), Space or Enter beams one
    /// unit of the chosen cargo down under the ship, then r, b, v and e.
    /// </summary>
    class CargoBayProcessing {

        public static void Process(Input input, Beeper beeper) {
            if (GameState.keyLock || GameState.captainsLogOpen || GameState.transitionStage != 0) return;

            if (input.leftKey && GameState.cargoChoice > 0) {
                beeper.BeepMessage();
                GameState.cargoChoice--;
            }
            else if (input.rightKey && GameState.cargoChoice < 29) {
                beeper.BeepMessage();
                GameState.cargoChoice++;
            }
            else if (input.upKey && GameState.cargoChoice >= 5) {
                beeper.BeepMessage();
                GameState.cargoChoice -= 5;
            }
            else if (input.downKey && GameState.cargoChoice < 25) {
                beeper.BeepMessage();
                GameState.cargoChoice += 5;
            }
            else if ((input.spaceKey || input.enterKey) && CanBeamDown()) BeamDown(beeper);
            else if (input.rKey) TransmissionsProcessing.Toggle(beeper);
            else if (input.bKey) BridgeProcessing.Go(beeper, Core.perspectiveBridge);
            else if (input.vKey && !GameState.destructionSystemOn) BridgeProcessing.Go(beeper, Core.perspectiveOverview);
            else if (input.eKey) BridgeProcessing.Go(beeper, Core.perspectiveEngineering);
        }

        /// <summary>
        /// The same test that CargoBayRendering uses to offer beaming down.
        /// </summary>
        static bool CanBeamDown() {
            if (GameState.location != Core.locationBody) return false;
            Entity entity = GameUtil.GetCurrentEntity();
            return entity != null && entity.type >= 1 && entity.type <= 4 && (GameState.inSystem != 0 || GameState.inEntity != 0)
                && GameState.inSystem != GameState.lintorianSystem && GameState.inSystem != GameState.beeboopSystem && GameState.inSystem != GameState.grogSystem
                && GameState.inventory[GameState.cargoChoice, 0] != 0 && GameState.inventory[GameState.cargoChoice, 1] > 0;
        }

        /// <summary>
        /// Puts one unit into the air cell under the ship, where that cell is free and has ground
        /// under it (over void the unit would be cleared). The cell comes from the ship's position
        /// as BodyProcessing works it out: half the map's width and a quarter of its height are
        /// added, plus one side's width on the far side of a two-sided body.
        /// </summary>
        static void BeamDown(Beeper beeper) {
            if (AttributeUtil.Contains(GameState.damages, 4)) {
                beeper.BeepError();
                GameUtil.SetWarning(GameState.text.GetText("damagedTelepopper"));
                return;
            }
            Entity entity = GameUtil.GetCurrentEntity();
            int x = GameState.bodyPosX + entity.width / 2 + ((entity.type == 2 || entity.type == 3) && GameState.flipSide ? entity.width / 2 : 0);
            int y = GameState.bodyPosY + entity.height / 4 + entity.height / 2;
            if (x < 0 || x >= entity.width || y < 0 || y >= entity.height || !TileUtil.TileIsEmpty(entity.map[x, y]) || entity.map[x, y - entity.height / 2] == 0) {
                beeper.BeepError();
                GameUtil.SetWarning(GameState.text.GetText("buildWarningNotClear"));
                return;
            }
            byte resource = (byte)GameState.inventory[GameState.cargoChoice, 0];
            beeper.BeepAcknowledge();
            entity.map[x, y] = resource;
            InventoryUtil.Take(GameState.inventory, resource, 1);

            // Counts a run of the same resource for the "(xN)" message, as picking up does.
            if (GameState.lastMessageResource == resource) GameState.messageQuantity++;
            else GameState.messageQuantity = 1;
            GameState.lastMessageResource = resource;
            GameUtil.SetMessage(GameState.text.GetText("beamedDown") + GameState.text.GetResourceName(resource) + " (x" + GameState.messageQuantity + ")");
        }
    }
}
