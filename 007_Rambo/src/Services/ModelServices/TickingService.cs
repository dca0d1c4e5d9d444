/*
 * Owns two tick schedulers, global and local, both built on the shared logic time provider, plus a
 * recurring tick that raises DayChanged at each new day start. Both schedulers are paused after
 * the container is set and after every Reset, and StartTicking releases those pauses. The day tick
 * lives on the global scheduler and reschedules itself after each firing; if game data is not
 * loaded yet, it waits for the data.
 */
using System;
using Elravan.Common;

namespace Rambo.Services.ModelServices
{
    internal class TickingService : ServiceBase, ITickingService
    {
        ITickScheduler _global;
        ITickScheduler _local;

        IDisposable _globalPauseToken;
        IDisposable _localPauseToken;

        ITickEvent _nextDayTick;

        public TickingService()
        {
        }

        public ITickScheduler Global => _global;
        public ITickScheduler Local => _local;
        public event Action DayChanged;

        /// <summary>
        /// The schedulers need the shared logic service from the container, so they are built here
        /// rather than in the constructor.
        /// </summary>
        public override void OnContainerSet()
        {
            _global = TickScheduler.Create(Use<Rambo.SharedLogic.ISharedLogic>().TimeProvider);
            _local = TickScheduler.Create(Use<Rambo.SharedLogic.ISharedLogic>().TimeProvider);

            _globalPauseToken = _global.Pause();
            _localPauseToken = _local.Pause();

            SetupNextDayTick();
        }

        public void Reset()
        {
            // A scheduler that still exists is cleared and reused; a missing or destroyed one is
            // replaced.
            if (_global != null && !IsDestroyed(_global))
                _global.Clear();
            else
                _global = TickScheduler.Create(Use<Rambo.SharedLogic.ISharedLogic>().TimeProvider);

            if (_local != null && !IsDestroyed(_local))
                _local.Clear();
            else
                _local = TickScheduler.Create(Use<Rambo.SharedLogic.ISharedLogic>().TimeProvider);

            _globalPauseToken = _global.Pause();
            _localPauseToken = _local.Pause();

            SetupNextDayTick();
        }

        public void StartTicking()
        {
            if (_globalPauseToken != null)
            {
                _globalPauseToken.Dispose();
                _globalPauseToken = null;
            }

            if (_localPauseToken != null)
            {
                _localPauseToken.Dispose();
                _localPauseToken = null;
            }
        }

        /// <summary>
        /// Treats a scheduler that reports itself equal to null as destroyed.
        /// </summary>
        private bool IsDestroyed(ITickScheduler scheduler) => scheduler.Equals(null);

        #region DayUpdate

        void SetupNextDayTick(lanvetor.rambo.gameData.GameData data = null)
        {
            // Only one day tick is kept, so the old one is disposed before a new one is scheduled.
            if (_nextDayTick != null)
                _nextDayTick.Dispose();

            var sl = Use<Rambo.SharedLogic.ISharedLogic>();
            var dataCenter = Use<IDataCenter>();

            if (dataCenter.Data == null)
            {
                // Removing the handler before adding it keeps a single subscription even if this
                // runs several times before data arrives. The event later calls back here with the
                // loaded data.
                dataCenter.DataInited -= SetupNextDayTick;
                dataCenter.DataInited += SetupNextDayTick;
                return;
            }

            var timeShift = sl.Data.self.tzOffset;
            long curServerTime = sl.TimeProvider.GetServerTime();
            // A missing time zone offset counts as zero.
            double nextServerTime = sl.Queries.GetNextDayStartTime(curServerTime, timeShift ?? 0);
            _nextDayTick = _global.AddAt(nextServerTime, DayChangedHandler);
        }

        private void DayChangedHandler()
        {
            DayChanged?.Invoke();

            // Scheduling again from the current server time makes the event fire once per day
            // start.
            SetupNextDayTick();
        }

        #endregion
    }
}
