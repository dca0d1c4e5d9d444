/*
 * Adapts the shared purchase processor to subscription products. It resolves the product id to a
 * subscription link that names the subscription and tier. From that link it derives the top-tier
 * flag, the price text and the button label, which reflects the current active tier and period. A
 * disabled reason can be set from outside. That reason drives IsDisabled, and the purchase button
 * uses it for its grey look and its alert.
 */
using System;
using JsonFx.Json;
using Elravan.Locale;
using Elravan.Payments;
using Rambo.Common;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public class SubscriptionPurchaseProcessor : PurchaseProcessorBase, ISubscriptionPurchaseProcessor
    {
        public SubscriptionPurchaseProcessor(IViewModelFactory factory) : base(factory) { }

        /// <summary>
        /// For example, a product linked to tier 3 of a subscription whose top tier is 3 reports
        /// true.
        /// </summary>
        public bool IsTopTier => TopTier == Tier;

        private int TopTier => SubscriptionModel.GetTopSubscriptionTier(SubscriptionId);

        private SubscriptionModel SubscriptionModel => DataCenter.SubscriptionModel;

        private string SubscriptionId => SubscriptionLink.subscriptionId;

        private int Tier => SubscriptionLink.tierLevel;
        
        /// <summary>
        /// The link is looked up again from _productId on every access, so Tier and SubscriptionId
        /// always match the current product.
        /// </summary>
        private SubscriptionLinkDef SubscriptionLink => SubscriptionModel.GetSubscriptionLink(_productId);
        
        private bool IsSubscriptionActive => SubscriptionModel.IsSubscriptionActive(SubscriptionId);

        private int? ActiveTier => SubscriptionModel.GetActiveSubscriptionTier(SubscriptionId);

        private Period Period => SubscriptionModel.GetSubscriptionPeriod(_productId);

        private Period ActivePeriod => SubscriptionModel.GetActiveSubscriptionPeriod(SubscriptionId);

        /// <summary>
        /// The base price is inserted into the "for_formatted" localized pattern.
        /// </summary>
        public override string Price => "for_formatted".Localize(base.Price);
        
        public bool HasOtherPlatformSubscription => SubscriptionModel.HasOtherPlatformSubscription(SubscriptionId);

        public LocalizedString DisabledReason { get; private set; }
        
        /// <summary>
        /// Any non-empty reason disables the button. A null or empty reason enables it.
        /// </summary>
        public bool IsDisabled => !string.IsNullOrEmpty(DisabledReason);

        protected override LocalizedString GetButtonText()
        {
            // The period name uses the "_accusative" localization suffix and is upper-cased before
            // it goes into the duration text.
            LocalizedString durationText = "for_duration_formatted"
                .Localize(InAppItem.SubscriptionPeriod.ToLocalizedString("_accusative").ToUpper());
            // Without an active subscription, every button simply shows the duration.
            if (!IsSubscriptionActive)
                return durationText;
            
            // Once a subscription is active, a lower tier throws, a higher tier offers an upgrade,
            // and the same tier is only valid for a different period. For example, active tier 1
            // with a button for tier 2 gives the upgrade text.
            if(Tier < ActiveTier)
                throw new InvalidOperationException("Buttons for lower tiers should not be displayed");
            if(Tier > ActiveTier)
                return "upgrade_subscription_tier_button_text".Localize(durationText);
            if(Period.Equals(ActivePeriod))
                throw new InvalidOperationException("Buttons for same tier same period should not be displayed");
            
            return "change_subscription_period_button_text".Localize(durationText);
        }

        /// <summary>
        /// IsDisabled is computed from DisabledReason, so its change has to be raised explicitly
        /// for the view's binding to update.
        /// </summary>
        public void SetDisabledReason(LocalizedString reasonText)
        {
            ChangeProperty(() => DisabledReason, reasonText);
            PropertyChanged(() => IsDisabled);
        }
    }
}
