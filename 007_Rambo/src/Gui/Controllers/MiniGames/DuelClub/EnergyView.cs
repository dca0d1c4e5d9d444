/*
 * Displays the duel energy counter in two prefab variants chosen by EnergyViewType. Besides what
 * LimitedResourceViewBase binds, it pushes the hourly growth text into a Text label and the
 * tooltip text into a help button. Both properties act only as binding targets: their getters
 * return a default value and their setters write to the UI.
 */
using Rambo.Gui.Controllers.Elements.Resource;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    /// <summary>
    /// <para type="instance">ResId: Gui/MiniGames/DuelClub/EnergyViewMain</para>
    /// <para type="preview">ResId: Gui/MiniGames/DuelClub/EnergyViewPreview</para>
    /// </summary>
    [Resource("Gui/MiniGames/DuelClub/EnergyViewMain", (int) EnergyViewType.Main)]
    [Resource("Gui/MiniGames/DuelClub/EnergyViewPreview", (int) EnergyViewType.Preview)]
    public class EnergyView : LimitedResourceViewBase<EnergyViewModel>
    {
        [SerializeField]
        private Text _growAmountText;

        [SerializeField]
        private ButtonHelpTooltip _tooltipButton;

        /// <summary>
        /// The getter always yields a default value; only the setter matters, copying the localized
        /// string into the label.
        /// </summary>
        private Elravan.Locale.LocalizedString GrowAmountString
        {
            get
            {
                return default(Elravan.Locale.LocalizedString);
            }
            set
            {
                _growAmountText.text = (string)value;
            }
        }

        private Elravan.Locale.LocalizedString TooltipText
        {
            get
            {
                return default(Elravan.Locale.LocalizedString);
            }
            set
            {
                _tooltipButton.SetText(value);
            }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            // Each Bind pairs a write-only view property with a view-model property, so changes to
            // GrowAmountString or TooltipText reach the label and tooltip button.
            Bind(() => GrowAmountString, vm => vm.GrowAmountString);
            Bind(() => TooltipText, vm => vm.TooltipText);
        }
    }
}
