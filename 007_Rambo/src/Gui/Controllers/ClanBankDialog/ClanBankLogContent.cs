using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Server;
using Rambo.Clans.Data;
using Rambo.Gui;
using Rambo.Gui.Carousel;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    /// <summary>
    /// Shared base for the clan bank log tabs. It holds the top list, the scroller and the single
    /// pending history request.
    /// </summary>
    public abstract class ClanBankLogContent : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// The _top element prefab
        /// </summary>
        [UnityEngine.SerializeField]
        ClanBankTopElement _topElementPrefab;
        /// <summary>
        /// The throbber
        /// </summary>
        [UnityEngine.SerializeField]
        UnityEngine.GameObject _throbber;
        /// <summary>
        /// The _scroller
        /// </summary>
        [UnityEngine.SerializeField]
        protected CarouselScroller _scroller;
        /// <summary>
        /// The _tabs manager
        /// </summary>
        [UnityEngine.SerializeField]
        DialogTabsManager _tabsManager;

        /// <summary>
        /// The logic
        /// </summary>
        protected ISharedLogic _logic;
        /// <summary>
        /// The gui manager
        /// </summary>
        protected IGuiManager _guiManager;
        /// <summary>
        /// The player information manager
        /// </summary>
        protected IPlayerInfoManager _playerInfoManager;
        /// <summary>
        /// The data center
        /// </summary>
        protected IDataCenter _dataCenter;
        /// <summary>
        /// The _top carousel factory
        /// </summary>
        ClanBankTopMemberFactory _topCarouselFactory;
        /// <summary>
        /// The task queue loader
        /// </summary>
        protected TaskQueue<IRatingTask> _taskQueue;
        /// <summary>
        /// The _top list data
        /// </summary>
        protected List<ClanBankTopMemberData> _topListData;
        /// <summary>
        /// The _top carousel
        /// </summary>
        Carousel<ClanBankTopMemberData> _topCarousel;
        /// <summary>
        /// The request for history
        /// </summary>
        protected HttpRequest req;

        /// <summary>
        /// Called when [history tab].
        /// </summary>
        [Elravan.Common.EventHandler]
        protected abstract void OnHistoryTab();

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="sharedLogic">The shared logic.</param>
        /// <param name="dataCenter">The data center.</param>
        /// <param name="guiManager">The gui manager.</param>
        /// <param name="playerInfoManager">The player information manager.</param>
        public virtual void Init(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager, IPlayerInfoManager playerInfoManager)
        {
            _logic = sharedLogic;
            _guiManager = guiManager;
            _playerInfoManager = playerInfoManager;
            _dataCenter = dataCenter;
            // The throbber stays on until OnDataLoaded hides it.
            _throbber.SetActive(true);

            // OnTopTab is the refresh callback, so a top item can rebuild the top tab.
            _topCarouselFactory = new ClanBankTopMemberFactory(_topElementPrefab, _guiManager, _logic, _dataCenter, OnTopTab);
        }

        /// <summary>
        /// Called when [destroy].
        /// </summary>
        void OnDestroy()
        {
            // Stops pending loads so no callback reaches a destroyed object.
            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }

            if (req != null)
            {
                req.Stop();
                req = null;
            }
        }

        /// <summary>
        /// Called when [data loaded].
        /// </summary>
        /// <param name="list">The list.</param>
        protected void OnDataLoaded(List<ClanBankTopMemberData> list)
        {
            // if got data when disabled
            if(!gameObject.activeInHierarchy)
            {
                // The data is dropped. The throbber stays on and _topListData stays null, so
                // neither tab shows entries until loaded again.
                return;
            }

            _topListData = list;
            _throbber.SetActive(false);
            // Selecting a tab runs its handler, which can now use the loaded list.
            _tabsManager.SelectTab();
        }

        /// <summary>
        /// Called when [top tab].
        /// </summary>
        [Elravan.Common.EventHandler]
        protected void OnTopTab()
        {
            CleanUp();

            // Before the data arrives, the scroller is simply left cleared.
            if (_topListData == null)
            {
                return;
            }

            int i = 0;
            List<ClanBankTopMemberData> currentUserList = new List<ClanBankTopMemberData>();
            foreach (var data in _topListData)
            {
                // Users no longer in the clan are skipped, and places are renumbered so there are
                // no gaps. With A, B, C and B gone, A gets place 0 and C gets place 1. Places are
                // zero-based.
                if (!_logic.Clan.members.ContainsKey(data.UserId))
                {
                    continue;
                }

                // Calculate correct place for current player list
                data.Place = i;
                ++i;

                currentUserList.Add(data);
            }

            // A new carousel is built on every call. CleanUp above has already removed the old
            // items.
            _topCarousel = new Carousel<ClanBankTopMemberData>(_scroller, _topCarouselFactory);
            _topCarousel.Init(currentUserList);
        }

        /// <summary>
        /// Clean up
        /// </summary>
        protected void CleanUp()
        {
            // Clear, stop any scrolling, then reset to the top so the new list starts at its first
            // item.
            _scroller.Clear();
            _scroller.StopMovement();
            _scroller.Content.anchoredPosition = UnityEngine.Vector2.zero;
        }
    }
}
