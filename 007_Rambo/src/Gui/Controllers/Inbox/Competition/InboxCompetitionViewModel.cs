/*
 * Inbox view model for a competition message. When the message is set, it looks up the competition
 * by the message's type value id, and the id, times, level gate and texts all read from that
 * model.
 */
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers.Inbox.ButtonSlot;
using Rambo.Models;

namespace Rambo.Gui.Controllers.Inbox.Competition
{
    class InboxCompetitionViewModel : InboxTimebasedViewModel
    {
        public InboxCompetitionViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        protected override void OnMessageSet()
        {
            base.OnMessageSet();

            Model = DataCenter.CompetitionsModel[Message.typeValueId];
        }

        private CompetitionModel Model { get; set; }

        public string CompetitionId
        {
            get { return Model.Id; }
        }

        public override long StartTime
        {
            get
            {
                return (long)Model.StartTime;
            }
        }

        public override long EndTime
        {
            get
            {
                return (long)Model.FinishTime;
            }
        }

        public override bool IsFinished
        {
            get
            {
                // Counts as finished from the exact end time onward: with EndTime 1000, a provider
                // time of 1000 already counts as finished.
                return Logic.TimeProvider.GetTime() >= EndTime;
            }
        }

        public override string UnavailableDescr
        {
            get
            {
                return IsFinished ? "inbox_event_finished".Localize() : "competition_low_level_inbox".Localize(Model.MinLevel + 1);
            }
        }

        public override bool Available
        {
            get
            {
                // A player whose level equals MinLevel already qualifies: with MinLevel 5, level 5
                // is accepted.
                return DataCenter.PlayerModel.Level >= Model.MinLevel;
            }
        }
    }
}
