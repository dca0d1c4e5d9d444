/*
 * Base view model for indicators. It owns an end time, a once-per-second tick that re-raises
 * TimerText, and a one-shot timeout tick, and it computes visibility from tutorial state. Setting
 * EndTime disposes both ticks first and recreates them only for a positive value, so subclasses
 * set EndTime to -1 to stop any countdown. Visible is re-raised on game state changes, tutorial
 * stage start or finish, and ForceEnable. OnContainerSet subscribes to those events, and OnDispose
 * unsubscribes and disposes both ticks. Subclasses supply IconName and Weight and may narrow
 * Visible.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Rambo.Social;
using Rambo.Models;
using lanvetor.rambo.gameData;
using Rambo.Utils;
using Elravan.SharedLogic;
using Elravan.Rambo.Resources;
using Rambo.SharedLogic;
using Rambo.Configuration;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Tutorial;
using lanvetor.rambo.defData;
using Rambo.Clan;
using Elravan.Gui;
using Elravan.Network;
using Elravan.Utils;
using Rambo.Services.ViewServices;
using Rambo.Gui.Controllers.Inbox;
using Rambo.Extension;
using lanvetor.rambo.clanData;
using Rambo.Services;

namespace Rambo.Gui.Controllers.Indicators
{
    public abstract class BaseIndicatorViewModel : ViewModelBase
    {
        private bool _forceEnabled;
        private ITickEvent _timerTickEvent;
        private ITickEvent _timeoutTickEvent;
        private double _endTime;

        /// <summary>
        /// TimerText passes the formatted remaining time through this format; "{0}" leaves it
        /// unchanged.
        /// </summary>
        private string _format = "{0}";

        public abstract string IconName { get; }
        public abstract int Weight { get; }

        // ------------------------------------------------------------------------------------------------------------------------------
        #region ViewModelBase implementation
        public BaseIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {}

        protected double EndTime
        {
            get { return _endTime; }
            set 
            {
                // Disposing first keeps at most one pair of ticks alive. Without it, resetting
                // EndTime would leave the old periodical and timeout ticks firing.
                DisposeTick(ref _timerTickEvent);
                DisposeTick(ref _timeoutTickEvent);

                _endTime = value;
                if (value > 0)
                {
                    // Every 1000 ms this only raises a change notice for TimerText; the text
                    // itself is recomputed from _endTime when it is read.
                    _timerTickEvent = Logic.GlobalTicks.AddPeriodical(1000, true,
                        () => { PropertyChanged(() => TimerText); });
                    // OnTimeout fires once at the end time. The base handler disposes only this
                    // tick, so the periodical tick keeps running and shows zero.
                    _timeoutTickEvent = Logic.GlobalTicks.AddAt(value, OnTimeout);
                }
            }
        }

        public virtual bool Visible
        {
            // The indicator is visible when forced, when there is no tutorial, or when no tutorial
            // stage is active.
            get { return _forceEnabled || DataCenter.Tutorial == null || !DataCenter.Tutorial.IsTutorActive; }
        }

        public virtual string TimerText
        {
            get 
            {
                // The remaining milliseconds are truncated to long and clamped at zero. For
                // example, an end of 5000 and a current time of 6200 give -1200, which shows as 0.
                long timeLeft =(long)(_endTime - Logic.TimeProvider.GetTime());
                if (timeLeft < 0)
                {
                    timeLeft = 0;
                }
                return string.Format(_format, Converter.MsToFormatedString(timeLeft, false, false, false)); 
            }
        }

        public override void OnContainerSet()
        {
            GameStateManager.GameStateChanged += OnGameStateChanged;
            // The tutorial events are hooked only if a tutorial exists at this moment. OnDispose
            // checks the same condition before unhooking.
            if (DataCenter.Tutorial != null)
            {
                DataCenter.Tutorial.TutorStageStarted += OnTutorChanged;
                DataCenter.Tutorial.TutorStageDone += OnTutorChanged;
            }
        }
        #endregion
        //------------------------------------------------------------------------------------------------------------------------------
        #region Public methods
        public void ForceEnable(bool value)
        {
            _forceEnabled = value;
            PropertyChanged(() => Visible);
        }
        #endregion
        //------------------------------------------------------------------------------------------------------------------------------
        #region Callbacks
        void OnTutorChanged()
        {
            PropertyChanged(() => Visible);
        }

        protected virtual void OnGameStateChanged(GameState obj)
        {
            PropertyChanged(() => Visible);
        }
        #endregion
        //------------------------------------------------------------------------------------------------------------------------------
        #region Helpers
        protected void DisposeTick(ref ITickEvent tick)
        {
            // A null reference is skipped and the reference is reset after disposal, so a second
            // call returns at once.
            if (tick == null)
                return;
            tick.Dispose();
            tick = null;
        }

        protected string FindRelatedInboxItemId(string defId)
        {
            // Returns the id of the first inbox item whose typeValueId equals defId, or null when
            // no item matches.
            var relatedMessage =  DataCenter.InboxModel.GetItems().FirstOrDefault(data => data.typeValueId == defId);
            return relatedMessage == null ? null : relatedMessage.id;
        }
        #endregion
        //-------------------------------------------------------------------------------------------------------------------------------
        #region IDispose implementation
        protected override void OnDispose()
        {
            GameStateManager.GameStateChanged -= OnGameStateChanged;
            if (DataCenter.Tutorial != null)
            {
                DataCenter.Tutorial.TutorStageStarted -= OnTutorChanged;
                DataCenter.Tutorial.TutorStageDone -= OnTutorChanged;
            }
            DisposeTick(ref _timerTickEvent);
            DisposeTick(ref _timeoutTickEvent);
            base.OnDispose();
        }
        #endregion
        //------------------------------------------------------------------------------------------------------------------------------
        #region Callbacks
        protected bool IsShowableMapState()
        {
            // With swiping indicators, the indicator shows on the primary owned map or on the clan
            // or global map. Otherwise it shows only in a location state that is also the primary
            // owned map.
            if (DataCenter.Defs.commonVariables.useSwipingIndicators)
            {
                return DataCenter.MapModel.IsPrimaryOwnedMap() || GameState.ClanGlobalMap == GameStateManager.GameState || GameState.GlobalMap == GameStateManager.GameState;
            }

            return GameStateTools.IsLocation(GameStateManager.GameState) && DataCenter.MapModel.IsPrimaryOwnedMap();
        }

        protected virtual void OnTimeout()
        {
            // Overrides that call base clear the spent timeout reference. The periodical tick runs
            // on until EndTime is set again or the model is disposed.
            DisposeTick(ref _timeoutTickEvent);
        }
        #endregion
    }
}
