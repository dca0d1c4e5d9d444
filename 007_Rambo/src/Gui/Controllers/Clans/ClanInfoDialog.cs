using System;
using Rambo.Gui.Controllers.Clans.Headhunting;
using lanvetor.rambo.clanData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// A clan's window, a tab for each of its members, its chest, its players' top and its
    /// headhunting. The tab manager's entries call the tabs' click handlers, so a tab fills its
    /// content when it is chosen. With no clan given it shows the player's own.
    /// </summary>
    [Resource("Gui/Clans/ClanInfoDialog")]
    public class ClanInfoDialog : GuiController
    {
        public enum Tab
        {
            Members,
            Chest,
            Top,
            HeadHunting
        }

        [SerializeField] private DialogTabsManager _tabsManager;
        [SerializeField] private ClanMembersContent _membersContent;
        [SerializeField] private ClanChestContent _chestContent;
        [SerializeField] private ClanTopContent _topContent;

        private ClanDataBase _clan;
        private Action _onClose;

        /// <summary>
        /// onClose replaces the plain close of the close button (a caller that opened the window
        /// from another one goes back to it).
        /// </summary>
        public void Init(ClanDataBase clan = null, Action onClose = null, Tab currentTab = Tab.Members)
        {
            _clan = clan ?? _logic.Clan;
            _onClose = onClose;
            _tabsManager.SelectTab((int) currentTab);
        }

        private bool IsOwnClan
        {
            get { return _logic.Clan != null && _clan.id == _logic.Clan.id; }
        }

        public void OnMembersClicked()
        {
            ShowContent(_membersContent.gameObject);
            _membersContent.Init(_clan, _logic, _dataCenter, _guiManager, _playerInfoManager);
        }

        /// <summary>
        /// Only the player's own clan shows its chest and its top; another clan's window stays on
        /// its members.
        /// </summary>
        public void OnChestClicked()
        {
            if (!IsOwnClan)
            {
                OnMembersClicked();
                return;
            }

            ShowContent(_chestContent.gameObject);
            _chestContent.Init(_clan, _logic, _dataCenter, _guiManager, _playerInfoManager);
        }

        public void OnTopClicked()
        {
            if (!IsOwnClan)
            {
                OnMembersClicked();
                return;
            }

            ShowContent(_topContent.gameObject);
            _topContent.Init(_logic.Clan, _playerInfoManager, _logic, _dataCenter, _guiManager, this);
        }

        /// <summary>
        /// The headhunting has its own window.
        /// </summary>
        public void OnHeadhuntingClicked()
        {
            _guiManager.ShowDialog<ClanHeadhuntingInfoView>();
        }

        /// <summary>
        /// Opens the join requests of the members tab.
        /// </summary>
        public void FoldoutRequest()
        {
            _membersContent.FoldoutRequest();
        }

        public void OnCloseClicked()
        {
            if (_onClose != null)
                _onClose();
            else
                Close();
        }

        private void ShowContent(GameObject content)
        {
            _membersContent.gameObject.SetActive(content == _membersContent.gameObject);
            _chestContent.gameObject.SetActive(content == _chestContent.gameObject);
            _topContent.gameObject.SetActive(content == _topContent.gameObject);
        }

        protected override void OnDispose()
        {
            _membersContent.Dispose();
            _chestContent.Dispose();
            base.OnDispose();
        }
    }
}
