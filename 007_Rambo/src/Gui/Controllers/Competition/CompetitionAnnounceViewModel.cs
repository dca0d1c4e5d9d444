/*
 * Announce content for a competition. Matchmaking state and opponent refresh are always off, and
 * the period, description and poster come from the competition model, with the period formatted
 * from its start and finish times.
 */
using Elravan.Locale;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Competition
{
	public class CompetitionAnnounceViewModel : CompetitionContentViewModel
	{
		public CompetitionAnnounceViewModel(IViewModelFactory factory)
			: base(factory)
		{
		}

		public override bool CanShowMatchmakingState
		{
			get { return false; }
		}

		public override bool CanRefreshOpponent
		{
			get { return false; }
		}

		public string PeriodValue
		{
			get { return Converter.GetDatePeriodText(Model.StartTime, Model.FinishTime); }
		}

		public LocalizedString DescriptionText
		{
			get { return Model.AnnounceDescription; }
		}

		public string PosterIcon
		{
			get { return Model.AnnouncePoster; }
		}
	}
}
