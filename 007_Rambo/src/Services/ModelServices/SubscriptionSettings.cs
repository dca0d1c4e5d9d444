/*
 * Commands that open a store's subscription management page. The abstract base rejects a null
 * model or subscription id at construction. The Android command asks the model for the active
 * product id and opens either that product's page in the Play Store or the general list. The iOS
 * command always opens the App Store's subscription list, and the unsupported command throws when
 * executed.
 */
using System;
using UnityEngine;

namespace Rambo.Services.ModelServices
{
    public class AndroidGoToSubscriptionSettingsCommand : GoToSubscriptionSettingsCommand
    {
        public AndroidGoToSubscriptionSettingsCommand(SubscriptionModel model, string subscriptionId)
            : base(model, subscriptionId)
        {
        }

        public override void Execute()
        {
            string subscriptionProductId = model.GetActiveSubscriptionProductId(subscriptionId);
            // With no product id from the model, only the general page can be opened.
            if (subscriptionProductId != null)
            {
                GoToNonExpiredSubscriptionSettings(subscriptionProductId);
            }
            else
            {
                GoToSubscriptionSettings();
            }
        }

        private void GoToNonExpiredSubscriptionSettings(string productId)
        {
            // The page is narrowed by the product id and this app's package identifier, passed as
            // query parameters.
            string url = $"https://play.google.com/store/account/subscriptions?sku={productId}&package={Application.identifier}";
            Application.OpenURL(url);
        }

        private void GoToSubscriptionSettings()
        {
            string url = "https://play.google.com/store/account/subscriptions";
            Application.OpenURL(url);
        }
    }

    public abstract class GoToSubscriptionSettingsCommand
    {
        protected readonly SubscriptionModel model;
        protected readonly string subscriptionId;

        public abstract void Execute();

        protected GoToSubscriptionSettingsCommand(SubscriptionModel model, string subscriptionId)
        {
            // Checked here so every Execute can use both fields without null tests.
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            if (subscriptionId == null)
            {
                throw new ArgumentNullException(nameof(subscriptionId));
            }
            
            this.model = model;
            this.subscriptionId = subscriptionId;
        }
    }

    public class IosGoToSubscriptionSettingsCommand : GoToSubscriptionSettingsCommand
    {
        public IosGoToSubscriptionSettingsCommand(SubscriptionModel model, string subscriptionId) : base(model, subscriptionId)
        {
        }

        public override void Execute()
        {
            string url = "https://apps.apple.com/account/subscriptions";
            Application.OpenURL(url);
        }
    }

    public class NotSupportedGoToSubscriptionSettingsCommand : GoToSubscriptionSettingsCommand
    {
        private readonly string platform;
        
        public NotSupportedGoToSubscriptionSettingsCommand(SubscriptionModel model, string subscriptionId, string platform) 
            : base(model, subscriptionId)
        {
            this.platform = platform;
        }

        /// <summary>
        /// Throws at Execute rather than at construction, so the command can be created for any
        /// platform. The platform value is used only in the message.
        /// </summary>
        public override void Execute()
        {
            string message = $"Subscriptions for {platform} does not supported";
            throw new NotSupportedException(message);
        }
    }
}
