/*
 * Shows a clan's member ranking in a vertical carousel, sortable by donated experience, speed-up
 * total or clan war damage. Init stores the services, marks the starting sort button and calls
 * UpdateContent, which asks the player info manager for the member top through a task queue. When
 * the queue reports back, OnTopLoaded builds one row per member from the shared clan state and
 * passes the list to SortAndShow, which orders it, numbers the places and fills the carousel.
 * OnTopSwitch rebuilds the carousel for a new order, and the carousel calls Create for each row
 * element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Clan;
using Rambo.Clans.Data;
using Rambo.Gui.Carousel;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Services.ViewServices;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanTopContent : MonoBehaviour, ICarouselFactory<ClanTopMemberData>
    {

        [SerializeField]
        private ClanTopMemberElement _clanMemberPrefab;

        [SerializeField]
        private CarouselVerticalScroller _scroller;
        [SerializeField]
        private TopButton _donateExp;
        [SerializeField]
        private TopButton _speedUpValue;
        [SerializeField]
        private TopButton _clanWarDamage;

        /// <summary>
        /// Recreated on every reload and every sort switch, with this object as the factory for its
        /// rows.
        /// </summary>
        private Carousel<ClanTopMemberData> _carousel;
        private ClanData _clan;
        private IPlayerInfoManager _playerInfoManager;
        private GuiController _window;
        private TaskQueue<IRatingTask> _taskQueue;
        private IDataCenter _dataCenter;
        private IGuiManager _guiManager;
        private ISharedLogic _sharedLogic;
        /// <summary>
        /// Null until OnTopLoaded runs, which tells SortAndShow there is nothing to show yet.
        /// </summary>
        private List<ClanTopMemberData> _topPlayers;
        /// <summary>
        /// Defaults to DonateExp, so that button is the one marked in Init.
        /// </summary>
        private ClanTopSortingType _currentSort = ClanTopSortingType.DonateExp;
        private Dictionary<ClanTopSortingType, TopButton> _topButtons;

        private enum ClanTopSortingType
        {
            DonateExp,
            SpeedUpValue,
            ClanWarDamage,
        }

        public ICarouselItem<ClanTopMemberData> Create(RectTransform parent)
        {
            ClanTopMemberElement item = _clanMemberPrefab.gameObject.InstantiateInParent<ClanTopMemberElement>(parent);
            // Every row takes this object's services, so Create only works after Init has set
            // them.
            item.SetEnvironment(_dataCenter, _guiManager, _sharedLogic);
            // Invokes when UI need to refresh after upgrade
            item.SetCallBacks(UpdateContent, _window.Close);
            return item;
        }

        public void Init(ClanData clan, IPlayerInfoManager playerInfoManager, ISharedLogic logic, IDataCenter dataCenter, IGuiManager guiManager, GuiController window)
        {
            _clan = clan;
            _playerInfoManager = playerInfoManager;
            _sharedLogic = logic;
            _guiManager = guiManager;
            _dataCenter = dataCenter;
            _window = window;
            _topButtons = new Dictionary<ClanTopSortingType, TopButton>
            {
                { ClanTopSortingType.DonateExp, _donateExp },
                { ClanTopSortingType.SpeedUpValue, _speedUpValue },
                { ClanTopSortingType.ClanWarDamage, _clanWarDamage }
            };

            foreach (var buttonType in _topButtons.Keys)
            {
                _topButtons[buttonType].Selected = buttonType == _currentSort;
            }
            
            UpdateContent();
        }

        private void UpdateContent()
        {
            // Stops any request still running and empties the list before a new request is made.
            CleanUp();
            _topPlayers = null;
            _scroller.Clear();
            _carousel = new Carousel<ClanTopMemberData>(_scroller, this);
            // The lambda turns each loaded PlayerGameData and its ClanMember into a ClanMemberData
            // with a role built from that member; OnTopLoaded receives the resulting list.
            _taskQueue = _playerInfoManager.GetClanMemberTop(_clan.id, _clan.members, false,
                (PlayerGameData data, ClanMember clanMember) =>
                    new ClanMemberData (data,
                        Clan.ClanMemberRole.Create(clanMember), null, false),
                OnTopLoaded);
        }

        private void OnDestroy()
        {
            CleanUp();
        }

        private void OnDisable()
        {
            CleanUp();
        }

        private void CleanUp()
        {
            // A second call does nothing because the field is cleared after stopping.
            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }
        }

        private void OnTopLoaded(List<ClanMemberData> members)
        {
            // Keyed by user id, so a member listed twice keeps only its last entry.
            Dictionary<string, ClanTopMemberData> topPlayers = new Dictionary<string, ClanTopMemberData>();
            foreach (ClanMemberData member in members)
            {
                ClanTopMemberData topMemberData = new ClanTopMemberData(member.PlayerData, member.Role);
                // Statistics come from the shared logic's clan state rather than the ClanData
                // given to Init; a member missing there aborts the whole load with an exception.
                if (!_sharedLogic.Clan.members.ContainsKey(member.PlayerData.UserId))
                {
                    throw new Exception("Cant find user with ID " + member.PlayerData.UserId + " in clan state ");
                }
                ClanMember clanMember = _sharedLogic.Clan.members[member.PlayerData.UserId];

                // Donations are stored as resource counts and turned into experience by the shared
                // query; a missing count becomes 0, as do missing speed-up and damage values
                // below.
                topMemberData.DonateExp = clanMember.donateCount != null
                    ? _sharedLogic.Queries.ClanDonateResourcesToExp(clanMember.donateCount)
                    : 0;

                topMemberData.SpeedUpValue = clanMember.speedupCount.HasValue
                    ? clanMember.speedupCount.Value
                    : 0;

                topMemberData.ClanWarDamage = clanMember.damageCount.HasValue
                    ? clanMember.damageCount.Value
                    : 0;


                topPlayers[member.PlayerData.UserId] = topMemberData;
            }

            _topPlayers = topPlayers.Values.ToList();
            SortAndShow(_currentSort);
        }

        private void SortAndShow(ClanTopSortingType sortType)
        {
            // The order is recorded even before data arrives, so OnTopLoaded later sorts by the
            // latest choice.
            _currentSort = sortType;

            if (_topPlayers == null)
                return;

            // Each case sorts descending by its metric and breaks ties by name ascending:
            // donations of 500 and 300 give -(500.CompareTo(300)) = -1, so the 500 row comes
            // first, while two rows of 300 fall back to name order.
            switch (_currentSort)
            {
                case ClanTopSortingType.DonateExp:
                    _topPlayers.Sort((m1, m2) =>
                    {
                        var ret = -m1.DonateExp.CompareTo(m2.DonateExp);
                        return ret == 0 ? m1.PlayerData.Name.CompareTo(m2.PlayerData.Name) : ret;
                    });
                    break;
                case ClanTopSortingType.SpeedUpValue:
                    _topPlayers.Sort((m1, m2) =>
                    {
                        var ret = -m1.SpeedUpValue.CompareTo(m2.SpeedUpValue);
                        return ret == 0 ? m1.PlayerData.Name.CompareTo(m2.PlayerData.Name) : ret;
                    });
                    break;
                case ClanTopSortingType.ClanWarDamage:
                    _topPlayers.Sort((m1, m2) =>
                    { 
                        var ret = -m1.ClanWarDamage.CompareTo(m2.ClanWarDamage);
                        return ret == 0 ? m1.PlayerData.Name.CompareTo(m2.PlayerData.Name) : ret;
                    });
                    break;
            }
            // Places are zero-based positions after sorting; the row shows Place + 1 and uses
            // Place to pick its place icon.
            for (var i = 0; i < _topPlayers.Count; i++)
            {
                _topPlayers[i].Place = i;
            }
            _carousel.Init(_topPlayers);
        }

        public void OnTopSwitch(string type)
        {

            // The string must name an enum member exactly, such as "SpeedUpValue"; Enum.Parse
            // throws for anything else.
            var sortType = (ClanTopSortingType) Enum.Parse(typeof (ClanTopSortingType), type);
            if (sortType == _currentSort)
                return;
            
            // Unselects every button except the chosen one.
            foreach (var buttonType in _topButtons.Keys)
            {
                if (buttonType != sortType)
                {
                    _topButtons[buttonType].Selected = false;
                }
            }
            
            // A pending request is stopped only once the list has loaded; while still loading,
            // SortAndShow just records the new order and OnTopLoaded applies it.
            if (_topPlayers != null)
                CleanUp();
            _scroller.Clear();
            _carousel = new Carousel<ClanTopMemberData>(_scroller, this);
            SortAndShow(sortType);
        }
    }

}
