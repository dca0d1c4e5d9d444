/*
 * Binds a countdown label and a description text to a timer view model. The getters return
 * defaults, and the setters write straight to the widgets.
 */
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.MvvmTimer
{
    [Resource("Gui/Competition/TimerView")]
    internal class TimerView : GuiView<ITimerViewModel>
    {
        [SerializeField] private CountdownLabel _countdownLabel;
        [SerializeField] private Text _description;

        public LocalizedString Description
        {
            get => default(LocalizedString);
            set => _description.text = (string) value;
        }
        
        public double TimeLeft
        {
            get => default(double);
            // The cast drops fractional seconds: 12.9 becomes 12.
            set => _countdownLabel.SetCountdownTime((long)value);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            this.Bind(() => Description, vm => vm.Description);
            this.Bind(() => TimeLeft, vm => vm.TimeLeft);
        }
    }
}
