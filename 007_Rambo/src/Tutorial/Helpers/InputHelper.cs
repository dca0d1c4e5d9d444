using System.Collections.Generic;
using System.Globalization;
using Elravan.Common;
using Rambo.Input;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The tutorial's waits on the player's input and on time: any tap on the screen, or a delay
    /// in seconds. It also limits the taps the map takes to one object, for the helpers that lead
    /// the player to it.
    /// </summary>
    public class InputHelper : BaseHelper
    {
        private readonly ITickScheduler _tickScheduler;
        private ITickEvent _wait;

        public InputHelper(IDataCenter dataCenter, ITickScheduler tickScheduler, ISharedLogic logic) : base(dataCenter)
        {
            _tickScheduler = tickScheduler;
        }

        /// <summary>
        /// Only this object takes taps (null lets every object take them again).
        /// </summary>
        public void SetClickableObject(GameObject clickable)
        {
            var inputModule = EventSystemManager.ExtendedInputModule;
            if (inputModule != null)
            {
                inputModule.SetClickableObject(clickable);
            }
        }

        [SkipHandler(TutorSkipActionType.AnyTap)]
        protected void WaitAnyTap(string value, Dictionary<string, string> additionalParams)
        {
            DisposeWait();
            // Checked every frame; a tap already down when the wait starts doesn't count.
            _wait = _tickScheduler.AddPeriodical(0, false, () =>
            {
                if (UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.touchCount > 0)
                {
                    DisposeWait();
                    FireSkipAction();
                }
            });
        }

        /// <summary>
        /// The value is the delay in seconds.
        /// </summary>
        [SkipHandler(TutorSkipActionType.Timer)]
        protected void WaitTimer(string value, Dictionary<string, string> additionalParams)
        {
            DisposeWait();
            var seconds = float.Parse(value, CultureInfo.InvariantCulture);
            _wait = _tickScheduler.AddIn(seconds * 1000d, () =>
            {
                _wait = null;
                FireSkipAction();
            });
        }

        public override void ClearSkipEvents()
        {
            DisposeWait();
        }

        private void DisposeWait()
        {
            if (_wait != null)
            {
                _wait.Dispose();
                _wait = null;
            }
        }
    }
}
