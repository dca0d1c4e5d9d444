/*
 * Shows a subscription dialog that displays either an active or an inactive panel, depending on
 * whether the player's subscription end time is still later than server time. Init fills the
 * active panel with a countdown to the next collection, the daily "real" bonus and a count of
 * remaining days, or fills the inactive panel with earned points. It then gives the points bar a
 * selection callback and preselects a bonus tier. Each selection rebuilds the reward list,
 * destroying the old elements and creating up to three entries from the selected tier's chest.
 * OnActivateClicked closes the dialog and opens the premium market at the subscription in-app.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rambo.Gui.Controllers.Elements;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;
using TimeProgressBar = Rambo.Gui.Controllers.Elements.TimeProgressBar;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/SubscriptionDialog")]
    public class SubscriptionDialog : GuiController
    {
        [SerializeField]
        private SubscriptionPointsBarElement _bar;

        [SerializeField]
        private GameObject _activeSubscriptionPanel;

        [SerializeField]
        private GameObject _inactiveSubscriptionPanel;

        [SerializeField]
        private TimeProgressBar _timer;

        [SerializeField]
        private Text _realBonusText;

        [SerializeField]
        private Text _daysLeft;

        [SerializeField]
        private Text _rewardsText;

        [SerializeField]
        private Text _pointsEarned;

        [SerializeField]
        private Transform _rewardsContainer;

        [SerializeField]
        private SubscriptionRewardElement _rewardItemPrefab;

        /// <summary>
        /// Holds the reward elements created by OnSelected so the next selection can destroy them;
        /// the list is replaced with a new one after each destroy pass.
        /// </summary>
        private List<SubscriptionRewardElement> _rewards = new List<SubscriptionRewardElement>();

        /// <summary>
        /// One deduplicated chest entry, either a hero part or a boost consumable, with its sort
        /// key and an optional count label such as "x3" or "x2-5".
        /// </summary>
        private class RewardData
        {
            public enum ChestRewardType
            {
                HeroPart,
                Consumable
            }

            public readonly ChestRewardType Type;
            public readonly string Id;
            public readonly string Counts;
            public readonly int UiOrder;

            public RewardData(ChestRewardType type, string id, int uiOrder, string counts)
            {
                Type = type;
                Id = id;
                UiOrder = uiOrder;
                Counts = counts;
            }
        }
        
        public void Init()
        {
            var serverTime = _logic.TimeProvider.GetTime();
            var subscription = _logic.Data.self.subscription;
            // A null subscription is inactive, and one whose end time equals server time is also
            // inactive, because the comparison is strict.
            var isActive = subscription != null && subscription.endTime > serverTime;

            _inactiveSubscriptionPanel.gameObject.SetActive(!isActive);
            _activeSubscriptionPanel.gameObject.SetActive(isActive);

            // Points default to 0 when there is no subscription, which later preselects the last
            // bonus tier.
            var totalPoints = _logic.Data.self.subscription != null ? _logic.Data.self.subscription.points : 0;
            if (isActive)
            {
                var restTimeToCollect = (long) subscription.nextCollectTime;
                // A collect time already in the past is clamped to now, so the timer starts from
                // zero instead of a negative span.
                if (restTimeToCollect <= serverTime)
                {
                    restTimeToCollect = serverTime;   
                }
                
                _timer.StartTick(restTimeToCollect - serverTime, 0);
                _realBonusText.text = subscription.dailyResources["real"].ToString();

                // Counts steps from the collect time to the end time, each step jumping to the
                // value GetNextDayStartTime returns for the subscription's time zone; the count
                // stays 0 if the collect time is already at or past the end time.
                var daysReal = 0;
                var currentIterTime = restTimeToCollect;
                while (currentIterTime < subscription.endTime)
                {
                    currentIterTime = (long) _logic.Queries.GetNextDayStartTime(currentIterTime, subscription.timeZone);
                    daysReal++;   
                }
                _daysLeft.text = daysReal.ToString();
            }
            else
            {
                _pointsEarned.text = totalPoints.ToString();
            }

            // The bar receives OnSelected as its selection callback before any tier is selected
            // below.
            _bar.Init(_logic, OnSelected);
            
            var defs = _logic.Defs.subscription;
            // Zero points selects the last tier; otherwise the last index whose threshold the
            // points reach is chosen. For example, thresholds 100, 300, 600 with 350 points select
            // index 1, and if no threshold is reached index 0 stays.
            if (totalPoints == 0)
            {
                _bar.SetSelected(defs.bonusRewards.Length - 1);
            }
            else
            {
                var foundedId = 0;
                for (var i = 0; i < defs.bonusRewards.Length; i++)
                {
                    if (totalPoints >= defs.bonusRewards[i].points)
                    {
                        foundedId = i;
                    }
                }

                _bar.SetSelected(foundedId);
            }
        }

        public void OnActivateClicked()
        {
            // The dialog closes first, then the market screen is fetched or created.
            Close();

            var screen = _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Screen);
            screen.Init(MarketType.Premium, DefTools.GetSubscriptionInAppDefId(_logic.Defs));
        }

        /// <summary>
        /// Rebuilds the reward area for the selected bonus tier; it can run repeatedly, and each
        /// run starts by removing the previous elements.
        /// </summary>
        private void OnSelected(lanvetor.rambo.defData.SubscriptionBonusDef subscriptionBonusDef)
        {
            foreach (var reward in _rewards)
            {
                Destroy(reward.gameObject);
            }
            _rewards = new List<SubscriptionRewardElement>();
            // Falls back to a fixed localization key when the tier has no description of its own.
            _rewardsText.text = (subscriptionBonusDef.desc ?? "subscription_rewards_desc").Localize();
            // A tier without a chest shows only its description and no reward items.
            if (subscriptionBonusDef.chestId != null)
            {
                var chosenChest = _logic.Defs.chests[subscriptionBonusDef.chestId];
                var rewards = new List<lanvetor.rambo.defData.ChestRewardCategory>();

                // Flattens every reward category list of the chest into one list, keeping the
                // dictionary's enumeration order.
                foreach (var reward in chosenChest.rewardCategories)
                {
                    rewards.AddRange(reward.Value);
                }

                // Entries are keyed by def id, so the first entry seen for an id wins and later
                // duplicates are skipped; a single reward holding both a hero part and a
                // consumable adds two entries.
                var finalRewardsData = new Dictionary<string, RewardData>();
                foreach (var reward in rewards)
                {
                    if (reward.reward.heroPart != null && !finalRewardsData.ContainsKey(reward.reward.heroPart.defId))
                    {
                        // For example, min 3 and max 3 give "x3", while min 2 and max 5 give
                        // "x2-5".
                        var counts = reward.reward.heroPart.min == reward.reward.heroPart.max
                            ? string.Format("x{0}", reward.reward.heroPart.max)
                            : string.Format("x{0}-{1}", reward.reward.heroPart.min, reward.reward.heroPart.max);
                        finalRewardsData[reward.reward.heroPart.defId] = new RewardData(
                            RewardData.ChestRewardType.HeroPart,
                            reward.reward.heroPart.defId,
                            reward.uiOrder ?? 0, counts);
                    }
                    
                    if (reward.reward.heroBoostConsumable != null && !finalRewardsData.ContainsKey(reward.reward.heroBoostConsumable.defId))
                    {
                        // Consumable entries carry no count label, and a missing uiOrder sorts as
                        // 0.
                        finalRewardsData[reward.reward.heroBoostConsumable.defId] = new RewardData(
                            RewardData.ChestRewardType.Consumable,
                            reward.reward.heroBoostConsumable.defId,
                            reward.uiOrder ?? 0, null);
                    }
                }

                // Sorts by UiOrder in ascending order and shows at most three entries; with fewer
                // than three entries, all of them are shown.
                finalRewardsData.OrderBy(a => a.Value.UiOrder).Take(3).ForEach(e =>
                {
                    var item = _rewardItemPrefab.gameObject.InstantiateInParent<SubscriptionRewardElement>(_rewardsContainer);
                    switch (e.Value.Type)
                    {
                        case RewardData.ChestRewardType.Consumable:
                            item.Init(_logic.Defs.heroBoostConsumables[e.Value.Id].icon, counts: e.Value.Counts);
                            break;
                        case RewardData.ChestRewardType.HeroPart:
                            var heroDef = _logic.Defs.heroes[e.Value.Id];
                            // Hero-part items are clickable, and a click opens InfoHeroDialog with
                            // that hero's id and boost.
                            item.Init(_logic.Defs.heroes[e.Value.Id].smallIcon, true, heroDef.uniqueSubscriptionHero.GetValueOrDefault(), e.Value.Counts, () =>
                            {
                                _guiManager.ShowDialog<InfoHeroDialog>().Init(e.Value.Id, heroDef.boost);
                            });
                            break;
                    }
                    _rewards.Add(item);
                });
            }
        }
    }
}
