/*
 * Formats the time left until a set end time, measured against Logic.TimeProvider in milliseconds.
 */
using System;
using Rambo.SharedLogic;
using Rambo.Utils;

namespace Rambo.Gui.Timers
{
    public class TimerViewModel : ViewModelBase
    {
        double _timerEndTime;

        public TimerViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public string TimerText
        {
            get
            {
                var timeLeft = _timerEndTime - Logic.TimeProvider.GetTime();
               // Convert.ToInt64 rounds to the nearest whole millisecond; once the end time has
               // passed, a negative value is formatted.
               return Converter.MsToFormatedString(Convert.ToInt64(timeLeft));
            }
        }

        public void SetTimerEndTime(double timerEndTime)
        {
            _timerEndTime = timerEndTime;
        }
    }
}
