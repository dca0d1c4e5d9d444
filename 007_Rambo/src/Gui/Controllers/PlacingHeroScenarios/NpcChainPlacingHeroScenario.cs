/*
 * Decides whether a hero may join an NPC-chain squad, as a sequence of scenario steps. It throws
 * if the chain's squads are locked and succeeds at once for a free hero or one already in this
 * chain. Heroes locked by a clan war or by another chain get their own dialog, and any other hero
 * gets the reassign dialog.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Scenarios.ScenarioSteps;

namespace Rambo.Gui.Controllers.PlacingHeroScenarios
{
    public class NpcChainPlacingHeroScenario : PlacingHeroScenarioBase<NpcChainPlacingHeroScenarioViewModel>
    {
        public override IEnumerable<IScenarioStep> Scenario()
        {
            // The squad-change check comes first, so a locked chain throws before any hero state
            // is looked at.
            if (!ViewModel.CanChangeChainSquads)
            {
                throw new System.InvalidOperationException("Npc chain squads modifications are not allowed");
            }
            else if (ViewModel.CanAssign)
            {
                SetResult(PlacingHeroScenarioResult.Success);
                yield break;
            }
            else if (ViewModel.IsHeroLockedByClanWar)
            {
                foreach (var step in ShowLockedByClanWarDialog())
                {
                    yield return step;
                }
                yield break;
            }
            else if (ViewModel.IsHeroLockedByNpcChain)
            {
                foreach (var step in ShowLockedByNpcChainDialog())
                {
                    yield return step;
                }
                yield break;
            }

            // Reached only by a hero that is busy but not locked, such as one placed on a base or
            // squad.
            foreach (var step in ShowReassignDialog())
            {
                yield return step;
            }
        }
    }
}
