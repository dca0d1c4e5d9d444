/*
 * Prepares the data for one subscription tier page and keeps it current. Init stores the
 * subscription id and tier index, hooks the game data's subscription events, and runs Refresh.
 * Refresh reads the tier definition, rebuilds the feature and button child view models and the
 * highlighted rewards, and raises a change for all properties. Three things call Refresh again: a
 * SubscriptionStateChanged event, replacement of the subscriptions dictionary with null, and a
 * change to this subscription's entry. OnDispose removes the data hooks.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Configuration;
using lanvetor;
using lanvetor.rambo.defData;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    /// <summary>
    /// Pairs a highlighted item definition with the tier index of the page it was listed for.
    /// </summary>
    public class HighlightedReward
    {
        public readonly HighlightedItemDef Def;
        public readonly int Tier;

        public HighlightedReward(HighlightedItemDef Def, int Tier)
        {
            this.Def = Def;
            this.Tier = Tier;
        }
    }
    
    public class SubscriptionTierViewModel : ViewModelBase
    {
        public HighlightedReward[] HightlightedRewards { get; private set; }

        public IEnumerable<SubscriptionFeatureViewModel> FeaturesViewModels { get; private set; }

        public LocalizedString HeaderText { get; private set; }

        public LocalizedString InfoText { get; private set; }

        public string BannerSprite { get; private set; }

        public SubscriptionButtonsViewModel ButtonsViewModel { get; private set; }

        private string _subscriptionId;
        private int _tierIndex;

        private SubscriptionModel Model => DataCenter.SubscriptionModel;

        public SubscriptionTierViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // The event subscription is made when the container is set, so it exists before Init
            // runs. Refresh, however, needs the id and tier set by Init.
            Use<IEventDispatcher>().Subscribe<SubscriptionStateChanged>(this, OnSubscriptionStateChanged);
        }

        public void Init(string subscriptionId, int tierIndex)
        {
            _subscriptionId = subscriptionId;
            _tierIndex = tierIndex;
            // Removing the handler before adding it keeps repeated Init calls from attaching the
            // same handler twice.
            Logic.Data.self.subscriptionsChanged -= OnSubscriptionsChanged;
            Logic.Data.self.subscriptionsChanged += OnSubscriptionsChanged;
            // The per-item handler can only be attached once the dictionary exists. If it is
            // created later, OnSubscriptionsChanged attaches the handler then.
            if (Logic.Data.self.subscriptions != null)
            {
                Logic.Data.self.subscriptions.ItemChanged -= OnSubscriptionsItemChanged;
                Logic.Data.self.subscriptions.ItemChanged += OnSubscriptionsItemChanged;
            }
            
            Refresh();
        }

        private void OnSubscriptionStateChanged(SubscriptionStateChanged parameters)
        {
            Refresh();
        }
        
        private void Refresh()
        {
            // The tier index is used directly as an index into the definition's tiers array, so it
            // has to be within that array's range.
            SubscriptionTierDef tierDef = Logic.Defs.subscriptions[_subscriptionId].tiers[_tierIndex];

            HeaderText = tierDef.headerText.Localize();
            FeaturesViewModels = CreateFeatureViewModels(_subscriptionId, _tierIndex);
            HightlightedRewards = Logic.Queries.GetSubscriptionHighlightedRewards(_subscriptionId, _tierIndex)
                .Select(def => new HighlightedReward(def, _tierIndex)).ToArray();
            // When a free trial is open for this tier, the free-trial info text is used instead of
            // the normal text.
            bool isBestOffer = Model.IsFreeTrialAvailable(_subscriptionId, _tierIndex);
            InfoText = isBestOffer ? tierDef.freeTrialInfoText.Localize() : tierDef.infoText.Localize();
            BannerSprite = tierDef.banner;
            // Each refresh creates new feature and button child view models, and the bound view
            // reacts by rebuilding its child views.
            ButtonsViewModel = CreateButtonsViewModel();
            
            // A single broadcast after all fields are set lets the view apply a consistent set of
            // values.
            AllPropertiesChanged();
        }

        private IEnumerable<SubscriptionFeatureViewModel> CreateFeatureViewModels(string subscriptionId, int tier)
        {
            // Each feature is created with the tier that GetFeatureTier reports for it within the
            // page's tier.
            string[] availableFeatures = Model.GetAvailableFeatures(subscriptionId, tier);
            var result = new List<SubscriptionFeatureViewModel>(availableFeatures.Length);
            foreach (string featureId in availableFeatures)
            {
                SubscriptionFeatureViewModel viewModel = CreateChildViewModel<SubscriptionFeatureViewModel>();
                int tierFound = Model.GetFeatureTier(subscriptionId, tier, featureId);
                viewModel.SetFeature(featureId, tierFound);
                result.Add(viewModel);
            }
            return result;
        }

        private void OnSubscriptionsChanged(DispatchingDictionary<string, SubscriptionData, SubscriptionData>
            subscriptions)
        {
            // A null dictionary means no subscription data is present, so the page redraws
            // straight away. A new dictionary only gets the item handler attached; no refresh
            // happens until an entry changes.
            if (subscriptions == null)
            {
                Refresh();
                return;
            }
            
            subscriptions.ItemChanged -= OnSubscriptionsItemChanged;
            subscriptions.ItemChanged += OnSubscriptionsItemChanged;
        }

        private void OnSubscriptionsItemChanged(string id, SubscriptionData data)
        {
            // Changes to other subscriptions are ignored, so only this page's subscription causes
            // a redraw.
            if(id == _subscriptionId)
                Refresh();
        }

        private SubscriptionButtonsViewModel CreateButtonsViewModel()
        {
            var result = CreateChildViewModel<SubscriptionButtonsViewModel>();
            result.SetSubscription(_subscriptionId, _tierIndex);
            return result;
        }

        protected override void OnDispose()
        {
            Logic.Data.self.subscriptionsChanged -= OnSubscriptionsChanged;
            if (Logic.Data.self.subscriptions != null)
                Logic.Data.self.subscriptions.ItemChanged -= OnSubscriptionsItemChanged;
            
            base.OnDispose();
        }

        /// <summary>
        /// Both links open their URLs from the shared configuration in the platform's external
        /// handler.
        /// </summary>
        public void OpenPrivacy()
        {
            Application.OpenURL(Config.Instance.PrivacyUrl);
        }

        public void OpenTerms()
        {
            Application.OpenURL(Config.Instance.TermsUrl);
        }
    }
}
