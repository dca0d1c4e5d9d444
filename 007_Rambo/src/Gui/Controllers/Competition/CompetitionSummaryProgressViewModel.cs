using System.Collections.Generic;

namespace Rambo.Gui.Controllers.Competition
{
    /// <summary>
    /// Take into account that behaviour depends on the event behaviour.
    /// This view is part of the common design, but is still specialized from
    /// the game perspective and cannot be used by the other game that uses
    /// the same design.
    /// </summary>
    public class CompetitionSummaryProgressViewModel : CompetitionDependentViewModel
    {
        public CompetitionSummaryProgressViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public IEnumerable<CompetitionSummaryProgressItemViewModel> Items
        {
            get
            {
                // Lazy iterator: every enumeration creates and initialises fresh child view
                // models, one per reward definition.
                foreach (var def in Model.RewardsDefs)
                {
                    var viewModel = CreateChildViewModel<CompetitionSummaryProgressItemViewModel>();
                    // Init must come before SetRewardDef so the item knows its competition when
                    // the reward is applied.
                    viewModel.Init(Model.Id);
                    viewModel.SetRewardDef(def);
                    yield return viewModel;
                }
            }
        }
    }
}
