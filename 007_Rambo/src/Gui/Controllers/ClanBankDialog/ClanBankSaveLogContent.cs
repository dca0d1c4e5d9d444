/*
 * Fills the clan bank donation history list. Init passes the profile ids returned by the clan
 * manager to the player info manager, which loads donate-top data and reports back through
 * OnDataLoaded. When the history tab opens, the donation logs are sorted newest first. Each log is
 * then matched by user id against the loaded top-list data, and one history element is created per
 * matched log.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Clans.Data;
using Rambo.Models;
using lanvetor;
using Rambo.SharedLogic;
using Rambo.Social;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    public class ClanBankSaveLogContent : ClanBankLogContent
    {
        [SerializeField]
        DonateHistoryElement _historyElementPrefab;

        public override void Init(ISharedLogic sharedLogic, DataCenter dataCenter, PlayerInfoManager playerInfoManager)
        {
            base.Init(sharedLogic, dataCenter, playerInfoManager);

            List<string> needUpdateLogProfile = dataCenter.ClanManager.ConsumeNeedUpdateDonateTop();

            // The returned task queue is kept in the inherited field.
            _taskQueue = _playerInfoManager.GetClanDonateTop(needUpdateLogProfile, OnDataLoaded);
        }

        [EventHandler]
        protected override void OnHistoryTab()
        {
            CleanUp();

            if (_logic.Clan.donateLogs == null)
            {
                return;
            }

            List<DonateLog> history = _logic.Clan.donateLogs.ToList();

            // Sorts in descending time order: for times 100 and 200, b - a is 100, so the log at
            // 200 comes first.
            history.Sort((a, b) => (int)(b.time - a.time));

            foreach (DonateLog log in history)
            {
                ClanBankTopMemberData topData = _topListData.FirstOrDefault(member => member.UserId == log.userId);

                // A log whose donor has no entry in the top-list data is skipped, so it is not
                // shown at all.
                if (topData == null)
                {
                    Debug.LogWarning($"no data for user{log.userId}");
                    continue;
                }

                var element = _historyElementPrefab.gameObject.InstantiateInParent<DonateHistoryElement>(_container, false);

                // Passes the elapsed time, not the timestamp: with now 1000 and log time 940, the
                // element gets 60.
                element.Init(topData.Name, _logic.TimeProvider.GetTime() - (long)log.time, GetResources(log));
            }
        }

        private PlayerResources GetResources(DonateLog log)
        {
            // The log's own dictionary is filled in place, so every missing key becomes 0;
            // {"wood":5} ends with wood 5 and bucks, stone and iron 0.
            Dictionary<string, int> resources = log.resources;

            string[] resourceKeys = new[] { "bucks", "wood", "stone", "iron" };

            foreach (var resourceKey in resourceKeys)
            {
                if (!resources.ContainsKey(resourceKey))
                {
                    resources[resourceKey] = 0;
                }
            }

            return PlayerResources.Create(resources);
        }
    }
}
