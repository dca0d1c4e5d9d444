/*
 * Tracks the local player's subscription state and answers subscription questions for the UI,
 * using game-logic queries and definition tables. After the container is set and again when game
 * data is initialised, it schedules one global tick at the next subscription milestone the queries
 * report. That tick, or a change to the player's subscriptions dictionary, to one subscription, or
 * to a subscription's records, reschedules the tick. It then asks the logic commands to notify,
 * passing a callback that dispatches ActivatedFeaturesChanged and SubscriptionStateChanged.
 * Handlers are attached at three nested levels and detached the same way on dispose.
 */
using Elravan.Common;
using Elravan.SharedLogic;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Configuration;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices.Events;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;
using Rambo.Common;

namespace Rambo.Services.ModelServices {
    public class SubscriptionModel : ModelBase {
        /// <summary>
        /// Handle of the pending milestone tick. At most one is held, because every reschedule
        /// disposes the previous handle first.
        /// </summary>
        private ITickEvent _nextUpdate;
        
	public SubscriptionModel() {    
        }

        /// <summary>
        /// Scheduling happens both here and in OnDataInited. Each call disposes any earlier tick,
        /// so only the latest one stays pending.
        /// </summary>
        public override void OnContainerSet() {
            base.OnContainerSet();
            ScheduleNextSubscriptionUpdate();
        }

        protected override void OnDataInited(GameData gameData) {
            base.OnDataInited(gameData);
            // Logic.Data.self is the local player's data. Attaching handlers to it lets later
            // subscription changes trigger a reschedule and notification.
            Subscribe(Logic.Data.self);
            ScheduleNextSubscriptionUpdate();
        }

        private void Subscribe(PlayerData playerData) {
            if (playerData == null) {
                return;
            }
            // Removing the handler before adding it keeps it from being attached twice when
            // Subscribe runs again on the same object. Otherwise one change would fire several
            // notifications.
            playerData.subscriptionsChanged -= OnSubscriptionsChanged;
            playerData.subscriptionsChanged += OnSubscriptionsChanged;
            Subscribe(playerData.subscriptions);
        }

        /// <summary>
        /// The whole subscriptions dictionary was replaced or changed. Handlers are attached to the
        /// dictionary and each of its entries before notifying, so their later changes are also
        /// caught.
        /// </summary>
        private void OnSubscriptionsChanged(DispatchingDictionary<string, SubscriptionData, SubscriptionData> subscriptions) {
            Subscribe(subscriptions);
            OnNextMilestoneReached();
        }

        private void Subscribe(DispatchingDictionary<string, SubscriptionData, SubscriptionData> subscriptions) {
            if (subscriptions == null) {
                return;
            }
            subscriptions.ItemChanged -= OnSubscriptionItemChanged;
            subscriptions.ItemChanged += OnSubscriptionItemChanged;
            foreach (var subscriptionData in subscriptions.Values) {
                Subscribe(subscriptionData);
            }
        }

        /// <summary>
        /// One dictionary entry changed. Its SubscriptionData needs the records handler attached
        /// before the notification, so later record changes also reschedule.
        /// </summary>
        private void OnSubscriptionItemChanged(string subscriptionId, SubscriptionData subscriptionData) {
            Subscribe(subscriptionData);
            OnNextMilestoneReached();
        }

        private void Subscribe(SubscriptionData subscriptionData) {
            if (subscriptionData == null) {
                return;
            }
            subscriptionData.recordsChanged -= OnSubscriptionRecordsChanged;
            subscriptionData.recordsChanged += OnSubscriptionRecordsChanged;
        }

        private void OnSubscriptionRecordsChanged(SubscriptionChangeRecord[] records) {
            OnNextMilestoneReached();
        }

