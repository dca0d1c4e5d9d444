/*
 * Shows the clan war damage ranking in three tabs: both clans together, the own clan, or the enemy
 * clan. Init records both clans, computes each clan's carrier full health and loads per-player
 * battle statistics since the war start. Each tab handler then builds a new carousel and asks the
 * player info manager for the member list, using this dialog as the element factory. Results
 * arrive in OnTopLoaded, which sorts them, numbers the places and fills the carousel. Any running
 * load queue is stopped before a new one starts and when the dialog is disabled or disposed.
 */
namespace Rambo.Gui.Controllers.Clans
{
    using System;
    using System.Collections.Generic;
    using Elravan.Auth;
    using Elravan.Common;
    using Rambo.Clan;
    using Rambo.Clans.Data;
    using Rambo.Gui.Carousel;
    using Rambo.Social;
    using lanvetor.rambo.clanData;
    using lanvetor.rambo.gameData;
    using UnityEngine;

    [Resource("Gui/ClanWar/WarTopDialog")]
    public class WarTopDialog : GuiController, ICarouselFactory<WarMemberData>
    {
        #region Unity inspector fields

        [SerializeField]
        private DialogTabsManager _tabsManager;

        [SerializeField]
        private WarMemberElement _warMemberPrefab;

        [SerializeField]
        private CarouselVerticalScroller _scroller;
        #endregion

        #region Private Fields

        private Carousel<WarMemberData> _carousel;

        private TaskQueue<IRatingTask> _taskQueue;

        /// <summary>
        /// True until the first list loads; only the combined tab sets it back to true.
        /// </summary>
        private bool _forceUpdate = true;

        private ClanDataBase _ownClan;
        private ClanDataBase _enemyClan;

        /// <summary>
        /// May lack an entry for a player, in which case CreateWarMemberData passes null
        /// statistics.
        /// </summary>
        private Dictionary<string, PlayerBattlesStatistic> _playersBattlesStatistic; //key is playerId

        private Dictionary<string, float> _carrierMaxHealth;//key is clanId
        /// <summary>
        /// Filled as members are created and shared with every WarMemberData built by this dialog.
        /// </summary>
        private Dictionary<string, PlayerGameData> _playersData;//key is playerId

        /// <summary>
        /// Set once any war member of a scanned clan has dealt damage, and never cleared; it
        /// switches the sort from rating to damage.
        /// </summary>
        private bool _damageDealt;

        #endregion

        #region Public methods

        public void Init(ClanDataBase ownClan, ClanDataBase enemyClan)
        {
            _playersData = new Dictionary<string, PlayerGameData>();
            _carrierMaxHealth = new Dictionary<string, float>();

            _ownClan = ownClan;
            _enemyClan = enemyClan;
            // The two clan ids must differ, because Dictionary.Add rejects a duplicate key.
            _carrierMaxHealth.Add(_ownClan.id, GetCarrierFullHealth(_ownClan));
            _carrierMaxHealth.Add(_enemyClan.id, GetCarrierFullHealth(_enemyClan));

            this._tabsManager.SelectTab(0); // tab is 0

            _playersBattlesStatistic = _dataCenter.BattleReportsManager.GetPlayersBattleReport(_dataCenter.ClanManager.GetWarStartTime());
        }

        private float GetCarrierFullHealth(ClanDataBase clan)
        {
            var health = 0f;
            // Full health is the sum of the health of every map item at its current level, looked
            // up in the map item definitions.
            foreach (var mapItem in clan.map.items)
            {
                health += _logic.Defs.mapItems[mapItem.Value.defId].levels[mapItem.Value.level].health;
            }
            return health;
        }

        public ICarouselItem<WarMemberData> Create(RectTransform parent)
        {
            var member = this._warMemberPrefab.gameObject.InstantiateInParent<WarMemberElement>(parent, false);
            member.SetEnvironment(this._dataCenter, this._guiManager, this._logic);
            // Lets an element refresh the current tab or close this dialog.
            member.SetCallBacks(this.UpdateContent, this.Close);

            return member;
        }

        [EventHandler]
        private void OnCommonClicked()
        {
            // The combined tab always asks for fresh data.
            _forceUpdate = true;
            this.CleanUp();
            this._scroller.Clear();

            this._carousel = new Carousel<WarMemberData>(this._scroller, this);

            var members = GetClanWarExistingMembers(_ownClan);

            var opponentMembers = GetClanWarExistingMembers(_enemyClan);
            foreach (var member in opponentMembers)
            {
                // When the same id appears in both clans, the own-clan entry is kept.
                if (!members.ContainsKey(member.Key)) members.Add(member.Key, member.Value);
            }

            Func<PlayerGameData, ClanWarMember, WarMemberData> callback = CreateWarMemberData;
            // The own clan id is passed even though the list also holds enemy members.
            this._taskQueue = _playerInfoManager.GetClanMemberTop<ClanWarMember, WarMemberData>(_ownClan.id, members, _forceUpdate, callback,
                            this.OnTopLoaded);
        }

