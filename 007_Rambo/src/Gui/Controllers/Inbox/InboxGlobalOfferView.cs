/*
 * Shows an inbox message for a global offer. The view model reads the offer id from the message's
 * typeValueId. It looks up the offer's reward option as of the current time and supplies that
 * option's inbox overrides to the base message view model.
 */
using System;
using Rambo.Services.ViewServices;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Inbox
{
    [Resource("Gui/InboxWindow/InboxGlobalOfferView")]
    internal class InboxGlobalOfferView : InboxMessageView<InboxGlobalOfferViewModel>
    {
    }

    internal class InboxGlobalOfferViewModel : InboxMessageViewModel
    {
        public InboxGlobalOfferViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private string OfferId
        {
            get { return Message.typeValueId; }
        }

        protected override InboxMessageOverrides Overrides
        {
            get
            {
                var option = GetRewardOptionDef();
                // With no matching option, the overrides are null and the message is drawn from
                // its own data.
                return option != null ? option.inboxOverrides : null;
            }
        }

        private lanvetor.rambo.defData.OfferRewardOptionDef GetRewardOptionDef()
        {
            // The lookup uses the current time, so the same message can resolve to a different
            // option, or to none, at a later time.
            return Logic.Queries.GetOfferRewardOptionDef(OfferId, Logic.TimeProvider.GetTime());
        }
    }
}
