/*
 * Tooltip for a modifier slot that shows the modifier's own tooltip and a remove button with its
 * energy price. Both parts come from the view model through write-only binding properties whose
 * setters show a component under a parent transform. Clicking remove starts an EnergyScenario with
 * a removal view model built by the tooltip's view model, then closes the tooltip.
 */
using Rambo.Gui.Controllers.Buttons;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using Rambo.Gui.Tooltips;
using Rambo.Scenarios;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    /// <summary>
    /// ResId: Gui/MiniGames/DuelClub/ModifierSlotTooltipContent
    /// </summary>
    [Resource("Gui/MiniGames/DuelClub/ModifierSlotTooltipContent")]
    public class ModifierSlotTooltipContent : TooltipContentBase<ModifierSlotTooltipContentViewModel>
    {
        [SerializeField]
        private Transform _tooltipParent;

        [SerializeField]
        private Transform _removeButtonParent;

        /// <summary>
        /// Binding target only; the setter shows the modifier tooltip and the getter always returns
        /// null.
        /// </summary>
        private ModifierTooltipContentViewModel ModifierTooltipViewModel
        {
            get
            {
                return null;
            }
            set
            {
                ShowModifierTooltip(value);
            }
        }

        private ResourceButtonViewModel RemoveButtonViewModel
        {
            get
            {
                return null;
            }
            set
            {
                ShowRemoveButton(value);
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => ModifierTooltipViewModel, vm => vm.ModifierTooltip);
            Bind(() => RemoveButtonViewModel, vm => vm.RemoveButton);
        }

        private void ShowModifierTooltip(ModifierTooltipContentViewModel viewModel)
        {
            GuiManager.ShowComponent<ModifierTooltipContent>(_tooltipParent, viewModel);
        }

        private void ShowRemoveButton(ResourceButtonViewModel viewModel)
        {
            var buttonView = GuiManager.ShowComponent<ResourceButtonView>(_removeButtonParent, viewModel, ResourceButtonViewType.Horizontal);
            // Subscribed on the shown button's own view model, so clicks on this instance open the
            // removal flow.
            buttonView.ViewModel.ButtonClicked += OnRemoveButtonClicked;
        }

        private void OnRemoveButtonClicked(IButtonViewModel button)
        {
            // The removal cost check, any purchase and the removal itself run inside the scenario.
            // The tooltip closes right after starting it, without waiting for the result.
            Use<IScenarioService>().StartScenario<EnergyScenario>(ViewModel.CreateRemoveScenarioViewModel(), null);
            Close();
        }
    }
}
