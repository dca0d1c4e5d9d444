/*
 * Switch step that goes to the mine map and cell given at construction, and ends when the move
 * reports completion.
 */
using System;

namespace Rambo.Scenarios.ScenarioSteps {

    public class MineSwitchScenarioStep : SwitchScenarioStep {

        private string _mineMapId;
        private string _cellId;

        public MineSwitchScenarioStep(string mineMapId, string cellId) {
            _mineMapId = mineMapId;
            _cellId = cellId;
        }

        protected override void DoSwitch(Action onSwitchCompleted) {
            GameStateManager.GoToMine(_mineMapId, _cellId, onSwitchCompleted);
        }
    }
}
