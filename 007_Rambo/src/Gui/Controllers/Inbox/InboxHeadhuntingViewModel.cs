/*
 * Supplies the timed headhunting inbox body with the activity window from the headhunting model,
 * reading it again on every property access.
 */
using System;
using Elravan.Locale;
using Rambo.Models;
using Rambo.Gui.Controllers.Inbox.ButtonSlot;

namespace Rambo.Gui.Controllers.Inbox
{
    internal class InboxHeadhuntingViewModel : InboxTimebasedViewModel
    {
        private const string UnavailableDescrKey = "headhunting_unavailable_news_descr";

        public InboxHeadhuntingViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private ActivityModel ActivityModel => DataCenter.HeadhuntingModel.Activity;

        public override long StartTime => (long)ActivityModel.StartTime;

        public override long EndTime => (long)ActivityModel.FinishTime;

        public override bool IsFinished => EndTime <= Logic.TimeProvider.GetTime();

        /// <summary>
        /// Before EndTime the unavailable text uses the headhunting key; once EndTime &lt;= now it
        /// switches to the finished-event text.
        /// </summary>
        public override string UnavailableDescr => (IsFinished ? "inbox_event_finished" : UnavailableDescrKey).Localize();

        /// <summary>
        /// Available only while the player has a clan.
        /// </summary>
        public override bool Available => Logic.Clan != null;
    }
}
