/*
 * Gift indicator view model, shown on the primary location only while some inbox message carries a
 * reward. UpdateEndTime sets EndTime to the earliest expiration among those messages, or to -1
 * when there are none, and schedules itself again for that time. It runs when the container is set
 * and on every inbox change. Visible requires a positive EndTime on top of the base checks.
 */
using System.Linq;
using Rambo.Tutorial;
using Elravan.Common;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Indicators
{
    public class GiftIndicatorViewModel : PrimaryLocationOnlyIconViewModel
    {
        private const string GIFT_ICON_NAME = "icon_gift";

        //------------------------------------------------------------------------------------------------------------

        private ITickEvent _giftUpdateTick;
        private int _weight;

        // ---------------------------------------------------------------------------------------------------------
        public GiftIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {}

        public override string IconName
        {
            get { return GIFT_ICON_NAME; }
        }

        public override bool Visible
        {
            get
            {
                return base.Visible && EndTime > 0;
            }
        }

        public string GetGiftInboxId()
        {
            // Picks the first reward message in inbox order, which may differ from the
            // earliest-expiring one that the countdown shows. It throws when no message carries a
            // reward.
            var msg = DataCenter.InboxModel.GetItems().FirstOrDefault(i => i.reward != null);
            if (msg == null)
            {
                throw new System.Exception("No reward with gift found");
            }
            return msg.id;
        }
        // ---------------------------------------------------------------------------------------------------------
        #region ViewModelBase implementation
        public override int Weight
        {
            get { return WeightConstants.INBOX_GIFT; }
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            UpdateEndTime();
            // Removing before adding keeps a single subscription if OnContainerSet runs more than
            // once.
            DataCenter.InboxModel.OnMessagesChanged -= UpdateEndTime;
            DataCenter.InboxModel.OnMessagesChanged += UpdateEndTime;
        }

        protected override void OnDispose()
        {
            DisposeTick(ref _giftUpdateTick);
            DataCenter.InboxModel.OnMessagesChanged -= UpdateEndTime;
            base.OnDispose();
        }
        #endregion
        //----------------------------------------------------------------------------------------------------------
        private void UpdateEndTime()
        {
            DisposeTick(ref _giftUpdateTick);
            var inboxModel = DataCenter.InboxModel;
            var gifts = inboxModel.GetItems().Where(i => i.reward != null).ToList();
            if(gifts.Count > 0) {
                // Sorts by ascending expiration. For example, expirations of 9000 and 4000 order
                // as 4000 first, so the countdown targets 4000.
                gifts.Sort((i1, i2) => inboxModel.GetMessageExpirationTime(i1).CompareTo(inboxModel.GetMessageExpirationTime(i2)));
                var firstGift = gifts[0];
                EndTime = inboxModel.GetMessageExpirationTime(firstGift);

                // When that gift expires, the method runs again to pick the next gift. The
                // DisposeTick at the top keeps these ticks from stacking.
                _giftUpdateTick = Logic.GlobalTicks.AddAt(EndTime, UpdateEndTime);
            } else {
                EndTime = -1;
            }

            // EndTime is raised as well as Visible, because Visible depends on it.
            PropertyChanged(() => EndTime);
            PropertyChanged(() => Visible);
        }
    }
}
