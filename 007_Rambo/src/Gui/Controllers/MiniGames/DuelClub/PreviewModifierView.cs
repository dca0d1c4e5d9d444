/*
 * Shows one modifier inside a preview and attaches a tooltip button. When asked, that button
 * builds a modifier tooltip for whichever modifier is displayed.
 */
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using Rambo.Gui.Tooltips;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource("Gui/MiniGames/DuelClub/PreviewModifierView")]
    public class PreviewModifierView : GuiView<ViewModelBase>
    {
        [SerializeField] private Transform _modifierParent;
        [SerializeField] private TooltipButton _tooltipButton;
        
        private DecoratedModifierView _modifierView;

        public override void OnCreate()
        {
            base.OnCreate();
            _tooltipButton.Setup<ModifierTooltipContent>(this.CreateTooltipViewModel);
        }

        public void SetModifierViewModel(DecoratedModifierViewModel viewModel)
        {
            _modifierView = GuiManager.ShowComponent<DecoratedModifierView>(_modifierParent, viewModel);
        }
        
        /// <summary>
        /// Reads the id from the displayed modifier view, so SetModifierViewModel must run before
        /// the tooltip opens. The tooltip view model is a child of this view's view model.
        /// </summary>
        private ModifierTooltipContentViewModel CreateTooltipViewModel()
        {
            var competitiveModifierTooltip = ViewModel.CreateChildViewModel<ModifierTooltipContentViewModel>();
            competitiveModifierTooltip.SetModifierId(_modifierView.ViewModel.ModifierId);
            return competitiveModifierTooltip;
        }
    }
}
