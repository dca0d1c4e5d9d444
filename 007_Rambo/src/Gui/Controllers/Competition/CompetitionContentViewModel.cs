using Elravan.Locale;
using evtedor.modules;

namespace Rambo.Gui.Controllers.Competition
{
	public abstract class CompetitionContentViewModel : CompetitionDependentViewModel
	{
		protected CompetitionContentViewModel(IViewModelFactory factory)
			: base(factory)
		{
		}

		public abstract bool CanShowMatchmakingState { get; }
		public abstract bool CanRefreshOpponent { get; }

		public virtual LocalizedString Title
		{
			get { return Model.CompetitionName; }
		}

		/// <summary>
		/// Hidden during the active and calculating periods; while rewarding it shows only while
		/// rewards are available and not yet collected.
		/// </summary>
		public virtual bool IsTimerVisible
		{
			get
			{
				switch (Model.Period)
				{
					case EventPeriod.Active:
					case EventPeriod.Calculating:
						return false;
					case EventPeriod.Rewarding:
						return !Model.IsRewardCollected && Model.IsRewardsAvailable;
					default:
						return true;
				}
			}
		}
	}
}
