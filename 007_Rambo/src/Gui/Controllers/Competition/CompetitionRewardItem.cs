/*
 * Pairs one competition reward definition with its competition id, so a carousel entry can
 * initialise its view model from this single value.
 */
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers.Competition
{
	public class CompetitionRewardItem
	{
		public CompetitionRewardItem(CompetitionRewardDef competitionRewardDef, string competitionId)
		{
			CompetitionRewardDef = competitionRewardDef;
			CompetitionId = competitionId;
		}

		public CompetitionRewardDef CompetitionRewardDef { get; private set; }

		public string CompetitionId { get; private set; }
	}
}
