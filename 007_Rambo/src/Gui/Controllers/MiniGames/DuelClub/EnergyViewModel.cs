/*
 * Exposes the player's duel energy, its capacity and its hourly regeneration rate for the energy
 * view. To keep Amount current while energy regenerates, it schedules a one-shot tick at the
 * model's next energy update time. When that tick fires or an EnergyChanged event arrives, it
 * raises Amount and schedules the next tick. At most one tick is pending at a time, and disposal
 * cancels it and releases the event subscriptions.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements.Resource;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class EnergyViewModel : DuelClubViewModel, ILimitedResourceData
    {
        /// <summary>
        /// 36,000,000,000 ticks per hour divided by 10,000 ticks per millisecond gives 3,600,000
        /// milliseconds in an hour.
        /// </summary>
        private const double MS_IN_HOUR = TimeSpan.TicksPerHour / TimeSpan.TicksPerMillisecond;

        private const string GROW_AMOUNT_LOCALE_KEY = "formatted_rate_short";

        /// <summary>
        /// The pending tick for the next regeneration update, or null when none is scheduled.
        /// </summary>
        private ITickEvent _timerUpdateTickEvent;

        public EnergyViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public int Amount
        {
            get
            {
                return Model.EnergyAmount;
            }
        }

        public int Capacity
        {
            get
            {
                return Model.EnergyCapacity;
            }
        }

        public LocalizedString GrowAmountString
        {
            get
            {
                return GROW_AMOUNT_LOCALE_KEY.Localize(EnergyPerHour);
            }
        }

        private double EnergyPerHour
        {
            get
            {
                // Treats the generation speed as milliseconds per energy unit: a speed of 600,000
                // gives 3,600,000 / 600,000 = 6 energy per hour.
                return MS_IN_HOUR / Model.EnergyGenerationSpeed;
            }
        }

        public string IconName
        {
            get
            {
                return Model.EnergyIcon;
            }
        }

        public LocalizedString TooltipText
        {
            get
            {
                // Formatted with the capacity first and the hourly rate second.
                return "duel_club_energy_tooltip".Localize(Capacity, EnergyPerHour);
            }
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Scheduled before subscribing, so the first regeneration update is queued even if no
            // EnergyChanged event ever arrives.
            ScheduleUpdate();
            Subscribe<EnergyChanged>(OnEnergyChanged);
        }
        
        protected override void OnDispose()
        {
            DisposeTickEvent();

            var eventDispatcher = Use<IEventDispatcher>();
            // The dispatcher may be absent at disposal, so the release is skipped instead of
            // failing.
            if (eventDispatcher != null)
            {
                eventDispatcher.Release(this);
            }
            
            base.OnDispose();
        }

        private void OnEnergyChanged(EnergyChanged args)
        {
            OnEnergyChanged();
        }

        private void OnEnergyChanged()
        {
            // Only Amount is announced; capacity, rate and tooltip are not re-read here.
            PropertyChanged(() => Amount);
            ScheduleUpdate();
        }

        private void ScheduleUpdate()
        {
            // Cancels any earlier tick first, so repeated changes never leave more than one
            // pending update.
            DisposeTickEvent();
            var nextEnergyUpdateTime = Model.NextEnergyUpdateTime;
            // A null time means the model expects no further regeneration, so no tick is queued
            // and updates resume only on an EnergyChanged event.
            if (nextEnergyUpdateTime == null)
            {
                return;
            }

            // The tick calls the parameterless OnEnergyChanged, which schedules the next tick, so
            // updates chain from one regeneration moment to the next.
            _timerUpdateTickEvent = Use<ITickingService>().Global.AddAt(nextEnergyUpdateTime.Value, OnEnergyChanged);
        }

        private void DisposeTickEvent()
        {
            if (_timerUpdateTickEvent == null)
            {
                return;
            }

            _timerUpdateTickEvent.Dispose();
            _timerUpdateTickEvent = null;
        }
    }
}
