/*
 * Decides how placing a hero into a player squad goes. A free hero, or one already in a squad,
 * gives Success with no dialog. A hero locked by clan war or by an NPC chain gets that lock's
 * dialog. Any other busy hero gets the reassign prompt.
 */
using System.Collections.Generic;
using Rambo.Scenarios.ScenarioSteps;

namespace Rambo.Gui.Controllers.PlacingHeroScenarios
{
	public class PlayerSquadsPlacingHeroScenario : PlacingHeroScenarioBase<PlayerSquadsPlacingHeroScenarioViewModel>
	{
		public override IEnumerable<IScenarioStep> Scenario()
		{
			// Checked first, so an assignable hero never reaches the lock checks.
			if (ViewModel.CanAssign)
			{
				SetResult(PlacingHeroScenarioResult.Success);
				yield break;
			}

			if (ViewModel.IsHeroLockedByClanWar)
			{
				foreach (IScenarioStep step in ShowLockedByClanWarDialog())
				{
					yield return step;
				}

				yield break;
			}

			if (ViewModel.IsHeroLockedByNpcChain)
			{
				foreach (IScenarioStep step in ShowLockedByNpcChainDialog())
				{
					yield return step;
				}

				yield break;
			}

			foreach (IScenarioStep step in ShowReassignDialog())
			{
				yield return step;
			}
		}
	}
}
