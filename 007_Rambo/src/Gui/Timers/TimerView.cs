/*
 * Shows the timer text from TimerViewModel and refreshes it on a 1000 ms periodic tick while
 * shown. Hide and disposal stop the tick.
 */
using Elravan.Common;
using Rambo.Services.ModelServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Timers
{
    public class TimerView : GuiView<TimerViewModel>
    {
        [SerializeField]
        Text _text;

        ITickEvent _currentTickEvent;

        public void Show()
        {
            gameObject.SetActive(true);
            // The tick handle is kept so that Hide and OnDispose can stop it.
            _currentTickEvent = Use<ITickingService>().Global.AddPeriodical(1000, true, UpdateTimer);
        }

        public void Hide()
        {
            StopTicks();
            gameObject.SetActive(false);
        }

        void UpdateTimer()
        {
            _text.text = ViewModel.TimerText;
        }

        void StopTicks()
        {
            // Calling this again after ticks are stopped does nothing.
            if (_currentTickEvent == null)
                return;
            _currentTickEvent.Dispose();
            _currentTickEvent = null;
        }

        protected override void OnDispose()
        {
            StopTicks();
            base.OnDispose();
        }
    }
}
