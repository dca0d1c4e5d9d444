/*
 * Drives a countdown for an inbox message body that has a start and an end time, both supplied by
 * subclasses through the abstract time and state properties. On initialize, UpdateTimer schedules
 * itself on the local ticking service to run again when the current phase ends, first at the start
 * time and then at the end time. On each run it raises change notifications so that bound views
 * refresh. The tick handle is the only shared state, and it is disposed before every reschedule
 * and on dispose.
 */
using Elravan.Locale;
using System;
using System.Linq.Expressions;
using Elravan.Common;
using Rambo;
using Rambo.Services.ModelServices;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Inbox.ButtonSlot
{
    abstract class InboxTimebasedViewModel : InboxBodyViewModelBase
    {
        public abstract long StartTime { get; }
        public abstract long EndTime { get; }
        public abstract bool IsFinished { get; }
        public abstract string UnavailableDescr { get; }
        public abstract bool Available { get; }
        /// <summary>
        /// Pending callback from the ticking service; it is left null once the message reports
        /// finished.
        /// </summary>
        private ITickEvent _tick;

        protected InboxTimebasedViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public bool TimerActive
        {
            get
            {
                return Available && IsFinished == false;
            }
        }

        public bool HasTimerAction
        {
            get { return Started && TimerActive; }
        }

        public string Description
        {
            get
            {
                return IsFinished ? string.Empty : (Started ? "inbox_till_finish_title" : "inbox_starts_in").Localize();
            }
        }

        protected bool Started
        {
            // The start instant itself counts as started, because the comparison is inclusive.
            get { return Logic.TimeProvider.GetTime() >= StartTime; }
        }

        public string TimeLeftText
        {
            get { return Converter.MsToFormatedString(TimeLeft, false, false, false); }
        }

        public virtual InboxTopViewModel TopViewModel
        {
            get { return CreateTopViewModel();}
        }
        
        private InboxTopViewModel CreateTopViewModel()
        {
            var topModel = CreateChildViewModel<InboxTopViewModel>();
            topModel.Init(Message, StartTime, EndTime);
            return topModel;
        }

        private long TimeLeft
        {
            get
            {
                var curTime = Logic.TimeProvider.GetTime();
                // Counts toward the start before it begins and toward the end after it. With
                // StartTime 1000 and EndTime 5000, time 500 gives 500 and time 3000 gives 2000; at
                // exactly 1000 it gives 0.
                return StartTime < curTime ? EndTime - curTime : StartTime - curTime;
            }
        }

        protected override void OnInitialize()
        {
            base.OnMessageSet();

            UpdateTimer();
        }

        private void UpdateTimer()
        {
            if(_tick != null)
                _tick.Dispose();

            _tick = null;

            if (IsFinished == false)
            {
                // Fires when TimeLeft runs out, at the next phase boundary, where the state is
                // recomputed and a new tick is scheduled.
                _tick = Use<ITickingService>().Local.AddIn(TimeLeft, UpdateTimer);
            }

            PropertyChanged(() => TimerActive);
            PropertyChanged(()=>HasTimerAction);
            PropertyChanged(()=>IsFinished);
            PropertyChanged(()=>UnavailableDescr);
            PropertyChanged(()=>Description);
            PropertyChanged(()=>Available);
            PropertyChanged(()=>Started);
            PropertyChanged(() => TimeLeftText);
        }

        protected override void OnDispose()
        {
            
            if(_tick != null)
                _tick.Dispose();
        }
            
    }
}
