/*
 * Decides whether a hero may join a clan-war attack troop, written as a sequence of scenario
 * steps. A used hero throws, an assignable hero succeeds at once, and a selected hero gets a
 * confirm dialog whose yes button sets success. Any other hero fails.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ViewServices;

namespace Rambo.Gui.Controllers.PlacingHeroScenarios
{
    public class ClanWarTroopPlacingHeroScenario : PlacingHeroScenarioBase<ClanWarTroopPlacingHeroScenarioViewModel>
    {
        private IEnumerable<IScenarioStep> ShowClanWarReassignDialog()
        {
            SimpleDialog dialog = Use<IGuiManager>().ShowDialog<SimpleDialog>();
            // The wait step is made from the dialog before its init, so the scenario pauses until
            // the dialog is disposed. Closing without yes sets no result here.
            IScenarioStep scenario = new WaitForViewDisposalStep(dialog);
            dialog.InitYesNoDialog("clan_war_units_choose_hero_title".Localize(), "clan_war_units_choose_hero_desc".Localize(ViewModel.HeroName), 
                "change_hero_place_button".Localize(), "cancel_button".Localize());
            dialog.OnYesCallback += () => {
                SetResult(PlacingHeroScenarioResult.Success);
                dialog.Close();
            };
            yield return scenario;
        }
        public override IEnumerable<IScenarioStep> Scenario()
        {
            // The order of checks matters: a used hero throws even if it would also count as
            // assignable or selected.
            if (ViewModel.IsUsed)
            {
                string message = $"Can't hire used hero (id = {ViewModel.HeroId})";
                throw new System.InvalidOperationException(message);
            }
            else if (ViewModel.CanAssign)
            {
                SetResult(PlacingHeroScenarioResult.Success);
                yield break;
            }
            else if (ViewModel.IsSelected)
            {
                foreach (var step in ShowClanWarReassignDialog())
                {
                    yield return step;
                }
                yield break;
            }
            SetResult(PlacingHeroScenarioResult.Fail);
        }
    }
}
