using UnityEngine;

namespace Rambo.Gui.Controllers.Clans
{
    /// <summary>
    /// The clans window of a player with no clan: a tab to find a clan to join and a tab with the
    /// clans' top. The tab manager's entries call the tabs' click handlers.
    /// </summary>
    [Resource("Gui/Clans/ClanDialog")]
    public class ClanDialog : GuiController
    {
        [SerializeField] private DialogTabsManager _tabsManager;
        [SerializeField] private ClanSearchContent _searchContent;
        [SerializeField] private ClansRatingList _ratingList;

        /// <summary>
        /// The search starts with its filters for open clans and for clans the player may join.
        /// </summary>
        public void Init(int tab, bool showOnlyOpen, bool showOnlyAvailable)
        {
            _searchContent.Init(_logic, _dataCenter, _guiManager);
            _searchContent.SetDefaultFilters(showOnlyOpen, showOnlyAvailable);
            _tabsManager.SelectTab(tab);
        }

        public void OnSearchClicked()
        {
            _searchContent.gameObject.SetActive(true);
            _ratingList.gameObject.SetActive(false);
        }

        /// <summary>
        /// The top is asked of the server each time the tab opens.
        /// </summary>
        public void OnTopClicked()
        {
            _searchContent.gameObject.SetActive(false);
            _ratingList.gameObject.SetActive(true);
            var region = _logic.Data.self.player.region;
            _dataCenter.ClanManager.GetClansTopInfo(region, top =>
                _ratingList.Init(null, region, _logic.Defs.clan, top, false, _dataCenter, _guiManager));
        }

        protected override void OnDispose()
        {
            _searchContent.Dispose();
            _ratingList.Dispose();
            base.OnDispose();
        }
    }
}
