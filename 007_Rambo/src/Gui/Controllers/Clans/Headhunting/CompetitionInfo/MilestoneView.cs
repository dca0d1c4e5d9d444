/*
 * Shows or hides the milestone's game object from the view model's IsVisible flag. It adds that
 * binding to those of the base view.
 */
using System.Linq.Expressions;

namespace Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo
{
    public abstract class MilestoneView : HeadhuntingMovableView<MilestoneViewModel>
    {
        private bool IsVsisible
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            this.Bind(() => IsVsisible, vm => vm.IsVisible);
        }
    }
}
