/*
 * Button state for when the window shows the tier the player already subscribes to. It offers that
 * tier's other purchase products, leaving out the active one, and reuses the active-subscription
 * info text. The go-to-top-tier button is allowed only when this tier is not the top one. It gives
 * no settings command, which hides the settings button.
 */
using Elravan.Locale;
using System.Collections.Generic;
using System.Linq;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public class SameTierState : ButtonsViewModelState
    {
        public SameTierState(string subscriptionId, int tierLevel, SubscriptionModel model) 
            : base(subscriptionId, tierLevel, model)
        {
        }

        private bool IsTopTier
        {
            get { return Model.GetTopSubscriptionTier(SubscriptionId) == TierLevel; }
        }

        public override IEnumerable<string> GetProducts()
        {
            IEnumerable<string> products = Model.GetSubscriptionProducts(SubscriptionId, TierLevel);
            string currentProductId = Model.GetActiveSubscriptionProductId(SubscriptionId);
            // Because products are filtered by id, a tier whose only product is the active one
            // yields no purchase buttons.
            IEnumerable<string> sameTierProducts = products.Where(product => product != currentProductId);

            foreach (string productId in sameTierProducts)
            {
                yield return productId;
            }
        }

        public override LocalizedString GetInfoText()
        {
            return GetActiveSubscriptionInfoText();
        }

        public override bool GetCanShowGotoTopTierButton()
        {
            return IsTopTier == false;
        }

        public override GoToSubscriptionSettingsCommand GetGoToSubscriptionSettingsCommand()
        {
            return null;
        }
    }
}
