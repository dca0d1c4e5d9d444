using System;
using UnityEngine;

namespace Elravan.Common
{
    /// <summary>
    /// Calls back once, delay seconds of game time after it was launched. Launching it again
    /// restarts the countdown with the new callback.
    /// </summary>
    public class Timer
    {
        private float _fireTime;
        private Action _callback;
        private bool _running;

        public static Timer Create(float delay, Action callback, bool keepAlive = true)
        {
            var timer = new Timer();
            timer.Launch(delay, callback, keepAlive);
            return timer;
        }

        /// <summary>
        /// Stops the timer and clears the reference to it.
        /// </summary>
        public static void DestroyTimer(ref Timer timer)
        {
            if (timer != null)
                timer.Stop();
            timer = null;
        }

        public void Launch(float delay, Action callback, bool keepAlive)
        {
            Stop();
            _fireTime = Time.time + delay;
            _callback = callback;
            _running = true;
            UpdateProvider.Instance.SubscribeUpdate(Tick, keepAlive);
        }

        private void Stop()
        {
            if (!_running)
                return;

            _running = false;
            UpdateProvider.Instance.UnSubscribeUpdate(Tick);
        }

        private void Tick()
        {
            if (Time.time < _fireTime)
                return;

            Stop();
            if (_callback != null)
                _callback();
        }
    }
}
