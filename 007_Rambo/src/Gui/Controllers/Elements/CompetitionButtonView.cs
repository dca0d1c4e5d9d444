/*
 * Shows a button that opens the competition selector dialog, with a counter badge bound to the
 * view model's notification count and hidden when that count is zero or less.
 */
using Rambo.Gui.Controllers.Competition.CompetitionSelector;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    internal class CompetitionButtonView : GuiView<CompetitionButtonViewModel>
    {
        [SerializeField] private Button _button;

        [SerializeField] private Counter _counter;

        private int _eventsCount;

        private int EventsCount
        {
            get => _eventsCount;

            set
            {
                _eventsCount = value;
                // A count of 0 hides the badge and a count of 3 shows it; SetValue is called in
                // both cases.
                _counter.gameObject.SetActive(value > 0);
                _counter.SetValue(value);
            }
        }

        void Awake()
        {
            _button.onClick.AddListener(OnButtonClick);
        }

        void OnButtonClick()
        {
            GuiManager.ShowDialog<CompetitionSelectorView>();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            // Ties EventsCount to NotificationCount, so each update passes through the setter and
            // refreshes the badge.
            Bind(() => EventsCount, vm => vm.NotificationCount);
        }
    }
}
