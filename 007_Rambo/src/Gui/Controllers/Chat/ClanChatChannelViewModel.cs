/*
 * Clan channel view model whose restriction and announcement derive from Logic.Clan, which is null
 * when the player has no clan. OnContainerSet hooks the clan-change event and the current clan's
 * announcement event. Each clan change moves that announcement hook to the new clan and notifies
 * all three clan properties.
 */
using Elravan.Locale;
using Rambo.Chat;
using Rambo.Utils;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.Chat
{
    public class ClanChatChannelViewModel : ChatChannelViewModel
    {
        /// <summary>
        /// Name and id passed as they stand to the chat room's MentionUser.
        /// </summary>
        private readonly string _clanMention = "cartel";
        private readonly string _mentionId = "0";
        /// <summary>
        /// Clan the announcement handler is attached to, kept so the handler can be removed from
        /// that same object even when Logic.Clan already points elsewhere.
        /// </summary>
        private ClanDataBase _subscribedClan;
        protected override ChatChannel ChatChannel => ChatChannel.Clan;
        public override LocalizedString Title => "chat_title_clan".Localize();

        public bool HasRestriction => Logic.Clan == null;

        /// <summary>
        /// False without a clan or with an empty announcement.
        /// </summary>
        public bool AnnouncementVisible => !HasRestriction &&
                                           !string.IsNullOrEmpty(Announcement);

        public string Announcement => Logic.Clan != null ? Logic.Clan.announcement : string.Empty;

        public ClanChatChannelViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public void OnClanMention()
        {
            DataCenter.Chat.MentionUser(_clanMention, _mentionId);
        }

        private void Subscribe(ClanDataBase data)
        {
            if (data == null)
            {
                return;
            }

            data.announcementChanged += OnAnnouncementChanged;
        }

        private void Unsubscribe(ClanDataBase data)
        {
            if (data == null)
            {
                return;
            }

            data.announcementChanged -= OnAnnouncementChanged;
        }

        /// <summary>
        /// Announcement handlers move from the previous clan to the current one, and the restriction
        /// and announcement are refreshed.
        /// </summary>
        private void OnClanChanged(ClanData data)
        {
            // The data argument is not used; the new clan is read from Logic.Clan.
            Unsubscribe(_subscribedClan);
            _subscribedClan = Logic.Clan;
            Subscribe(_subscribedClan);
            PropertyChanged(() => HasRestriction);
            PropertyChanged(() => Announcement);
            PropertyChanged(() => AnnouncementVisible);
        }

        private void OnAnnouncementChanged(string announcement)
        {
            PropertyChanged(() => Announcement);
            PropertyChanged(() => AnnouncementVisible);
        }

        /// <summary>
        /// Unsubscribes from the clan the announcement handlers are attached to.
        /// </summary>
        protected override void OnDispose()
        {
            Logic.ClanChanged -= OnClanChanged;
            Unsubscribe(_subscribedClan);
            base.OnDispose();
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Logic.ClanChanged += OnClanChanged;
            _subscribedClan = Logic.Clan;
            Subscribe(_subscribedClan);
        }
    }
}
