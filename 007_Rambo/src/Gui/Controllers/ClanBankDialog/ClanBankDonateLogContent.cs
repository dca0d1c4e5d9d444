using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using Elravan.Server;
using Rambo.Clans.Data;
using Rambo.Gui;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    /// <summary>
    /// Clan bank tab with the donation top and donation history. The top list loads once in Init.
    /// History is fetched again each time the history tab opens.
    /// </summary>
    public class ClanBankDonateLogContent : ClanBankLogContent
    {
        /// <summary>
        /// The _donate history element prefab
        /// </summary>
        [UnityEngine.SerializeField]
        DonateHistoryElement _historyElementPrefab;

        /// <summary>
        /// The _donate carousel factory
        /// </summary>
        DonateCarouselFactory _donateCarouselFactory;
        /// <summary>
        /// The _donate carousel
        /// </summary>
        Carousel.Carousel<DonateHistoryData> _donateCarousel;

        /// <summary>
        /// The initialize
        /// </summary>
        /// <param name="sharedLogic">The shared logic.</param>
        /// <param name="dataCenter">The data center.</param>
        /// <param name="guiManager">The gui manager.</param>
        /// <param name="playerInfoManager">The player information manager.</param>
        public override void Init(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager, IPlayerInfoManager playerInfoManager)
        {
            base.Init(sharedLogic, dataCenter, guiManager, playerInfoManager);
            // OnHistoryTab is the factory's refresh callback, so a history item can ask this tab
            // to reload itself.
            _donateCarouselFactory = new DonateCarouselFactory(_historyElementPrefab, sharedLogic, _guiManager, dataCenter, OnHistoryTab);

            // The donate-top "needs update" flag is consumed here and passed on. Results arrive in
            // OnDataLoaded. The queue is kept so OnDestroy can stop it.
            _taskQueue = _playerInfoManager.GetClanDonateTop(dataCenter.ClanManager.ConsumeNeedUpdateDonateTop(), OnDataLoaded);
        }

        /// <summary>
        /// Called when [history tab].
        /// </summary>
        [Elravan.Common.EventHandler]
        protected override void OnHistoryTab()
        {
            // Clears the previous tab's items before the request starts, so nothing stale shows
            // while loading.
            CleanUp();

            // Only one history request is kept at a time. A pending one is stopped before a new
            // one replaces it.
            if(req != null)
            {
                req.Stop();
                req = null;
            }

            req = new ClanLogsRequest<lanvetor.rambo.clanData.DonateLog>();
            req.Complete += onDonateLogLoaded;
            req.Start();
        }

        /// <summary>
        /// Called when [donate log loaded].
        /// </summary>
        /// <param name="req">The req.</param>
        private void onDonateLogLoaded(HttpRequest req)
        {
            // The cast holds because only a ClanLogsRequest of DonateLog subscribes this handler.
            var downloader = (ClanLogsRequest<lanvetor.rambo.clanData.DonateLog>)req;

            Tracer.Log("Logs loaded: " + downloader.ClanLogs.Count,TagType.CLANS);
            var logs = downloader.ClanLogs;

            // Here req is the handler's parameter, which hides the field of the same name.
            req.Stop();
            req = null;

            // An entry gets its name and map only from the top list, so nothing is built before
            // that list has loaded. An empty log leaves the cleared scroller empty.
            if (logs.Count == 0 || _topListData == null)
            {
                return;
            }
            List<DonateHistoryData> donateHistory = new List<DonateHistoryData>();

            // Newest first: descending by time.
            logs.Sort((a, b) => b.time.CompareTo(a.time));
            foreach (var log in logs)
            {
                // A linear search for each entry. Entries whose user is not in the top list are
                // logged and dropped.
                var memberData = _topListData.FirstOrDefault(topData => topData.UserId == log.userId);
                if (memberData == null)
                {
                    Tracer.LogWarning("no data for user" + log.userId, TagType.UI);
                    continue;
                }

                DonateHistoryData historyData = new DonateHistoryData(memberData);
                // Stores elapsed time, not a timestamp. With now 10000 and log.time 4000, the row
                // gets 6000, which the element formats as milliseconds.
                historyData.SetValues(_logic.TimeProvider.GetTime() - log.time, GetResources(log));

                donateHistory.Add(historyData);
            }
            _donateCarousel = new Carousel.Carousel<DonateHistoryData>(_scroller, _donateCarouselFactory);
            _donateCarousel.Init(donateHistory);
        }

        /// <summary>
        /// Gets the rsources.
        /// </summary>
        /// <param name="log">The log.</param>
        /// <returns></returns>
        private Models.PlayerResources GetResources(lanvetor.rambo.clanData.DonateLog log)
        {

            // The missing keys are written into the log's own dictionary.
            var resources = log.resources;

            // Any of these four kinds that is absent is set to zero, so PlayerResources.Create
            // always gets all four keys.
            string[] resourceKeys = new string[] { "bucks", "wood", "stone", "iron" };

            foreach (var key in resourceKeys)
            {
                if (!resources.ContainsKey(key))
                {
                    resources[key] = 0;
                }
            }

            return Models.PlayerResources.Create(resources);
        }

        /// <summary>
        /// Donate Carousel Factory
        /// </summary>
        /// <seealso cref="Rambo.Gui.ICarouselFactory{Rambo.Gui.Controllers.DonateHistoryData}" />
        class DonateCarouselFactory : ICarouselFactory<DonateHistoryData>
        {
            /// <summary>
            ///  action to be performed to update the parent dialog
            /// </summary>
            private Action _updateParentContent;
            /// <summary>
            /// The prefab
            /// </summary>
            private readonly DonateHistoryElement _prefab;
            /// <summary>
            /// The logic
            /// </summary>
            private readonly ISharedLogic _logic;
            /// <summary>
            /// The gui manager
            /// </summary>
            private readonly IGuiManager _guiManager;
            /// <summary>
            /// The data center
            /// </summary>
            private readonly IDataCenter _dataCenter;

            /// <summary>
            /// Initializes a new instance of the <see cref="DonateCarouselFactory" /> class.
            /// </summary>
            /// <param name="prefab">The prefab.</param>
            /// <param name="logic">The logic.</param>
            /// <param name="guiManager">The gui manager.</param>
            /// <param name="dataCenter">The data center.</param>
            /// <param name="updateParentCallback">Callback to perfrom to update the parent active content</param>
            public DonateCarouselFactory(DonateHistoryElement prefab, ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter, Action updateParentCallback)
            {
                _prefab = prefab;
                _logic = logic;
                _guiManager = guiManager;
                _dataCenter = dataCenter;
                _updateParentContent = updateParentCallback;
            }

            /// <summary>
            /// Creates the specified parent.
            /// </summary>
            /// <param name="parent">The parent.</param>
            /// <returns></returns>
            public ICarouselItem<DonateHistoryData> Create(UnityEngine.RectTransform parent)
            {
                // The item is parented to the carousel container without keeping its world
                // position.
                var item = _prefab.gameObject.InstantiateInParent<DonateHistoryElement>(parent, false);
                item.SetEnvironment(_dataCenter, _guiManager, _logic);
                item.SetCallBacks(_updateParentContent, CloseParentDialog);
                return item;
            }


            /// <summary>
            /// Closes the parent dialog.
            /// </summary>
            private void CloseParentDialog()
            {
                // Closes the bank dialog only if the GUI manager currently holds one.
                _guiManager.TryGet<ClanBankDialog>(d =>
                {
                    d.Close();
                });
            }
        }
    }
}
