/*
 * Supplies the headhunting event's activity and reward availability to the clan event indicator,
 * reading both from the data center's headhunting model on every access. It subscribes to the
 * model's period and reward events when the container is set and unsubscribes on dispose. Either
 * event triggers a refresh of all properties.
 */
using Rambo.Models;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.Clans
{
	public class HeadhuntingIndicatorViewModel : ClanEventStateIndicatorViewModelBase
	{
		public HeadhuntingIndicatorViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		private HeadhuntingModel HeadhuntingModel
		{
			get
			{
				return Use<IDataCenter>().HeadhuntingModel;
			}
		}

		protected override bool IsRewardAvailable
		{
			get
			{
				return HeadhuntingModel.CanUserTakeAnyReward();
			}
		}

		protected override bool IsEventActive
		{
			get
			{
				return HeadhuntingModel.IsActive(Clan);
			}
		}

		protected override void OnDispose()
		{
			HeadhuntingModel.EventPeriodChanged -= AllPropertiesChanged;
			HeadhuntingModel.RewardsAvailableChanged -= AllPropertiesChanged;

			base.OnDispose();
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();

			HeadhuntingModel.EventPeriodChanged += AllPropertiesChanged;
			HeadhuntingModel.RewardsAvailableChanged += AllPropertiesChanged;
		}
	}
}
