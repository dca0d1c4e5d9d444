/*
 * Runs the hire phases for a troop in an NPC chain event. The initial checks throw when the chain
 * forbids squad changes. Otherwise they fail with a warning or alert when squads are not fully
 * staffed, heroes are unavailable or units are unavailable, tested in that order. After hero
 * placement, the resource spend tool confirms the cost, and the scenario waits on flags set by its
 * callbacks. It then issues the hire and waits each frame until the view model reports it
 * finished. On success it refreshes the chain screens and unlocks the chain event if it is locked.
 */
using Rambo.Gui.Controllers.PlacingHeroScenarios;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;
using Rambo.Tools;
using System;
using System.Collections.Generic;

namespace Rambo.Gui.Controllers.HireScenarios
{
    public class NpcChainHireScenario : HireScenario<NpcChainHireScenarioViewModel>
    {
        private bool _isResourceSpendToolDone;
        
        private bool? _spendReal;
        private IGuiManager GuiManager { get { return this.Use<IGuiManager>(); } }
        
        protected override IEnumerable<IScenarioStep> ExecuteInitialChecks()
        {
            if (!ViewModel.CanChangeSquads)
            {
                throw new InvalidOperationException("Npc chain squads modifications are not allowed");
            }

            // Only the first failing check is shown. Each one sets Fail and stops this phase, so
            // the base loop skips the rest.
            if (!ViewModel.AreAllSquadsStaffed)
            {
                GuiManager.ShowWarning(ViewModel.NotStaffedAlertText, -1f);
                SetResult(HireScenarioResult.Fail);
                yield break;
            }

            if (!ViewModel.AreHeroesAvailable)
            {
                GuiManager.ShowAlert(ViewModel.HeroesAreUnavailableAlertText);
                SetResult(HireScenarioResult.Fail);
                yield break;
            }

            if (!ViewModel.AreUnitsAvailable)
            {
                GuiManager.ShowAlert(ViewModel.UnitsAreUnavailableAlertText);
                SetResult(HireScenarioResult.Fail);
                yield break;
            }
        }

        protected override IPlacingHeroScenario StartPlacingHeroScenario(PlacingHeroScenarioViewModelBase viewModel, System.Action<IPlacingHeroScenario> onFinish)
        {
            return this.Use<IScenarioService>().StartScenario<NpcChainPlacingHeroScenario>(viewModel, scenario =>
            {
                onFinish(scenario);
            });
        }

        protected override IEnumerable<IScenarioStep> PrepareUnitsHiring()
        {
            // Cleared before Process so that stale callback values from an earlier call are not
            // read.
            _spendReal = null;
            _isResourceSpendToolDone = false;
            ResourceSpendTool.Process(ViewModel.HireCost, 
                                        false,
                                        GuiManager,
                                        ViewModel.GetResourcesCostFunc,
                                        null, 
                                        ViewModel.PlayerResources,
                                        OnResourceSpendToolCallback,
                                        null,
                                        null,
                                        OnResourceSpendToolDone);

            var waitFrameStep = new WaitFrameStep();
            while (!_isResourceSpendToolDone)
            {
                yield return waitFrameStep;
            }

            // If the tool finishes without a confirm callback, the spend was not confirmed and the
            // hire fails here.
            if (!_spendReal.HasValue)
            {
                SetResult(HireScenarioResult.Fail);
                yield break;
            }
        }

        private void OnResourceSpendToolCallback(bool resourcesEnough, bool hasFreeBuilders)
        {
            _spendReal = !resourcesEnough;
        }

        private void OnResourceSpendToolDone()
        {
            _isResourceSpendToolDone = true;
        }
        
        protected override IEnumerable<IScenarioStep> ExecuteTroopHire()
        {
            // The Value access relies on the base loop: a null _spendReal sets Fail in
            // PrepareUnitsHiring, which ends the run before this phase.
            ViewModel.Hire(_spendReal.Value);

            var waitFrameStep = new WaitFrameStep();

            while (!ViewModel.IsHireFinished)
            {
                yield return waitFrameStep;
            }
        }

        protected override IEnumerable<IScenarioStep> OnHireSuccessful()
        {
            UpdateNpcChainScreens();
            
            if (ViewModel.IsEventLocked)
            {
                ViewModel.UnlockChain();
            }
            
            yield break;
        }

        private void UpdateNpcChainScreens()
        {
            GuiManagerTools.TryUpdateNpcChainPreviewScreen(GuiManager);
            
            // The chain screen is re-shown and initialised only while the game state is the NPC
            // chain global map; the preview screen update is tried in any state.
            if (GameStateTools.IsNpcChainGlobalMap(GameStateManager.GameState))
            {
                GuiManager.ShowScreen<ScreenNpcChain>().Init();
            }
        }
    }
}
