/*
 * Lays out the duel club base-modification stage by placing four child views under fixed parent
 * transforms: energy, activated modifiers, current modifiers and power attack. Each child view
 * model arrives through a binding whose target is a write-only property. Its setter asks
 * GuiManager to show the matching component under the matching parent. The getters return null, so
 * these properties serve only as binding targets.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    /// <summary>
    /// ResId: Gui/MiniGames/DuelClub/ModificationBaseStageView
    /// </summary>
    [Resource("Gui/MiniGames/DuelClub/ModificationBaseStageView")]
    public class ModificationBaseStageView : GuiView<ModificationBaseStageViewModel>
    {
        /// <summary>
        /// Parent under which the main energy view is shown.
        /// </summary>
        [SerializeField]
        private Transform _energyViewParent;
        /// <summary>
        /// Parent for the activated-modifiers list.
        /// </summary>
        [SerializeField]
        private Transform _activatedModifiersParent;
        /// <summary>
        /// Parent for the current-modifiers list.
        /// </summary>
        [SerializeField]
        private Transform _currentModifiersParent;
        /// <summary>
        /// Parent for the power-attack view with preview.
        /// </summary>
        [SerializeField]
        private Transform _powerAttackParent;

        /// <summary>
        /// Setting this shows the energy view; reading it always gives null.
        /// </summary>
        private EnergyViewModel EnergyViewModel
        {
            get
            {
                return null;
            }
            set
            {
                ShowEnergyView(value);
            }
        }

        private ActivatedModifiersViewModel ActivatedModifiersViewModel
        {
            get
            {
                return null;
            }
            set
            {
                ShowActivatedModifiersView(value);
            }
        }

        private CurrentModifiersViewModel CurrentModifiersViewModel
        {
            get
            {
                return null;
            }
            set
            {
                ShowCurrentModifiersView(value);
            }
        }

        private PowerAttackWithPreviewViewModel PowerAttackViewModel
        {
            get
            {
                return null;
            }
            set
            {
                ShowPowerAttackView(value);
            }
        }

        /// <summary>
        /// Each binding forwards one child view model from ModificationBaseStageViewModel to its
        /// Show method.
        /// </summary>
        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => EnergyViewModel, vm => vm.EnergyViewModel);
            Bind(() => ActivatedModifiersViewModel, vm => vm.ActivatedModifiersViewModel);
            Bind(() => CurrentModifiersViewModel, vm => vm.CurrentModifiersViewModel);
            Bind(() => PowerAttackViewModel, vm => vm.PowerAttackViewModel);
        }

        private void ShowEnergyView(EnergyViewModel energyViewModel)
        {
            // Uses the Main prefab variant of EnergyView, not the Preview one.
            GuiManager.ShowComponent<EnergyView>(_energyViewParent, energyViewModel, EnergyViewType.Main);
        }

        private void ShowActivatedModifiersView(ActivatedModifiersViewModel viewModel)
        {
            GuiManager.ShowComponent<ActivatedModifiersView>(_activatedModifiersParent, viewModel);
        }

        private void ShowCurrentModifiersView(CurrentModifiersViewModel viewModel)
        {
            GuiManager.ShowComponent<CurrentModifiersView>(_currentModifiersParent, viewModel);
        }

        private void ShowPowerAttackView(PowerAttackWithPreviewViewModel viewModel)
        {
            GuiManager.ShowComponent<PowerAttackWithPreviewView>(_powerAttackParent, viewModel);
        }
    }
}
