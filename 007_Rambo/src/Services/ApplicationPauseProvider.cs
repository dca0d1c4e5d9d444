/*
 * Tracks Unity's application pause state and publishes ApplicationPaused and ApplicationResumed
 * events through the event dispatcher. ApplicationResumed carries how many milliseconds the pause
 * lasted. ResumeTime keeps the shared-logic time of the latest resume.
 */
using System;
using Rambo.Services.ModelServices.Events;
using Elravan.Common;

namespace Rambo.Services
{
    [ InstantiateAtRegister ]
    [ CreateMonoObject( "ApplicationPauseProvider", true ) ]
    public class ApplicationPauseProvider : ServiceBaseMonoBehaviour, IApplicationPauseProvider
    {
        private int _startPauseTick;
        /// <summary>
        /// Reports paused until Awake runs.
        /// </summary>
        private bool _isPause = true;

        public bool IsPause
        {
            get {  return _isPause; }
        }

        /// <summary>
        /// Null until the first resume.
        /// </summary>
        public double? ResumeTime
        {
            get;
            private set;
        }

        private void OnPaused()
        {
            _startPauseTick = Environment.TickCount;
            Use<IEventDispatcher> ().Dispatch( new ApplicationPaused() );
        }

        private void OnResumed()
        {
            ResumeTime = Use<Rambo.SharedLogic.ISharedLogic>().TimeProvider.GetTime();
            // TickCount is an int that wraps, and the unchecked subtraction still yields the right
            // span across a wrap. Example: from Int32.MaxValue-9 to Int32.MinValue+10 gives 20.
            int msPaused = Environment.TickCount - _startPauseTick;
            Use<IEventDispatcher> ().Dispatch( new ApplicationResumed( msPaused ) );
        }

        private void Awake()
        {
            _isPause = false;
        }

        void OnApplicationPause( bool isPause )
        {
            _isPause = isPause;
            if (isPause)
            {
                OnPaused();
            }
            else
            {
                OnResumed();
            }
        }
    }
}
