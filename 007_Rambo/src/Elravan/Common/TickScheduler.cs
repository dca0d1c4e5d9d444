/*
 * Runs timed callbacks against a supplied time source from a GameObject that survives scene loads.
 * The Add methods store events with an expiry time. Each Update takes a snapshot of the due
 * events, sorts it by expiry and runs them, rescheduling periodic events and removing one-shot
 * events before each callback. Pause returns a token that keeps the scheduler paused until the
 * token is disposed, and pauses nest through a counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Elravan.Common
{
    /// <summary>
    /// ITickScheduler on a GameObject: each frame, unless paused, it calls back the events whose
    /// time has come, earliest first.
    /// </summary>
    public class TickScheduler : MonoBehaviour, ITickScheduler
    {
        private readonly List<TickEvent> _events = new List<TickEvent>();
        private TimeProvider _timeProvider;
        private int _pauseCount;

        public static TickScheduler Create(TimeProvider timeProvider)
        {
            var gameObject = new GameObject("TickScheduler");
            DontDestroyOnLoad(gameObject);
            var scheduler = gameObject.AddComponent<TickScheduler>();
            scheduler.Init(timeProvider);
            return scheduler;
        }

        public void Init(TimeProvider timeProvider)
        {
            _timeProvider = timeProvider;
        }

        public ITickEvent AddAt(double time, Action callback)
        {
            return Add(new TickEvent(this, time, 0, false, callback));
        }

        public ITickEvent AddIn(double delay, Action callback)
        {
            // Measured from the time source's now: a delay of 5 at time 100 fires on the first
            // frame at or after 105.
            return AddAt(_timeProvider.GetTime() + delay, callback);
        }

        public ITickEvent AddPeriodical(double period, bool invokeNow, Action callback)
        {
            var tickEvent = Add(new TickEvent(this, _timeProvider.GetTime() + period, period, true, callback));
            if (invokeNow)
                callback();
            return tickEvent;
        }

        public void Remove(ITickEvent tickEvent)
        {
            // A handle from another implementation casts to null, and nothing is removed.
            _events.Remove(tickEvent as TickEvent);
        }

        public void Clear()
        {
            // Only the events go. Pauses still held stay in force.
            _events.Clear();
        }

        public IDisposable Pause()
        {
            _pauseCount++;
            return new PauseToken(this);
        }

        private ITickEvent Add(TickEvent tickEvent)
        {
            _events.Add(tickEvent);
            return tickEvent;
        }

        private void Update()
        {
            // Update also waits until Init has supplied a time source.
            if (_pauseCount > 0 || _timeProvider == null)
                return;

            var now = _timeProvider.GetTime();
            // The snapshot lets callbacks add or remove events. Events added now wait for the next
            // frame, and OrderBy keeps insertion order for equal times.
            foreach (var tickEvent in _events.Where(e => e.ExpiresAt <= now).OrderBy(e => e.ExpiresAt).ToList())
            {
                // An earlier callback may have removed it.
                if (!_events.Contains(tickEvent))
                    continue;

                // The event is updated or removed before its callback, so the callback can remove
                // or re-add it without being undone.
                if (tickEvent.Periodical)
                    tickEvent.ExpiresAt = now + tickEvent.Period;
                else
                    _events.Remove(tickEvent);

                tickEvent.Callback();
            }
        }

        private class TickEvent : ITickEvent
        {
            private readonly TickScheduler _scheduler;

            public TickEvent(TickScheduler scheduler, double expiresAt, double period, bool periodical, Action callback)
            {
                _scheduler = scheduler;
                ExpiresAt = expiresAt;
                Period = period;
                Periodical = periodical;
                Callback = callback;
            }

            public double ExpiresAt { get; set; }

            public double Period { get; private set; }

            public bool Periodical { get; private set; }

            public Action Callback { get; private set; }

            public void Dispose()
            {
                _scheduler.Remove(this);
            }
        }

        private class PauseToken : IDisposable
        {
            private TickScheduler _scheduler;

            public PauseToken(TickScheduler scheduler)
            {
                _scheduler = scheduler;
            }

            public void Dispose()
            {
                // Clearing the reference makes a second Dispose do nothing, so one token lowers
                // the count only once.
                if (_scheduler == null)
                    return;

                _scheduler._pauseCount--;
                _scheduler = null;
            }
        }
    }
}
