/*
 * Hosts three reward tabs (milestone, top and streak) for one event chain slot and shows one
 * content panel at a time. Init loads the slot's chain data, sets the help tooltip and selects the
 * starting tab. It disables the streak tab when the streak milestone reward table is empty. The
 * tab click handlers all go through SetCurrentContent, which clears the previous content and
 * initializes the new one. Clicking a hero opens the hero screen, and closing that screen reopens
 * this dialog on the same tab.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using lanvetor.rambo.defData;
using UnityEngine.UI;
using Rambo.Server;
using Rambo.Services.ModelServices;
using lanvetor.rambo.gameData;
using Rambo.Models;

namespace Rambo.Gui.Controllers.NpcChain
{
    [Resource("Gui/NpcChain/NpcChainRewardDialog")]
    public class NpcChainRewardDialog : GuiController, IRewardsContentListener
    {
        private const string StreakTabId = "Streak";

        [SerializeField] private MilestoneRewardsContent _milestoneRewardsContent;
        [SerializeField] private TopRewardsContent _topRewardsContent;
        [SerializeField] private StreakRewardsContent _streakRewardsContent;
        [SerializeField] private DialogTabsManager _tabsManager;
        [SerializeField] private Text _title;
        [SerializeField] private ButtonHelpTooltip _buttonHelpTooltip;

        /// <summary>
        /// Starts at -1 so that the first tab selection always differs from it and builds its
        /// content.
        /// </summary>
        int _selectedTab = -1;

        private RewardsContent _currentContent;
        private GameObjectsGroup _contentsGroup;
        private string _eventSlotId;
        private ChainEvent _eventData;
        /// <summary>
        /// The tab index that InitTabs selects. It stays 0 unless the reopen in HeroClicked sets it
        /// before calling Init.
        /// </summary>
        private int _tabId;

        void IRewardsContentListener.HeroClicked(string defId)
        {
            // Captured here because a new dialog is shown when the hero screen closes, and that
            // dialog needs this tab.
            var tabId = _tabsManager.SelectedTab;
            
            var heroPopup = _guiManager.TryGetOrCreate<ScreenHeroPresentation>(Elravan.Gui.DisplayMode.Screen, true);
            heroPopup.Init(defId, null);
            heroPopup.CloseCallback += () =>
            {
                var dialog = _guiManager.ShowDialog<NpcChainRewardDialog>(true, false);
                // Set before Init, because InitTabs reads it to choose the tab.
                dialog._tabId = tabId;
                dialog.Init(_eventSlotId, _eventData.eventDefId);
            };
        }

        public void Init(string eventSlotId, string eventDefId)
        {
            _contentsGroup = new GameObjectsGroup(_milestoneRewardsContent.gameObject, _topRewardsContent.gameObject, _streakRewardsContent.gameObject);
            _eventSlotId = eventSlotId;
            _eventData = _logic.Data.self.npcChains[_eventSlotId];
            _buttonHelpTooltip.SetText(_dataCenter.NpcChainsModel.GetRewardHelpDescription(_eventSlotId));
            InitTabs();
        }

        private void InitTabs()
        {
            var eventDef = _logic.Defs.npcChains.events[_eventData.eventDefId];
            // The streak table id comes from the first stage at the chain's difficulty.
            var milestoneId = eventDef.stages[0].difficulties[_eventData.difficulty].streakMilestones;
            var dict = _logic.Defs.npcChains.rewardTables[milestoneId];
            
            // A null table skips this branch, so only a table that exists but is empty disables
            // the streak tab.
            if (dict != null && dict.Count <= 0 && _tabsManager.Tabs.Length > 0)
            {
                if (_tabsManager.Tabs.Length <= 1)
                    throw new InvalidOperationException("Npc chain reward dialog has no active tabs to open!");

                LockTab(StreakTabId, false);
                if (GetTabIndex(StreakTabId) == _tabId)
                    _tabId += _tabId > 0 ? -1 : 1;
            }
            
            _tabsManager.SelectTab(_tabId);
        }

        private void LockTab(string tabId, bool value)
        {
            var tab = _tabsManager.Tabs.First(t => t.Id == tabId);
            tab.Disable();
        }

        private int GetTabIndex(string tabId)
        {
            for (int i = 0; i < _tabsManager.Tabs.Length; i++)
            {
                if (_tabsManager.Tabs[i].Id == tabId)
                    return i;
            }

            throw new Exception($"Tab not found id : {tabId}");
        }

        void SetCurrentContent(RewardsContent content)
        {
            // Clicking the tab that is already selected leaves the current content untouched.
            if (_selectedTab == _tabsManager.SelectedTab)
                return;

            _selectedTab = _tabsManager.SelectedTab;
            if (_currentContent != null)
            {
                _currentContent.Clear();
            }

            _currentContent = content;
            // Only the panel that belongs to the new content stays active.
            _contentsGroup.SetActive(z => z == content.gameObject);

            _title.text = content.TitleKey.Localize().ToUpperInvariant();

            _currentContent.Init(this, _eventSlotId);
        }

        public void OnMilestoneRewardsTabClicked()
        {
            SetCurrentContent(_milestoneRewardsContent);
        }

        public void OnTopRewardsTabClicked()
        {
            SetCurrentContent(_topRewardsContent);
        }

        public void OnStreakRewardsTabClicked()
        {
            SetCurrentContent(_streakRewardsContent);
        }

        protected override void OnDispose()
        {
            _milestoneRewardsContent.Dispose();
            _topRewardsContent.Dispose();
            _streakRewardsContent.Dispose();
            base.OnDispose();
        }
    }
}
