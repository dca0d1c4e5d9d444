/*
 * Shows a battle modifier tooltip's header and effect text. PrepareBindings links two properties
 * to the view model's HeaderText and EffectText, and each setter writes the localized value into
 * its serialized Text component.
 */
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements.BattleModifiers;
using Rambo.Gui.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.BattleModifiers
{
    [Resource("Gui/BattleModifiers/ModifierTooltipContent")]
    public class ModifierTooltipContent : TooltipContentBase<ModifierTooltipContentViewModel>
    {
        [SerializeField]
        private Text _headerText;

        [SerializeField]
        private Text _effectText;


        private LocalizedString HeaderText
        {
            // The getter returns a default value, so this property only receives values from the
            // binding.
            get { return default(LocalizedString); }
            set { _headerText.text = value; }
        }

        private LocalizedString EffectText
        {
            get { return default(LocalizedString); }
            set { _effectText.text = value; }

        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => HeaderText, vm => vm.HeaderText);
            Bind(() => EffectText, vm => vm.EffectText);
        }
    }
}
