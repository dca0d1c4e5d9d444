/*
 * Runs the hire phases for a clan war troop on top of the shared hire scenario flow. It refuses to
 * start if the attack slot is already used. It then lets the resource spend tool confirm the cost
 * and waits frame by frame, first for that tool and then for the hire command. If the tool
 * finishes without confirming, the scenario fails. The two fields are written by the tool's
 * callbacks and read by the waiting phases.
 */
using System;
using System.Collections.Generic;
using Rambo.Gui.Controllers.PlacingHeroScenarios;
using Rambo.Models;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;
using Rambo.Tools;

namespace Rambo.Gui.Controllers.HireScenarios
{
    public class ClanWarTroopHireScenario : HireScenario<ClanWarTroopHireScenarioViewModel>
    {
        private bool? spendReal;

        private bool isResourceSpendToolDone;
        private IGuiManager GuiManager { get { return this.Use<IGuiManager>(); } }

        private void OnResourceSpendToolConfirmed(bool resourcesEnough, bool hasFreeBuilders)
        {
            
            // True when the tool reported that resources were not enough; the value is passed to
            // Hire unchanged.
            spendReal = !resourcesEnough;
        }

        private void OnResourceSpendToolDone()
        {
            isResourceSpendToolDone = true;
        }
        
        protected override IEnumerable<IScenarioStep> ExecuteInitialChecks()
        {
            if (ViewModel.IsAttackUsed)
            {
                throw new InvalidOperationException(string.Format("Can't hire clan war troop. Attack {0} is used.", ViewModel.AttackIndex));
            }
            
            yield break;
        }

        protected override IPlacingHeroScenario StartPlacingHeroScenario(PlacingHeroScenarioViewModelBase viewModel, 
            Action<IPlacingHeroScenario> onFinish)
        {
            return this.Use<IScenarioService>().StartScenario<ClanWarTroopPlacingHeroScenario>(viewModel, scenario =>
            {
                onFinish(scenario);
            });
        }

        protected override IEnumerable<IScenarioStep> PrepareUnitsHiring()
        {
            // Both fields are reset before each Process call, so the wait loop and the null check
            // see only this call's callbacks.
            spendReal = null;
            isResourceSpendToolDone = false;
            ResourceSpendTool.Process(ViewModel.HireCost, 
                false,
                GuiManager,
                ViewModel.GetResourcesCostFunc,
                null, 
                ViewModel.PlayerResources,
                OnResourceSpendToolConfirmed,
                null,
                null,
                OnResourceSpendToolDone);
            
            var waitFrameStep = new WaitFrameStep();

            while (!isResourceSpendToolDone)
            {
                yield return waitFrameStep;
            }

            // If the tool finishes without a confirm callback, spendReal stays null; this marks
            // the scenario failed, and the run ends after this phase.
            if (!spendReal.HasValue)
            {
                SetResult(HireScenarioResult.Fail);
                yield break;
            }
        }

        protected override IEnumerable<IScenarioStep> ExecuteTroopHire()
        {
            // Returns at once if no confirmation was recorded.
            if (!spendReal.HasValue)
            {
                yield break;
            }
            
            ViewModel.Hire(spendReal.Value);
            var waitFrameStep = new WaitFrameStep();

            while (!ViewModel.IsHireFinished)
            {
                yield return waitFrameStep;
            }
        }

        protected override IEnumerable<IScenarioStep> OnHireSuccessful()
        {
            yield break;
        }
    }
}
