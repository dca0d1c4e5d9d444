/*
 * Prepares the header and effect text for one battle modifier's tooltip. SetModifierId stores the
 * id, asks BattleModifierHelper for both texts using Logic, and then raises a single notification.
 */
using Elravan.Locale;
using Rambo.Configuration;
using Rambo.Gui.Controllers.Elements.BattleModifiers;

namespace Rambo.Gui.Controllers.Elements.BattleModifiers
{
public class ModifierTooltipContentViewModel : ViewModelBase
{
    public ModifierTooltipContentViewModel(IViewModelFactory factory) : base(factory)
    {
    }

    public string ModifierId { get; private set; }

    public LocalizedString HeaderText { get; private set; }

    public LocalizedString EffectText { get; private set; }

    public void SetModifierId(string modifierId)
    {
        ModifierId = modifierId;
        HeaderText = GetHeaderText();
        EffectText = GetTooltipText();

        // Raised after both texts are assigned, so bound views read the new header and effect
        // together.
        AllPropertiesChanged();
    }

    private LocalizedString GetHeaderText()
    {
        return BattleModifierHelper.GetHeaderText(Logic, ModifierId);
    }

    private LocalizedString GetTooltipText()
    {
        return BattleModifierHelper.GetEffectText(Logic, ModifierId);
    }
}
}
