/*
 * Window listing a clan's members, excluding the current player, for picking one. The pick is
 * reported as a user id through the callback given to Init. UpdateContent stops any running load,
 * clears the scroller, builds a fresh carousel and asks the player info manager for the member
 * top. The results arrive in OnLoaded. Each element is created from the prefab with place and
 * rating hidden and one action button that invokes the selection callback.
 */
using System;
using System.Collections.Generic;
using Rambo.Gui.Carousel;
using Rambo.Gui.Controllers.Clans;
using Rambo.Clans.Data;
using Rambo.Social;
using Rambo.Gui.Tabs;
using Elravan.Common;
using Rambo.Utils;
using Rambo.Clan;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Elravan.Log;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using Elravan.Server;
using lanvetor.rambo.gameData;
using lanvetor;
using Elravan.Configuration;
using Elravan.Auth;
using Elravan.Gui;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/SelectClanMemberWindow")]
    public class SelectClanMemberWindow : GuiController, ICarouselFactory<ClanMemberData>
    {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private GameObject _elementPrefab;

        [SerializeField]
        private CarouselVerticalScroller _scroller;

        private Action<string> _onSelect;

        /// <summary>
        /// Pending member data load. It is stopped before each reload and on dispose so its results
        /// do not reach a replaced or disposed window.
        /// </summary>
        private TaskQueue<IRatingTask> _taskQueue;
        private Carousel<ClanMemberData> _carousel;

        private ClanDataBase _clan;

        public void Init(ClanDataBase clan, string title, Action<string> onSelect)
        {
            _clan = clan;
            _onSelect = onSelect;

            _title.text = title.Localize();

            UpdateContent();
        }

        private void UpdateContent()
        {
            CleanUp();
            _scroller.Clear();

            _carousel = new Carousel<ClanMemberData>(_scroller, this);

            _taskQueue = _playerInfoManager.GetClanMemberTop<ClanMember, ClanMemberData>(
                _clan.id,
                _clan.members,
                false,
                delegate (PlayerGameData data, ClanMember clanMember)
                {
                    // Looks the member up again by the loaded user id to take its skip-wars state.
                    var member = _clan.members[data.UserId];
                    return new ClanMemberData(data, ClanMemberRole.Create(clanMember), member.skipWarsState);
                },
                OnLoaded);
        }

        private void CleanUp()
        {
            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            // Stops the pending load so its OnLoaded callback cannot run on a disposed window.
            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
                _taskQueue = null;
            }
        }

        private void OnLoaded(List<ClanMemberData> members)
        {
            // Negating ClanMemberData's own comparison sorts the list in descending order.
            members.Sort((ClanMemberData m1, ClanMemberData m2) =>
            {
                return -m1.CompareTo(m2);
            });

            // Removes the first entry for the current player. Breaking right after Remove keeps
            // the foreach from continuing over a modified list.
            foreach (ClanMemberData member in members)
            {
                if (member.PlayerData.UserId == _logic.Data.self.userId)
                {
                    members.Remove(member);
                    break;
                }
            }

            _carousel.Init(members);
        }

        public ICarouselItem<ClanMemberData> Create(RectTransform parent)
        {
            var member = _elementPrefab.gameObject.InstantiateInParent<ClanMemberElement>(parent, false);

            ClanMember cached = null;

            if (_clan != null)
            {
                _clan.members.TryGetValue(_logic.Data.self.userId, out cached);
            }

            member.SetEnvironment(_dataCenter, _guiManager, _logic);
            member.SetCallBacks(UpdateContent, _guiManager.CloseAllImmediately);
            member.SetPlaceVisible(false);
            member.SetRatingVisible(false);
            // The lambda reads member.Data at click time, so it reports whichever member the
            // element shows then, including after carousel reuse.
            member.SetButtonActive("clan_leave_control_button", () =>
            {
                _onSelect.Invoke(member.Data.PlayerData.UserId);
            });

            return member;
        }
    }
}
