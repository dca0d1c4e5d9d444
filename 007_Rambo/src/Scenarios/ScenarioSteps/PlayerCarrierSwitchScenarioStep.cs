/*
 * Switch step that moves to the player's own carrier and ends when the move completes.
 */
using System;

namespace Rambo.Scenarios.ScenarioSteps {

    public class PlayerCarrierSwitchScenarioStep : SwitchScenarioStep {

        protected override void DoSwitch(Action onSwitchCompleted) {
            GameStateManager.GoToOurCarrier(onSwitchCompleted);
        }
    }
}