        /// <summary>
        /// Example: with time 100 and next milestone 160, a tick is added at 160. If the milestone
        /// is not later than now, nothing is scheduled and _nextUpdate stays null until a data
        /// change calls this again.
        /// </summary>
        private void ScheduleNextSubscriptionUpdate() {
            DisposeTick(ref _nextUpdate);
            var time = Logic.TimeProvider.GetTime();
            var nextMilestone = Logic.Queries.GetNextSubscriptionMilestone(time);
            if (nextMilestone > time) {
                _nextUpdate = Logic.GlobalTicks.AddAt(nextMilestone, OnNextMilestoneReached);
            }
        }

        /// <summary>
        /// Rescheduling runs first, so the next milestone is computed from the current time before
        /// the logic command is issued.
        /// </summary>
        private void OnNextMilestoneReached() {
            ScheduleNextSubscriptionUpdate();
            Logic.Commands.NotifySubscriptionOnUpdate(() => {
                this.Use<IEventDispatcher>().Dispatch(new ActivatedFeaturesChanged());
                this.Use<IEventDispatcher>().Dispatch(new SubscriptionStateChanged());
            });
        }

        /// <summary>
        /// The field is passed by ref so the caller's field itself is cleared after disposal. A
        /// null handle is left as is.
        /// </summary>
        private void DisposeTick(ref ITickEvent tick) {
            if (tick != null) {
                tick.Dispose();
                tick = null;
            }
        }

        /// <summary>
        /// The tick is dropped before the handlers are detached. The Logic.Data check covers
        /// disposal when data was never set.
        /// </summary>
        protected override void OnDispose() {
            DisposeTick(ref _nextUpdate);
            if (Logic.Data != null) {
                Unsubscribe(Logic.Data.self);
            }
            base.OnDispose();
        }
        
        /// <summary>
        /// Mirrors Subscribe level by level, removing the same three handlers.
        /// </summary>
        private void Unsubscribe(PlayerData playerData) {
            if (playerData == null) {
                return;
            }
            playerData.subscriptionsChanged -= OnSubscriptionsChanged;
            Unsubscribe(playerData.subscriptions);
        }
        
        private void Unsubscribe(DispatchingDictionary<string, SubscriptionData, SubscriptionData> subscriptions) {
            if (subscriptions == null) {
                return;
            }
            subscriptions.ItemChanged -= OnSubscriptionItemChanged;
            foreach (var subscriptionData in subscriptions.Values) {
                Unsubscribe(subscriptionData);
            }
        }

        private void Unsubscribe(SubscriptionData subscriptionData) {
            if (subscriptionData == null) {
                return;
            }
            subscriptionData.recordsChanged -= OnSubscriptionRecordsChanged;
        }
        
	/// <summary>
	/// Product ids configured for one tier of the subscription, taken straight from the logic
	/// queries.
	/// </summary>
	public string[] GetSubscriptionProducts(string subscriptionId, int tierLevel) {
            return Logic.Queries.GetSubscriptionProducts(subscriptionId, tierLevel);
        }

        public bool IsFreeTrialAvailable(string subscriptionId)
        {
            return Logic.Queries.IsSubscriptionFreeTrialAvailable(subscriptionId);
        }

        public bool IsFreeTrialAvailable(string subscriptionId, int tierLevel)
        {
            return Logic.Queries.IsSubscriptionTierFreeTrialAvailable(subscriptionId, tierLevel);
        }

        /// <summary>
        /// The trial check depends on time, so the current time from the time provider is passed
        /// along.
        /// </summary>
        public bool IsTrialProduct(string productId) {
            return Logic.Queries.IsTrialProduct(productId, Logic.TimeProvider.GetTime());
        }

        public bool IsSubscriptionActive(string subscriptionId) {
            return Logic.Queries.IsSubscriptionActive(subscriptionId, Logic.TimeProvider.GetTime());
        }

        public bool IsSubscriptionAvailable(string subscriptionId) {
            return Logic.Queries.IsSubscriptionAvailable(subscriptionId);
        }
        
