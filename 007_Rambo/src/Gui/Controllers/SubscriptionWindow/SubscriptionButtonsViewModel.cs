/*
 * View model behind the purchase-button area. SetSubscription stores the subscription id and the
 * tier being viewed, then rebuilds everything. It picks a state object (paused, none, higher,
 * lower or same tier) from the subscription model and takes from it the products to offer, the
 * info text, whether the top-tier button shows, and the settings command. Purchase processors are
 * child view models that are disposed and recreated on each refresh, and every removal and
 * addition is reported by index so the bound view can mirror the list. Bindings refresh only once
 * a subscription id is set.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public class SubscriptionButtonsViewModel : ViewModelBase
    {
        private string subscriptionId;
        private int tierLevel;
        /// <summary>
        /// Supplied by the current state; a null value hides the settings button.
        /// </summary>
        private GoToSubscriptionSettingsCommand goToSubscriptionSettingsCommand;

        public SubscriptionButtonsViewModel(IViewModelFactory factory) : base(factory)
        {
            PurchaseProcessors = new List<SubscriptionPurchaseProcessor>();
        }

        #region Properties

        public IList<SubscriptionPurchaseProcessor> PurchaseProcessors { get; private set; }
        public LocalizedString InfoText { get; private set; }
        public bool CanShowGotoTopTierButton { get; private set; }
        public bool CanShowGotoSubscriptionSettingsButton
        {
            get { return goToSubscriptionSettingsCommand != null; }
        }

        public int TopTier
        {
            get { return Model.GetTopSubscriptionTier(subscriptionId); }
        }

        public LocalizedString GotoTopTierButtonText
        {
            get
            {
                // The tier name key is localized first and then passed as the argument of the
                // button-text key.
                string key = Model.GetTierNameLocaleKey(subscriptionId, TopTier);
                return LocalizedStringExtensions.Localize("goto_top_subscription_tier_button_text", key.Localize());
            }
        }

        private SubscriptionModel Model
        {
            get { return DataCenter.SubscriptionModel; }
        }

        public override bool CanRefreshBindings
        {
            // Also requires a subscription id, so bindings do not refresh before SetSubscription
            // has been called.
            get { return base.CanRefreshBindings && subscriptionId != null; }
        }

        #endregion

        public void SetSubscription(string subscriptionId, int tierLevel)
        {
            this.subscriptionId = subscriptionId;
            this.tierLevel = tierLevel;
            Refresh();
        }

        private void Refresh()
        {
            // A new state object is built on each refresh from the current model values, so pause
            // or tier changes take effect on the next SetSubscription.
            ButtonsViewModelState state = GetState();

            CreatePurchaseProcessors(state.GetProducts());
            InfoText = state.GetInfoText();
            CanShowGotoTopTierButton = state.GetCanShowGotoTopTierButton();
            goToSubscriptionSettingsCommand = state.GetGoToSubscriptionSettingsCommand();

            // Scalar properties are announced together after the list changes have already been
            // reported item by item.
            AllPropertiesChanged();
        }

        private ButtonsViewModelState GetState()
        {
            // Pause is checked before the active tier, so a paused subscription gets PauseState
            // whatever its tier.
            if (Model.IsPaused(subscriptionId))
            {
                return new PauseState(subscriptionId, tierLevel, Model);
            }

            int? activeTier = Model.GetActiveSubscriptionTier(subscriptionId);
            if (activeTier == null)
            {
                return new NoSubscriptionState(subscriptionId, tierLevel, Model);
            }

            // Viewing tier 3 with active tier 2 gives HigherTierState, viewing tier 1 gives
            // LowerTierState, and viewing tier 2 gives SameTierState.
            if (tierLevel > activeTier)
            {
                return new HigherTierState(subscriptionId, tierLevel, Model);
            }

            if (tierLevel < activeTier)
            {
                return new LowerTierState(subscriptionId, tierLevel, Model);
            }

            return new SameTierState(subscriptionId, tierLevel, Model);
        }

        private void CreatePurchaseProcessors(IEnumerable<string> products)
        {
            // Old processors are removed before new ones are added, so the add indexes reported to
            // the view start from zero each time.
            ClearPurchaseProcessors();
            foreach (string productId in products)
            {
                SubscriptionPurchaseProcessor processor = CreatePurchaseProcessor(productId);
                PurchaseProcessors.Add(processor);
                // The reported index is the item's position after it is appended, which matches
                // where the view inserts the button.
                ItemAdded(() => PurchaseProcessors, processor, PurchaseProcessors.Count - 1);
            }
        }

        private void ClearPurchaseProcessors()
        {
            // Walks from the end so each reported index is still valid in the view's list at the
            // moment of removal; a processor is disposed only after its removal is announced.
            for (int i = PurchaseProcessors.Count - 1; i >= 0; i--)
            {
                SubscriptionPurchaseProcessor processor = PurchaseProcessors[i];
                PurchaseProcessors.RemoveAt(i);
                ItemRemoved(() => PurchaseProcessors, processor, i);
                processor.Dispose();
            }
        }

        private SubscriptionPurchaseProcessor CreatePurchaseProcessor(string productId)
        {
            SubscriptionPurchaseProcessor processor = CreateChildViewModel<SubscriptionPurchaseProcessor>();
            // The child is activated with its product id before it is added to the list and
            // announced.
            processor.Activate(productId);
            return processor;
        }

        public void GotoSubscriptionSettings()
        {
            goToSubscriptionSettingsCommand.Execute();
        }
    }
}
