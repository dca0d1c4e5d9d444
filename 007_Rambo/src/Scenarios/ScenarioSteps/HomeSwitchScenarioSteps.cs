/*
 * Switch step that returns home and ends once the return reports completion.
 */
using System;

namespace Rambo.Scenarios.ScenarioSteps {

    public class HomeSwitchScenarioSteps : SwitchScenarioStep {

        protected override void DoSwitch(Action onSwitchCompleted) {
            GameStateManager.ReturnHome(onSwitchCompleted);
        }
    }
}
