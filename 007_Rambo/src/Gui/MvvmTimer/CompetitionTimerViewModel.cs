/*
 * Supplies a timer widget with three values: a localized description for the competition's current
 * period, the remaining time from the model, and the game logic's time provider. Once its
 * container is set, it subscribes to period-change events. When an event's id matches this model,
 * it refreshes every property.
 */
using Elravan.Locale;
using Elravan.Log;
using Rambo.Gui.Controllers.Competition;
using Rambo.Services.ModelServices.Events;
using Rambo.SharedLogic;
using evtedor.modules;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.MvvmTimer
{
    public class CompetitionTimerViewModel : CompetitionDependentViewModel, ITimerViewModel
    {
        private const string _expectedLocale = "not_started_timer";
        private const string _startedLocale = "clan_headhunting_expired_days";
        private const string _calculatingLocale = "calculating_timer";
        private const string _finishedLocale = "get_rewards_timer";

        /// <summary>
        /// A missing stage index counts as the first stage.
        /// </summary>
        private int CurrentPeriod => Model.StageIndex ?? 0;
        private int PeriodsCount => Model.ActiveStagesCount;
                
        public LocalizedString Description
        {
            get
            {
                EventPeriod period = Model.Period;
                switch (period)
                {
                    case EventPeriod.Expected:
                        return _expectedLocale.Localize();
                    case EventPeriod.Started:
                        // Stage numbers are shown 1-based: stage index 0 of 3 active stages gives
                        // arguments 1 and 3.
                        return _startedLocale.Localize(CurrentPeriod + 1, PeriodsCount);
                    case EventPeriod.Rewarding:
                        return _finishedLocale.Localize();
                    case EventPeriod.Calculating:
                        return _calculatingLocale.Localize();
                    default:
                        // Any other period logs a warning and yields an empty string rather than
                        // throwing.
                        Tracer.LogWarning($"Unexpected model period : {period}", TagType.GUI);
                        return LocalizedString.Empty;
                }
            }
        }

        public double TimeLeft => Model.RemainingTime;
        public Elravan.Common.TimeProvider TimeProvider => Logic.TimeProvider;

        public CompetitionTimerViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            
            this.Use<IEventDispatcher>().Subscribe<EventPeriodChanged>(this, OnPeriodChanged);
        }

        private void OnPeriodChanged(EventPeriodChanged obj)
        {
            // Events for other competitions are ignored, so one competition's change does not
            // refresh another's timer.
            if (obj.EventId == Model.Id)
            {
                AllPropertiesChanged();
            }
        }
    }
}
