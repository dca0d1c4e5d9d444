/*
 * Tooltip content for a current modifier slot. The modifier id and removal cost are read from the
 * model for the slot set earlier. The remove action is a RemoveCurrentModifierScenarioViewModel
 * created under Parent and given the game and slot ids.
 */
using Rambo.Social;
using Rambo.Models.Competition.DuelClub;
using UnityEngine;
using Elravan.Locale;
using Elravan.Common;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using evtedor.modules.duelClub;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    public class CurrentModifierSlotTooltipContentViewModel : ModifierSlotTooltipContentViewModel
    {
        #region Constructor

        public CurrentModifierSlotTooltipContentViewModel(IViewModelFactory factory)
            : base(factory)
        { }

        #endregion


        #region ModifierSlotTooltipContentViewModel methods

        /// <summary>
        /// _slotId is nullable and its Value is read directly, so SetSlotId must have been called
        /// before these members are used.
        /// </summary>
        protected override string ModifierId { get { return Model.GetCurrentModifierId(_slotId.Value); } }

        protected override int RemovalCost { get { return Model.GetCurrentModifierRemovalCost(_slotId.Value); } }

        public override EnergyScenarioViewModel CreateRemoveScenarioViewModel()
        {
            var scenarioViewModel = Parent.CreateChildViewModel<RemoveCurrentModifierScenarioViewModel>();
            scenarioViewModel.Initialize(GameId);
            scenarioViewModel.SetSlotId(_slotId.Value);
            return scenarioViewModel;
        }
        #endregion
    }
}
