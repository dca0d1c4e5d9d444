/*
 * Wraps another IFxDataProvider and forwards every value, except that SetDuration can replace the
 * duration.
 */
using System;
using evtedor.battle;

namespace Rambo.Battle.Fx
{
    /**
    * Обертка для FxDataProvider для переопределения параметров.
    */
    public class OverridableFxDataProvider : IFxDataProvider
    {
        private readonly IFxDataProvider provider;
        /// <summary>
        /// Null until SetDuration is called; while it is null, the wrapped provider's duration is
        /// used.
        /// </summary>
        private Int32? duration;

        public OverridableFxDataProvider(IFxDataProvider provider)
        {
            this.provider = provider;
        }

        public Int32 getDelay()
        {
            return provider.getDelay();
        }

        public Double getRealRange()
        {
            return provider.getRealRange();
        }

        public void SetDuration(Int32 duration)
        {
            this.duration = duration;
        }

        public Int32 getDuration()
        {
            // Once set, the override wins even when it is zero.
            return duration ?? provider.getDuration();
        }

        public Int32 getPeriod()
        {
            return provider.getPeriod();
        }
    }
}
