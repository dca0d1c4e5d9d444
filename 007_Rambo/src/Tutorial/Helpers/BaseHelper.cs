using System;
using System.Collections.Generic;
using System.Reflection;
using Elravan.Log;
using Rambo.Services.ModelServices;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// A part of the tutorial's toolbox: its methods marked with a start action run that action,
    /// and those marked with a skip action wait for that condition and then call FireSkipAction,
    /// which moves the stage on. Every handler takes the action's value and the step's additional
    /// parameters.
    /// </summary>
    public abstract class BaseHelper
    {
        private delegate void Handler(string value, Dictionary<string, string> additionalParams);

        protected readonly IDataCenter _dataCenter;

        private readonly Dictionary<TutorStartActionType, Handler> _actionHandlers = new Dictionary<TutorStartActionType, Handler>();
        private readonly Dictionary<TutorSkipActionType, Handler> _skipHandlers = new Dictionary<TutorSkipActionType, Handler>();

        private Action _onSkip;

        protected BaseHelper(IDataCenter dataCenter)
        {
            _dataCenter = dataCenter;

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var type = GetType(); type != null && type != typeof(BaseHelper); type = type.BaseType)
            {
                foreach (var method in type.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    foreach (ActionHandlerAttribute attribute in method.GetCustomAttributes(typeof(ActionHandlerAttribute), false))
                    {
                        _actionHandlers[attribute.ActionType] = CreateHandler(method);
                    }

                    foreach (SkipHandlerAttribute attribute in method.GetCustomAttributes(typeof(SkipHandlerAttribute), false))
                    {
                        _skipHandlers[attribute.ActionType] = CreateHandler(method);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the start action; false when this helper has no handler for it.
        /// </summary>
        public bool TryRunAction(TutorStartActionType actionType, string value, Dictionary<string, string> additionalParams)
        {
            Handler handler;
            if (!_actionHandlers.TryGetValue(actionType, out handler))
            {
                return false;
            }

            handler(value, additionalParams);
            return true;
        }

        /// <summary>
        /// Starts waiting for the skip condition, which calls onSkip once it is met; false when
        /// this helper has no handler for it.
        /// </summary>
        public bool TryWaitForSkip(TutorSkipActionType actionType, string value, Dictionary<string, string> additionalParams, Action onSkip)
        {
            Handler handler;
            if (!_skipHandlers.TryGetValue(actionType, out handler))
            {
                return false;
            }

            _onSkip = onSkip;
            handler(value, additionalParams);
            return true;
        }

        /// <summary>
        /// The condition waited for is met: the waits are dropped and the stage moves on, once.
        /// </summary>
        protected void FireSkipAction()
        {
            var onSkip = _onSkip;
            _onSkip = null;
            if (onSkip == null)
            {
                Tracer.LogWarning(GetType().Name + ": skip action fired while nothing waits for it", TagType.GUI);
                return;
            }

            onSkip();
        }

        /// <summary>
        /// Drops every wait this helper has started, so a wait left over can't move a later step.
        /// </summary>
        public virtual void ClearSkipEvents()
        {
        }

        /// <summary>
        /// The stage is over or stopped: nothing may wait any longer.
        /// </summary>
        public void Uninit()
        {
            _onSkip = null;
            ClearSkipEvents();
        }

        private Handler CreateHandler(MethodInfo method)
        {
            return (Handler)Delegate.CreateDelegate(typeof(Handler), this, method);
        }
    }
}
