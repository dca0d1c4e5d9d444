/*
 * Shows a sale as a clickable indicator badge; a click opens the inbox window at the inbox item
 * linked to the sale. The view model holds the sale data, icon and weight passed to Setup. Setup
 * must run before the badge is read, because it computes EndTime and raises change notifications
 * for Visible and IconName.
 */
using Rambo.Gui.Controllers.Inbox;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using System;
using System.Linq.Expressions;
using Elravan.Common;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/SaleIndicator")]
    public class SaleIndicatorView : BaseIndicatorView<SaleIndicatorViewModel>
    {
        public SaleIndicatorView() : base()
        {
        }

        protected override void ButtonClicked()
        {
            // Opens the inbox dialog and points it at the inbox item that the view model finds for
            // this sale's id.
            GuiManager.ShowDialog<InboxWindow>(true, false).Init(ViewModel.FindRelatedInboxItemId());
        }
    }

    public class SaleIndicatorViewModel : PrimaryLocationOnlyIconViewModel
    {
        protected SaleData _saleData;
        private string _saleIcon;
        private int _weight;

        public SaleIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public void Setup(SaleData saleData, string saleIcon, int weight)
        {
            _saleData = saleData;
            _saleIcon = saleIcon;
            _weight = weight;
            SalesUpdated();
        }

        public sealed override string IconName
        {
            get { return _saleIcon; }
        }

        public override bool Visible
        {
            // A sale that has ended, or has no data, gets EndTime -1, which hides the badge even
            // when the base rules would show it.
            get { return base.Visible && EndTime > 0; }
        }

        public override int Weight
        {
            get { return _weight; }
        }

        private void SalesUpdated()
        {
            SetEndTime();
            PropertyChanged(() => Visible);
            PropertyChanged(() => IconName);
        }

        public string FindRelatedInboxItemId()
        {
            return FindRelatedInboxItemId(_saleData.id);
        }

        protected virtual void SetEndTime()
        {
            if (_saleData == null)
            {
                EndTime = -1;
                return;
            }

            double endTime = _saleData.startTime + _saleData.duration;
            // Example: start 1000 and duration 600 give 1600. At time 1500, EndTime is 1600; at
            // time 1600 or later, it is -1.
            EndTime = endTime > Logic.TimeProvider.GetTime() ? endTime : -1;
        }
    }
}
