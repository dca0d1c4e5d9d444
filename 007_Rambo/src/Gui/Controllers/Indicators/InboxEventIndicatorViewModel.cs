/*
 * Indicator for a single inbox message. SetUp stores the message, the icon name and the end time,
 * whose setter starts the base countdown, and then raises the changed properties. Visible adds a
 * check that EndTime is still later than the current time, evaluated on each read, on top of the
 * primary location check.
 */
using Rambo.Tutorial;
using Elravan.Common;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Indicators
{
    public class InboxEventIndicatorViewModel : PrimaryLocationOnlyIconViewModel
    {
        private string _iconName;
        private InboxMessage _inboxItem;
        private double _endTime;

		// ---------------------------------------------------------------------------------------------------------
        public InboxEventIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {}

        public void SetUp(InboxMessage inboxItem, string iconName, double endTime)
        {
            _inboxItem = inboxItem;
            _iconName = iconName;
            EndTime = endTime;

            PropertyChanged(() => InboxItemId);
            PropertyChanged(() => EndTime);
            PropertyChanged(() => Visible);
        }
        // ---------------------------------------------------------------------------------------------------------
        #region ViewModelBase implementation
        public override string IconName { get { return _iconName; } }
        public override bool Visible { get { return base.Visible && EndTime > Logic.TimeProvider.GetTime(); } }
        public override int Weight { get { return 30; } }

        /// <summary>
        /// SetUp must run first; before that, _inboxItem is null and reading the id throws.
        /// </summary>
        public string InboxItemId { get { return _inboxItem.id; } }
        #endregion
    }
}
