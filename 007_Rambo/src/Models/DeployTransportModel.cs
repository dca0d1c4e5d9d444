/*
 * Map item model for a deploy transport placed beyond the map, relaying clan war, transport count
 * and troop template changes to its own events. The constructor hooks template availability and
 * the shared ClanChanged event, then replays the current clan. For each clan it hooks the player's
 * war member, the clan hero boost consumables and the war and stage events. These feed
 * UpdateTransportCount, which raises TransportsCountChanged when the remaining attacks differ from
 * the cached value, and InitDeployCooldownStrategy together with WarChanged. Dispose clears its
 * events and removes the shared logic subscriptions before the base Dispose.
 */
using System;
using Elravan.Log;
using Rambo.ServcieContainer;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Rambo.Extension;
using Rambo.Utils;
using Rambo.Models.MapItemTickStateStrategies;
using lanvetor.rambo.clanData;

namespace Rambo.Models
{
    public class DeployTransportModel : MapItemModel<DeployTransportDef, DeployTransportLevelDef>
    {
        #region Events

        public event Action WarChanged;

        public event Action<int> TransportsCountChanged;
        public event Action<bool> TroopsTemplatesAvailabilityChanged;
        #endregion

        #region Properties

        public override bool IsBeyondMap
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True only when there is a clan with a map and a war, and the player's user id is listed
        /// among the war members.
        /// </summary>
        public bool ClanDeployAvailable
        {
            get 
            { 
                return _sharedLogic.Clan != null 
                    && _sharedLogic.Clan.map != null
                    && _sharedLogic.Clan.war != null 
                    && _sharedLogic.Clan.war.members.ContainsKey(_sharedLogic.Data.self.userId);
            }
        }

        public bool TroopsTemplatesAvailable
        {
            get 
            { 
                return _dataCenter.TroopsTemplates.IsAvailable;
            }
        }


        /// <summary>
        /// Recomputed on every read as the player's remaining attacks from the clan manager.
        /// </summary>
        public int TransportsCount
        {
            get 
            {
                return _dataCenter.ClanManager.GetRemainingAttacks(_sharedLogic.Data.self.userId); 
            }
        }
        #endregion

        #region Additional fields

        /// <summary>
        /// Last count reported through TransportsCountChanged; it starts at 0, so a first
        /// recomputed 0 raises nothing.
        /// </summary>
        private int _transportCount = 0;
        #endregion

        public DeployTransportModel(MapItem item, DeployTransportDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, IDataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
            _dataCenter.TroopsTemplates.AvailabilityChanged += OnTroopsTemplatesAvailabilityChanged;
            _sharedLogic.ClanChanged += OnClanChanged;
            if (_sharedLogic.Clan != null)
                OnClanChanged(_sharedLogic.Clan);
        }


        #region Events' Handlers
        private void OnTroopsTemplatesAvailabilityChanged(bool available)
        {
            if (TroopsTemplatesAvailabilityChanged != null)
                TroopsTemplatesAvailabilityChanged(available);
        }

        /// <summary>
        /// With no clan, listeners are only told that the war changed, so they can show that no war
        /// is available.
        /// </summary>
        private void OnClanChanged(ClanData clan)
        {
            if (clan == null)
            {
                InvokeWarChanged();
                return;
            }
            else
            {
                ClanWarMember memberInfo = null;
                ClanMember clanMemberInfo = null;

                string currentMemberId = _sharedLogic.Data.self.userId;

                // The war member is hooked only when a war exists and lists the player; used
                // attacks change the remaining transports.
                if (_sharedLogic.Clan.war != null && _sharedLogic.Clan.war.members.TryGetValue(currentMemberId, out memberInfo))
                {
                    memberInfo.attacksUsedChanged += OnAttacksUsedChanged;
                }

                if (_sharedLogic.Clan.members.TryGetValue(currentMemberId, out clanMemberInfo))
                {
                    if (clanMemberInfo.clanHeroBoostConsumables != null)
                    {
                        clanMemberInfo.clanHeroBoostConsumables.ItemChanged += OnAttackMaterialsChanged;
                    }
                }

                // warChanged is hooked for every clan passed in, and Dispose removes it only from
                // the clan current at that time.
                clan.warChanged += OnClanWarChanged;

                // When a war is already running, the cooldown is set up and the war is handled as
                // if it had just changed, which also hooks its stageChanged.
                if (clan.war != null)
                {
                    InitDeployCooldownStrategy();
                    OnClanWarChanged(clan.war);
                }
            }
        }

        private void InvokeWarChanged()
        {
            if (WarChanged == null)
                return;

            WarChanged();
        }

        /// <summary>
        /// Always drops the previous strategy. A new DeployCooldownStrategy lasting the firstPeriod
        /// stage duration is created only when deploy is available, the war is in its first period
        /// and no transports remain. Example: first period with 0 transports starts a cooldown,
        /// while 2 transports leave none.
        /// </summary>
        private void InitDeployCooldownStrategy()
        {
            DisposeTickingStateStrategy(ref _tickingStateStrategy);
            if (!ClanDeployAvailable)
                return;

            if (_sharedLogic.Clan.war.IsFirstPeriod() && TransportsCount <= 0)
            {
                _tickingStateStrategy = new DeployCooldownStrategy((int)_sharedLogic.Defs.clanWar.stageDurations["firstPeriod"], _sharedLogic);
            }
        }

        private void OnAttacksUsedChanged(int attacksUsed)
        {
            UpdateTransportCount();
        }

        private void OnAttackMaterialsChanged(string consumableId, int? count)
        {
            UpdateTransportCount();
        }

        /// <summary>
        /// Example: cached 3, recomputed 2, so the cache becomes 2 and TransportsCountChanged(2)
        /// fires; a recomputed 3 raises nothing.
        /// </summary>
        private void UpdateTransportCount()
        {
            var transportCount = TransportsCount;
            if(_transportCount != transportCount)
            {
                _transportCount = transportCount;
                if (TransportsCountChanged != null)
                    TransportsCountChanged(_transportCount);
            }
        }

        /// <summary>
        /// A null war still raises WarChanged, so listeners also learn that a war ended.
        /// </summary>
        private void OnClanWarChanged(ClanWarData war)
        {
            if (war != null)
            {
                war.stageChanged += OnClanWarStateChanged;
            }

            InvokeWarChanged();
        }

        /// <summary>
        /// Each stage change re-checks the cooldown before it notifies listeners, so they see the
        /// updated strategy.
        /// </summary>
        private void OnClanWarStateChanged(ClanWarStage a)
        {
            InitDeployCooldownStrategy();
            InvokeWarChanged();
        }
        #endregion


        /// <summary>
        /// Event fields are cleared first; the clan's warChanged is removed only when a clan is
        /// present.
        /// </summary>
        public override void Dispose()
        {
            WarChanged = null;
            TransportsCountChanged = null;

            if (_sharedLogic.Clan != null)
            {
                _sharedLogic.Clan.warChanged -= OnClanWarChanged;
            }

            _dataCenter.TroopsTemplates.AvailabilityChanged -= OnTroopsTemplatesAvailabilityChanged;
            _sharedLogic.ClanChanged -= OnClanChanged;

            base.Dispose();
        }
    }
}