        private Dictionary<string, ClanWarMember> GetClanWarExistingMembers(ClanDataBase clanData)
        {
            Dictionary<string, ClanWarMember> resMembers = new Dictionary<string, ClanWarMember>();
            foreach (var member in clanData.war.members)
            {
                // Every war member is checked, including ones dropped below, so a member who has
                // left still marks damage as dealt.
                if (!_damageDealt && member.Value.warDamage > 0)
                {
                    _damageDealt = true;
                }

                // Only war members still in the clan's member list are kept.
                if (clanData.members.ContainsKey(member.Key))
                {
                    resMembers.Add(member.Key, member.Value);
                }
            }
            return resMembers;
        }

        [EventHandler]
        private void OnOwnClanClicked()
        {
            this.CleanUp();
            this._scroller.Clear();

            this._carousel = new Carousel<WarMemberData>(this._scroller, this);
            Func<PlayerGameData, ClanWarMember, WarMemberData> callback = CreateWarMemberData;

            this._taskQueue = _playerInfoManager.GetClanMemberTop<ClanWarMember, WarMemberData>(_ownClan.id, GetClanWarExistingMembers(_ownClan), _forceUpdate, callback, this.OnTopLoaded);
        }

        [EventHandler]
        private void OnEnemyClanClicked()
        {
            this.CleanUp();
            this._scroller.Clear();

            this._carousel = new Carousel<WarMemberData>(this._scroller, this);
            Func<PlayerGameData, ClanWarMember, WarMemberData> callback = CreateWarMemberData;
            this._taskQueue = _playerInfoManager.GetClanMemberTop<ClanWarMember, WarMemberData>(_enemyClan.id, GetClanWarExistingMembers(_enemyClan), _forceUpdate, callback, this.OnTopLoaded);
        }

        private void UpdateContent()
        {
            // Refreshes the war screen's damage ranking, then reloads the selected tab; indices 0,
            // 1 and 2 map to combined, own and enemy.
            _guiManager.TryGet<ScreenWar>().UpdateDamageTop();

            switch (_tabsManager.SelectedTab)
            {
                case 0:
                    OnCommonClicked();
                    break;
                case 1:
                    OnOwnClanClicked();
                    break;
                case 2:
                    OnEnemyClanClicked();
                    break;
            }
        }

        #endregion

        #region Overrides

        protected override void OnDispose()
        {
            base.OnDispose();
            this.CleanUp();
        }

        private void OnDisable()
        {
            this.CleanUp();
        }

        #endregion

        #region Private methods

        private void CleanUp()
        {
            if (this._taskQueue != null)
            {
                // Stopping the old queue keeps only one load running at a time.
                this._taskQueue.StopImmediately();
                this._taskQueue = null;
            }
        }

        private WarMemberData CreateWarMemberData(PlayerGameData data, ClanWarMember clanMember)
        {
            // The first data seen for a user id is kept; later calls do not replace it.
            if (!_playersData.ContainsKey(data.UserId))
            {
                _playersData.Add(data.UserId, data);
            }
            return new WarMemberData(data, clanMember, _playersBattlesStatistic.ContainsKey(data.UserId) ? _playersBattlesStatistic[data.UserId] : null, _playersData, _carrierMaxHealth);
        }

        private void OnTopLoaded(List<WarMemberData> members)
        {
            // Sorts in descending order by damage once any damage exists, and otherwise by rating:
            // damages of 300 for m1 and 500 for m2 give 200, returned as 1, so m2 comes first.
            members.Sort((m1, m2) =>
            {
                int comparasion;
                if (_damageDealt)
                {
                    comparasion = m2.Damage - m1.Damage;
                }
                else
                {
                    comparasion = m2.PlayerData.Rating - m1.PlayerData.Rating;
                }
                if (comparasion == 0) return 0;
                return comparasion > 0 ? 1 : -1;
            });
            // Places are zero-based after sorting; WarMemberElement shows them as place + 1.
            for (int i = 0; i < members.Count; i++)
            {
                members[i].Place = i;
            }
            _carousel.Init(members);
            // Later own-clan or enemy-clan loads no longer force an update.
            _forceUpdate = false;
        }
        #endregion
    }
}
