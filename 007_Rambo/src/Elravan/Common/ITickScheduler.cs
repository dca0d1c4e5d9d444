using System;

namespace Elravan.Common
{
    /// <summary>
    /// Calls back at moments of game time (milliseconds of the scheduler's TimeProvider).
    /// </summary>
    public interface ITickScheduler
    {
        void Init(TimeProvider timeProvider);

        /// <summary>
        /// Calls back once, in the first frame at or after the time.
        /// </summary>
        ITickEvent AddAt(double time, Action callback);

        /// <summary>
        /// Calls back once, delay milliseconds from now.
        /// </summary>
        ITickEvent AddIn(double delay, Action callback);

        /// <summary>
        /// Calls back every period milliseconds (every frame for 0) until the event is disposed;
        /// with invokeNow also once right away.
        /// </summary>
        ITickEvent AddPeriodical(double period, bool invokeNow, Action callback);

        void Remove(ITickEvent tickEvent);

        /// <summary>
        /// Drops every event.
        /// </summary>
        void Clear();

        /// <summary>
        /// Holds every callback until the returned token, and every other one, is disposed.
        /// </summary>
        IDisposable Pause();
    }
}
