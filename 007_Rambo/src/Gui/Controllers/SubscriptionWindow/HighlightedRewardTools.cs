/*
 * Works out, for a highlighted subscription reward, the lowest subscription tier that unlocks it
 * and the localized text that describes its current state. Only rewards that name a rentable hero
 * are handled, and any other reward makes both public methods throw NotSupportedException. The
 * query, time and data-center services are taken from the container in OnContainerSet, so that
 * must run before either method is called. The reward view model calls GetLowestSubscriptionTier
 * first and stores the result as MinAvailabilityTier, and GetRewardStateDescription then reads
 * that value back from the same view model.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Common;
using Rambo.Services.ModelServices;
using lanvetor;


namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    public class HighlightedRewardTools : ContainerDependent
    {
        /// <summary>
        /// Feature id passed to the tier and unlock-time queries, so those lookups are scoped to
        /// the hero-rent feature of the subscription.
        /// </summary>
        private const string HeroRentSubscriptionFeatureId = "heroRent";
        private QueryAPI _queries;
        private TimeProvider _timeProvider;
        private IDataCenter _dataCenter;

        #region ContainerDependent
        /// <summary>
        /// Resolves the shared logic from the container twice, once for its queries and once for
        /// its time provider, and then resolves the data center; until this runs, all three fields
        /// are null.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();

            _queries = Container.Use<SharedLogic.ISharedLogic>().Queries;
            _timeProvider = Container.Use<SharedLogic.ISharedLogic>().TimeProvider;
            _dataCenter = Container.Use<IDataCenter>();
        }
        #endregion

        /// <summary>
        /// Finds the lowest tier that offers the reward's rentable hero under the hero-rent
        /// feature. It then asks the subscription model for the nearest tier carrying that feature,
        /// starting from that tier, and returns its number.
        /// </summary>
        public int GetLowestSubscriptionTier(SubscriptionHighlightedRewardViewModel reward)
        {
            var item = reward.Source.Def.item;
            if (!string.IsNullOrEmpty(item.rentableHeroDefId))
            {
                var lowestTier =
                    _queries.GetLowestTierWithRentableHero(HeroRentSubscriptionFeatureId, item.rentableHeroDefId);
                // Maps the raw lowest tier onto a tier that the subscription model defines with
                // the feature; Value is read directly, so both lookups must yield a value.
                var nearLowestTier = _dataCenter.SubscriptionModel.FindNearestTierWithFeature(
                    evtedor.ReservedDefId.NarcosClubSubscription, HeroRentSubscriptionFeatureId, lowestTier.Value);
                return nearLowestTier.Value;
            } 
            throw new NotSupportedException("Unhandled reward type");
        }

        /// <summary>
        /// Chooses among four texts: locked behind a higher tier, hero state with a remaining
        /// unlock time, hero state with no remaining time, or no hero state yet, where the unlock
        /// time comes from the reward's own tier.
        /// </summary>
        public LocalizedString GetRewardStateDescription(SubscriptionHighlightedRewardViewModel reward)
        {
            if (!string.IsNullOrEmpty(reward.Source.Def.item.rentableHeroDefId))
            {
                // An unavailable reward shows requirement text built from the name of
                // MinAvailabilityTier, so that property must already be set on the view model.
                if (!reward.Available)
                {
                    var tierName = _dataCenter.SubscriptionModel.GetTierNameLocaleKey(
                        evtedor.ReservedDefId.NarcosClubSubscription, reward.MinAvailabilityTier
                        );
                    return RentableHeroesLocales.LocalizeRequirement(tierName.Localize());
                }
                // A value here means the rentable hero already has a state. The owned hero's
                // remaining time is preferred, and when there is no owned hero the code falls back
                // to a query at the current time.
                var heroId = _queries.GetRentableHeroStateId(reward.Source.Def.item.rentableHeroDefId);
                if (heroId.HasValue)
                {
                    var currentTier = _dataCenter.SubscriptionModel.GetActiveSubscriptionTier(
                        evtedor.ReservedDefId.NarcosClubSubscription);
                    // Fallback text for when no remaining time exists: "available" when the active
                    // tier reaches MinAvailabilityTier, otherwise instant availability. With no
                    // active subscription, currentTier is null and the instant-availability key is
                    // used.
                    bool instantAvailable = currentTier.HasValue && currentTier.Value >= reward.MinAvailabilityTier;
                    var receivedLocale = instantAvailable ? "rentable_hero_available" : "rentable_hero_instant_availability";
                    var hero = _dataCenter.HeroesModel.GetOwnHero(heroId);
                    var remainingUnlockTime = hero != null
                                              ? hero.RentData.RemainingUnlockTime
                                              : _queries.GetRentableHeroRemainingUnlockTime(heroId.Value,
                                                  _timeProvider.GetTime());
                    return remainingUnlockTime.HasValue
                               ? RentableHeroesLocales.LocalizeRemainingUnlockTimeRounded(
                                   RoundUpUnlockTime(remainingUnlockTime.Value))
                               : receivedLocale.Localize();
                }
                
                // No hero state yet, so the unlock time is asked for at the reward's own tier; a
                // result of zero or less shows instant availability.
                var unlockTime = _queries.GetRentableHeroUnlockTime(
                    reward.Source.Def.item.rentableHeroDefId, HeroRentSubscriptionFeatureId,
                    evtedor.ReservedDefId.NarcosClubSubscription, reward.Source.Tier);
                return unlockTime > 0
                           ? RentableHeroesLocales.LocalizeRemainingUnlockTimeRounded(RoundUpUnlockTime(unlockTime))
                           : "rentable_hero_instant_availability".Localize();
            }

            throw new NotSupportedException("Unhandled reward type");
        }

        /// <summary>
        /// Floor for displayed unlock times; any smaller time is shown as this value.
        /// </summary>
        private const double _minDisplayedUnlockTime = 1000.0 * 60;

        /// <summary>
        /// Only raises the value: 5000 becomes 60000, and 90000 is returned unchanged.
        /// </summary>
        private double RoundUpUnlockTime(double value)
        {
            return value < _minDisplayedUnlockTime ? _minDisplayedUnlockTime : value;
        }
    }
}
