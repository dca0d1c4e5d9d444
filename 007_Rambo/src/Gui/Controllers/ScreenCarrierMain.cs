using Elravan.Locale;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The main screen of the own clan's carrier: its info panels and the clan war panel, where a
    /// war invitation from the chat is answered (its yes starts the clan's matchmaking, its no stops it).
    /// </summary>
    [Resource("Gui/Clans/ScreenCarrierMain")]
    public class ScreenCarrierMain : GuiController
    {
        [SerializeField] private ScreenCarrierMainMatchmakingPanel _warPanel;
        [SerializeField] private GameObject[] _infoPanels;

        /// <summary>
        /// The war panel shows only once an invitation's post opens it.
        /// </summary>
        private void Awake()
        {
            CloseInfoPanels();
        }

        /// <summary>
        /// Opens the war panel with the clan's current invitation and search state.
        /// </summary>
        public void OnChatClanWarInvitationClicked()
        {
            if (_warPanel == null || _logic.Clan == null)
            {
                return;
            }

            CloseInfoPanels();
            _warPanel.gameObject.SetActive(true);
            _warPanel.Init(_logic.Clan, _logic.TimeProvider, _logic.Data.self.userId, _logic.Defs.clanWar, _logic);
            _warPanel.StartMatchmakingClick -= StartMatchmaking;
            _warPanel.StartMatchmakingClick += StartMatchmaking;
            _warPanel.StopMatchmakingClick -= StopMatchmaking;
            _warPanel.StopMatchmakingClick += StopMatchmaking;
            _warPanel.NotEnoughMembers -= NotEnoughMembers;
            _warPanel.NotEnoughMembers += NotEnoughMembers;
            _warPanel.NotEnoughRole -= NotEnoughRole;
            _warPanel.NotEnoughRole += NotEnoughRole;
        }

        private void StartMatchmaking()
        {
            _logic.ServerCommands.StartClanMatchmaking();
        }

        private void StopMatchmaking()
        {
            _logic.ServerCommands.StopClanMatchmaking();
        }

        /// <summary>
        /// The panel's refusals, told as the clan's error handlers tell the server's (MinMembers, PermissionDenied).
        /// </summary>
        private void NotEnoughMembers()
        {
            ShowError("clan_war_declare_error_minmembers".Localize(_logic.Defs.clanWar.minMembersCount));
        }

        private void NotEnoughRole()
        {
            ShowError("clan_command_error_PermissionDenied".Localize());
        }

        private void ShowError(LocalizedString text)
        {
            _guiManager.CloseAllDialogs();
            _guiManager.ShowDialog<SimpleDialog>().InitOkDialog("error_title".Localize(), text, "ok_button".Localize());
        }

        public void DestroyWarPanel()
        {
            if (_warPanel == null)
            {
                return;
            }

            _warPanel.Dispose();
            Destroy(_warPanel.gameObject);
            _warPanel = null;
        }

        public void CloseInfoPanels()
        {
            if (_infoPanels == null)
            {
                return;
            }

            foreach (var panel in _infoPanels)
            {
                panel.SetActive(false);
            }
        }

        protected override void OnDispose()
        {
            DestroyWarPanel();
            base.OnDispose();
        }
    }
}
