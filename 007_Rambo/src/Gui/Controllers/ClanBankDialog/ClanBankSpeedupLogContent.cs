/*
 * Shows the clan speedup leaderboard and the clan's speedup history in one shared scroller. Init
 * runs the base setup, builds the history row factory with OnHistoryTab as its refresh callback,
 * and asks the player info manager for the speedup top list, which arrives in the base
 * OnDataLoaded. The history tab clears the scroller and starts a ClanLogsRequest for SpeedupLog
 * entries. Its completion handler matches each log to the loaded top list by user id and fills a
 * new carousel, so history rows can only be built once the top list has arrived.
 */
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
    public class ClanBankSpeedupLogContent : ClanBankLogContent
    {
        [UnityEngine.SerializeField]
        SpeedupHistoryElement _historyElementPrefab;

        HistoryCarouselFactory _historyCarouselFactory;
        Carousel.Carousel<SpeedupLogUserData> _historyCarousel;

        public override void Init(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager, IPlayerInfoManager playerInfoManager)
        {
            base.Init(sharedLogic, dataCenter, guiManager, playerInfoManager);
            // Passing OnHistoryTab means a row's update callback reloads the whole history from
            // the server.
            _historyCarouselFactory = new HistoryCarouselFactory(_historyElementPrefab, sharedLogic, _guiManager, dataCenter, OnHistoryTab);

            // The value returned by ConsumeNeedUpdateSpeedupTop goes to the top-list query, and
            // the returned task queue is kept so the base OnDestroy can stop it.
            _taskQueue = _playerInfoManager.GetClanSpeedupTop(dataCenter.ClanManager.ConsumeNeedUpdateSpeedupTop(), OnDataLoaded);
        }

        [Elravan.Common.EventHandler]
        protected override void OnHistoryTab()
        {
            CleanUp();

            // A history request left from an earlier tab switch is stopped and replaced, so only
            // one is held at a time.
            if(req != null)
            {
                req.Stop();
                req = null;
            }

            // The SpeedupLog type argument makes the request send the speedup log type code
            // alongside the session id.
            req = new ClanLogsRequest<lanvetor.rambo.clanData.SpeedupLog>();
            req.Complete += onDonateLogLoaded;
            req.Start();
        }

        void onDonateLogLoaded(HttpRequest req)
        {
            var downloader = (ClanLogsRequest<lanvetor.rambo.clanData.SpeedupLog>)req;

            Tracer.Log("Logs loaded: " + downloader.ClanLogs.Count, TagType.CLANS);

            var logs = downloader.ClanLogs;

            req.Stop();
            req = null;

            // With no logs, or before the top list has loaded, the scroller stays empty because
            // CleanUp already cleared it.
            if(logs.Count == 0 || _topListData == null)
            {
                return;
            }

            List<SpeedupLogUserData> speedupLogsHistory = new List<SpeedupLogUserData>();

            // Sorts newest first: times 100, 300, 200 become 300, 200, 100.
            logs.Sort((a, b) => b.time.CompareTo(a.time));
            foreach (var log in logs)
            {
                var memberData = _topListData.FirstOrDefault(topData => topData.UserId == log.userId);

                // A log whose user is absent from the top list has no name or map to show, so it
                // is skipped with a warning.
                if (memberData == null)
                {
                    Tracer.LogWarning("no data for user" + log.userId, TagType.UI);
                    continue;
                }
                
                speedupLogsHistory.Add(new SpeedupLogUserData(memberData.Name, memberData.MapId, memberData.UserId, log));
            }

            _historyCarousel = new Carousel.Carousel<SpeedupLogUserData>(_scroller, _historyCarouselFactory);
            _historyCarousel.Init(speedupLogsHistory);
        }

        /// <summary>
        /// History Carousel Factory
        /// </summary>
        /// <seealso cref="Rambo.Gui.ICarouselFactory{SpeedupLogUserData}" />
        class HistoryCarouselFactory : ICarouselFactory<SpeedupLogUserData>
        {
            /// <summary>
            ///  action to be performed to update the parent dialog
            /// </summary>
            private Action _updateParentContent;
            private readonly SpeedupHistoryElement _prefab;
            private readonly UnityEngine.RectTransform _container;
            private readonly ISharedLogic _logic;
            private readonly IGuiManager _guiManager;
            private readonly IDataCenter _dataCenter;

            public HistoryCarouselFactory(SpeedupHistoryElement prefab, ISharedLogic logic, IGuiManager guiManager, IDataCenter dataCenter, Action updateParentContent)
            {
                _prefab = prefab;
                _logic = logic;
                _guiManager = guiManager;
                _dataCenter = dataCenter;
                _updateParentContent = updateParentContent;
            }

            /// <summary>
            /// Each row gets the refresh callback and a close action that closes the ClanBankDialog
            /// if the GUI manager finds one.
            /// </summary>
            public ICarouselItem<SpeedupLogUserData> Create(UnityEngine.RectTransform parent)
            {
                var item = _prefab.gameObject.InstantiateInParent<SpeedupHistoryElement>(parent, false);
                item.SetEnvironment(_dataCenter, _guiManager, _logic);
                item.SetCallBacks(_updateParentContent, CloseParentDialog);
                return item;
            }

            /// <summary>
            /// Closes the parent dialog.
            /// </summary>
            private void CloseParentDialog()
            {
                _guiManager.TryGet<ClanBankDialog>(d =>
                {
                    d.Close();
                });
            }
        }
    }
}