        /// <summary>
        /// The nullable result comes straight from the query, evaluated at the current time.
        /// </summary>
        public int? GetActiveSubscriptionTier(string subscriptionId) {
            return Logic.Queries.GetActiveSubscriptionTier(subscriptionId, Logic.TimeProvider.GetTime());
        }
        
        /// <summary>
        /// Returns the highest valid tier index: a subscription with 3 tiers returns 2.
        /// </summary>
        public int GetTopSubscriptionTier(string subscriptionId) {
            return DataCenter.Defs.subscriptions[subscriptionId].tiers.Length - 1;
        }

        public string GetActiveSubscriptionProductId(string subscriptionId) {
            return Logic.Queries.GetActiveSubscriptionProductId(subscriptionId, Logic.TimeProvider.GetTime());
        }

        /// <summary>
        /// Chains the active product id to its product definition, then to the productValues
        /// reward, then parses the reward's subscription period string.
        /// </summary>
        public Period GetActiveSubscriptionPeriod(string subscriptionId) {
            var productId = GetActiveSubscriptionProductId(subscriptionId);
            return GetSubscriptionPeriod(productId);
        }

        public Period GetSubscriptionPeriod(string productId) {
            var valueId = DataCenter.Defs.products[productId].valueId;
            var reward = DataCenter.Defs.productValues[valueId].reward;
            var period = reward.subscription.period;
            return Period.Parse(period);
        }

        /// <summary>
        /// Calling .Value on a null tier throws InvalidOperationException, so callers must know a
        /// tier is active.
        /// </summary>
        public string GetActiveTierNameLocaleKey(string subscriptionId) {
            var activeTier = GetActiveSubscriptionTier(subscriptionId);
            return GetTierNameLocaleKey(subscriptionId, activeTier.Value);
        }

        public string GetTierNameLocaleKey(string subscriptionId, int tierLevel) {
            return DataCenter.Defs.subscriptions[subscriptionId].tiers[tierLevel].name;
        }
        
        public string GetActiveAlreadyActiveLocaleKey(string subscriptionId) {
            var activeTier = GetActiveSubscriptionTier(subscriptionId);
            return GetAlreadyActiveLocaleKey(subscriptionId, activeTier.Value);
        }

        public string GetAlreadyActiveLocaleKey(string subscriptionId, int tierLevel) {
            return DataCenter.Defs.subscriptions[subscriptionId].tiers[tierLevel].alreadyActiveText;
        }
        
        /// <summary>
        /// Only subscription-level trial availability is checked here, not the tier overload. The
        /// method returns the first product in the tier whose reward defines a freeTrialPeriod. It
        /// returns null if trials are unavailable or no product defines one.
        /// </summary>
        public Period? GetTrialPeriod(string subscriptionId, int tierLevel) {
            if (!Logic.Queries.IsSubscriptionFreeTrialAvailable(subscriptionId)) {
                return null;
            }
            var productIds = GetSubscriptionProducts(subscriptionId, tierLevel);
            foreach (var productId in productIds) {
                var valueId = DataCenter.Defs.products[productId].valueId;
                var trialPeriod = DataCenter.Defs.productValues[valueId].reward.subscription.freeTrialPeriod;
                if (trialPeriod != null) {
                    return Period.Parse(trialPeriod);
                }
            }
            return null;
        }
        
        /// <summary>
        /// Reads Logic.Defs rather than DataCenter.Defs. Returns true when the product's reward
        /// carries a subscription part.
        /// </summary>
        public bool IsSubscriptionProduct(string productId) {
            var valueId = Logic.Defs.products[productId].valueId;
            return Logic.Defs.productValues[valueId].reward.subscription != null;
        }

        /// <summary>
        /// Assumes a subscription product: if reward.subscription is null, the member access throws
        /// NullReferenceException.
        /// </summary>
        public SubscriptionLinkDef GetSubscriptionLink(string productId) {
            var valueId = DataCenter.Defs.products[productId].valueId;
            return DataCenter.Defs.productValues[valueId].reward.subscription.subscriptionLink;
        }

