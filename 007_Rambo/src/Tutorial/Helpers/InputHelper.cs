using System.Collections.Generic;
using System.Globalization;
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Tutorial.Helpers
{
    /// <summary>
    /// The tutorial's waits on the player's input and on time: any tap on the screen, or a delay
    /// in seconds.
    /// </summary>
    public class InputHelper : BaseHelper
    {
        private readonly ITickScheduler _tickScheduler;
        private ITickEvent _wait;

        public InputHelper(IDataCenter dataCenter, ITickScheduler tickScheduler, ISharedLogic logic) : base(dataCenter)
        {
            _tickScheduler = tickScheduler;
        }

        [SkipHandler(TutorSkipActionType.AnyTap)]
        protected void WaitAnyTap(string value, Dictionary<string, string> additionalParams)
        {
            DisposeWait();
            // Checked every frame: a press that starts, or a finger on the screen, ends the wait.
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
