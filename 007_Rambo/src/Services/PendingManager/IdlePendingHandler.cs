/*
 * Holds queued actions until the player is idle. IsReady combines game-state checks with a pending
 * time that taps and application resumes push forward. Subscribe hooks per-frame updates, the
 * resume event and the game-state, tutorial, location-mode and GUI-stack events, and those
 * handlers re-run CheckReady from the base class. While the pending time is still ahead, OnUpdate
 * schedules one global tick at that time so the queue is checked again when the delay ends.
 */
namespace Rambo.Services.PendingManager
{
    using Elravan.Common;
    using Rambo.Common;
    using Rambo.Gui;
    using Rambo.Services.ModelServices;
    using Rambo.Services.ModelServices.Events;
    using Rambo.Services.ViewServices;
    using Rambo.SharedLogic;
    using Rambo.Tutorial;
    using Rambo.Views.Common;
    using lanvetor.rambo.defData;
    using UnityEngine;

    public class IdlePendingHandler : PendingHandler
    {
        private ITickEvent _delayTick;
        /// <summary>
        /// Earliest time at which queued actions may run. It only ever moves forward, and the
        /// single tick held in _delayTick targets it.
        /// </summary>
        private double _pendingTime;

        private static bool CanShowPendingMessages
        {
            get { return GameStateTools.CanShowPendingMessages(GameStateManager.GameState); }
        }

        private IdleParameters IdleParameters
        {
            get { return Use<ISharedLogic>().Defs.idleParameters; }
        }

        private double TapDelay
        {
            get { return IdleParameters.tapDelay; }
        }

        private double ApplicationResumeDelay
        {
            get { return IdleParameters.applicationResumeDelay; }
        }

        private double CurrentTime
        {
            get { return Use<ISharedLogic>().TimeProvider.GetTime(); }
        }
        
        private bool IsPendingTimePassed
        {
            get { return _pendingTime <= CurrentTime; }
        }

        private bool IsScreenTouched
        {
            get { return Use<ITapProvider>().IsTouched; }
        }

        private bool IsTutorActive
        {
            get { return Use<IDataCenter>().Tutorial.IsTutorActive; }
        }

        private bool HasOpenWindows
        {
            get { return Use<IGuiManager>().HasOpenWindows(); }
        }

        private bool IsGameStateSuitable
        {
            get { return SuitableForGameState(GameStateManager.GameState); }
        }

        private bool IsLocationModeSuitable
        {
            get { return Use<IDataCenter>().LocationView.LocationMode == LocationMode.Normal; }
        }

        private bool IsApplicationPaused
        {
            get { return Use<IApplicationPauseProvider>().IsPause; }
        }

        /// <summary>
        /// All conditions must hold at once. Nothing polls this property, so queued actions run
        /// only when Handle, a subscribed event or the delay tick calls CheckReady.
        /// </summary>
        public override bool IsReady
        {
            get
            {
                return
                    CanShowPendingMessages &&
                    IsGameStateSuitable &&
                    IsLocationModeSuitable &&
                    !IsApplicationPaused &&
                    IsPendingTimePassed &&
                    !IsScreenTouched &&
                    !IsTutorActive &&
                    !HasOpenWindows;
            }
        }

        /// <summary>
        /// Resuming restarts the idle wait at now plus applicationResumeDelay. Unless that delay is
        /// zero or less, the CheckReady that follows finds IsReady false, and the queue runs later
        /// through the tick scheduled by OnUpdate.
        /// </summary>
        private void OnApplicationResumed(ApplicationResumed parameters)
        {
            SetDelay(ApplicationResumeDelay);
            CheckReady();
        }

        /// <summary>
        /// Runs every frame. While the screen is touched, the pending time keeps moving to now plus
        /// tapDelay: with tapDelay 2 and a touch held until time 100, it ends at 102. Once no touch
        /// is seen, one tick is scheduled at 102 to call CheckReady.
        /// </summary>
        private void OnUpdate()
        {
            if (IsScreenTouched)
            {
                SetDelay(TapDelay);   
                return;
            }
            
            if (!IsPendingTimePassed && _delayTick == null)
            {
                _delayTick = Use<ISharedLogic>().GlobalTicks.AddAt(_pendingTime, CheckReady);
            }
        }

        /// <summary>
        /// Ignores any time that is not later than the current one, so a shorter delay never cuts a
        /// longer wait short.
        /// </summary>
        private void SetPendingTime(double time)
        {
            if (time <= _pendingTime)
            {
                return;
            }

            // The old tick targets the earlier time. It is dropped and set to null here, so the
            // next OnUpdate schedules a tick for the new time.
            DisposeDelayTick();

            _pendingTime = time;
        }

        private void SetDelay(double delay)
        {
            SetPendingTime(CurrentTime + delay);
        }

        private void DisposeDelayTick()
        {
            if (_delayTick == null)
            {
                return;
            }

            _delayTick.Dispose();
            _delayTick = null;
        }

        protected virtual bool SuitableForGameState(GameState gameState)
        {
            return true;
        }

        protected override void Subscribe()
        {
            Use<IEventDispatcher>().Subscribe<ApplicationResumed>(this, OnApplicationResumed);
            UpdateProvider.Instance.SubscribeUpdate(OnUpdate, false);
            GameStateManager.GameStateChanged += CheckReady;
            Use<IDataCenter>().Tutorial.TutorEnd += CheckReady;
            Use<IDataCenter>().LocationView.LocationModeChanged += CheckReady;
            Use<IGuiManager>().OnGuiStackChanged += CheckReady;
        }

        protected override void Unscribe()
        {
            UpdateProvider.Instance.UnSubscribeUpdate(OnUpdate);
            GameStateManager.GameStateChanged -= CheckReady;
            Use<IDataCenter>().Tutorial.TutorEnd -= CheckReady;
            Use<IDataCenter>().LocationView.LocationModeChanged -= CheckReady;
            Use<IGuiManager>().OnGuiStackChanged -= CheckReady;
        }

        /// <summary>
        /// The tick is disposed before the base class releases and unsubscribes, so no scheduled
        /// CheckReady runs afterwards.
        /// </summary>
        protected override void OnDisposed()
        {
            DisposeDelayTick();
            base.OnDisposed();
        }

        /// <summary>
        /// base.OnContainerSet calls Subscribe first. If a resume time is recorded, the wait starts
        /// from it: a resume at 50 with a delay of 5 gives a pending time of 55.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();

            var resumeTime = Use<IApplicationPauseProvider>().ResumeTime;
            if (resumeTime == null)
            {
                return;
            }

            SetPendingTime(resumeTime.Value + ApplicationResumeDelay);
        }
    }
}
