/*
 * Builds the list of gift entries the daily gift dialog shows and exposes flags about it, all read
 * from DailyGiftModel, FreeChestModel and the game queries at the moment each property is read.
 * Gifts assembles a fresh list every time: the free chest first, then the pending daily gift, then
 * the summed contents of the other daily gifts split into two groups. Free chest changes and day
 * changes both end in AllPropertiesChanged, so the dialog is rebuilt from current data and not
 * from a cached list. CollectReward hands the claim to the model.
 */
using System;
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Scenarios;
using Rambo.Scenarios.ScenarioSteps;
using Rambo.Services.ModelServices.Events;
using Rambo.Utils;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
    internal class DailyGiftDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Maps a resource id to its sprite name. Resource lookups use the indexer, so a gift
        /// holding a resource id other than these five keys throws KeyNotFoundException while the
        /// list is built.
        /// </summary>
        public Dictionary<string, string> _resourceSprtes = new Dictionary<string, string>()
        {
            { "real", "icon_gold_daily" },
            { "wood", "icon_wood_small" },
            { "stone", "icon_stone_small" },
            { "iron", "icon_iron_small" },
            { "bucks", "icon_bucks_small" }
        };
        
        public DailyGiftDialogViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private DailyGiftModel Model
        {
            get { return DataCenter.DailyGiftModel; }
        }

        public List<GiftDescription> Gifts
        {
            get
            {
                // Nothing is cached: every read runs the queries again and returns a new list.
                return GetGiftsDescriptions(); 
            }
        }

        public bool ShowVipBlock
        {
            get
            {
                var dailyRewardGifts = Logic.Queries.GetAllAvailableDailyGifts(Logic.TimeProvider.GetTime());
                var activatedGifts = Logic.Queries.GetAllActivatedGifts(Logic.TimeProvider.GetTime());
                // True when the available daily gifts outnumber the activated ones. For example, 3
                // available and 1 activated gives true, while 2 and 2 gives false.
                return dailyRewardGifts.Count > activatedGifts.Length;
            }
        }

        public bool CanCollectGifts
        {
            get
            {
                // Collecting stays allowed until the model reports every gift collected.
                return !Model.IsAllGiftsCollected;
            }
        }

        private bool IsFreeChestAvailable
        {
            get
            {
                return DataCenter.FreeChestModel.IsChestAvailable;
            }
        }

        private string FreeChestId
        {
            get { return DataCenter.FreeChestModel.ChestId; }
        }
        
        private List<GiftDescription> GetGiftsDescriptions()
        {
            var giftsDescriptions = new List<GiftDescription>();
            AddFreeChestTo(giftsDescriptions);
            AddActivatedFeaturesGiftsTo(giftsDescriptions);
            return giftsDescriptions;
        }

        private void AddFreeChestTo(List<GiftDescription> giftsDescriptions)
        {
            var chestDef = FreeChestId;
            // The count is 1 when the chest can be opened now, else 0.
            var hasFreeChest = IsFreeChestAvailable ? 1 : 0;
            // An open chest has no countdown. Otherwise the countdown runs to ChestAvailableTime:
            // a chest available at 1000 with now at 400 gives 600.
            var timeLeft = hasFreeChest > 0 ? 0 : DataCenter.FreeChestModel.ChestAvailableTime - Logic.TimeProvider.GetTime();
            var giftDescription = new GiftDescription(hasFreeChest, Logic.Defs.chests[chestDef].icon, chestDef, false, GiftDescription.GiftType.chest, timeLeft);
            giftsDescriptions.Add(giftDescription);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // Two refresh triggers are attached here, free chest changes and day changes;
            // OnDispose detaches the DayChanged one.
            this.Use<IEventDispatcher>().Subscribe<FreeChestChanged>(this, UpdateGifts);
            this.Use<Services.ModelServices.TickingService>().DayChanged += UpdateGifts;
        }

        /// <summary>
        /// Adapts the DayChanged signature. The item arguments are ignored because the whole list
        /// is rebuilt.
        /// </summary>
        private void UpdateGifts(string itemId, CommonRewardDef itemValue)
        {
            UpdateGifts();
        }

        private void UpdateGifts(FreeChestChanged eventData)
        {
            UpdateGifts();
        }

        /// <summary>
        /// Both event overloads end here, so either trigger refreshes everything the dialog binds
        /// to.
        /// </summary>
        private void UpdateGifts()
        {
            AllPropertiesChanged();
        }

        private void AddActivatedFeaturesGiftsTo(List<GiftDescription> giftsDescriptions)
        {
            //all gifts, that we want show
            var preparedToShowGift = Logic.Queries.GetPendingDailyGift();
            var activatedGifts = Logic.Queries.GetAllActivatedGifts(Logic.TimeProvider.GetTime());
            // With any activated gift the source is every available daily gift. With none it falls
            // back to the highest tier gifts.
            var activatedFeaturesGifts = activatedGifts.Length > 0 ?
                Logic.Queries.GetAllAvailableDailyGifts(Logic.TimeProvider.GetTime()) :
                Logic.Queries.GetHighestTierDailyGifts();
            

            //remove gifts, that we want to accrue
            foreach (var gift in preparedToShowGift.Keys)
            {
                // Taking out the pending gift's ids keeps its contents from also being summed into
                // the groups below.
                activatedFeaturesGifts.Remove(gift);
            }

            var allLockedFeatureChests = new Dictionary<string, int>();
            var allLockedFeatureResources = new Dictionary<string, int>();
            var allAvailableFeatureChests = new Dictionary<string, int>();
            var allAvailableFeatureResources = new Dictionary<string, int>();

            foreach (var feature in activatedFeaturesGifts)
            {
                // A gift whose id is among the activated ones goes into the groups named locked,
                // which are shown with amount 0 and flag false. The rest go into the available
                // groups with their summed amounts and flag true.
                if (Array.IndexOf(activatedGifts, feature.Key) >= 0)
                {
                    AddGiftContents(allLockedFeatureChests, allLockedFeatureResources, feature.Value);
                }
                else
                {
                    AddGiftContents(allAvailableFeatureChests, allAvailableFeatureResources, feature.Value);
                }
            }

            // The pending gift's own entries are added before the grouped ones. Its chest and
            // resource ids are taken out of the grouped totals, so one id isn't listed twice.
            AddGiftsFromStorage(preparedToShowGift,
                allAvailableFeatureChests, allAvailableFeatureResources,
                allLockedFeatureChests, allLockedFeatureResources, giftsDescriptions);
            

            var now = Logic.TimeProvider.GetTime();
            // All grouped entries share one countdown to the next daily gift. For example, next
            // gift at 86400 with now at 80000 gives 6400.
            var timeLeft = DataCenter.Queries.GetNextDailyGiftTime(now) - now;
            
            // Entries come out in a fixed order: locked chests, available chests, locked
            // resources, available resources. Within a group the order is the dictionary's
            // enumeration order.
            foreach (var chest in allLockedFeatureChests)
            {
                giftsDescriptions.Add(new GiftDescription(0, Logic.Defs.chests[chest.Key].icon, chest.Key, false, GiftDescription.GiftType.chest, timeLeft));
            }
            
            foreach (var chest in allAvailableFeatureChests)
            {
                giftsDescriptions.Add(new GiftDescription(chest.Value, Logic.Defs.chests[chest.Key].icon, chest.Key, true, GiftDescription.GiftType.chest, timeLeft));
            }
            
            foreach (var resource in allLockedFeatureResources)
            {
                giftsDescriptions.Add(new GiftDescription(0, _resourceSprtes[resource.Key], resource.Key, false, GiftDescription.GiftType.resource, timeLeft));
            }
            
            foreach (var resource in allAvailableFeatureResources)
            {
                giftsDescriptions.Add(new GiftDescription(resource.Value, _resourceSprtes[resource.Key], resource.Key, true, GiftDescription.GiftType.resource, timeLeft));
            }
        }

        /// <summary>
        /// Sums the amounts when the same chest or resource id appears in two gifts of one
        /// group.
        /// </summary>
        private void AddGiftContents(Dictionary<string, int> chests, Dictionary<string, int> resources, CommonRewardDef gift)
        {
            if (gift.chests != null)
            {
                foreach (var chest in gift.chests)
                {
                    // For example, wood 100 in one gift and wood 50 in another leave wood at 150.
                    // A null chest or resource map adds nothing.
                    chests[chest.Key] = (chests.ContainsKey(chest.Key) ? chests[chest.Key] : 0) + chest.Value;
                }
            }

            if (gift.resources != null)
            {
                foreach (var resource in gift.resources)
                {
                    resources[resource.Key] = (resources.ContainsKey(resource.Key) ? resources[resource.Key] : 0) + resource.Value;
                }
            }
        }

        /// <summary>
        /// Every pending entry is shown with its own amount, flag false and no countdown. Each id
        /// is removed from both chest maps or both resource maps the caller passed, so which map
        /// lands in which slot doesn't change the result.
        /// </summary>
        private void AddGiftsFromStorage(Dictionary<string, CommonRewardDef> pendingGift, 
            Dictionary<string, int> lockedChests, Dictionary<string, int> lockedResources, 
            Dictionary<string, int> availableChests, Dictionary<string, int> availableResources, 
            List<GiftDescription> result)
        {
            foreach (var gift in pendingGift)
            {
                var giftDescription = gift.Value;

                if (giftDescription.chests != null)
                {
                    foreach (var chest in giftDescription.chests)
                    {
                        result.Add(new GiftDescription(chest.Value, Logic.Defs.chests[chest.Key].icon, chest.Key, false, GiftDescription.GiftType.chest, 0));
                        lockedChests.Remove(chest.Key);
                        availableChests.Remove(chest.Key);
                    }
                }

                if (giftDescription.consumables != null)
                {
                    throw new NotImplementedException();
                }

                if (giftDescription.heroes != null)
                {
                    throw new NotImplementedException();
                }

                if (giftDescription.heroParts != null)
                {
                    throw new NotImplementedException();
                }

                if (giftDescription.resources != null)
                {
                    foreach (var resource in giftDescription.resources)
                    {
                        result.Add(new GiftDescription(resource.Value, _resourceSprtes[resource.Key], resource.Key,
                            false, GiftDescription.GiftType.resource, 0));
                        lockedResources.Remove(resource.Key);
                        availableResources.Remove(resource.Key);
                    }
                }
            }
        }

        public void CollectReward()
        {
            // Claiming is left to DailyGiftModel; this view model keeps no state of its own to
            // update.
            Model.CollectReward();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Detaches the DayChanged handler so the ticking service stops calling UpdateGifts on
            // a disposed view model.
            this.Use<Services.ModelServices.TickingService>().DayChanged -= UpdateGifts;
        }
    }
}
