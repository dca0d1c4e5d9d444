/*
 * Fills the top rewards tab with one item per place group, taken from the current difficulty's top
 * reward table, and shows the player's place. If the event has opponents, it asks for the real top
 * and builds the items when a matching NpcChainTopUpdated event arrives. Otherwise it builds a
 * placeholder list at once, with the player in the last place. The subscription is made in
 * OnContainerSet and released in OnDispose, and the throbber stays visible until the items are
 * built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Locale;
using Rambo.Server;
using Rambo.Services.ModelServices.Events;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.NpcChain
{
    public class TopRewardsContent: RewardsContent, IEventSubscriber
    {
        [SerializeField] private TopRewardItem _itemPrefab;
        [SerializeField] private GameObject _throbber;
        [SerializeField] private Text _playerPlaceInTopValue;

        [SerializeField] private ColorsMap _colorsMap;
        
        public override string TitleKey => "npcchain_top_reward_dialog_title";

        protected override void OnInitialized()
        {
            _throbber.SetActive(true);
            // With opponents, the items are built later in TopUpdated; without, a placeholder list
            // is built here immediately.
            if (_dataCenter.NpcChainsModel.HasOpponents(EventSlotId))
            {
                _playerInfoManager.RefreshNpcChainTop(EventSlotId, Score.id);
            }
            else
            {
                ShowRewardsWithDemoPlayers();
            }
            
            ScrollToReceived();
        }

        private void TopUpdated(NpcChainTopUpdated parameters)
        {
            // Responses can arrive after the tab is hidden or disposed, or for another event slot;
            // those are ignored.
            if (!gameObject.activeSelf || IsDisposed)
            {
                return;
            }

            if (EventSlotId != parameters.EventId)
            {
                return;
            }
            
            CreateItems(parameters.Top.ToList());
        }

        private void ShowRewardsWithDemoPlayers()
        {
            EventParameters parameters = _dataCenter.NpcChainsModel.GetEventParameters(EventData.eventDefId);

            // Builds maxCount blank entries and gives the last one the player's id, so the player
            // shows in the lowest place; maxCount must be at least 1, or Last throws.
            List<NpcChainTopEntry> entriesList = new List<NpcChainTopEntry>(parameters.maxCount);
            for (int i = 0; i < parameters.maxCount; i++)
            {
                entriesList.Add(new NpcChainTopEntry());
            }

            entriesList.Last().UserId = _logic.Data.self.userId;

            CreateItems(entriesList);
        }

        private void CreateItems(List<NpcChainTopEntry> entries)
        {
            Clear();

            int maxEntryIndex = entries.Count - 1;
            
            var difficulty = _logic.Queries.NpcChain.GetCurrentDifficulty(EventData.eventDefId);
            var resourceRewardMultiplier = difficulty.resourceRewardMultiplier ?? 1;

            var milestonesMap = _logic.Defs.npcChains.rewardTables[difficulty.topRewards];

            // First throws if the player's id is missing from the entries; the index is
            // zero-based, so the label shows the index plus one.
            int playerIndex = entries.IndexOf(entries.First(z => z.UserId == _logic.Data.self.userId));
            _playerPlaceInTopValue.text = "npcchain_player_place_counter".Localize(playerIndex + 1);

            List<int> places = milestonesMap.Keys.ToList();
            places.Sort();

            // Walks the sorted milestone keys, each closing a group from startPlace to min(key,
            // last index). With keys 1, 3 and 10 and five entries, the groups are indexes 0–1, 2–3
            // and 4, labelled 1–2, 3–4 and 5; the loop stops once startPlace passes the last
            // index.
            int startPlace = 0;
            for (int i = 0; i < places.Count; i++)
            {
                if (startPlace > maxEntryIndex)
                {
                    break;
                }

                int place = places[i];
                int endPlace = Math.Min(place, maxEntryIndex);
                
                bool isRange = (endPlace - startPlace) > 0;
                LocalizedString label = isRange
                    ? "npcchain_top_reward_item_places".Localize(startPlace + 1, endPlace + 1)
                    : "tournament_rating_reward_position_norange".Localize(endPlace + 1);
                
                // The item is marked received when the player's index lies inside this group's
                // bounds.
                bool recieved = playerIndex <= endPlace && playerIndex >= startPlace;

                TopRewardItem item = _itemPrefab.gameObject.InstantiateInParent<TopRewardItem>(_itemsContainer);
                item.Init(label, _logic, _dataCenter, milestonesMap[place], (float) resourceRewardMultiplier, _spritesMap, recieved);
                
                if (recieved)
                {
                    item.SetItemBackgroundColor(_colorsMap["received"]);
                }
                
                // Each new item becomes the first child, so the container lists the groups in
                // reverse creation order.
                item.gameObject.transform.SetAsFirstSibling();

                item.HeroClicked += OnHeroClicked;

                startPlace = endPlace + 1;
            }
            
            _throbber.SetActive(false);
        }

        public override void Clear()
        {
            _itemsContainer.RemoveAllChildren(z => z.GetComponent<MilestoneItem>() != null);
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            this.Use<IEventDispatcher>().Release(this);
            
            if (_itemsContainer != null)
            {
                _itemsContainer.GetChildren<MilestoneItem>(item => true, item => { item.Dispose(); });
            }
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            this.Use<IEventDispatcher>().Subscribe<NpcChainTopUpdated>(this, TopUpdated);
        }
    }
}
