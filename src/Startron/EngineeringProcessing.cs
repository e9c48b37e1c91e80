namespace Startron {
    /// <summary>
    /// Engineering's keys: ↑/↓ choose a damage, p repairs it with its REPAIR_MENU cost, u raises
    /// the petroop tank by one for 10 of resource 144 and f makes one petroop from 10 of resource
    /// 138, then r, b, v and c. A cost the cargo can't pay is refused with a warning.
    /// </summary>
    class EngineeringProcessing {

        public static void Process(Input input, Beeper beeper) {
            if (GameState.keyLock || GameState.captainsLogOpen || GameState.transitionStage != 0) return;

            if (input.upKey && GameState.damageChoice > 0) {
                beeper.BeepMessage();
                GameState.damageChoice--;
            }
            else if (input.downKey && GameState.damageChoice < GameState.damages.Length - 1) {
                beeper.BeepMessage();
                GameState.damageChoice++;
            }
            else if (input.pKey && GameState.damages[GameState.damageChoice] > 0) {
                foreach (var recipe in Constant.REPAIR_MENU) {
                    if (recipe.tile == GameState.damages[GameState.damageChoice]) {
                        if (Pay(beeper, recipe.resources)) {
                            AttributeUtil.Remove(GameState.damages, recipe.tile);
                            GameUtil.SetMessage(GameState.text.GetText("repaired"));
                        }
                        break;
                    }
                }
            }
            else if (input.uKey && GameState.maxPetroop < 15) {
                if (Pay(beeper, new byte[,] { { 144, 10 } })) {
                    GameState.maxPetroop++;
                    GameUtil.SetMessage(GameState.text.GetText("petroopUpgraded"));
                }
            }
            else if (input.fKey && GameState.petroop < GameState.maxPetroop) {
                if (Pay(beeper, new byte[,] { { 138, 10 } })) {
                    GameState.petroop++;
                    GameUtil.SetMessage(GameState.text.GetText("fuelConverted"));
                }
            }
            else if (input.rKey) TransmissionsProcessing.Toggle(beeper);
            else if (input.bKey) BridgeProcessing.Go(beeper, Core.perspectiveBridge);
            else if (input.vKey && !GameState.destructionSystemOn) BridgeProcessing.Go(beeper, Core.perspectiveOverview);
            else if (input.cKey) BridgeProcessing.Go(beeper, Core.perspectiveCargo);
        }

        /// <summary>
        /// Takes every [resource, amount] row from the cargo, or nothing when any row falls short.
        /// </summary>
        static bool Pay(Beeper beeper, byte[,] cost) {
            for (int i = 0; i < cost.GetLength(0); i++) {
                if (InventoryUtil.GetAmount(GameState.inventory, cost[i, 0]) < cost[i, 1]) {
                    beeper.BeepError();
                    GameUtil.SetWarning(GameState.text.GetText("buildWarningInsufficient"));
                    return false;
                }
            }
            for (int i = 0; i < cost.GetLength(0); i++) InventoryUtil.Take(GameState.inventory, cost[i, 0], cost[i, 1]);
            beeper.BeepAcknowledge();
            return true;
        }
    }
}