        public int GetSubscriptionTiersCount(string subscriptionId) {
            return Logic.Defs.subscriptions[subscriptionId].tiers.Length;
        }

        public string GetTierIconName(string subscriptionId, int tier) {
            return DataCenter.Defs.subscriptions[subscriptionId].tiers[tier].tabIcon;
        }

        /// <summary>
        /// Selects features by the type in their definition rather than by id, then runs the shared
        /// tier search.
        /// </summary>
        public int? FindNearestTierLevel(string subscriptionId, string featureType, int featureTierLevel) {
            Func<string, bool> featureIdSelector = featureId => {
                var feature = DataCenter.Defs.activatedFeatures.features[featureId];
                return feature.type == featureType;
            };
            return FindNearestTierLevel(subscriptionId, featureTierLevel, featureIdSelector);
        }
        
        /// <summary>
        /// Tiers are scanned from index 0 upward, returning the first tier where any selected
        /// feature has a level at or above the requested one. Example: matching levels [1],[2],[3]
        /// with request 2 returns 1. If no tier reaches the level, the result is null.
        /// </summary>
        private int? FindNearestTierLevel(string subscriptionId, int featureTierLevel, Func<string, bool> featureIdSelector) {
            var tierDefs = DataCenter.Defs.subscriptions[subscriptionId].tiers;
            for (int i = 0; i < tierDefs.Length; i++) {
                var levels = tierDefs[i].features.Where(feature => featureIdSelector(feature.Key)).Select(feature => feature.Value);
                if (levels.Any(level => level >= featureTierLevel)) {
                    return i;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search, but only the feature with exactly this id counts.
        /// </summary>
        public int? FindNearestTierWithFeature(string subscriptionId, string featureId, int featureTier) {
            Func<string, bool> featureIdSelector = id => id == featureId;
            return FindNearestTierLevel(subscriptionId, featureTier, featureIdSelector);
        }

        public int GetSessionCountForPromote(string subscriptionId) {
            return DataCenter.Defs.subscriptions[subscriptionId].sessionCountForPromote;
        }
        
        /// <summary>
        /// Returns the lowest-index tier having a feature whose rentable heroes include heroDefId.
        /// Returns null if no tier has one.
        /// </summary>
        public SubscriptionTierDef FindTierByHero(string subscriptionId, string heroDefId) {
            var tierDefs = DataCenter.Defs.subscriptions[subscriptionId].tiers;
            for (int i = 0; i < tierDefs.Length; i++) {
                foreach (var featurePair in tierDefs[i].features) {
                    var rentableIds = Logic.Queries.GetActivatedFeatureRentableHeroes(featurePair.Key);
                    if (rentableIds.Contains(heroDefId)) {
                        return tierDefs[i];
                    }
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// Collects the rentable hero ids of every feature in every tier. Ids listed by several
        /// features or tiers appear more than once.
        /// </summary>
        public List<string> GetAllHeroes(string subscriptionId) {
            var res = new List<string>();
            var tierDefs = DataCenter.Defs.subscriptions[subscriptionId].tiers;
            for (int i = 0; i < tierDefs.Length; i++) {
                foreach (var featurePair in tierDefs[i].features) {
                    var rentableIds = Logic.Queries.GetActivatedFeatureRentableHeroes(featurePair.Key);
                    res.AddRange(rentableIds);
                }
            }
            return res;
        }
        
        /// <summary>
        /// Stops at the first hero whose defId is in the collected list. An empty heroes list gives
        /// false.
        /// </summary>
        public bool HasAnyHero(string subscriptionId, List<HeroModel> heroes)
        {
            var subscriptionHeroes = GetAllHeroes(subscriptionId);
            foreach (var hero in heroes)
            {
                if (subscriptionHeroes.Contains(hero.Data.defId))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsPaused(string subscriptionId) {
            return Logic.Queries.IsSubscriptionOnPause(subscriptionId, Logic.TimeProvider.GetTime());
        }

        /// <summary>
        /// True when any platform currently holding the subscription differs from the configured
        /// platform. An empty platform list gives false.
        /// </summary>
        public bool HasOtherPlatformSubscription(string subscriptionId) {
            var currentPlatforms = Logic.Queries.GetCurrentSubscriptionPlatforms(subscriptionId, Logic.TimeProvider.GetTime());
            var currentPlatform = Config.Instance.Platform;
            foreach (var currentSubscriptionPlatform in currentPlatforms) {
                if (currentSubscriptionPlatform != currentPlatform) {
                    return true;
                }
            }
            return false;
        }

        public Period GetPausedSubscriptionPeriod(string subscriptionId) {
            var pausePeriodStr = Logic.Queries.GetPausedSubscriptionPeriod(subscriptionId, Logic.TimeProvider.GetTime());
            return Period.Parse(pausePeriodStr);
        }

        public int GetPausedSubscriptionTierLevel(string subscriptionId) {
            return Logic.Queries.GetPausedSubscriptionTierLevel(subscriptionId, Logic.TimeProvider.GetTime());
        }

        /// <summary>
        /// Picks the settings command from the paused subscription's platform string. A null or
        /// empty string throws. Strings other than android and ios give the not-supported command
        /// carrying the platform name.
        /// </summary>
        public GoToSubscriptionSettingsCommand GetGoToPausedSubscriptionSettingsCommand(string subscriptionId) {
            var pausedPlatform = Logic.Queries.GetPausedSubscriptionPlatform(subscriptionId, Logic.TimeProvider.GetTime());
            if (string.IsNullOrEmpty(pausedPlatform)) {
                throw new InvalidOperationException("Paused subscription is undefined.");
            }
            switch (pausedPlatform) {
                case "android":
                    return new AndroidGoToSubscriptionSettingsCommand(this, subscriptionId);
                case "ios":
                    return new IosGoToSubscriptionSettingsCommand(this, subscriptionId);
                default:
                    return new NotSupportedGoToSubscriptionSettingsCommand(this, subscriptionId, pausedPlatform);
            }
        }
        
        /// <summary>
        /// Uses the build's platform type instead of the paused platform. Types other than Android
        /// and Ios pass the enum name to the not-supported command.
        /// </summary>
        public GoToSubscriptionSettingsCommand GetGoToCurrentPlatformSubscriptionSettingsCommand(string subscriptionId) {
            var platformType = Config.Instance.Build.PlatformType;
            switch (platformType) {
                case PlatformType.Android:
                    return new AndroidGoToSubscriptionSettingsCommand(this, subscriptionId);
                case PlatformType.Ios:
                    return new IosGoToSubscriptionSettingsCommand(this, subscriptionId);
                default:
                    return new NotSupportedGoToSubscriptionSettingsCommand(this, subscriptionId, platformType.ToString());
            }
        }

        public string[] GetAvailableFeatures(string subscriptionId, int tier) {
            return Logic.Queries.GetAvailableSubscriptionFeaturesIds(subscriptionId, tier);
        }

        /// <summary>
        /// The features map gives each feature's level within the tier. These are the same values
        /// FindNearestTierLevel compares.
        /// </summary>
        public int GetFeatureTier(string subscriptionId, int tier, string featureId) {
            return DataCenter.Defs.subscriptions[subscriptionId].tiers[tier].features[featureId];
        }
        
        public string GetCurrentSubscriptionProductIdForPlatform(string subscriptionId, string platform)
        {
            return Logic.Queries.GetCurrentSubscriptionProductIdForPlatform(subscriptionId, platform, Logic.TimeProvider.GetTime());
        }
    }
}
