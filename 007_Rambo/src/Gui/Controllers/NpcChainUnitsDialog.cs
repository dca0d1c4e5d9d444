/*
 * Shows the troop setup dialog for an NPC chain and links its view to
 * NpcChainUnitsDialogViewModel. Bindings push the footer text into a UI label and turn tutorial
 * readiness changes into a start attempt. The tutorial starts only once OnCreate has run and the
 * view model also reports readiness. Picking units swaps this dialog for a unit selection dialog.
 * Starting a hire scenario closes it, and a fresh copy is reopened with the saved state when the
 * scenario fails.
 */
using System;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers.HireScenarios;
using Rambo.Gui.Controllers.TroopsTemplates;
using Rambo.Scenarios;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{

    [Resource("Gui/NpcChain/NpcChainUnitsDialog")]
    public class NpcChainUnitsDialog : TroopBufferDialog<NpcChainUnitsDialogViewModel>
    {

        [SerializeField]
        private Text _footerText;

        /// <summary>
        /// Set only in OnCreate, so binding updates that arrive before creation cannot start the
        /// tutorial.
        /// </summary>
        private bool _isReadyForTutorial;
        
        private bool IsViewModelReadyForTutorial
        {
            get => ViewModel.IsReadyForTutorial;
            // Whatever value the binding assigns is ignored; TryStartTutorial rereads the view
            // model flag itself.
            set => TryStartTutorial();
        }

        LocalizedString FooterText
        {
            get => ViewModel.FooterText;
            set => _footerText.text = (string)value;
        }


        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            Bind(() => IsViewModelReadyForTutorial, vm => vm.IsReadyForTutorial);
            Bind(() => FooterText, vm => vm.FooterText);
        }

        public override void OnCreate()
        {
            base.OnCreate();

            _isReadyForTutorial = true;
            TryStartTutorial();
        }

        private void TryStartTutorial()
        {
            if (!_isReadyForTutorial || !ViewModel.IsReadyForTutorial)
                return;
            
            ViewModel.TryStartTutorial();
        }

        protected override void OnSelectionHeroScreenClosed()
        {
            base.OnSelectionHeroScreenClosed();

            GuiManagerTools.TryUpdateNpcChainPreviewScreen(GuiManager);
        }

        protected override TroopBufferDialog<NpcChainUnitsDialogViewModel> ReopenDialog(IGuiManager guiManager)
        {
            return guiManager.ShowDialog<NpcChainUnitsDialog>(true);
        }

        protected override void ShowUnitSelectDialog(int squadId, string currentUnitDefId, Action<string> backAction)
        {
            var dialog = GuiManager.ShowDialog<UnitSelectDialog>(canGoToShop: true);
            // The selector gets the chain id and the back action, and this dialog closes in the
            // meantime.
            dialog.InitNpcChain(squadId, currentUnitDefId, ViewModel.ChainId, backAction);
            Close();
        }

        protected override void StartHireScenario(HireScenarioViewModel scenarioViewModel)
        {
            if (scenarioViewModel == null)
                return;

            // State and GuiManager are copied into locals before Close, so the completion callback
            // can rebuild the dialog without this instance.
            var state = ViewModel.State;
            var guiManager = GuiManager;
            Use<IScenarioService>().StartScenario(scenarioViewModel,
                (NpcChainHireScenario scenario) =>
                {
                    // A missing result counts as failure. Only failure reopens the dialog, so a
                    // successful scenario leaves it closed.
                    var isScenarioFail = (scenario.Result ?? HireScenarioResult.Fail) == HireScenarioResult.Fail;
                    if (!isScenarioFail)
                        return;

                    var dialog = ReopenDialog(guiManager);
                    dialog.ViewModel.Restore(state);
                });
            
            Close();
        }

    }
    
}
