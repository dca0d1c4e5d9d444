/*
 * Tooltip view model for a modifier slot that is already activated. The modifier id and removal
 * cost are read from the model by slot id, and the remove action builds a scenario view model
 * under the same parent, given this game id and slot id. Both lookups expect the slot id to be
 * set.
 */
namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
	public class ActivatedModifierSlotTooltipContentViewModel : ModifierSlotTooltipContentViewModel
	{
		public ActivatedModifierSlotTooltipContentViewModel(IViewModelFactory factory) : base(factory)
		{
		}

		protected override string ModifierId
		{
			get
			{
				return base.Model.GetActivatedModifierId(this._slotId.Value);
			}
		}

		protected override int RemovalCost
		{
			get
			{
				return base.Model.GetActivatedModifierRemovalCost(this._slotId.Value);
			}
		}

		public override EnergyScenarioViewModel CreateRemoveScenarioViewModel()
		{
			RemoveActivatedModifierScenarioViewModel removeActivatedModifierScenarioViewModel = base.Parent.CreateChildViewModel<RemoveActivatedModifierScenarioViewModel>();
			removeActivatedModifierScenarioViewModel.Initialize(this.GameId);
			removeActivatedModifierScenarioViewModel.SetSlotId(this._slotId.Value);
			return removeActivatedModifierScenarioViewModel;
		}
	}
}
