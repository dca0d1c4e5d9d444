/*
 * Supplies the clan inviting dialog's data. SetData stores the clan and then raises change
 * notifications for every bound property, so the view re-reads them. The name and logo read
 * ClanData directly. The invitations flag is queried from game logic and re-notified after each
 * toggle.
 */
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Clans;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanInvitingDialogViewModel : ViewModelBase
    {
        public ClanInvitingDialogViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Keeps bindings from refreshing before SetData, since ClanName and Logo dereference
        /// ClanData.
        /// </summary>
        public override bool CanRefreshBindings => ClanData != null;

        public bool IsInvitationsEnabled => Logic.Queries.IsClanInvitationsEnabled();

        public ClanDataBase ClanData { get; private set; }

        public string ClanName => ClanData.name;

        public LocalizedString Description => "clan_inviting_dialog_description".Localize();

        public ClanLogoData Logo => new ClanLogoData((ClanLogo) ClanData.logo, Logic.Defs.clan);

        private void RefreshInvitationsEnabledState()
        {
            PropertyChanged(() => IsInvitationsEnabled);
        }

        private void Refresh()
        {
            RefreshInvitationsEnabledState();

            PropertyChanged(() => ClanName);
            PropertyChanged(() => Description);
            PropertyChanged(() => Logo);
        }

        public void SwitchInvitationsEnableState()
        {
            // Only the invitations flag is re-notified, through the callback handed to the
            // command.
            Logic.Commands.SwitchClanInvitationsEnableState(RefreshInvitationsEnabledState);
        }

        public void SetData(ClanDataBase clanData)
        {
            ClanData = clanData;
            Refresh();
        }
    }
}
