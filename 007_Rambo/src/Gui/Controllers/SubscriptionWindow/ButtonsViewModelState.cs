/*
 * State objects for the subscription window buttons, named for the higher, lower, no-subscription
 * and paused cases. Each state answers which products to offer, which info text to show, whether
 * to show a go-to-top-tier button, and which settings command to offer, if any. It gets these
 * answers by querying SubscriptionModel with the id and tier given at construction. Only
 * PauseState returns a settings command, and every state returns false for the top tier button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Extension;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public abstract class ButtonsViewModelState
    {
        protected readonly string SubscriptionId;
        protected readonly int TierLevel;
        protected readonly SubscriptionModel Model;

        public abstract IEnumerable<string> GetProducts();
        
        public abstract LocalizedString GetInfoText();
        
        public abstract bool GetCanShowGotoTopTierButton();
        
        public abstract GoToSubscriptionSettingsCommand GetGoToSubscriptionSettingsCommand();
        
        protected ButtonsViewModelState(string subscriptionId, int tierLevel, SubscriptionModel model)
        {
            // subscriptionId and model must be non-null; tierLevel is stored without a check.
            if (subscriptionId == null)
                throw new ArgumentNullException("subscriptionId");

            if (model == null)
                throw new ArgumentNullException("model");

            SubscriptionId = subscriptionId;
            TierLevel = tierLevel;
            Model = model;
        }

        protected LocalizedString GetActiveSubscriptionInfoText()
        {
            // Builds the info text from the active subscription: the already-active key is
            // localized with the localized tier name and the period text as arguments.
            var activeAlreadyActiveLocaleKey = Model.GetActiveAlreadyActiveLocaleKey(SubscriptionId);
            var activeTierNameLocaleKey = Model.GetActiveTierNameLocaleKey(SubscriptionId);
            var period = Model.GetActiveSubscriptionPeriod(SubscriptionId);
            return activeAlreadyActiveLocaleKey.Localize(activeTierNameLocaleKey.Localize(),
                period.ToLocalizedString());
        }
    }

    public class HigherTierState : ButtonsViewModelState
    {
        public HigherTierState(string subscriptionId, int tierLevel, SubscriptionModel model)
            : base(subscriptionId, tierLevel, model)
        {
        }

        public override IEnumerable<string> GetProducts()
        {
            var products = Model.GetSubscriptionProducts(SubscriptionId, TierLevel);
            var currentPeriod = Model.GetActiveSubscriptionPeriod(SubscriptionId);
            // Offers this tier's products only for the period of the active subscription; products
            // with any other period are dropped.
            return products.Where(product => Model.GetSubscriptionPeriod(product).Equals(currentPeriod));
        }

        public override LocalizedString GetInfoText()
        {
            return GetActiveSubscriptionInfoText();
        }

        public override bool GetCanShowGotoTopTierButton()
        {
            return false;
        }

        public override GoToSubscriptionSettingsCommand GetGoToSubscriptionSettingsCommand()
        {
            return null;
        }
    }

    public class LowerTierState : ButtonsViewModelState
    {
        public LowerTierState(string subscriptionId, int tierLevel, SubscriptionModel model)
            : base(subscriptionId, tierLevel, model)
        {
        }

        public override IEnumerable<string> GetProducts()
        {
            return Enumerable.Empty<string>();
        }

        public override LocalizedString GetInfoText()
        {
            return GetActiveSubscriptionInfoText();
        }

        public override bool GetCanShowGotoTopTierButton()
        {
            return false;
        }

        public override GoToSubscriptionSettingsCommand GetGoToSubscriptionSettingsCommand()
        {
            return null;
        }
    }

    public class NoSubscriptionState : ButtonsViewModelState
    {
        public NoSubscriptionState(string subscriptionId, int tierLevel, SubscriptionModel model)
            : base(subscriptionId, tierLevel, model)
        {
        }

        public override IEnumerable<string> GetProducts()
        {
            // Offers every product of this tier, whatever its period.
            return Model.GetSubscriptionProducts(SubscriptionId, TierLevel);
        }

        public override LocalizedString GetInfoText()
        {
            var trialPeriod = Model.GetTrialPeriod(SubscriptionId, TierLevel);
            // Without a trial period the info text is null.
            return trialPeriod != null ? trialPeriod.Value.AsFreeTrialText() : null;
        }

        public override bool GetCanShowGotoTopTierButton()
        {
            return false;
        }

        public override GoToSubscriptionSettingsCommand GetGoToSubscriptionSettingsCommand()
        {
            return null;
        }
    }

    public class PauseState : ButtonsViewModelState
    {
        public PauseState(string subscriptionId, int tierLevel, SubscriptionModel model)
            : base(subscriptionId, tierLevel, model)
        {
        }

        public override IEnumerable<string> GetProducts()
        {
            var pausedSubscriptionTierLevel = Model.GetPausedSubscriptionTierLevel(SubscriptionId);
            // Tiers at or below the paused one offer nothing. With a paused tier level of 1, tier
            // 1 gives no products and tier 2 gives those of its products that match the paused
            // period.
            if (TierLevel <= pausedSubscriptionTierLevel)
                return Enumerable.Empty<string>();

            var products = Model.GetSubscriptionProducts(SubscriptionId, TierLevel);
            var currentPeriod = Model.GetPausedSubscriptionPeriod(SubscriptionId);
            return products.Where(product => Model.GetSubscriptionPeriod(product).Equals(currentPeriod));
        }

        public override LocalizedString GetInfoText()
        {
            // The paused level plus one is the argument: a paused level of 0 is passed as 1.
            var tier = Model.GetPausedSubscriptionTierLevel(SubscriptionId) + 1;

            return "subscription_pause_state_info".Localize(tier);
        }

        public override bool GetCanShowGotoTopTierButton()
        {
            return false;
        }

        public override GoToSubscriptionSettingsCommand GetGoToSubscriptionSettingsCommand()
        {
            // This is the only state that returns a command; the others return null.
            return Model.GetGoToPausedSubscriptionSettingsCommand(SubscriptionId);
        }
    }
}
