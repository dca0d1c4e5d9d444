/*
 * Clan bank window with three tabs: donate, donation log and speedup log. Each tab's content is a
 * member of one GameObjectsGroup, and only one member is shown at a time. Each tab handler returns
 * early if its content is already showing; otherwise it sets the title, shows only its content and
 * initialises it. The reset timer runs only on the donate tab, where its callback switches the
 * title between limited and available. UpdateActiveContent re-initialises whichever content is
 * visible.
 */
using Elravan.Locale;
using Elravan.Rambo.Resources;
using Elravan.Social;
using Elravan.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    [Resource("Gui/Clans/ClanBankDialog")]
    public class ClanBankDialog : GuiController
    {
        [SerializeField] private Text _title;
        [SerializeField] private DialogTabsManager _tabsManager;
        [SerializeField] private ClanBankResetTimer _resetTimer;
        [SerializeField] private ClanBankDonateContent _donateContent;
        [SerializeField] private ClanBankDonateLogContent _donateLogContent;
        [SerializeField] private ClanBankSpeedupLogContent _speedupLogContent;

        private GameObjectsGroup _group;

        /// <summary>
        /// Opens on the donate tab, with the limit's reset time over it.
        /// </summary>
        public void Init()
        {
            _group = new GameObjectsGroup(new[]
            {
                _donateContent.gameObject, _donateLogContent.gameObject, _speedupLogContent.gameObject
            });
            // Hiding all three content objects first keeps the activeSelf check in OnDonateTab
            // from skipping the first initialisation of the donate content.
            _group.SetActive(go => false);

            _resetTimer.gameObject.SetActive(true);
            _resetTimer.Init(_logic, OnDonateTimerChanged);
            _tabsManager.SelectTab(0);
        }
        
        [EventHandler]
        private void OnDonateTab()
        {
            if (_donateContent.gameObject.activeSelf)
            {
                return;
            }
            
            // The title is set from the current limit state right away, not left for the timer's
            // next callback.
            OnDonateTimerChanged(_dataCenter.ClanManager.DonateLimitReached());
            // A log tab hid the timer, which stopped its ticking, so it is started again.
            _resetTimer.gameObject.SetActive(true);
            _resetTimer.Init(_logic, OnDonateTimerChanged);
            
            // The group shows the donate content and hides both log contents.
            _group.SetActive(go => go == _donateContent.gameObject);
            _donateContent.Init(_logic, _dataCenter, _guiManager, Close);
        }

        [EventHandler]
        private void OnLogTab()
        {
            if (_donateLogContent.gameObject.activeSelf)
            {
                return;
            }
            
            _title.text = "clan_donate_window_title_logs".Localize().ToUpper();
            // Log tabs hide the reset timer, which stops its ticking. The donate tab turns it
            // back on and restarts it when it is selected again.
            _resetTimer.gameObject.SetActive(false);
            
            _group.SetActive(go => go == _donateLogContent.gameObject);
            _donateLogContent.Init(_logic, _dataCenter, _guiManager, _playerInfoManager);
        }

        [EventHandler]
        private void OnSpeedupLogTab()
        {
            if (_speedupLogContent.gameObject.activeSelf)
            {
                return;
            }

            _title.text = "clan_donate_window_title_speedup_logs".Localize().ToUpper();
            // As on the other log tab, the timer is hidden and stops ticking until the donate tab
            // restarts it.
            _resetTimer.gameObject.SetActive(false);

            _group.SetActive(go => go == _speedupLogContent.gameObject);
            _speedupLogContent.Init(_logic, _dataCenter, _guiManager, _playerInfoManager);
        }
        
        public void UpdateActiveContent()
        {
            // activeInHierarchy is false while the dialog itself is inactive, so in that case no
            // content is refreshed.
            if (_donateContent.gameObject.activeInHierarchy)
            {
                _donateContent.Init(_logic, _dataCenter, _guiManager, Close);
            }
            else if (_donateLogContent.gameObject.activeInHierarchy)
            {
                _donateLogContent.Init(_logic, _dataCenter, _guiManager, _playerInfoManager);
            }
            else if (_speedupLogContent.gameObject.activeInHierarchy)
            {
                _speedupLogContent.Init(_logic, _dataCenter, _guiManager, _playerInfoManager);
            }
        }
        
        private void OnDonateTimerChanged(bool enable)
        {
            // A true flag means the donate limit has been reached and gives the limited title.
            // False gives the available title.
            _title.text = enable ? "clan_donate_window_title_limited".Localize().ToUpper() : 
                "clan_donate_window_title_available".Localize().ToUpper();
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            _resetTimer.Dispose();
            _donateContent.Dispose();
        }
    }
}
