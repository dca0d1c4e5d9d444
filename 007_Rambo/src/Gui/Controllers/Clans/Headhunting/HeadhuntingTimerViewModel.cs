/*
 * Supplies the text and countdown for the headhunting event timer. Description shows the current
 * event day out of the total days. TimeLeft counts down to the end of the current day. Every
 * property is re-announced when the model reports a new event period.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.MvvmTimer;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    internal class HeadhuntingTimerViewModel : ViewModelBase, ITimerViewModel
    {
        public HeadhuntingTimerViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public LocalizedString Description
        {
            get
            {
                // Expired days plus one gives the current day number. For example, 2 expired days
                // of 7 passes 3 and 7 to the string.
                return "clan_headhunting_expired_days".Localize(Model.GetExpiredEventDays(Logic.Clan) + 1, Model.GetTotalEventDays());
            }
        }

        public double TimeLeft
        {
            get
            {
                // Uses the same time units as TimeProvider.GetTime, and turns negative once the
                // day end has passed.
                return CurrentDayEndTime - Logic.TimeProvider.GetTime();
            }
        }

        private long CurrentDayEndTime
        {
            get
            {
                return Model.GetCurrentDayEndTime(Logic.Clan);
            }
        }

        private HeadhuntingModel Model
        {
            get
            {
                return this.Use<IDataCenter>().HeadhuntingModel;
            }
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // Any period change refreshes all bound properties. The handler is removed in
            // OnDispose.
            Model.EventPeriodChanged += AllPropertiesChanged;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            Model.EventPeriodChanged -= AllPropertiesChanged;
        }
    }
}
