/*
 * Reports the player's tier level for the "AdditionalRewards" feature and whether that feature is
 * available. The tier level is read lazily and cached; once game data is initialized, each
 * ActivatedFeaturesChanged event marks the cache stale so the next read queries again at the
 * current time. FindNearestSubscriptionTierLevel maps a feature tier to a subscription tier
 * through SubscriptionModel.
 */
using System;

namespace Rambo.Models
{
    using lanvetor;
    using lanvetor.rambo;
    using lanvetor.rambo.defData;
    using lanvetor.rambo.gameData;

    using Rambo.ServcieContainer;
    using Rambo.Services;
    using Rambo.Services.ModelServices;
    using Rambo.Services.ModelServices.Events;

    public class AdditionalRewardsModel : ModelBase
    {
        private const string FeatureType = "AdditionalRewards";

        private int? currentTierLevel;
        /// <summary>
        /// Separate flag because null is a valid cached result and cannot itself mean "not yet
        /// computed".
        /// </summary>
        private bool isCurrentTierLevelValid;


        public AdditionalRewardsModel()
        {
        }


        public int? CurrentTierLevel 
        { 
            get
            {
                if (isCurrentTierLevelValid)
                {
                    return currentTierLevel;
                }
                // For example, the first read queries and stores the level; later reads return it
                // unchanged until an ActivatedFeaturesChanged event clears the flag.
                isCurrentTierLevelValid = true;
                return currentTierLevel = GetCurrentTierLevel();
            } 
        }

        public bool IsFeatureAvailable
        {
            get
            {
                return Logic.Queries.HasAvailableFeatureWithType(FeatureType);
            }
        }

        private int? GetCurrentTierLevel()
        {
            return Logic.Queries.GetAdditionalRewardsTierLevel(Logic.TimeProvider.GetTime());
        }


        private void OnActivatedFeaturesChanged(ActivatedFeaturesChanged parameters)
        {
            // Only invalidates; the new level is computed on the next read of CurrentTierLevel.
            isCurrentTierLevelValid = false;
        }


        protected override void OnDataInited(GameData gameData)
        {
            base.OnDataInited(gameData);
            // Subscribing here rather than in the constructor ties invalidation to data being
            // ready.
            Dispatcher.Subscribe<ActivatedFeaturesChanged>(this, OnActivatedFeaturesChanged);
        }


        public int FindNearestSubscriptionTierLevel(int featureTierLevel)
        {
            SubscriptionModel subscriptionModel = DataCenter.SubscriptionModel;
            int? nearestTierlevel = subscriptionModel.FindNearestTierLevel(evtedor.ReservedDefId.NarcosClubSubscription,
                                                                           FeatureType,
                                                                           featureTierLevel);
            // When no nearest tier is found, the top subscription tier is returned, so the result
            // is never null.
            return nearestTierlevel.HasValue
                ? nearestTierlevel.Value
                : subscriptionModel.GetTopSubscriptionTier(evtedor.ReservedDefId.NarcosClubSubscription);
        }
    }
}
