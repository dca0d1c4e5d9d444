using System.Linq;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.Competition.CompetitionSelector
{
    /// <summary>
    /// The button that opens the competition selector: its badge counts the active competitions
    /// with something to show (a new stage, rewards to collect). The count follows the
    /// competitions' notification and active state events; the dispatcher releases the view
    /// model when it is disposed.
    /// </summary>
    public class CompetitionButtonViewModel : ViewModelBase
    {
        public CompetitionButtonViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public int NotificationCount
        {
            get { return DataCenter.CompetitionsModel.Count(model => model.IsActive && model.HasNotification); }
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            Use<IEventDispatcher>().Subscribe<CompetitionNotificationStateChanged>(this, OnCompetitionChanged);
            Use<IEventDispatcher>().Subscribe<CompetitionActiveStateChanged>(this, OnCompetitionChanged);
        }

        private void OnCompetitionChanged(CompetitionEvent parameters)
        {
            PropertyChanged(() => NotificationCount);
        }
    }
}
