/*
 * View for an opponent's modifier whose tooltip button builds the modifier tooltip content from
 * the view model.
 */
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using Rambo.Gui.Tooltips;
using UnityEngine;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    /// <summary>
    /// ResId: Gui/MiniGames/DuelClub/OpponentModifierView
    /// </summary>
    [Resource("Gui/MiniGames/DuelClub/OpponentModifierView")]
    public class OpponentModifierView : ModifierViewBase<OpponentModifierViewModel>
    {
        [SerializeField]
        private TooltipButton _tooltipButton;

        public override void OnCreate()
        {
            base.OnCreate();
            // The lambda defers creating the tooltip view model until the button asks for content,
            // rather than at creation.
            _tooltipButton.Setup<ModifierTooltipContent>(() => ViewModel.CreateTooltip());
        }
    }
}
