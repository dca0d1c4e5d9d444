/*
 * Switch step that opens the global map for the NPC chain event id given at construction, and ends
 * once the opening signals completion.
 */
using System;

namespace Rambo.Scenarios.ScenarioSteps {

    public class NpcChainSwitchScenarioStep : SwitchScenarioStep {

        private string _chainEventId;

        public NpcChainSwitchScenarioStep(string chainEventId) {
            _chainEventId = chainEventId;
        }

        protected override void DoSwitch(Action onSwitchCompleted) {
            GameStateManager.OpenNpcChainGlobalMap(_chainEventId, onSwitchCompleted);        
        }
    }
}
