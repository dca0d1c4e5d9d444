/*
 * Unity view for the troop templates dialog, built on TroopBufferDialog with a
 * TroopsTemplatesViewModel. It adds a save button whose tooltip opens the slot selector built by
 * the view model, and it binds that button's label. It also supplies how to reopen itself and how
 * to open the unit select dialog. Hiring closes the dialog and starts the player squads hire
 * scenario.
 */
using System;
using System.Linq.Expressions;
using Rambo.Gui.Controllers.HireScenarios;
using Rambo.Gui.Tooltips;
using Rambo.Scenarios;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TroopsTemplates
{
    [Resource("Gui/TroopsTemplatesDialog")]
    public class TroopsTemplatesDialog : TroopBufferDialog<TroopsTemplatesViewModel>
    {
        [SerializeField]
        private TooltipButton _saveTemplateTooltipButton;
        [SerializeField]
        private Text _saveTemplateButtonText;

        private Elravan.Locale.LocalizedString SaveTemplateButtonText
        {
            get { return null; }
            set { _saveTemplateButtonText.text = value; }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _saveTemplateTooltipButton.Setup<TroopSlotSelector>(ViewModel.GetSelectorSaveViewModel);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => SaveTemplateButtonText, x => x.SaveTemplateButtonText);
        }

        protected override TroopBufferDialog<TroopsTemplatesViewModel> ReopenDialog(IGuiManager guiManager)
        {
            return guiManager.ShowDialog<TroopsTemplatesDialog> (true, false, null, null);
        }

        protected override void ShowUnitSelectDialog(int squadId, string currentUnitDefId, Action<string> backAction)
        {
            GuiManager.ShowDialog<UnitSelectDialog>(true, false, null, null).InitTemplate(squadId, currentUnitDefId, backAction);
        }

        protected override void StartHireScenario(HireScenarioViewModel scenarioViewModel)
        {
            if (scenarioViewModel == null) return;

            // State and GuiManager are captured before Close, since the callback may run after
            // this dialog is gone.
            var state = ViewModel.State;
            var guiManager = GuiManager;
            Use<IScenarioService>().StartScenario<PlayerSquadsHireScenario>(scenarioViewModel,
                scenario =>
                {
                    // A missing result is treated as a failure.
                    var result = scenario.Result ?? HireScenarioResult.Fail;

                    var failed = result == HireScenarioResult.Fail;
                    var locationState = GameStateManager.GameState == GameState.Location;

                    // Only a failed hire while still in the location reopens the dialog and
                    // restores its last slot and modified flag, so the player's edits are kept.
                    if (failed && locationState)
                    {
                        ReopenDialog(guiManager).ViewModel.Restore(state);
                    }
                });

            Close();
        }
    }
}
